namespace QuabeLor.SIGE.POS
{
    /// <summary>
    /// The modes of the main form; it starts in the first seven (parameter ModoInicial). One value can
    /// have several names.
    /// </summary>
    public enum Modos
    {
        POS,
        Kiosk,
        Restaurante,
        Refeitorio,
        Consulta,
        Contextual,
        Venda,
        None,
        Normal,
        POS2,
        Encomenda,
        Entregas,
        Gestor,
        KioskModoApresentacao,
        PosCartao,
        SemPreco,
        TPV,
        Pos = POS,
        QUIOSQUE = Kiosk,
        kiosk = Kiosk,
        Published = Kiosk,
        Mesas = Restaurante,
        /// <summary>The till screen's mode: it is reached from the restaurant layout of the options.</summary>
        Caixa = Restaurante,
        Vendas = Venda
    }
}
