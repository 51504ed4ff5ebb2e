namespace QuabeLor.Types.Enums2
{
    /// <summary>State of a card; only an active one identifies its holder.</summary>
    public enum CartaoEstados
    {
        Cartao_nao_activo = 0,
        Activo = 1,
        Bloqueado = 2,
        Desativado = 3,
        Inutilizada = 4
    }
}
