namespace QuabeLor.Types.Enums
{
    /// <summary>The kind of access a permission check asks for.</summary>
    public enum ActionType
    {
        Execute,
        FullControl,
        Utilizador,
        Action01,
        Profile,
        Custom,
        frmRefeicao
    }
}
