using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>What the page selector and the product pages ask the main form.</summary>
    public partial class frmMain
    {
        /// <summary>Meals are booked for a known customer: needs a session with a user.</summary>
        internal static bool CanShowRefeicoes()
        {
            return Session != null && Utilizador != null;
        }

        /// <summary>Bus passes are sold to a known customer.</summary>
        internal static bool CanShowBus()
        {
            return Session != null && Utilizador != null;
        }

        /// <summary>Parking is paid by a known customer (the stays are theirs).</summary>
        internal static bool CanShowParque()
        {
            return Session != null && Utilizador != null;
        }

        /// <summary>Menus are sold within a session.</summary>
        internal static bool CanShowMenuEmentas()
        {
            return Session != null;
        }

        /// <summary>Whether <paramref name="quant"/> units of a page's product can be sold now (state and stock read with the page).</summary>
        internal static ProdutoVendaResult ProductCanBuy(double quant, ProductPages.Product prod)
        {
            return prod.CanBuyCached(quant);
        }
    }
}
