/*
 * Full-size page for buying monthly parking passes: it fills its Desktop parent, starts hidden and
 * is toggled by Open and Close. A PanelPrepago grid lists the monthly products, and a non-scroll
 * click there calls SetInfo. SetInfo shows the pass's name, validity and price in the
 * PanelPreConfirm panel below, whose button performs the sale. The grid must be created and
 * resized before the confirm panel, which lays itself out under the grid's MioPanel.
 */
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

using QuabeLor.Business;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Produtos;

using QuabeLor.Business.Interfaces;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class PageParquePre : POSPanel, IPageBase
    {
        #region Variaveis

        private Desktop parent;

        internal PanelPrepago panelprepago;
        internal PanelPreConfirm panelreConfirm;

        #endregion

        #region Construtores

        public PageParquePre(Desktop parent)
            : base()
        {
            this.parent = parent;
            Titulo = MioResources.Parque + " - " + MioResources.Mensalidade;
            InitPanel();
        }

        #endregion

        internal Utilizador GetUtilizador()
        {
            return frmMain.GetUtilizador();
        }

        internal ItblUtilizadorConta GetConta()
        {
            return frmMain.Conta;
        }

        public void Open()
        {
            Visible = true;
        }

        public void Close()
        {
            Visible = false;
        }

        /// <summary>
        /// Rebinds the grid to the current user. Unlike the post-paid page, there is no cached
        /// unpaid list to drop here.
        /// </summary>
        internal void RefreshPage()
        {
            panelprepago.Refresh(GetUtilizador());
            panelreConfirm.Refresh();
        }

        /// <summary>
        /// Repaints through the inherited parameterless Refresh when a user is logged in. The grid
        /// itself is not reloaded.
        /// </summary>
        internal void ConfirmaCompra()
        {
            if (GetUtilizador() == null) return;

            Refresh();
        }

        private void InitPanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            Visible = false;

            parent.Controls.Add(this);

            panelprepago = new PanelPrepago(this);
            panelreConfirm = new PanelPreConfirm(this);
        }

        internal void ResizePanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            // The grid is resized first because the confirm panel takes its top and height from
            // the bottom of the grid's MioPanel.
            panelprepago.Resize();      
            panelreConfirm.Resize();
        }

        internal void RefreshPanel()
        {
            ResizePanel();
        }

        internal bool IsSelectedPre()
        {
            if (panelprepago == null) return false;
            return panelprepago.ISSelectedPre();
        }

        internal Produto GetPre()
        {
            if (panelprepago == null) return null;
            return panelprepago.GetSelected();
        }



        internal void SetInfo()
        {
            string temp = "";
            if (panelreConfirm == null) return;
            if (IsSelectedPre()) temp = GetDetalhesPre();
            panelreConfirm.SetInfo(temp);
        }

        /// <summary>
        /// Lists the name and the validity from ParquePrePago.GetValidade. If GetPrecoProduto(null,
        /// null, 0) yields a price, it adds the VAT-inclusive total read through IPreco. Returns ""
        /// when nothing is selected.
        /// </summary>
        private string GetDetalhesPre()
        {
            Produto t = GetPre();
            if (t == null) return "";

            string temp = MioResources.Nome + ": " + t.Descricao + "\r\n";
            temp += MioResources.Validade + ": " + t.ParquePrePago.GetValidade() + "\r\n";
            PrecoProduto precoP = t.GetBusiness().GetPrecoProduto(null, null, 0);
            if (precoP != null)
                temp += MioResources.Preco + ": " + MioConv.ToStr(((IPreco)precoP).TotalComIVa) + "\r\n";

            return temp;
        }

        int IPageBase.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        int IPageBase.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

    }
}
