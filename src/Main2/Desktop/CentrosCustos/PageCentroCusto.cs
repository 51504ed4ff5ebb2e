/*
 * Hosts a PanelCentroCusto inside the Desktop and joins itself to the parent's controls when
 * constructed. Open and Close only toggle visibility, ResizePanel fits the page and then the inner
 * panel, and SetCentroCusto passes a selection up to the parent.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.CentrosCustos {
    using QuabeLor.Business.CentroCustos;
    using QuabeLor.SIGE3.POS.App.Components;
    public class PageCentroCusto : POSPanel, IPageBase {
        private PanelCentroCusto panelcentrocusto;
        private Desktop parent;

        public PageCentroCusto(Desktop parent) {
            this.parent = parent;

            // The inner panel gets this page as its owner so it can call SetCentroCusto.
            panelcentrocusto = new PanelCentroCusto(this);

            InitPanel();
        }
        public void Open() {
            this.Visible = true;
        }
        public void Close() {
            this.Visible = false;
        }

        private void InitPanel() {
            parent.Controls.Add(this);
        }

        /// <summary>
        /// The page keeps a 5-pixel margin on every side, so a parent of 800x600 gives a page at
        /// (5,5) sized 790x590.
        /// </summary>
        internal void ResizePanel() {
            this.SuspendLayout();

            this.Left = 5;
            this.Top = 5;
            this.Width = parent.Width - 10;
            this.Height = parent.Height - 10;

            panelcentrocusto.ResizePanel();

            this.ResumeLayout();
        }
        internal void RefreshPanel() {

        }
        internal void RefreshPage() {

        }
        internal void SetCentroCusto(CentroCusto c) {
            parent.SetCentroCusto(c);
        }
        /// <summary>
        /// Maps IPageBase's Width and Height onto the control's own size.
        /// </summary>
        int IPageBase.Width { get => base.Width; set => base.Width = value; }
        int IPageBase.Height { get => base.Height; set => base.Height = value; }
    }
}
