using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>The meal a sale line books: its period, canteens and the menu of the day.</summary>
    public class PosSessionRefeicao
    {
        public PosSessionRefeicao()
        {
            Refeitorios = new RefeitorioList();
        }

        public Periodo Periodo { get; set; }
        public RefeitorioList Refeitorios { get; set; }
        public MenuAgenda Agenda { get; set; }
    }

    /// <summary>Price edits and the meal of a sale line, for the sale grid.</summary>
    public partial class PosSessionProdutc
    {
        /// <summary>The meal booked by a line of kind Refeicao; null otherwise.</summary>
        public PosSessionRefeicao Refeicao { get; set; }

        /// <summary>The product's price for a user class (0: the base price).</summary>
        public PrecoProduto GetPrecoProduto(int refUtilizadorClasse)
        {
            return Produto.GetPrecoProduto(refUtilizadorClasse);
        }

        /// <summary>The unit price typed by the operator.</summary>
        public void SetPreco(decimal preco)
        {
            PrecoUnitario = preco;
        }
    }
}
