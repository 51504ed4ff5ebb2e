/*
 * Lists the Z listings recorded for this computer in a grid and prints the selected one. Run loads
 * the list once, before the form is built, and LoadGrid turns each ListagemZ into one row whose
 * first cell holds the object itself. Printing goes through PrintNewVision when
 * Program.IsNewVision is set and through the ticket report otherwise.
 */
using System.Windows.Forms;
using QuabeLor.Business.Documentos.ListagensZ;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.ListagensZ {
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    internal class frmPrint : frmBaseGrid {
        private ListagemZList _list;

        public frmPrint(ListagemZList list)
            : base(QuabeLor.Strings.MioResources.ListagensZ)
        {
            _list = list;
        }

        protected override void AddCols() {
            // GetSelected casts this first cell back to ListagemZ, so the object must stay in
            // column 0.
            grid.AddCol(QuabeLor.Strings.MioResources.Obj, false);
            grid.AddCol(QuabeLor.Strings.MioResources.Data, Gridx2.Align.Center);
            grid.AddCol(QuabeLor.Strings.MioResources.Numero, Gridx2.Align.Center);
            grid.AddCol(QuabeLor.Strings.MioResources.Operador, Gridx2.Align.Center);
            grid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        protected override void ResizeColumns() {
        }

        protected override void LoadGrid() {
            foreach (ListagemZ l in _list) grid.Rows.Add(l, l.DataAsStr, l.Num, l.OperadorNome);
        }

        private ListagemZ GetSelected() {
            // Zero selected rows and several selected rows both give null, which Imprimir answers
            // with a beep.
            if (grid.SelectedRows.Count != 1) return null;
            return (ListagemZ)grid.SelectedRows[0].Cells[0].Value;
        }

        protected override void AddBots() {
            NewBotao(QuabeLor.Strings.MioResources.Imprimir, Resources.IconPrint, new BotTag(Imprimir, null));
            NewBotao(QuabeLor.Strings.MioResources.Fechar, Resources.IconCancel, new BotTag(Fechar, null));
        }

        private void Imprimir() {
            ListagemZ l = GetSelected();
            if (l == null) {
                System.Console.Beep();
            }
            else if (Program.IsNewVision) {
                QuabeLor.NewVision.PrintNewVision.Print(l);
            }
            else QuabeLor.SIGE3.Reports.ListagemZ.ListagemZTicket.Print(l);
        }

        private void Fechar() {
            Close();
        }

        internal static void Run() {
            // The list is read only here, so listings created while the dialog is open appear only
            // after Run is called again.
            ListagemZList list = ListagemZList.SelectByPosto(QuabeLor.Sige3.Business.Sige3AppBase.Database, QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer);
            frmPrint f1 = new frmPrint(list);
            f1.TimeOutOn();
            f1.ShowDialog();
        }
    }
}
