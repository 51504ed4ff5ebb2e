/*
 * Lets the operator pick a client. The grid holds every third party of type Cliente, sorted by
 * name, with the object in column 0, then the name and NIF. The constructor is private, so forms
 * are created only through Run, which shows the dialog and returns the UserSearchResult set by OK
 * or Cancel. OK with no row selected behaves like Cancel and gives an empty result.
 */
using QuabeLor.Business.Terceiros;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using QuabeLor.Types.Enums2;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    class frmTerceiro : frmBaseGrid
    {
        private UserSearchResult result;

        private frmTerceiro()
            : base(MioResources.EscolherCliente)
        {
        }

        protected override void LoadGrid()
        {
            OrdemLista = false;
            TerceiroList lst = TerceiroList.GetByTipo(TerceiroTipos.Cliente);
            // Sorting happens in the list itself, and the rows are added in that order.
            lst.SortByNome();
            foreach (Terceiro item in lst)
                grid.Rows.Add(item, item.Nome, item.NIF);
        }

        protected override void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Nome, Gridx2.Align.Left);
            grid.AddCol(MioResources.NIF, Gridx2.Align.Center);
        }

        protected override void ResizeColumns()
        {

        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Ok, Properties.Resources.IconOk, new BotTag(botOk));
            NewBotao(MioResources.Cancel, Properties.Resources.IconCancel, new BotTag(botCancel));
        }

        private Terceiro GetSelected()
        {
            int sel = grid.SelectedRowIndex;
            // A negative index means no row is selected, and null is returned.
            return sel < 0 ? null : grid[0, sel].Value as Terceiro;
        }

        private void botOk()
        {
            Terceiro utilizador = GetSelected();
            if (utilizador == null)
            {
                botCancel();
                return;
            }

            // The result wraps the chosen client, not a user.
            result = new UserSearchResult(utilizador);
            Close();

        }

        private void botCancel()
        {
            result = new UserSearchResult();
            Close();
        }

        internal static UserSearchResult Run()
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmTerceiro frm = new frmTerceiro();
            frm.ShowDialog();
            // The result is copied out before Close and Dispose, and the main form's Active flag
            // is restored first.
            frmMain.Active = active;
            UserSearchResult res = frm.result;
            frm.Close();
            frm.Dispose();
            return res;
        }
    }
}
