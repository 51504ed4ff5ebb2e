/*
 * Shows the lines of a point-of-sale session in a read-only, full-row-select grid, with an
 * optional row of buttons underneath for changing the selected line's quantity or price. The
 * constructor builds the button panel first and the grid panel second, and whenever the grid
 * selection changes each button is enabled or disabled. ResizePanel must place the buttons before
 * sizing the grid, because the grid's height is taken from the button panel's top edge.
 * RefreshPanel rebuilds the rows from Linhas, and both button actions rebuild them again after
 * their dialog closes. Each row keeps its source object in a hidden first column so it can be read
 * back later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Strings;
using Params = QuabeLor.Business.MioApplication.SIGE.POS.Params;
using System.Drawing.Imaging;
using QuabeLor.Business;
using QuabeLor.Business.Stocks;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.SIGE3;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business.Hardware;
using QuabeLor.Hardware;
using QuabeLor.Utils;
using POSPanel = QuabeLor.SIGE3.POS.App.Components.POSPanel;
using QuabeLor.Business.Utilizadores.Refeicoes;
using QuabeLor.Data.Sige3;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    class PanelGridFactura : POSPanel
    {

        /// <summary>
        /// Button size and gap in pixels; NewBot reads these when it places each button, and
        /// ResizePanelBots recomputes botWidth.
        /// </summary>
        int botWidth = 65;
        int botHeight = 65;
        int botMargin = 3;

        readonly bool _withbots;
        POSPanel PanelGridFacturax;
        gridx grid;
        POSPanel panelBots;

        /// <summary>
        /// Source lines for RefreshGrid; while this is null, a refresh leaves the grid as it is.
        /// </summary>
        public List<PosSessionProdutc> Linhas { get; set; }

        public PanelGridFactura(bool withbots = true, string titulo="")
        {
            this._withbots = withbots;
            this.Titulo = titulo;
            InitPanel();
            // Subscribed only after InitPanel, because the grid does not exist until InitGrid has
            // run.
            grid.SelectionChanged += grid_SelectionChanged;
        }

        void grid_SelectionChanged(object sender, EventArgs e)
        {
            RunTester();
        }

        public void RunTester()
        {
            // Skips the button check until the grid panel exists.
            if (PanelGridFacturax != null) PanelBotsRunTester();
        }

        protected void InitPanel()
        {
            this.drawBorderLine = true;
            // Buttons are created first so that resizing can read panelBots.Top later.
            if (_withbots) InitPanelBots();
            InitPanelGridFacturax();
        }

        public void ResizePanel()
        {
            // Order matters: the grid panel's height depends on where ResizePanelBots put the
            // buttons.
            if (_withbots) ResizePanelBots();
            ResizePanelGridFacturax();
        }

        public void RefreshPanel()
        {
            ResizePanel();
            RefreshPanelGridFacturax();
        }

        protected void InitPanelGridFacturax()
        {
            PanelGridFacturax = new POSPanel();
            Controls.Add(PanelGridFacturax);
            InitGrid();
        }

        protected void ResizePanelGridFacturax()
        {
            SuspendLayout();
            PanelGridFacturax.Location = new Point(10, 10);
            PanelGridFacturax.Width = Width - 20;
            // Leaves a 10-pixel margin above the button panel and a 10-pixel margin at the top;
            // without buttons the grid panel fills the height minus 20.
            if (_withbots)
                PanelGridFacturax.Height = panelBots.Top - 20;
            else
                PanelGridFacturax.Height = Height - 20;

            ResizeGrid();
            ResumeLayout();
        }

        protected void RefreshPanelGridFacturax()
        {
            RefreshGrid();
        }

        void InitGrid()
        {
            SuspendLayout();

            grid = new gridx();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.ArrowsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            grid.ColumnHeadersHeight = 40;
            // Column 0 holds the PosSessionProdutc object itself, column 1 the quantity, column 2
            // the description, and columns 3 and 4 the totals; GetSelected and the button actions
            // read column 0 by index, so this order must stay fixed.
            grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            NewCol(CalteviaResources.Obj),
            NewCol(CalteviaResources.Qtd),
            NewCol(CalteviaResources.Produto),
            NewCol(CalteviaResources.Total),
            NewCol(CalteviaResources.Sub)});

            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            grid.DefaultCellStyle = dataGridViewCellStyle4;

            grid.MultiSelect = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DimGray;
            grid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            grid.RowTemplate.Height = 40;
            grid.ScrollBars = ScrollBars.Vertical;

            grid.Scroll += new ScrollEventHandler(grid_Scroll);

            grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // The object column is never shown; the second total column stays hidden until
            // ResizeGrid sees SessionTotal2.
            grid.Columns[0].Visible = false;
            grid.Columns[4].Visible = false;

            PanelGridFacturax.Controls.Add(grid);

            ResumeLayout();
        }

        void grid_Scroll(object sender, ScrollEventArgs e)
        {
            // Per the existing note, an OldValue of 0 marks rows being added or removed, so the
            // selection is only moved on real user scrolling.
            if (e.OldValue != 0) // 0 =>inserting/removing the items
            {
                if (grid.Rows.Count > 0 && grid.FirstDisplayedCell != null)
                {
                    int c = grid.DisplayedRowCount(false);
                    int i = grid.FirstDisplayedCell.RowIndex;

                    // Leaves the selection alone when it is already inside the visible window;
                    // otherwise it is pulled into view.
                    if (grid.SelectedRowIndex > i && grid.SelectedRowIndex < c + i) return;

                    // Scrolling up selects the last visible row and scrolling down selects the
                    // first, e.g. with row 10 first shown and 8 rows visible, scrolling up selects
                    // row 17.
                    if (e.OldValue > e.NewValue)//decrementing line index
                    {
                        int i2 = c + i - 1;
                        grid.Rows[i2].Selected = true;
                    }
                    else
                        grid.Rows[i].Selected = true;
                }
            }
        }

        DataGridViewTextBoxColumn NewCol(string texto)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = texto;
            // The header text is also used as the column name, so two columns with the same text
            // would share a name.
            col.Name = texto;
            col.ReadOnly = true;
            col.Visible = true;
            return col;
        }

        private void ResizeGrid()
        {

            grid.SuspendLayout();

            if (grid.Columns.Count > 0)
            {
                // The first total column is shown only while a session exists; the second depends
                // on SessionTotal2.
                grid.Columns[3].Visible = (frmMain.Session != null);
                grid.Columns[4].Visible = frmMain.SessionTotal2;

                grid.Location = new Point(0, 10);
                grid.Width = PanelGridFacturax.Width;
                grid.Height = PanelGridFacturax.Height - 10;

                grid.Columns[1].Width = 40;
                grid.Columns[3].Width = Params.GridTotalsWidth;
                grid.Columns[4].Width = Params.GridTotalsWidth;


                // The product column takes the width left over; e.g. a 400-pixel grid with
                // GridTotalsWidth 80 gives 400-40-80 = 280 for one total, or 200 when both totals
                // are shown.
                if (frmMain.SessionTotal2)
                    grid.Columns[2].Width = grid.Width  - grid.Columns[1].Width - grid.Columns[3].Width - grid.Columns[4].Width;
                else
                    grid.Columns[2].Width = grid.Width  - grid.Columns[1].Width - grid.Columns[3].Width;
            }
            grid.ResumeLayout(true);
        }

        public void SelectFirstRow()
        {
            if (grid==null) return;
            if (grid.RowCount == 0) return;
            grid.SelectedRowIndex = 0;
        }

        public void SelectLastRow()
        {
            if (grid == null) return;
            if (grid.RowCount == 0) return;
            grid.SelectedRowIndex = grid.RowCount - 1;
        }

        private void RefreshGrid()
        {
            if (Linhas == null) return;
            grid.SuspendLayout();
            // The selected index is saved before Clear and put back only if the new row count
            // still covers it.
            int sel = grid.SelectedRowIndex;
            grid.Rows.Clear();
            for (int i = 0; i < Linhas.Count; i++)
            {
                PosSessionProdutc row = Linhas[i];

                // Reset on every pass, so the header is rewritten even when the rows have not
                // changed.
                grid.Columns[3].HeaderText = CalteviaResources.Total;

                // With SessionTotal2 each row fills both total columns; otherwise the fifth cell
                // is left empty.
                if (frmMain.SessionTotal2)
                    grid.Rows.Add(row, row.Quant, row.Descricao, row.Total1AsStr, row.Total2AsStr);
                else
                    grid.Rows.Add(row, row.Quant, row.Descricao, row.TotalAsStr);
            }

            if (sel < grid.Rows.Count) grid.SelectedRowIndex = sel;

            grid.ResumeLayout();

        }

        void InitPanelBots()
        {
            SuspendLayout();

            // Calling this again replaces the earlier panel and disposes it instead of adding a
            // second one.
            if (panelBots != null)
            {
                Controls.Remove(panelBots);
                panelBots.Dispose();
            }
            panelBots = new POSPanel();

            // The x values 2 and 3 are slot indexes, so with the initial size the buttons sit at
            // 136 and 204 pixels, and NewBot widens the panel to 269.
            NewBot(2, 0, CalteviaResources.Alterar_quant, Properties.Resources.IconAlterarQuantidade , new BotTag(EditQuantClick, EditQuantTest),"");
            // The second button carries a security action name, while the quantity button passes
            // an empty string and so gets no CommandKey.
            NewBot(3, 0, CalteviaResources.Alterar_preco, Properties.Resources.IconMoney   , new BotTag(AlterarPreco, AlterarPrecoTest),SecurityNS.Securities.ComprasVendasCarregamentos.POSAlterarPreco.ActionName );

            Controls.Add(panelBots);

            ResumeLayout();
        }

        private void ResizePanelBots()
        {
            SuspendLayout();

            int bots = panelBots.Controls.Count;
            // With no buttons there is nothing to lay out; this return also skips the ResumeLayout
            // below.
            if (bots == 0) return;

            // Splits the width minus margins evenly; e.g. a width of 300 with 2 buttons gives
            // (300-20-3)/2 = 138.
            botWidth = (Width - 20 - botMargin * (bots - 1)) / bots;
            // Centres the button panel horizontally and keeps it 10 pixels above the bottom edge.
            panelBots.Left = (Width - panelBots.Width) / 2;
            panelBots.Top = Height - panelBots.Height - 10;


            ResumeLayout();
        }

        private void PanelBotsRunTester()
        {
            if (panelBots == null) return;

            for (int i = 0; i < panelBots.Controls.Count; i++)
            {
                // IsSubclassOf is true only for types derived from Button, not for Button itself.
                if (panelBots.Controls[i].GetType().IsSubclassOf(typeof(Button)))
                {
                    Button bot = (Button)panelBots.Controls[i];

                    // A button is enabled only when frmMain.Active is set and its BotTag tester,
                    // if it has one, returns true.
                    bool enabled = frmMain.Active;

                    if (enabled && bot.Tag != null)
                        if (bot.Tag.GetType() == typeof(BotTag))
                        {
                            BotTag tag = (BotTag)bot.Tag;
                            if (tag.OnTester != null) enabled = tag.OnTester();
                        }

                    bot.Enabled = enabled;
                }
            }
        }

        CalteviaBotao NewBot(int x, int y, string texto, Icon icon, BotTag tag, string SecID)
        {
            CalteviaBotao bot = new CalteviaBotao();

            // An empty SecID leaves CommandKey unset.
            if (SecID != "")  bot.CommandKey = SecID;

            bot.Formato = CalteviaBotao.Formatos.Icone;
            bot.Left = x * (botWidth + botMargin);
            bot.Top = 0;
            bot.Width = botWidth;
            bot.Height = botHeight;

            bot.BackgroundImage = Properties.Resources.POSButtonLightBlue;

            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Text = texto;
            bot.Tag = tag;

            panelBots.Controls.Add(bot);

            // The panel grows so that it always covers the right and bottom edges of every button
            // added.
            if (panelBots.Width < bot.Width + bot.Left) panelBots.Width = bot.Width + bot.Left;
            if (panelBots.Height < bot.Height + bot.Top) panelBots.Height = bot.Height + bot.Top;

            bot.Click += new EventHandler(bot_Click);

            return bot;
        }

        void bot_Click(object sender, EventArgs e)
        {
            CalteviaBotao bot = (CalteviaBotao)sender;
            // Clicks on buttons without a tag or without a click action do nothing.
            if (bot.Tag == null) return;
            BotTag tag = (BotTag)bot.Tag;
            if (tag.OnClick == null) return;
            tag.OnClick();
        }

        public PosSessionProdutc GetSelected()
        {
            int sel = grid.SelectedRowIndex;
            // Returns null when no row is selected; otherwise it returns the object stored in
            // hidden column 0.
            if (sel < 0) return null;
            return (PosSessionProdutc)grid[0, sel].Value;
        }

        void EditQuantClick()
        {
            int sel = grid.SelectedRowIndex;
            if (sel < 0) return;
            // The grid is rebuilt afterwards so that the new quantity and totals are shown.
            SessionEditQuant((PosSessionProdutc)grid[0, sel].Value);
            RefreshGrid();
        }

        bool EditQuantTest()
        {
            return grid.SelectedRowIndex >= 0;
        }

        internal void SessionEditQuant(PosSessionProdutc prod)
        {
            double t = frmQuantidade.Run();

            // Only values above 0 and no higher than the current quantity are applied, so the
            // quantity can be lowered but never raised; 0, negative or larger values are ignored.
            if (t > 0 && t <= prod.Quant)
            {
                prod.SetQuant(t);
            }
        }

        private void AlterarPreco()
        {
            int sel = grid.SelectedRowIndex;
            if (sel < 0) return;
            // The grid is rebuilt after the price dialog so that the changed totals appear.
            frmPreco.Run((PosSessionProdutc)grid[0, sel].Value, false);
            RefreshGrid();
        }

        /// <summary>
        /// Enabled only with an active session, the AlterarPrecoProduto parameter set, a row
        /// selected, and a product whose PrecoVariavel is true; rows with no Produto are excluded.
        /// </summary>
        bool AlterarPrecoTest()
        {
            if (frmMain.Session == null) return false;
            if (!Params.AlterarPrecoProduto) return false;

            int sel = grid.SelectedRowIndex;
            if (sel < 0) return false;

            PosSessionProdutc prod = (PosSessionProdutc)grid[0, sel].Value;
            if (prod.Produto == null || !prod.Produto.PrecoVariavel) return false;
            return true;
        }
    }
}
