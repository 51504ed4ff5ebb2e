namespace QuabeLor.Business.Utilizadores.Contas
{
    /// <summary>Kinds of account; the user's own account goes by several names.</summary>
    public enum ContaTipos
    {
        Normal = 0,
        UtilizadorConta = Normal,
        NormalForceQuabeLorMoneySign = Normal,
        Propria = Normal,
        PrePagamento,
        Apoio,
        Passe,
        LivrosEscolares,
        Utilizador,
        ContratoVerbas,
        AutoConsumo,
        Suplementos,
        Consumidor,
        Familia,
        DirectaSIGA,
        Eventual,
        Dependente,
        Vazia,
        Virtual,
        CashDro,
        SIGA,
        LigacaoUtilizador
    }
}
