namespace QuabeLor.Types.Enums
{
    /// <summary>O que faz um código de barras lido no ecrã principal.</summary>
    public enum FuncionamentoCodigoBarras
    {
        SoConsultaPreco,
        ConsumoCB,
        ConsumoCBValorParcial,
        ConsumoSenha
    }
}
