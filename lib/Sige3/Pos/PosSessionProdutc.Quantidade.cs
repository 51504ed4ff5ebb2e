using QuabeLor.Business.Produtos;
using QuabeLor.Business.Refeicoes;
using System;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>As regras para mudar a quantidade de uma linha da venda.</summary>
    public partial class PosSessionProdutc
    {
        /// <summary>
        /// Aumento de quant numa linha: uma refeição é uma por pessoa (não aumenta, e só há
        /// refeições com refeitórios no posto); um produto normal tem de poder ser vendido na
        /// quantidade nova.
        /// </summary>
        public bool CanBuy(ItblRefeitorioList refeitorios, double quant)
        {
            if (Produto == null) return false;
            if (Tipo == IPosSessionLineTipos.Refeicao || Produto.Tipo == ProdutoTipos.Refeicao)
                return quant <= 0 && refeitorios != null;
            if (Produto.Tipo == ProdutoTipos.Passe) return false;
            return Produto.GetBusiness().CanSell(null, null, Quant + quant, null).IsOk();
        }

        /// <summary>
        /// Aumento de quant numa linha de passe: um passe por período (só diminui); com
        /// verificaPeriodoVenda, o produto tem de estar no seu período de venda em momento.
        /// </summary>
        public bool CanBuy(double quant, DateTime momento, bool verificaPrecedencia, bool verificaPeriodoVenda)
        {
            if (Produto == null || Produto.Tipo != ProdutoTipos.Passe) return false;
            if (verificaPeriodoVenda && ((Produto.VendaInicio.HasValue && momento < Produto.VendaInicio.Value) || (Produto.VendaFim.HasValue && momento > Produto.VendaFim.Value)))
                return false;
            return quant <= 0 || !verificaPrecedencia;
        }
    }
}
