/*
 * A read-only grid of one user's document requests not yet collected, showing name, state and
 * expected delivery date, with only a close button. Run opens it modally over the main desktop
 * area with a timeout, keeping the main form inactive until it is disposed.
 */
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Requisicoes;
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class frmRequisicoesDocumentos : frmBaseGrid
    {
        private Utilizador ut;

        public frmRequisicoesDocumentos(Utilizador ut): base(Strings.MioResources.Historico_de_pedidos_de_documentos)
        {
            this.ut = ut;
        }

        protected override void AddCols()
        {
            grid.AddCol(Strings.MioResources.Nome, "Nome", Gridx2.Align.Left);
            grid.AddCol(Strings.MioResources.Estado, "Estado", Gridx2.Align.Right);
            grid.AddCol(Strings.MioResources.Data, "DataPrevistaEntregaAsStr", Gridx2.Align.Right);
        }

        protected override void ResizeColumns()
        {
            grid.Columns[1].Width = 80;
            grid.Columns[2].Width = 120;
        }

        protected override void LoadGrid()
        {
            // Only requests not yet collected by this user are listed.
            RequisicaoUtilizadorList list = RequisicaoUtilizadorList.SelectByUtilizadorNaoLevantadas(ut);
            // Columns come from AddCols, bound by property name, not generated from the data.
            grid.AutoGenerateColumns = false;
            grid.DataSource = list.AsGeneric;
            grid.Refresh();
        }

        protected override void AddBots()
        {
            NewBotao(Strings.MioResources.Fechar, Properties.Resources.IconOk, new BotTag (new BotTag.Event_Click (botOk),  null));
        }

        private void botOk()
        {
            Close();
        }

        /// <summary>
        /// Saves the main form's active state, shows the dialog, then disposes it and restores that
        /// state.
        /// </summary>
        internal static void Run(Utilizador ut)
        {
            bool bactive = frmMain.Active;
            frmMain.Active = false;
            frmRequisicoesDocumentos form = new frmRequisicoesDocumentos(ut);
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
