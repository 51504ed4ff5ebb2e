using System;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>Kinds of line of an open sale.</summary>
    public enum IPosSessionLineTipos
    {
        Produto,
        /// <summary>A meal booked with the sale (shown with its period and canteen).</summary>
        Refeicao
    }

    /// <summary>A line of an open POS sale: a product, its quantity and its unit price (with VAT).</summary>
    public partial class PosSessionProdutc
    {
        public PosSessionProdutc(Produto produto, object parentProduct)
        {
            Produto = produto;
            ParentProduct = parentProduct;
            PrecoUnitario = produto.PrecoBase;
            Quant = 1;
        }

        public Produto Produto { get; private set; }
        /// <summary>What the line records for the customer once the sale's document is written (a pass, a parking month).</summary>
        internal Action AoVender { get; set; }
        /// <summary>The product or menu this line was added with (null for a product on its own).</summary>
        public object ParentProduct { get; private set; }
        public double Quant { get; private set; }
        public decimal PrecoUnitario { get; set; }
        /// <summary>A product line unless the line was added as a meal.</summary>
        public IPosSessionLineTipos Tipo { get; set; }

        private string _descricao;

        /// <summary>The product's description, unless the line was given one of its own.</summary>
        public string Descricao
        {
            get { return _descricao ?? Produto.Descricao; }
            set { _descricao = value; }
        }

        public decimal Total
        {
            get { return Math.Round((decimal)Quant * PrecoUnitario, 2); }
        }

        public string TotalAsStr
        {
            get { return Total.ToString("N2"); }
        }

        /// <summary>The part paid from the first account: the whole line.</summary>
        public string Total1AsStr
        {
            get { return TotalAsStr; }
        }

        /// <summary>The part paid from a second account: nothing, as lines are not split.</summary>
        public string Total2AsStr
        {
            get { return 0m.ToString("N2"); }
        }

        /// <summary>
        /// The unit price of the line in a quote: the price the requisition document gives its
        /// product, or the line's own when the requisition has none (or there is no requisition).
        /// </summary>
        public string GetCusto(Documento requisicao)
        {
            DocumentoLinha l = requisicao == null ? null : requisicao.Linhas.Find(x => x.refProduto != 0 && x.refProduto == Produto.ID);
            return (l != null ? l.PrecoUnitario : PrecoUnitario).ToString("N2");
        }

        public void SetQuant(double quant)
        {
            Quant = quant;
        }

        /// <summary>Takes one unit off; false when none is left.</summary>
        public bool DecQuant()
        {
            Quant -= 1;
            return Quant > 0;
        }

        public void IncQuant()
        {
            Quant += 1;
        }

        public PosSessionProdutc Clone()
        {
            return (PosSessionProdutc)MemberwiseClone();
        }
    }
}
