/*
 * Handles an incremental delivery: a grid bound to the products that still have a balance, where
 * the user marks rows to deliver and then confirms them. Entregar paints the selected row green
 * and Anular restores the grid's default colour. Confirmar treats green rows as the selection,
 * records one unit for each of them, and then reloads the grid. The static Run overloads resolve a
 * delivery from a scanned code or take one directly, open a session for its user, and show the
 * form modally.
 */
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmEntregaParcial : frmBaseGrid
    {
        /// <summary>
        /// Run sets this field after construction and before ShowDialog, because LoadGrid needs it
        /// to build the list.
        /// </summary>
        private EntregaIncremental entregaIncremental;
        private Color DefaultCellColor;

        //---------------------------------------------------

        public frmEntregaParcial()
            : base(Strings.MioResources.Entrega_incremental)
        {
        }
        //-------------------------------------------
        protected override void AddCols()
        {
            grid.AddCol(Strings.MioResources.Produto, "DisplayName", Gridx2.Align.Left);
            grid.AddCol(Strings.MioResources.Quantidade, "Quantidade", Gridx2.Align.Center);
        }
        protected override void ResizeColumns()
        {
            grid.Columns[0].Width = 80;
            grid.Columns[1].Width = 20;
        }
        protected override void LoadGrid()
        {
            // The ungrouped list is bound through DataSource with column generation turned off, so
            // only the DisplayName and Quantidade columns from AddCols are shown.
            var lista = entregaIncremental.GetProdutosComSaldoValidade().GetDesagrupado();
            this.grid.AutoGenerateColumns = false;
            this.grid.DataSource = lista;
            this.grid.Refresh();
        }
        protected override void AddBots()
        {
            NewBotao(MioResources.Cancel, Resources.IconOk, new QuabeLor.SIGE3.POS.App.Components.BotTag(botOk));
            NewBotao(MioResources.Entregar, Resources.IconOk, new QuabeLor.SIGE3.POS.App.Components.BotTag(Entregar));
            NewBotao(MioResources.Anular, Resources.IconOk, new QuabeLor.SIGE3.POS.App.Components.BotTag(Anular));
            NewBotao(MioResources.Confirmar, Resources.IconOk, new QuabeLor.SIGE3.POS.App.Components.BotTag(Confirmar));
            NewBotao(MioResources.Entregar_tudo, Resources.IconOk, new QuabeLor.SIGE3.POS.App.Components.BotTag(EntregarTudo));
        }
        private void botOk()
        {
            this.Close();
        }
        private void Entregar()
        {
            // The green background is the only record that a row is marked, and Confirmar reads it
            // back.
            this.FirstSelectedRow.DefaultCellStyle.BackColor = Color.Green;
        }
        private void EntregarTudo()
        {
            this.entregaIncremental.EntregarTudo();
        }
        private void Anular()
        {
            this.FirstSelectedRow.DefaultCellStyle.BackColor = this.grid.DefaultCellStyle.BackColor;
        }
        private void Confirmar()
        {
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                // Each green row yields exactly one call of Intregar(1), so a row counts as one
                // unit whatever its quantity.
                if (row.DefaultCellStyle.BackColor == Color.Green)
                {
                    var entIncDetalhe = row.DataBoundItem as EntregaIncrementalDetalhe;
                    entIncDetalhe.Intregar(1);
                }
            }
            this.LoadGrid();
        }

        //*******************************************************
        internal static void Run(string codigo)
        {
            if (string.IsNullOrEmpty(codigo))
                return;
            //extrair o numero entre as letras de identificacao
            int ind1 = codigo.ToUpper().IndexOf("D");
            int ind2 = codigo.ToUpper().LastIndexOf("D");

            if (ind1 != -1)
                codigo = codigo.Substring(ind1+1);
            // When there is only one "D", as in "D45", ind1 equals ind2, so only the prefix is
            // dropped and "45" is left; without any "D" the whole text is parsed.
            if (ind2 != -1 && ind2 > ind1)
                codigo = codigo.Remove(ind2 - (ind1+1));

            int id;
            // Text that is not a number, or an id with no matching delivery, returns without any
            // message.
            if (int.TryParse(codigo, out id))
            {
                var ei = QuabeLor.Business.EntregaIncrementals.EntregaIncremental.GetByID(id);
                if (ei != null)
                    Run(ei);
            }
        }

        internal static void Run(QuabeLor.Business.EntregaIncrementals.EntregaIncremental ei)
        {
            // A delivery without a user shows a message and never opens the form or a session.
            if (ei.Utilizador == null)
            {
                frmMensagem.Run(Strings.MioResources.Entrega, Strings.MioResources.Sem_utilizador);
                return;
            }
            // The session is opened for the delivery's user before the form is built and shown.
            frmMain.SessionOpenEntrega(ei.Utilizador);

            var tmpall = frmMain.Active; frmMain.Active = false;
            frmEntregaParcial frm = new frmEntregaParcial();
            frm.entregaIncremental = ei;
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = tmpall;
        }
    }
}
