using QuabeLor.Business.Produtos;

namespace QuabeLor.Business.Documentos
{
    public partial class DocumentoLinhaList
    {
        /// <summary>Linha normal ao preço (com IVA) dado (cauções: o valor entregue).</summary>
        public DocumentoLinha AddNormal(Produto produto, double quant, PrecoProduto preco)
        {
            return AddNormal(produto, quant, preco.ValorComIva);
        }
    }
}
