/*
 * Lets an operator cancel a user's meal bookings: the grid lists the meals returned by
 * GetRefeicoesAnular that still have a positive Saldo. After a yes/no confirmation, the cancel
 * button passes the selected meal to Pos_Refeicoes.Cancelar. On success the user's meals are
 * refreshed, the grid is rebuilt and frmMain.RefreshUtilizador is called. The constructor is
 * private, so Run is the way in. Run shows the form modally over the main desktop area and
 * restores frmMain.Active afterwards.
 */
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Refeicoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    internal class frmRefeicoes: frmBaseGrid {

        /// <summary>
        /// User whose meals are listed; its meal list is refreshed after each successful
        /// cancellation, before the grid is reloaded.
        /// </summary>
        private QuabeLor.Business.Utilizadores.Utilizador ut;

        private frmRefeicoes(QuabeLor.Business.Utilizadores.Utilizador ut)
            : base(QuabeLor.Strings.MioResources.Refeicoes)
        {
            this.ut = ut;
        }

        protected override void AddCols() {
            grid.AddCol(QuabeLor.Strings.MioResources.Obj, false);
            grid.AddCol(QuabeLor.Strings.MioResources.Data, true, Gridx2.Align.Center, 0, "dd/MM/yyyy");
            grid.AddCol(QuabeLor.Strings.MioResources.Periodo, Gridx2.Align.Left);
            grid.AddCol(QuabeLor.Strings.MioResources.Prato, Gridx2.Align.Left);
            grid.AddCol(QuabeLor.Strings.MioResources.Marcadas, Gridx2.Align.Right);
        }

        protected override void ResizeColumns() {
           // Only columns 1, 2 and 4 get fixed widths here; column 3 (Prato) keeps whatever width
           // it otherwise gets.
           grid.Columns[1].Width = 70;
           grid.Columns[2].Width = 100;
           grid.Columns[4].Width = 100;
        }

        protected override void LoadGrid() {
            foreach(QuabeLor.Business.Produtos.Refeicoes.Refeicao r in (ut.Refeicoes.GetRefeicoesAnular() as QuabeLor.Business.Produtos.Refeicoes.RefeicaoList)) {
                // Fully used bookings are skipped: a meal with Saldo 0 gets no row, while one with
                // Saldo 2 shows 2 under Marcadas.
                if (r.Saldo > 0) {
                    grid.Rows.Add(
                      r,
                      r.DataRefeicao,
                      r.PeriodoNome,
                      r.ProdutoNome,
                      r.Saldo);
                }
            }
        }

        protected override void AddBots() {
            NewBotao(QuabeLor.Strings.MioResources.Anular_refeicao, Resources.IconExtornar, new BotTag(botAnular, botAnularTest), ((QuabeLor.Data.Sige3.secProfileAction)SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicoes).ActionName, 85);
            NewBotao(QuabeLor.Strings.MioResources.Fechar, Resources.IconOk, new BotTag(botOk, null));
        }

        private QuabeLor.Business.Produtos.Refeicoes.Refeicao GetSelected() {
            int i = grid.SelectedRowIndex;
            // A negative index means no row is selected, which botAnularTest turns into false.
            if (i < 0) return null;
            else return (QuabeLor.Business.Produtos.Refeicoes.Refeicao)grid[0, i].Value;
        }

        private void botAnular() {
            // The same test that is passed to BotTag is repeated, so the handler does nothing
            // without a selected meal whose Saldo is not zero.
            if (!botAnularTest()) return;

            System.Windows.Forms.DialogResult msg1 = frmMensagem.Run(QuabeLor.Strings.MioResources.Confirmacao, QuabeLor.Strings.MioResources.QuerAnularEstaMarcacao, frmMensagem.Tipos.YesNo);
            if (msg1 == System.Windows.Forms.DialogResult.Yes) {
                QuabeLor.Business.Refeicoes.RefeicaoAnulacaoResult result = QuabeLor.Sige3.Pos.Pos_Refeicoes.Cancelar(true, GetSelected());
                if (!result.IsOk()) {
                    QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Erro, result.GetErrorMsg(), QuabeLor.Forms.MsgBots.Ok);
                }
                else {
                    QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Informacao, QuabeLor.Strings.MioResources.RefeicaoAnulada, QuabeLor.Forms.MsgBots.Ok);
                    ut.Refeicoes.Refresh();
                    // LoadGrid only appends rows, so the grid is cleared first; after the refresh,
                    // a meal whose Saldo dropped to 0 no longer gets a row.
                    grid.Rows.Clear();
                    LoadGrid();
                    frmMain.RefreshUtilizador();
                }
            }
        }

        private bool botAnularTest() {
            if (GetSelected() == null) return false;
            else if (GetSelected().Saldo == 0) return false;
            else return true;
        }

        private void botOk() {
            Close();
        }

        internal static void Run(QuabeLor.Business.Utilizadores.Utilizador ut) {
            bool mainActive = frmMain.Active;
            frmMain.Active = false;
            frmRefeicoes f1 = new frmRefeicoes(ut);
            f1.Padding = new System.Windows.Forms.Padding(10);
            f1.Location = frmMain.fmain.GetDesktopLocation();
            f1.Size = frmMain.fmain.GetDesktopSize();
            f1.TimeOutOn();
            f1.ShowDialog();
            f1.Close();
            f1.Dispose();
            frmMain.Active = mainActive;
        }
    }
}
