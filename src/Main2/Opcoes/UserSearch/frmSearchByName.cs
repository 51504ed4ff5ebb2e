/*
 * Searches users whose name contains the typed text and lists them in a grid. The operator can
 * pick one, and, when the POS parameters allow it, can give a selected user who has no card a new
 * RF card. InitDesktop builds a text box row at the top, with the grid 60 pixels below it;
 * ResizeDesktop keeps that 60-pixel offset. The grid loads again on the search button and after a
 * card is created. Selection changes rerun the button testers, because CartaoRFTest depends on the
 * selected row. Run shows the form modally and returns the UserSearchResult that botOk or
 * botCancel set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using QuabeLor;
using QuabeLor.Forms;

using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;

using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Forms.NewForms;
using QuabeLor.Business.Cartoes;
using QuabeLor.Types.Enums2;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    /// <summary>
    /// Pesquisa utilizadores pelo nome
    /// </summary>
    public class frmSearchByName: frmBase
    {
        #region Variáveis Private
        QuabeLor.Forms.NewForms.CommonControls.CTextBox tb;
        QuabeLor.Forms.NewForms.CommonControls.CButton cb;

        Gridx2 grid;
        UserSearchResult result;

        #endregion

        #region Construtores Public

        public frmSearchByName()
            : base(MioResources.EscolherUtilizador)
        {
        }
        
        #endregion

        #region Métodos Public
        /// <summary>
        /// AddCols must run before LoadGrid, because the rows are added in the column order it
        /// defines.
        /// </summary>
        protected override void InitDesktop()
        {
            InitTextBox();
            grid = new Gridx2();
            AddCols();
            grid.Location = new Point(0, 60);
            grid.ChangeSelecion += grid_ChangeSelecion;
            LoadGrid();

            // The window is placed 10 pixels from the top and left.
            this.Top = 10;
            this.Left = 10;

            panelDesktop.Controls.Add(grid);
            grid.Refresh();
        }
        /// <summary>
        /// CartaoRFTest gives a different answer for each selected row, so the testers are rerun on
        /// every selection change.
        /// </summary>
        void grid_ChangeSelecion()
        {
            RunTesters();
        }

        private void InitTextBox()
        {

            // The layout is the label at x=10, the 400-pixel text box at x=120, and the 50x50
            // search button at 120+400+10=530, all on the top row.
            QuabeLor.Forms.NewForms.CommonControls.CLabel laNome = new QuabeLor.Forms.NewForms.CommonControls.CLabel();
            laNome.Text = MioResources.Nome;
            laNome.Top = 0;
            laNome.Left = 10;
            laNome.Font = new Font("Arial", 16, FontStyle.Regular);
            panelDesktop.Controls.Add(laNome);

            tb = new QuabeLor.Forms.NewForms.CommonControls.CTextBox();
            tb.Top = 0;
            tb.Left = 120;
            tb.Width = 400;
            tb.DoubleClick += new EventHandler(tb_DoubleClick);
            tb.Font = new Font("Arial", 20, FontStyle.Regular);
            panelDesktop.Controls.Add(tb);

            cb = new QuabeLor.Forms.NewForms.CommonControls.CButton();
            cb.Size = new Size(50, 50);
            cb.Top = tb.Top;
            cb.Icone = QuabeLor.Resources.Properties.Resources.find;
            cb.Left = tb.Left + tb.Width + 10;
            cb.Click += new EventHandler(cb_Click);
            panelDesktop.Controls.Add(cb);
        }

        void tb_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the box opens an on-screen keyboard that starts with the current
            // text. The box is updated only when the keyboard dialog returns OK, so cancelling
            // keeps the old text.
            Keyboard tc = new Keyboard((sender as QuabeLor.Forms.NewForms.CommonControls.CTextBox).Text);
            DialogResult insert = QuabeLor.Forms.NewForms.Dialog.ShowControl(tc, BackColor);
            if (insert == System.Windows.Forms.DialogResult.OK)
                (sender as QuabeLor.Forms.NewForms.CommonControls.CTextBox).Text = tc.ValorStr;
        }

        private void cb_Click(object sender, EventArgs e)
        {
            LoadGrid();
        }

        /// <summary>
        /// Carrega a lista de utilizadores cujo nome contém o texto pesquisado
        /// </summary>
        protected void LoadGrid()
        {
            // The grid is cleared first, so an empty search box leaves it empty instead of listing
            // every user.
            grid.Rows.Clear();
            if (string.IsNullOrEmpty(tb.Text)) return;

            // The text is wrapped in % wildcards, so "Ana" becomes "%Ana%" and matches any name
            // that contains it.
            UtilizadorList lst = UtilizadorList.SelectByNomes("%" + tb.Text + "%");
            foreach (var item in lst)
                grid.Rows.Add(item, item.Processo, item.CardNumberAsStr, item.Nome, item.NContribuinte, item.GrupoNome);
        }

        protected override void AddBots()
        {
            // The card button is added only when the POS parameter allows it. Its BotTag pairs the
            // CartaoRF action with the CartaoRFTest check.
            if (QuabeLor.Business.MioApplication.SIGE.POS.Params.PermiteAssocaiarCartaoRF)
                NewBotao(MioResources.CriarCartao, QuabeLor.Resources.Properties.Resources.CartaoRF, new BotTag(CartaoRF, CartaoRFTest));

            NewBotao(MioResources.Ok, Properties.Resources.IconOk, new BotTag(botOk));
            NewBotao(MioResources.Cancel, Properties.Resources.IconCancel, new BotTag(botCancel));
        }

        private void CartaoRF()
        {
            Utilizador utilizador = GetSelected();
            if (utilizador == null) return;
            // Users who already have a card are left unchanged. This is the same guard
            // CartaoRFTest applies.
            if (utilizador.Cartao != null) return;
            Cartao cartao = new Cartao(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            // The new card takes the next card number, starts in the Inutilizada state with type
            // RF and validity turned off, and is then assigned to the user.
            cartao.CardNumber = Cartao.GetNextCardNumber();
            cartao.Estado = CartaoEstados.Inutilizada;
            cartao.Tipo = CartaoTipoList.GetByTipo((int)CartaoTipos.RF);
            cartao.ValidadeActiva = false;
            cartao.Atribuir(utilizador, null);
            // The grid is reloaded so the card column shows the new number. This also rebuilds the
            // selection.
            LoadGrid();
        }

        private bool CartaoRFTest()
        {
            Utilizador utilizador = GetSelected();
            if (utilizador == null) return false;
            if (utilizador.Cartao != null) return false;
            return true;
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

        private Utilizador GetSelected()
        {
            int sel = grid.SelectedRowIndex;
            return sel < 0 ? null : grid[0, sel].Value as Utilizador;
        }
        private void botCancel()
        {
            result = new UserSearchResult();
            Close();
        }

        protected override void ResizeDesktop()
        {
            grid.Width = panelDesktop.Width;
            grid.Height = panelDesktop.Height - 60;

            // After sizing the grid, columns 1 and 2 (Processo and Cartao) are fixed at 100
            // pixels.
            grid.Columns[1].Width = 100;
            grid.Columns[2].Width = 100;
        }
        protected void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            // The width figures 15, 15, 30, 15 and 25 add up to 100. Column 0 holds the Utilizador
            // object that GetSelected reads back.
            grid.AddCol(MioResources.Processo, Gridx2.Align.Left, 15);
            grid.AddCol(MioResources.Cartao, Gridx2.Align.Left, 15);
            grid.AddCol(MioResources.Nome, Gridx2.Align.Left, 30);
            grid.AddCol(MioResources.NIF, Gridx2.Align.Left, 15);
            grid.AddCol(MioResources.Grupo, Gridx2.Align.Left, 25);
        }

        #endregion
        /// <summary>
        /// Active is saved and turned off on the main form for the life of the dialog, then
        /// restored.
        /// </summary>
        internal static UserSearchResult Run()
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmSearchByName frm = new frmSearchByName();
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = active;
            return frm.result;
        }
    }
}
