/*
 * Lists in a grid the messages addressed to one Utilizador, showing state, sender, subject and
 * received date. LoadGrid queries MensagemDestinoList by recipient in that user's database and
 * binds the result. The read button marks the selected message with the application's current time
 * through SetLida and opens it in frmMensagensView. The delete button deletes it and reloads the
 * grid. Run sizes the form to the main desktop, calls TimeOutOn and clears frmMain.Active around
 * the dialog.
 */
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System.Resources;
using BusinessLayer;

using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Strings;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmMensagens : frmBaseGrid
    {
        Utilizador ut;
        public frmMensagens(Utilizador ut)
            : base(MioResources.Mensagens)
        {
            this.ut = ut;
        }

        /// <summary>
        /// The column order here must match the index-based widths in ResizeColumns: state, sender,
        /// subject, date.
        /// </summary>
        protected override void AddCols()
        {
            grid.AddCol("", "Estado", Gridx2.Align.Left);
            grid.AddCol(MioResources.De, "NomeDe", Gridx2.Align.Left);
            grid.AddCol(MioResources.Assunto, "Assunto", Gridx2.Align.Left);
            grid.AddCol(MioResources.Data, "Recebido", Gridx2.Align.Center);
        }
        protected override void  ResizeColumns()
        {
            grid.Columns[0].Width = 20;
            grid.Columns[1].Width = 120;
            grid.Columns[2].Width = 120;
            grid.Columns[3].Width = 80;
        }
        
        protected override void LoadGrid()
        {
            // Queries through the user's own Database, not the application-wide one.
            MensagemDestinoList mdl = new MensagemDestinoList(ut.Database);
            mdl.SelectByDestinatario(ut);
            grid.AutoGenerateColumns = false;
            grid.DataSource = mdl.AsGeneric;
            grid.Refresh();
        }
        protected override void AddBots()
        {
            NewBotao(MioResources.Ler, Resources.IconDocumento, new BotTag(botView));
            NewBotao(MioResources.Eliminar, Resources.IconExtornar, new BotTag(botEliminar), SecurityNS.Securities.Sistema.Mensagens.EliminarMensagens.ActionName);
            NewBotao(MioResources.Fechar, Resources.IconOk, new BotTag(botOk));
        }
        private void botView()
        {
            // A negative SelectedRowIndex means no row is selected, so the button does nothing.
            int res = grid.SelectedRowIndex;
            if (res < 0)
                return;
            MensagemDestino md = (MensagemDestino)grid.SelectedRows[0].DataBoundItem;
            // Marks the message read before showing it. The grid is not reloaded here.
            md.SetLida(Sige3AppBase.Now);
            frmMensagensView.Run(md);
        }
        private void botEliminar()
        {
            int res = grid.SelectedRowIndex;
            if (res < 0)
                return;
            // Both actions take the message object bound to the first selected row.
            MensagemDestino md = (MensagemDestino)grid.SelectedRows[0].DataBoundItem;
            md.Delete();
            // Reloads from the database so the deleted row leaves the grid.
            LoadGrid();
            
        }
        private void botOk()
        {
            Close();
        }

        /// <summary>
        /// Positions the form over the main form's desktop area. TimeOutOn is called before
        /// ShowDialog, and Active is restored after disposal.
        /// </summary>
        internal static void Run(Utilizador ut)
        {
            bool fres = frmMain.Active;
            frmMain.Active = false;
            frmMensagens frm = new frmMensagens(ut);
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();

        
            frm.TimeOutOn();
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = fres;
        }

    }
}
