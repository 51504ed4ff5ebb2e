namespace QuabeLor.Business.Utilizadores.Contas
{
    /// <summary>Kinds of account; the user's own account goes by several names.</summary>
    public enum ContaTipos
    {
        Normal = 0,
        UtilizadorConta = Normal,
        NormalForceQuabeLorMoneySign = Normal,
        Propria = Normal,
        /// <summary>The account of the user's own money.</summary>
        Dinheiro = Normal,
        Utilizador = Normal,
        PrePagamento,
        Apoio,
        Passe,
        LivrosEscolares,
        ContratoVerbas,
        AutoConsumo,
        Suplementos,
        Consumidor,
        Familia,
        daFamilia = Familia,
        DirectaSIGA,
        Eventual,
        Dependente,
        Vazia,
        Virtual,
        CashDro,
        SIGA,
        LigacaoUtilizador,
        /// <summary>A child's account: support articles counted in units.</summary>
        Crianca,
        Provisorio,
        Suplente,
        TransfParticipativa,
        Refeicao,
        CreditoNocturno,
        Invalido
    }
}
