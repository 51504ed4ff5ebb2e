namespace QuabeLor.Business.Utilizadores
{
    /// <summary>State of a user: only an active one is served.</summary>
    public enum UtilizadorEstados
    {
        Inactivo = 0,
        Activo = 1
    }

    /// <summary>Kinds of suspension: total (no service at all) or of accesses.</summary>
    public enum UtilizadorSuspensaoTipos
    {
        Nenhuma = 0,
        Total = 1,
        Acesso = 2
    }

    /// <summary>Kind of person.</summary>
    public enum UtilizadorTipos
    {
        Outro = 0,
        Aluno = 1,
        Professor = 2,
        Funcionario = 3
    }

    /// <summary>Where the customer's NIF stands: not asked yet, changed, or not to be changed.</summary>
    public enum EstadoNIF
    {
        PorRegistar = 0,
        FoiAlterado = 1,
        NaoAlterar = 2,
        AutorizacaoAlteracaoNIF = 3
    }
}
