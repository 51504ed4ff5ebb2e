/*
 * Shows the users of either a group or a class, sorted by name with their card numbers, and
 * returns the chosen one as a UserSearchResult. Each public constructor sets exactly one of _grupo
 * or _turma. LoadGrid uses the class query when _turma is set and the group query otherwise. The
 * two Run overloads match the two constructors: frmGrupo calls the group one, and frmTurma calls
 * the class one. Cancel, or OK with nothing selected, gives an empty result.
 */
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Business.Turmas;
using QuabeLor.Types.Enums2;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    class frmUser : frmBaseGrid
    {
        /// <summary>
        /// Used only when _turma is null.
        /// </summary>
        private UtilizadorGrupo _grupo;
        private Turma _turma;
        private UserSearchResult result;

        /// <summary>
        /// Private, so every form gets its title here and is then given a group or a class through
        /// the public constructors.
        /// </summary>
        private frmUser()
            : base(MioResources.EscolherUtilizador)
        {
        }

        public frmUser(UtilizadorGrupo grupo)
            : this()
        {
            _grupo = grupo;
        }

        public frmUser(Turma turma)
            : this()
        {
            _turma = turma;
        }

        protected override void LoadGrid()
        {
            OrdemLista = false;
            UtilizadorList lst;

            // A set class takes precedence over the group. A form built from a Turma has a null
            // _grupo.
            if (_turma == null)
                lst = UtilizadorList.SelectByGrupoComCartao(Sige3AppBase.Database, _grupo);
            else
                lst = UtilizadorList.SelectByTurmaComCartao(Sige3AppBase.Database, _turma);

            lst.SortByNome();
            foreach (Utilizador item in lst)
                grid.Rows.Add(item, item.Nome, item.CardNumberAsStr);
        }

        protected override void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Nome, Gridx2.Align.Left);
            grid.AddCol(MioResources.Cartao, Gridx2.Align.Center);
        }

        protected override void ResizeColumns()
        {

        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Ok, Properties.Resources.IconOk, new BotTag(botOk));
            NewBotao(MioResources.Cancel, Properties.Resources.IconCancel, new BotTag(botCancel));
        }

        private Utilizador GetSelected()
        {
            int sel = grid.SelectedRowIndex;
            // A negative index means no row is selected, and null is returned.
            return sel < 0 ? null : grid[0, sel].Value as Utilizador;
        }
        private void botOk()
        {
            Utilizador utilizador = GetSelected();
            // With no user chosen, OK acts exactly like Cancel.
            if (utilizador == null)
            {
                botCancel();
                return;
            }

            result = new UserSearchResult(utilizador);            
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
            frmMain.Active = false;
            frmUser frm = new frmUser(grupo);
            frm.ShowDialog();
            // Active is restored and the result is copied out before the form is closed and
            // disposed.
            frmMain.Active = active;
            UserSearchResult res=frm.result;
            frm.Close();
            frm.Dispose();
            return res;
        }

        /// <summary>
        /// Same as the group overload, except the list is built from the class.
        /// </summary>
        internal static UserSearchResult Run(Turma turma)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmUser frm = new frmUser(turma);
            frm.ShowDialog();
            frmMain.Active = active;
            UserSearchResult res=frm.result;
            frm.Close();
            frm.Dispose();
            return res;
        }
    }
}
