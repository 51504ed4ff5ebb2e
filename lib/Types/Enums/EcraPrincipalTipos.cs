namespace QuabeLor.Types.Enums
{
    /// <summary>O que o posto imprime numa pré-venda (parâmetro ImprimePreVenda).</summary>
    public enum ImprimePreVendaTipos
    {
        Nenhum,
        Tickets,
        TicketA4,
        TicketsAgrupados,
        Individual,
        Recibo,
        A4_Detalhe,
        A4_Recibo_Cativados,
        EntregaIncremental
    }

    /// <summary>O que faz um código de barras lido no ecrã principal.</summary>
    public enum FuncionamentoCodigoBarras
    {
        SoConsultaPreco,
        ConsumoCB,
        ConsumoCBValorParcial,
        ConsumoSenha
    }
}
