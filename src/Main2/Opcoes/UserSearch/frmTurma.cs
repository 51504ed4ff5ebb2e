/*
 * Lists the classes that belong to a given user group, ordered by year, and lets the operator
 * choose one. OK then opens frmUser for that class, and the user picked there becomes this form's
 * result. Cancel, or OK with nothing selected, returns an empty UserSearchResult. frmGrupo reaches
 * this form for Alunos groups.
 */
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using QuabeLor.Types.Enums2;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    class frmTurma : frmBaseGrid
    {
        /// <summary>
        /// The group whose classes are listed. LoadGrid reads its Database and uses it in the
        /// query, so it must not be null.
        /// </summary>
        private UtilizadorGrupo _grupo;
        private UserSearchResult result;

        public frmTurma(UtilizadorGrupo grupo)
            : base(MioResources.EscolherTurma)
        {
            _grupo = grupo;
        }

        protected override void LoadGrid()
        {
            OrdemLista = false;
            // The list is built on the group's own database before filtering by that group.
            TurmaList lst = new TurmaList(_grupo.Database);
            lst.SelectByGrupo(_grupo);
            lst.SortByAno();
            foreach (Turma item in lst)
                grid.Rows.Add(item, item.AnoNome, item.Nome);
        }

        protected override void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Ano, Gridx2.Align.Center);
            grid.AddCol(MioResources.Turma, Gridx2.Align.Center);
        }

        protected override void ResizeColumns()
        {

        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Ok, Properties.Resources.IconOk, new BotTag(botOk));
            NewBotao(MioResources.Cancel, Properties.Resources.IconCancel, new BotTag(botCancel));
        }

        private Turma GetSelected()
        {
            int sel = grid.SelectedRowIndex;
            return sel < 0 ? null : grid[0, sel].Value as Turma;
        }

        private void botOk()
        {
            Turma utilizador = GetSelected();
            if (utilizador == null)
            {
                botCancel();
                return;
            }

            // The nested user picker runs while this dialog is still open. Its result, empty or
            // not, is passed straight through.
            result = frmUser.Run(utilizador);
            Close();

        }
        private void botCancel()
        {
            result = new UserSearchResult();
            Close();
        }

        internal static UserSearchResult Run(UtilizadorGrupo grupo)
        {
            bool active = frmMain.Active;
            // The main form's Active flag is turned off during the dialog and put back afterwards.
            frmMain.Active = false;
            frmTurma frm = new frmTurma(grupo);
            frm.ShowDialog();
            frmMain.Active = active;
            UserSearchResult res=frm.result;
            return res;
        }
    }
}
