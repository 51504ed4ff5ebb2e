/*
 * Full-size page for paying post-paid parking: it fills its Desktop parent, starts hidden and is
 * shown or hidden by Open and Close. A PanelPosPago button grid lets the operator pick a product.
 * Each non-scroll pick calls SetInfo, which writes the product's name and price into the
 * PanelPosConfirm panel below the grid. For a logged-in user, prices and sales use that user's
 * unpaid parking accesses for the product, fetched by GetParqueParaPagar.
 */
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

using QuabeLor.Business;
using QuabeLor.Business.Pos;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Produtos;

using QuabeLor.Business.Interfaces;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class PageParquePos : POSPanel, IPageBase
    {
        #region Variaveis

        private Desktop parent;

        internal PanelPosPago panelpospago;
        internal PanelPosConfirm panelposConfirm;

        /// <summary>
        /// Holds the last unpaid-access list fetched by GetParqueParaPagar. RefreshPage sets it
        /// back to null.
        /// </summary>
        private AcessoParqueList _parqueparapagar = null;

        #endregion

        #region Construtores

        public PageParquePos(Desktop parent)
            : base()
        {
            this.parent = parent;
            Titulo = MioResources.Parque + " - " + MioResources.Pagamento;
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
        /// Drops the cached list and rebinds the grid to the current user. With no user, the grid
        /// falls back to plain product prices.
        /// </summary>
        internal void RefreshPage()
        {
            _parqueparapagar = null;
            panelpospago.Refresh(GetUtilizador());
            panelposConfirm.Refresh();
        }

        /// <summary>
        /// Only repaints, through the parameterless Refresh inherited from the base panel, and only
        /// when a user is logged in. The grid is not reloaded.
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

            // The grid is created first because PanelPosConfirm.Resize reads
            // panelpospago.MioPanel.
            panelpospago = new PanelPosPago(this);
            panelposConfirm = new PanelPosConfirm(this);
        }

        internal void ResizePanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            // Order matters: the confirm panel fills the space below the grid's MioPanel, so the
            // grid needs its new bounds first.
            panelpospago.Resize();
            panelposConfirm.Resize();
        }

        internal void RefreshPanel()
        {
            ResizePanel();
        }

        public Produto GetPos()
        {
            if (panelpospago == null) return null;
            return panelpospago.GetSelected();
        }

        internal bool IsSelectedPos()
        {
            if (panelpospago == null) return false;
            return panelpospago.ISSelectedPos();
        }

        internal void SetInfo()
        {
            string temp = "";
            if (panelposConfirm == null) return;
            // With nothing selected, the empty string clears the confirm label.
            if (IsSelectedPos()) temp = GetDetalhesPos();
            panelposConfirm.SetInfo(temp);
        }

        #region Parque por Pagar

        /// <summary>
        /// Returns null without a user. Otherwise it returns the user's unpaid parking for product
        /// p and also stores it in _parqueparapagar.
        /// </summary>
        public AcessoParqueList GetParqueParaPagar(Produto p)
        {
            if (GetUtilizador() == null) return null;
            _parqueparapagar = GetUtilizador().ParquePorPagar.GetByProduto(p);
            return _parqueparapagar;
        }

        #endregion

        /// <summary>
        /// Builds a name line and, if a price is found, a price line. With a user, the price is
        /// GetPrecoParquePorPagar over the user's unpaid accesses. Without one, it is the plain
        /// GetPrecoProduto(null, null, 0) value.
        /// </summary>
        private string GetDetalhesPos()
        {
            PrecoProduto precoP;
            Produto p = GetPos();
            Utilizador tut = GetUtilizador();

            if (p == null) return "";

            string temp = MioResources.Nome + ": " + p.Descricao + "\r\n";

            if (tut != null)
            {
                precoP = p.GetBusiness().GetPrecoParquePorPagar(GetParqueParaPagar(p));
                if (precoP != null)
                    temp += MioResources.Preco + ": " + MioConv.ToStr(precoP.Valor);
            }
            else
            {
                precoP = p.GetPrecoProduto(null, null, 0);
                if (precoP != null)
                    temp += MioResources.Preco + ": " + MioConv.ToStr(precoP.Valor);
            }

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
