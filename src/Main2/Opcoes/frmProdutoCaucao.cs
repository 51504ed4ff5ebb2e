/*
 * Runs a modal screen where a deposit (caução) is chosen and paid for the current user. A
 * CaucoesForSale object supplies the product panel's items and the total. Its selection event
 * keeps a single deposit selected and updates the total. Confirming places the order, refreshes
 * the main form's user and shows a success message. It may then print a ticket and closes the
 * form.
 */
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Encomendas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Caucoes;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    internal class frmProdutoCaucao : frmBase
    {
        private Utilizador _ut;
        private UtilizadorConta _conta;

        private PanelProdutoCaucao Encomendas;
        private PanelTotalCaucao panelTotal;

        private QuabeLor.Sige3.Caucoes.CaucoesForSale caucoes;

        private frmProdutoCaucao(Utilizador ut, UtilizadorConta conta)
            : base(QuabeLor.Strings.MioResources.Caucoes)
        {
            _ut = ut;
            _conta = conta;

            // The constructor stores ut and conta, but this object is built from
            // frmMain.Utilizador and frmMain.Conta.
            caucoes = new Sige3.Caucoes.CaucoesForSale(frmMain.Utilizador, frmMain.Conta);
        }

        protected override void InitDesktop()
        {
            this.Encomendas = new PanelProdutoCaucao(CaucaoModelList.CaucaoOrder(caucoes));
            this.panelDesktop.Controls.Add(this.Encomendas);

            panelTotal = new PanelTotalCaucao(panelDesktop);
            this.panelDesktop.Controls.Add(panelTotal);

            caucoes.OnSelectionChanged += new CaucoesForSale.EventOnSelectionChanged(Encomendas_OnSelectionChanged);
        }

        /// <summary>
        /// Receives the deposit just selected.
        /// </summary>
        void Encomendas_OnSelectionChanged(Sige3.Caucoes.CaucaoForSale caucao)
        {
            // Keeps one selection. Every other button with a product has its deposit unselected
            // and its image redrawn. For example, picking B while A is selected clears A, and B's
            // own button is skipped.
            foreach (var c in this.Encomendas.bots)
            {
                if (c.GetProduto() != null && c.GetProduto().Caucao != caucao)
                {
                    c.GetProduto().Caucao.UnSelected();
                    c.RefreshImage();
                }
            }

            // The total is recomputed after the loop, so it reflects only the remaining selection.
            panelTotal.SetTotal(caucoes.GetTotal(true).Valor);
        }

        protected override void ResizeDesktop()
        {
            // Centres the panel horizontally with integer division, as in the other option
            // screens.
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
            PosCaucaoOrderSessionResult result = caucoes.Order(true);

            // A failed order shows the error and leaves the form open. Nothing is refreshed or
            // printed in that case.
            if (!result.Ok)
            {
                Forms.MsgBox.GoPOS(Forms.MsgTipo.Alert, result.GetErrorMsg(), Forms.MsgBots.Ok);
                return;
            }
            // The main form's user is refreshed right after a successful order, before the success
            // message is shown.
            frmMain.RefreshUtilizador();

            Forms.MsgBox.GoPOS(Forms.MsgTipo.Mail, QuabeLor.Strings.MioResources.CaucaoEfetuadaComSucesso,            
                Forms.MsgBots.Ok);

            // Printing depends on the PrintTicket parameter and uses the document returned by the
            // order.
            if (Business.MioApplication.SIGE.POS.Params.PrintTicket)
                SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(result.PosDocumentOrderResult.Documento);
            Close();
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
            // frmMain.Active is kept false while the dialog runs. The earlier value is restored
            // after the form is disposed.
            frmMain.Active = false;

            frmProdutoCaucao frm = new frmProdutoCaucao(ut, conta);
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
