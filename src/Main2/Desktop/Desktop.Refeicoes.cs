using QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes;
using QuabeLor.SIGE3.POS.App.ProductPages;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    public partial class Desktop
    {
        private PageRefeicoes pageRefeicoes;

        /// <summary>The meals page: made on first use, then sized and shown with the meals of its day read again.</summary>
        partial void SelectPageRefeicoes(Page page)
        {
            if (pageRefeicoes == null)
            {
                pageRefeicoes = new PageRefeicoes(this);
                AdicionarPagina(pageRefeicoes);
            }
            pageRefeicoes.ResizePanel();
            pageRefeicoes.Open();
        }
    }
}
