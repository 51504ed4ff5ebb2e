/*
 * Extends the business Produto, built over a Sige3Database handle, with two plain display colours:
 * one for the product description and one for its price.
 */
using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;
using System.Drawing;

namespace QuabeLor.SIGE3.POS.App
{
    public class ProdutoH : Produto
    {
        private Color _produtoDescricaoColor;
        private Color _produtoPrecoColor;

        public ProdutoH(Sige3Database db)
            : base(db)
        { }

        public Color ProdutoDescricaoColor { get { return _produtoDescricaoColor; } set { _produtoDescricaoColor = value; } }
        public Color ProdutoPrecoColor { get { return _produtoPrecoColor; } set { _produtoPrecoColor = value; } }
    }
}
