namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>The kind of a meal barcode, given by its last digit.</summary>
    public enum TipoCodigoBarraRefeicao
    {
        /// <summary>A meal voucher: the digits before the last are the booking's number.</summary>
        SenhaRefeicao = 1
    }
}
