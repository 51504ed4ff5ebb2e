/*
 * Shows the takeaway orders for the current station in a grid, with buttons to reprint an order's
 * ticket and to move an order to its next state. LoadGrid and RefreshGrid run the same query: a
 * new TakeawayEncomendasList filled by SelectNotEntreguesPosto with frmMain.TakeawayPostos.ID and
 * the application clock, bound with column auto-generation turned off. Changing state adds one to
 * the order's integer state and saves it, and a successful save reloads the grid. Run turns off
 * frmMain.Active while the modal dialog is open and puts the earlier value back afterwards.
 */
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.TakeawayPedido
{
    class frmTakeawayPedidos : frmBaseGrid
    {
        public frmTakeawayPedidos():base(Strings.CalteviaResources.Pedidos)
        {
        
        }

        protected override void AddCols()
        {
            // Each string argument names a property of the TakeawayEncomendas items, and with
            // AutoGenerateColumns off these four are the only columns shown.
            grid.AddCol(Strings.CalteviaResources.Pedido, "ID", Gridx2.Align.Left);
            grid.AddCol(Strings.CalteviaResources.Utilizador, "UtilizadorNome", Gridx2.Align.Left);
            grid.AddCol(Strings.CalteviaResources.Recolha, "HoraRecolhaAsStr", Gridx2.Align.Center);
            grid.AddCol(Strings.CalteviaResources.Estado, "EstadoAsStr", Gridx2.Align.Left);
        }

        protected override void ResizeColumns()
        {
            // Indices follow the AddCol order: 0 is ID, 2 is HoraRecolhaAsStr and 3 is
            // EstadoAsStr, while column 1 (UtilizadorNome) keeps the grid's own width.
            grid.Columns[0].Width = 80;
            grid.Columns[2].Width = 120;
            grid.Columns[3].Width = 120;
            

        }

        protected override void LoadGrid()
        {
            // A new list is built on every load rather than re-querying the list already bound.
            QuabeLor.Business.Takeaways.TakeawayEncomendasList list = new Business.Takeaways.TakeawayEncomendasList(Sige3.Business.Sige3AppBase.Database);
            // The first load and RefreshGrid after a state change are both filtered to this
            // station's orders.
            list.SelectNotEntreguesPosto(frmMain.TakeawayPostos.ID, Sige3.Business.Sige3AppBase.Now);

            // This is set before DataSource, so the grid does not create a column for every public
            // property of the items.
            grid.AutoGenerateColumns = false;
            grid.DataSource = list;
            grid.Refresh();
        }

        /// <summary>
        /// This is the same query and binding as LoadGrid, run after a saved state change so the
        /// grid shows the stored states and the current filter result.
        /// </summary>
        private void RefreshGrid()
        {
            QuabeLor.Business.Takeaways.TakeawayEncomendasList list = new Business.Takeaways.TakeawayEncomendasList(Sige3.Business.Sige3AppBase.Database);
            list.SelectNotEntreguesPosto(frmMain.TakeawayPostos.ID, Sige3.Business.Sige3AppBase.Now);

            grid.AutoGenerateColumns = false;
            grid.DataSource = list;
            grid.Refresh();

        }

        protected override void AddBots()
        {
            // The reprint and state buttons each carry a security action name, and Fechar has
            // none.
            NewBotao(Strings.CalteviaResources.Re_imprimir_pedido, POS.App.Properties.Resources.IconPrint, new BotTag(botImprimirPedido), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.Imprimir.ActionName, 85);

            NewBotao(Strings.CalteviaResources.Alterar_estado, POS.App.Properties.Resources.IconDocumento, new BotTag(botAlterarEstado), SecurityNS.Securities.ComprasVendasCarregamentos.Takeaway.AlterarEstado.ActionName, 85);
            NewBotao(Strings.CalteviaResources.Fechar, POS.App.Properties.Resources.IconOk, new BotTag(botOk));
        }

        /// <summary>
        /// Moves the selected order one state forward and asks for confirmation only when the order
        /// is Preparada.
        /// </summary>
        private void botAlterarEstado()
        {
            int rindx = grid.SelectedRowIndex;
            // Nothing happens when no row is selected.
            if (rindx < 0 || grid.SelectedRows.Count == 0) return;

            QuabeLor.Business.Takeaways.TakeawayEncomendas enc = (QuabeLor.Business.Takeaways.TakeawayEncomendas)grid.SelectedRows[0].DataBoundItem;

            if (enc == null) return;

            // A Preparada order moves to delivered only after the user answers Yes, and any other
            // answer leaves it unchanged.
            if (enc.Estado == Business.Takeaways.TakeawayEncomendasEstados.Preparada)
            {
                if (frmMensagem.RunYesOrNo(Strings.CalteviaResources.Sucesso, Strings.CalteviaResources.Deseja_colocar_o_pedido_como_entregue_) != DialogResult.Yes)
                    return;
            }

            // The next state is the current integer value plus one, so the order of the
            // TakeawayEncomendasEstados values sets the workflow; a value of 2 becomes 3.
            enc.EstadoAsInt += 1;

            if (enc.Update())
            {
                frmMensagem.Run(Strings.CalteviaResources.Sucesso, Strings.CalteviaResources.OperacaoEfectuadaComSucesso);
                // The grid is reloaded only after a successful Update.
                RefreshGrid();
            }
            else
            {
                frmMensagem.Run(Strings.CalteviaResources.Erro, Strings.CalteviaResources.Nao_foi_possivel_alterar_o_estado_da_encomenda);
            }
        }

        private void botImprimirPedido()
        {
            int rindx = grid.SelectedRowIndex;
            if (rindx < 0 || grid.SelectedRows.Count == 0) return;

            QuabeLor.Business.Takeaways.TakeawayEncomendas enc = (QuabeLor.Business.Takeaways.TakeawayEncomendas)grid.SelectedRows[0].DataBoundItem;

            // Prints the ticket for the selected order.
            SIGE3.Reports.Takeaways.TalaoEncomenda.Print(enc, null, true);

        }

        private void botOk()
        {
            Close();
        }

        #region static

        /// <summary>
        /// Opens the dialog modally while frmMain.Active is switched off.
        /// </summary>
        internal static bool Run()
        {

            bool active = frmMain.Active;
            frmMain.Active = false;

            frmTakeawayPedidos frm = new frmTakeawayPedidos();
            frm.ShowDialog();

            // A form shown with ShowDialog is hidden, not disposed, when it closes, so Dispose is
            // called here.
            frm.Close();
            frm.Dispose();

            frmMain.Active = active;

            // Returns true whatever the user did in the dialog.
            return true;
        }
        
        #endregion
   }
}
