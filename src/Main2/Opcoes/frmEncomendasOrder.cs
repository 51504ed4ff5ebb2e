/*
 * Runs a modal screen for placing orders for a user through a PosEncomendasOrderSession. The order
 * panel lists the session's orders. Every selection change recomputes the total shown in the total
 * panel. Confirming calls session.Order. A failure leaves the form open with an alert. A success
 * may print a ticket and closes the form.
 */
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Encomendas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.Business.Utilizadores.Contas;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    internal class frmEncomendasOrder : frmBase
    {
        private UtilizadorConta _conta;
        private Utilizador _ut;
        private PosEncomendasOrderSession session;

        private PanelEncomendas Encomendas;
        private PanelTotal panelTotal;

        private frmEncomendasOrder(Utilizador ut, UtilizadorConta conta)
            : base(QuabeLor.Strings.MioResources.Encomenda)
        {
            _ut = ut;
            _conta = conta;

            // Created before the panels because InitDesktop builds them from session.Encomendas.
            session = new PosEncomendasOrderSession(ut, conta);
        }

        protected override void InitDesktop()
        {
            this.Encomendas = new PanelEncomendas(EncomendaList.EncomendasOrder(session.Encomendas));
            this.panelDesktop.Controls.Add(this.Encomendas);

            panelTotal = new PanelTotal(panelDesktop);
            this.panelDesktop.Controls.Add(panelTotal);

            session.Encomendas.OnSelectionChanged += new Sige3.Encomendas.EncomendasForSale.EventOnSelectionChanged(Encomendas_OnSelectionChanged);
        }

        void Encomendas_OnSelectionChanged()
        {
            // Unlike the delivery screen, there is no balance check here. The panel simply shows
            // GetTotal(true).Valor for the current selection.
            panelTotal.SetTotal(session.Encomendas.GetTotal(true).Valor);
        }

        protected override void ResizeDesktop()
        {
            // Centres the panel horizontally. For example, (1000 - 800) / 2 gives Left = 100.
            Encomendas.Left = (this.panelDesktop.Width - Encomendas.Width) / 2;
            Encomendas.Top = 0;
            Encomendas.ResizePanel();
            
            panelTotal.ResizePanel();
        }

        protected override void AddBots()
        {
            this.NewBotao(QuabeLor.Strings.MioResources.Confirmar,
                Properties.Resources.IconOk, new Components.BotTag(botDeliver));
            this.NewBotao(QuabeLor.Strings.MioResources.Fechar,
                Properties.Resources.IconCancel, new Components.BotTag(botOk));
        }

        private void botDeliver()
        {
            // If the order fails, the error message is shown and returning keeps the form open so
            // the selection can be corrected.
            PosEncomendasOrderSessionResult result = session.Order(true);

            if (!result.Ok)
            {
                Forms.MsgBox.GoPOS(Forms.MsgTipo.Alert, result.GetErrorMsg(), Forms.MsgBots.Ok);
                return;
            }

            // The ticket is printed only when the POS PrintTicket parameter is on, and it uses the
            // document returned by the order.
            if (Business.MioApplication.SIGE.POS.Params.PrintTicket)
                SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(result.PosDocumentOrderResult.Documento);
            Close();
        }        

        private void botOk()
        {
            this.Close();
        }

        /// <summary>
        /// Hides the base Run and returns at once for a null user.
        /// </summary>
        internal static new void Run(Utilizador ut, UtilizadorConta conta)
        {
            if (ut == null) return;

            bool active = frmMain.Active;
            // frmMain.Active is switched off for the dialog's lifetime. The saved value is
            // restored only after the form is closed and disposed.
            frmMain.Active = false;

            frmEncomendasOrder frm = new frmEncomendasOrder(ut, conta);
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();
            frm.TimeOutOn();
            frm.ShowDialog();

            frm.Close();
            frm.Dispose();

            frmMain.Active = active;
        }
    }
}
