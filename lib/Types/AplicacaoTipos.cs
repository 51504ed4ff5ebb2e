namespace QuabeLor.Types.Enums2
{
    /// <summary>The programs of the SIGE family; the splash and the login show which one starts.</summary>
    public enum AplicacaoTipos
    {
        Gestor,
        POS
    }
}
