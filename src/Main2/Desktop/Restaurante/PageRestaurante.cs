/*
 * Shows the restaurant table-selection screen inside the Desktop. The page adds itself to the
 * Desktop's controls and owns a PanelRestaurante that draws the table buttons, passing resize,
 * refresh and page-content calls down to it. When a table button is clicked, the panel calls
 * SelectedProduct, which hands the table to the Desktop, hides this page and opens a product page
 * for the current workstation.
 */
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.ProductPages;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante
{
    class PageRestaurante: POSPanel, IPageBase
    {
        Desktop parent;
        PanelRestaurante panelRestaurante;

        public PageRestaurante(Desktop parent)
        {
            this.parent = parent;
            InitPanel();
            // If either configured dimension is zero, a 7 by 6 grid is used; any other values are
            // passed on and clamped by the panel.
            if (QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaX == 0 || QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaY == 0)
                this.panelRestaurante = new PanelRestaurante(this, 7, 6);
            else
                this.panelRestaurante = new PanelRestaurante(this, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaX, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaY);
        }

        public void Open()
        {
            this.Visible = true;
        }

        public void Close()
        {
            this.Visible = false;
        }

        private void InitPanel()
        {
            parent.Controls.Add(this);
        }

        internal void ResizePanel()
        {
            this.SuspendLayout();
            this.Left = 5;
            this.Top = 5;
            // Leaves a 5-pixel border on every side of the parent. The inner panel copies this
            // page's size, so it must be resized after these bounds are set.
            this.Width = parent.Width - 10;
            this.Height = parent.Height - 10;
            this.panelRestaurante.ResizePanel();
            this.ResumeLayout();
        }

        internal void RefreshPanel()
        {
            panelRestaurante.RefreshBots();
        }

        internal void RefreshPage(Page page)
        {
            panelRestaurante.RefreshProducts(page.GetMesas());
        }

        internal void SelectedProduct(RestauranteBot product)
        {
            this.parent.SelectedMesa(product);
            Close();
            var temp = QuabeLor.Business.SIGE3.POS.Paginas.POSPaginaList.SelectByPosto(QuabeLor.Sige3.Business.Sige3AppBase.Database, QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer);
            // A configured start page is used only if it is among this workstation's pages. If it
            // is not found, no page is selected and this page stays hidden.
            if (QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.PaginaInicial != null && QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.PaginaInicial.ID > 0)
            {
                foreach (var pagina in temp)
                {
                    if (pagina.ID == Business.CalteviaApplication.SIGE.POS.Params.PaginaInicial.ID)
                    {
                        parent.SelectPage(new Page(Business.CalteviaApplication.SIGE.POS.Params.PaginaInicial));
                        return;
                    }
                }
            }
            else
            {
                // With no start page configured, the first page listed for this workstation is
                // opened.
                this.parent.SelectPage(new Page(temp[0]));
            }
        }
        #region IPageBase Members

        /// <summary>
        /// Explicit interface members that read and write the control's own size.
        /// </summary>
        int IPageBase.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        int IPageBase.Height
        {
            get { return Height; }
            set { Height = value; }
        }

        #endregion
    }
}
