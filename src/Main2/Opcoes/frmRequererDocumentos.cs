/*
 * A grid dialog listing the requisitions available to one user, with name and list price. The user
 * can request the selected one if its price fits the user's balance. A successful request prints a
 * voucher, shows a confirmation and reloads the list. A failed one shows the returned message. Run
 * opens the form modally over the main desktop area with a timeout.
 */
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Requisicoes;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class frmRequererDocumentos : frmBaseGrid
    {
        private Utilizador ut;
        /// <summary>
        /// Kept after loading so botPedirTester can check whether anything is listed.
        /// </summary>
        private RequisicaoList rlist;

        public frmRequererDocumentos(Utilizador ut) : base(MioResources.Pedido_de_documentos)
        {
            this.ut = ut;
        }

        protected override void AddCols()
        {
            grid.AddCol(MioResources.Nome, "Nome", Gridx2.Align.Left);
            grid.AddCol(MioResources.Preco, "PrecoLista", Gridx2.Align.Right);
        }

        protected override void ResizeColumns()
        {
            grid.Columns[1].Width = 160;
        }

        protected override void LoadGrid()
        {
            rlist = RequisicaoList.GetByUtilizador(ut);
            grid.AutoGenerateColumns = false;
            grid.DataSource = rlist.AsGeneric;
            grid.Refresh();
        }

        protected override void AddBots()
        {
            // The request button's state comes from botPedirTester; RunTesters evaluates it once
            // both buttons exist.
            NewBotao(MioResources.Pedir, Properties.Resources.IconDocumento, new BotTag(new BotTag.Event_Click(botPedir),  new BotTag.Event_Tester (botPedirTester)));

            NewBotao(MioResources.Fechar, Properties.Resources.IconOk, new BotTag(new BotTag.Event_Click(botOk), null));
            RunTesters();
        }

        private void botPedir()
        {
            int index = grid.SelectedRowIndex;
            if (index < 0)
                return;
            Requisicao req = ((Requisicao)grid.SelectedRows[0].DataBoundItem);
            // The price is computed for this user and the user's class reference (0 when missing),
            // then compared with the account's SaldoInv.
            if (req.Produto.GetBusiness().GetPrecoProduto (null, ut,  ut?.refUtilizadorClasse ?? 0).Total > ut.Conta.SaldoInv)
            {
                QuabeLor.Forms.MsgBox.Go(Forms.MsgTipo.Alert, MioResources.Saldo_insuficiente, 1);
                return;
            }

            // On success, res.Dados carries the user's requisition record used for the printout.
            Result res = req.Requerer(ut);
            if (res.Ok)
            {
                QuabeLor.SIGE3.Reports.Financeiros.Documentos.PrintRequisicao.Print(res.Dados as RequisicaoUtilizador, new QuabeLor.Print.ReportSettings());
                frmMensagem msg = new frmMensagem(MioResources.Pedido_de_documento, MioResources.Pedido_realizado_com_sucesso, frmMensagem.Tipos.Ok, true);
                msg.ShowDialog();
                // Reloading refreshes the list and rlist after the request.
                LoadGrid();
            }
            else
            {
                frmMensagem msg = new frmMensagem(MioResources.Pedido_de_documento, res.Message, frmMensagem.Tipos.Ok, true);
                msg.ShowDialog();
            }

        }

        /// <summary>
        /// Requesting is allowed only when the loaded list has at least one entry.
        /// </summary>
        private bool botPedirTester()
        {
            return (rlist != null) && (rlist.Count > 0);
        }

        private void botOk()
        {
            Close();
        }

        /// <summary>
        /// Deactivates the main form for the duration, sizes the dialog to the main desktop and
        /// restores the previous active state after disposal.
        /// </summary>
        internal static void Run(Utilizador ut)
        {
            bool bactive = frmMain.Active;
            frmMain.Active = false;
            frmRequererDocumentos form = new frmRequererDocumentos(ut);
            form.Padding = new System.Windows.Forms.Padding(10);
            form.Location = frmMain.fmain.GetDesktopLocation();
            form.Size = frmMain.fmain.GetDesktopSize();
            form.TimeOutOn();
            form.ShowDialog();
            form.Close();
            form.Dispose();
            frmMain.Active = bactive;
        }

    }
}
