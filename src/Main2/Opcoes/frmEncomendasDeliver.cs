/*
 * Runs a modal screen for delivering a user's orders, driven by a PosEncomendasDeliverSession. The
 * panels are built from session.Encomendas. Each selection change re-checks the balance and shows
 * what is still to pay. Confirming delivers through the session, which may ask the operator about
 * a transfer. On success the form may print a ticket and then closes.
 */
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Encomendas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.Business.Utilizadores.Contas;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    internal class frmEncomendasDeliver : frmBase
    {
        private Utilizador _ut;
        private UtilizadorConta _conta;
        private PosEncomendasDeliverSession session;

        private PanelEncomendas Encomendas;
        private PanelTotal panelTotal;

        private frmEncomendasDeliver(Utilizador ut, UtilizadorConta conta)
            : base(QuabeLor.Strings.MioResources.Entrega)
        {
            _ut = ut;
            _conta = conta;

            // The session must exist before InitDesktop, which reads session.Encomendas. The
            // handler's bool result is the answer the session gets when it asks about a transfer.
            session = new PosEncomendasDeliverSession(ut, conta, false);
            session.OnNeedTranfer += new PosEncomendasDeliverSession.EventOnNeedTranfer(session_OnNeedTranfer);
        }

        protected override void InitDesktop()
        {
            this.Encomendas = new PanelEncomendas(
                EncomendaList.EncomendasDeliver(session.Encomendas));
            this.panelDesktop.Controls.Add(this.Encomendas);

            panelTotal = new PanelTotal(panelDesktop);
            this.panelDesktop.Controls.Add(panelTotal);

            session.Encomendas.OnSelectionChanged += new Sige3.Encomendas.EncomendasForDeliver.EventOnSelectionChanged(Encomendas_OnSelectionChanged);
        }

        void Encomendas_OnSelectionChanged()
        {
            // When the balance test fails, its Value1 is shown as the shortfall. Passing 0
            // otherwise clears an earlier warning.
            var r = session.TestSaldoToSell();
            if (!r.IsOk())
                panelTotal.SetSaldoInsuficiente(r.Value1);
            else
                panelTotal.SetSaldoInsuficiente(0m);

            // Shows GetFaltaPagar(true), the amount still unpaid, rather than the order total.
            panelTotal.SetTotal(session.Encomendas.GetFaltaPagar(true).Valor);
        }

        protected override void ResizeDesktop()
        {
            // Centres the panel using integer division. A 1000-wide desktop and an 800-wide panel
            // give Left = 100.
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
            PosEncomendasDeliverResult result = session.DeliverOrder(true);
            // On failure the error is shown and the form stays open for another try. Only a
            // successful delivery prints, when PrintTicket is set, and closes.
            if (!result.Ok)
            {
                Forms.MsgBox.GoPOS(Forms.MsgTipo.Alert, result.GetErrorMsg(), Forms.MsgBots.Ok);
                return;
            }

            if (Business.MioApplication.SIGE.POS.Params.PrintTicket)
                SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(result.DocResult.Documento);
            Close();
        }

        bool session_OnNeedTranfer(decimal valor)
        {
            // Returns true only on Yes. The amount is negated for display, so a valor of -12.50
            // reads 12.50.
            return Forms.MsgBox.GoPOS(Forms.MsgTipo.Alert, QuabeLor.Strings.MioResources.VaiSerTransferidoValor + " " +
                QuabeLor.Strings.MioConv.ToStr(-valor) + " " + QuabeLor.Strings.MioResources.ParaContaNormal + " " +
                QuabeLor.Strings.MioResources.DesejaContinuar, QuabeLor.Forms.MsgBots.Yes | QuabeLor.Forms.MsgBots.No) == DialogResult.Yes;
        }

        private void botOk()
        {
            this.Close();
        }

        internal static new void Run(Utilizador ut, UtilizadorConta conta)
        {
            // A null user shows nothing.
            if (ut == null) return;

            bool active = frmMain.Active;
            // frmMain.Active is held false while the dialog is open and restored to its previous
            // value after disposal.
            frmMain.Active = false;

            frmEncomendasDeliver frm = new frmEncomendasDeliver(ut, conta);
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
