namespace QuabeLor.SIGE.POS
{
    /// <summary>The modes the main form starts in (parameter ModoInicial). One value can have several names.</summary>
    public enum Modos
    {
        POS,
        Kiosk,
        Restaurante,
        Refeitorio,
        Consulta,
        Contextual,
        Venda,
        Pos = POS,
        QUIOSQUE = Kiosk,
        kiosk = Kiosk,
        Mesas = Restaurante,
        Vendas = Venda
    }
}
