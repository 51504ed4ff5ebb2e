/*
 * Frame that sits 40 pixels below the top of its PageSelector parent and fills the rest of it,
 * holding a PanelScroll inset inside. Adding buttons and selecting the first page are passed down
 * to that scroll panel.
 */
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.Containers;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    class PanelMain:POSPanel
    {
        PageSelector parent;

        PanelScroll panelScroll;

        public PanelMain(PageSelector parent)
        {
            this.parent = parent;
            this.InitPanel();
        }

        /// <summary>
        /// Size is read from the parent, so the parent must already be sized when this is built.
        /// </summary>
        private void InitPanel()
        {
            this.drawBorderLine = true;

            this.Left = 0;
            this.Top = 40;
            this.Width = this.parent.Width;
            this.Height = this.parent.Height - this.Top;

            panelScroll = new PanelScroll(this);

            this.parent.Controls.Add(this);
        }

        internal void AddBotao(Page page)
        {
            this.panelScroll.AddBotao(page);
        }

        internal void PageSelected(Page page)
        {
        }

        internal void SelectFirstPage()
        {
            this.panelScroll.SelectFirstPage();
        }
    }
}
