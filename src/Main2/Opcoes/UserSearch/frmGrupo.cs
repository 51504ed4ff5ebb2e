/*
 * Lets the operator pick a user group and then a user from it, returning the choice as a
 * UserSearchResult. Groups from the application database fill a grid, and the first column holds
 * the group object itself, which OK reads back. For an Alunos group the class picker frmTurma runs
 * first when its action is available; otherwise frmUser runs directly. Whatever the nested picker
 * returns becomes this form's result. Cancel, or OK with no row selected, yields an empty
 * UserSearchResult.
 */
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System;
using QuabeLor.Types.Enums2;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    class frmGrupo : frmBaseGrid
    {
        /// <summary>
        /// Set by botOk or botCancel just before Close, and read by Run once ShowDialog returns.
        /// </summary>
        private UserSearchResult result;

        public frmGrupo()
            : base(MioResources.EscolherGrupo)
        {
        }

        protected override void LoadGrid()
        {
            OrdemLista = false;
            var grupos=UtilizadorGrupoList.SelectAll(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            // Groups with BloqueiaPOS set are skipped, so they never appear in the list. The row
            // values follow the column order set in AddCols.
            foreach (UtilizadorGrupo item in grupos)
                if (item.BloqueiaPOS==false)
                    grid.Rows.Add(item, item.Nome);
        }

        protected override void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Grupo, Gridx2.Align.Left);
        }

        protected override void ResizeColumns()
        {

        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Ok, Properties.Resources.IconOk, new BotTag(botOk));
            NewBotao(MioResources.Cancel, Properties.Resources.IconCancel, new BotTag(botCancel));
        }

        private UtilizadorGrupo GetGrupoSelected()
        {
            int sel = grid.SelectedRowIndex;
            // A negative index means no row is selected, and null is returned. The 'as' cast also
            // gives null if column 0 holds anything but a group.
            return sel < 0 ? null : grid[0, sel].Value as UtilizadorGrupo;
        }

        private void botOk()
        {            
            var grupo = GetGrupoSelected();
            // With no group chosen, OK acts exactly like Cancel.
            if (grupo == null)
            {
                botCancel();
                return;
            }

            switch (grupo.Tipo)
            {
                case UtilizadorGrupoTipos.Alunos:
                    // When the class action is available, the chain is group, then class, then
                    // user. Otherwise students are picked straight from the group.
                    if (SecurityNS.Securities.Utilizadores.Turma.Action.Disponivel)
                        result = frmTurma.Run(grupo);
                    else
                        result = frmUser.Run(grupo);
                    break;
                default:
                    result = frmUser.Run(grupo);
                    break;
            }
            Close();
        }

        private void botCancel()
        {
            result = new UserSearchResult();
            Close();
        }

        
        internal static UserSearchResult Run()
        {
            // The main form's Active flag is turned off while this modal dialog runs and restored
            // to its earlier value afterwards, so nested calls keep the caller's state.
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmGrupo frm = new frmGrupo();
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = active;
            return frm.result;
        }
    }
}
