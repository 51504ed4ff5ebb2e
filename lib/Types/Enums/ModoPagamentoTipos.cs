namespace QuabeLor.Types.Enums
{
    /// <summary>How a payment is made. One value may be known by several names (aliases).</summary>
    public enum ModoPagamentoTipos
    {
        Numerario = 1,
        DinheiroVivo = Numerario,
        Dinheiro = Numerario,
        TPA = 2,
        Cheque = 3,
        MBWay = 4,
        Eugenio = 5,
        MoneyReader = 6,
        MBKeyPayReferencia = 7,
        MioSuiteReferencia = 8,
        MioSuiteOSL = 9,
        PayV = 10,
        MULTIBANCO = 12,
        Multibanco = MULTIBANCO,
        CARTAO1 = 13,
        CASH1 = 14,
        CASH2 = 15,
        MBWaySmall = 16,
        TPA_MBWAY = 17,
        MBPHONE = 18,
        /// <summary>Paid from the customer's account balance.</summary>
        Conta = 11
    }

    /// <summary>Which configured series a document of a job is written in.</summary>
    public enum TipoConfiguracaoSerie
    {
        POSAutoFT = 1,
        POSRefeicaoFT = 2,
        PosRefeicoes = 3,
        Nota = 4,
        PedidoPagamento = 5,
        RecibosComValorUnico = 6,
        CaucaoFatura = 7,
        CaucaoDevolucao = 8,
        CaucaoEstorno = 9,
        /// <summary>Refunds (credit notes) of POS sales.</summary>
        POSExtorno = 10,
        /// <summary>Invoices of POS sales asked for a named customer (PosSession.ForcaFactura).</summary>
        POSFactura = 11
    }
}
