/*
 * Hosts the bus page of the desktop, filling its parent and stacking three panels: passes at the
 * top, periods or zones below them, and the confirm panel below that. Selection flows downward. A
 * pass clicked in PanelBusPasses goes through SelectPasse into PanelBusPeriodos, which lists that
 * pass's periods or zones. A pick there calls SetInfo to write the details into PanelBusConfirm,
 * whose button sells. The panels read the current user, pass and period back through this class.
 */
using QuabeLor.Business;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;
using System.Windows.Forms;


namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus
{
    class PageBus : POSPanel, IPageBase
    {
        Desktop parent;
        internal PanelBusPasses panelBusPasses;
        internal PanelBusPeriodos panelBusPeriodos;
        internal PanelBusConfirm panelBusConfirm;
        public PageBus(Desktop parent)
        {
            this.parent = parent;
            Titulo = MioResources.Autocarros;
            InitPanel();
        }
        int IPageBase.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }
        int IPageBase.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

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
        /// Refreshing the passes first clears their selection. GetPasse then returns null, so the
        /// periods panel is reloaded for no pass, with an empty title.
        /// </summary>
        internal void RefreshPage()
        {
            panelBusPasses.Refresh(GetUtilizador());
            panelBusPeriodos.Refresh(GetPasse());
            panelBusConfirm.Refresh();
        }
        internal void ConfirmaCompra()
        {
            if (GetUtilizador() == null) return;
            Refresh();
        }

        /// <summary>
        /// The panels are built in this order because PanelBusPeriodos positions itself from
        /// panelBusPasses, and PanelBusConfirm sizes itself from panelBusPeriodos. ResizePanel
        /// keeps the same order.
        /// </summary>
        private void InitPanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            Visible = false;
            parent.Controls.Add(this);
            panelBusPasses = new PanelBusPasses(this);
            panelBusPeriodos = new PanelBusPeriodos(this);
            panelBusConfirm = new PanelBusConfirm(this);
        }


        internal void ResizePanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            panelBusPasses.Resize();
            panelBusPeriodos.Resize();
            panelBusConfirm.Resize();
        }

        internal void RefreshPanel()
        {
            ResizePanel();
            panelBusPeriodos.Refresh(GetPasse());
        }

        public BusPasse GetPasse()
        {
            if (panelBusPasses == null) return null;
            return panelBusPasses.GetSelected();
        }

        public void SelectPasse(BusPasse passe)
        {
            if (panelBusPeriodos == null) return;
            panelBusPeriodos.Refresh(passe);
        }

        internal bool IsSelectedPeriodo()
        {
            if (panelBusPeriodos == null) return false;
            return panelBusPeriodos.ISSelectedPeriodo();
        }

        internal bool IsSelectedZona()
        {
            if (panelBusPeriodos == null) return false;
            return panelBusPeriodos.ISSelectedZona();
        }
        /// <summary>
        /// The cast throws if the selected item is a zone, so callers check IsSelectedPeriodo
        /// first, as SetInfo and PanelBusConfirm.DoSell do. GetZona has the same rule the other way
        /// round.
        /// </summary>
        internal BusPeriodoPasse GetPeriodo()
        {
            if (panelBusPeriodos == null) return null;
            return (BusPeriodoPasse)panelBusPeriodos.GetSelected();
        }

        internal BusZona GetZona()
        {
            if (panelBusPeriodos == null) return null;
            return (BusZona)panelBusPeriodos.GetSelected();
        }



        /// <summary>
        /// Shows period details when a period is selected and pass-and-zone details when a zone is.
        /// Otherwise it clears the confirm text with an empty message.
        /// </summary>
        internal void SetInfo()
        {
            string mensagem = "";
            if (panelBusConfirm == null) return;
            if (IsSelectedPeriodo()) mensagem = GetDetalhesPeriodoPasse();
            else if (IsSelectedZona()) mensagem = GetDetalhesZonaPasse();
            panelBusConfirm.SetInfo(mensagem);
        }



        /// <summary>
        /// Builds CRLF-separated lines: the product name, then the trips, then the end date. Trips
        /// show SemLimite when the period has no limit, else GetViagens(1) truncated to int. The
        /// end date appears only when the period's end is active.
        /// </summary>
        private string GetDetalhesPeriodoPasse()
        {
            BusPeriodoPasse periodo = GetPeriodo();
            if (periodo == null) return "";
            string mensagem = MioResources.Nome + ": " + periodo.ProdutoNome + "\r\n";
            if (periodo.GetBusiness().IsSemLimite()) mensagem += MioResources.Viagens + ": " + MioResources.SemLimite + "\r\n";
            else mensagem += MioResources.Viagens + ": " + ((int)periodo.GetBusiness().GetViagens(1)).ToStr() + "\r\n";
            if (periodo.BusPeriodo.FimActivo) mensagem += MioResources.Validade + ": " + periodo.BusPeriodo.Fim.DateToStr("") + "\r\n";
            return mensagem;
        }

        /// <summary>
        /// Needs both a pass and a zone. Validity is counted from now using the pass period valid
        /// today, so a diasValidade of 30 gives the date 30 days ahead. The line is left out when
        /// no period is valid.
        /// </summary>
        private string GetDetalhesZonaPasse()
        {
            BusZona zona = GetZona();
            BusPasse passe = GetPasse();
            if (passe == null || zona == null) return "";
            string mensagem = MioResources.Nome + ": " + passe.Descricao + "\r\n";
            mensagem += MioResources.Viagens + ": " + passe.Viagens.ToStr() + "\r\n";
            ProdutoPeriodo periodo = passe.Periodos.GetValido(Sige3.Business.Sige3AppBase.Now);
            if (periodo != null) mensagem += MioResources.Validade + ": " + Sige3.Business.Sige3AppBase.Now.AddDays(periodo.diasValidade).DateToStr("") + "\r\n";
            return mensagem;
        }
    }
}
