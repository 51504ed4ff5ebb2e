/*
 * Shows the current POS session's lines in a read-only grid, with a strip of four action buttons
 * underneath, in the right-side area between the user panel and the totals panel. Construction
 * builds the buttons first and the grid second. Every change of grid selection re-evaluates which
 * buttons are enabled, using the test delegate stored in each button's BotTag. ResizePanel must
 * lay out the buttons before the grid, because the grid's height comes from the button strip's
 * Top. RefreshGrid rebuilds all rows from frmMain.Session.Lines and keeps each line object in
 * hidden column 0, so the button handlers can cast it back and pass it to frmMain.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business;
using QuabeLor.Business.Pos;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using Params = QuabeLor.Business.MioApplication.SIGE.POS.Params;


namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.Grid
{
    class PanelGrid : POSPanel{
        /// <summary>
        /// The right-side container this panel adds itself to; its Width sets this panel's width on
        /// every resize.
        /// </summary>
        private PanelRightSide parent;

        private POSPanel panelGridx;
        /// <summary>
        /// The rest of the class relies on this column order by index: 0 holds the
        /// PosSessionProdutc object (hidden), 1 quantity, 2 description, 3 total or price, 4 second
        /// total.
        /// </summary>
        private gridx grid;

        private POSPanel panelBots;
        /// <summary>
        /// Default button size and gap in pixels; NewBot places button n at n * (botWidth +
        /// botMargin).
        /// </summary>
        private int botWidth = 65;
        private int botHeight = 65;
        private int botMargin = 3;


        public PanelGrid(PanelRightSide parent){
            this.parent = parent;
            InitPanel();

            // Subscribed after InitPanel because the grid does not exist until InitGrid has run.
            this.grid.SelectionChanged += new EventHandler(grid_SelectionChanged);
        }

        void grid_SelectionChanged(object sender, EventArgs e){
            RunTester();
        }

        /// <summary>
        /// Skips the button evaluation while the grid panel has not been created yet.
        /// </summary>
        internal void RunTester(){
            //Gera A Actividade Dos Botoes
            if (panelGridx != null) PanelBotsRunTester();
        }

        private void InitPanel(){
            this.drawBorderLine = true;
            this.parent.Controls.Add(this);

            // Buttons come first so that panelBots exists before anything reads its position.
            InitPanelBots();
            InitPanelGridx();
        }
        public void ResizePanel(){
            // Hidden while there is no session.
            this.Visible = frmMain.Session != null;
            this.Left = 0;
            this.Width = this.parent.Width;

            // A zero bottom for the user panel means this panel starts at the very top; otherwise
            // it sits one margin below the user panel.
            if (frmMain.ControlPanelUserBottom == 0)
                this.Top = 0;
            else
                this.Top = frmMain.ControlPanelUserBottom + frmMain.Margin;

            // Extends down to one margin above the totals panel.
            this.Height = frmMain.ControlPanelTotaisTop - frmMain.Margin - this.Top;

            // Order matters: ResizePanelGridx reads panelBots.Top, which ResizePanelBots sets.
            ResizePanelBots();
            ResizePanelGridx();
        }
        public void RefreshPanel(){
            ResizePanel();
            RefreshPanelGridx();
        }

        private void InitPanelGridx(){
            this.panelGridx = new POSPanel();
            this.Controls.Add(this.panelGridx);
            InitGrid();
        }
        private void ResizePanelGridx(){
            this.SuspendLayout();
            this.panelGridx.Location = new Point(10, 10);
            this.panelGridx.Width = this.Width - 20;
            // Leaves a 10-pixel gap above the button strip: with panelBots.Top at 400 the grid
            // panel spans from 10 to 390.
            this.panelGridx.Height = this.panelBots.Top - 20;

            ResizeGrid();
            this.ResumeLayout();
        }
        private void RefreshPanelGridx(){
            RefreshGrid();
        }


        private void InitGrid(){
            this.SuspendLayout();

            this.grid = new gridx();
            DataGridViewCellStyle gridHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle gridStyle = new DataGridViewCellStyle();

            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToResizeColumns = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.ArrowsBackColor = Color.FromArgb(82, 164, 0);
            this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridHeaderStyle.BackColor = SystemColors.Control;
            gridHeaderStyle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            gridHeaderStyle.ForeColor = SystemColors.WindowText;
            gridHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            gridHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            gridHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = gridHeaderStyle;
            this.grid.ColumnHeadersHeight = 40;
            // Headers come from the current resource strings; RefreshGrid rewrites them later so
            // that a changed language is picked up.
            this.grid.Columns.AddRange(
                NewCol( MioResources.Obj ),
                NewCol( MioResources.Qtd ),
                NewCol( MioResources.Produto ),
                NewCol( MioResources.Total ),
                NewCol( MioResources.Sub )
            );
            gridStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridStyle.BackColor = SystemColors.Window;
            gridStyle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            gridStyle.ForeColor = SystemColors.ControlText;
            gridStyle.SelectionBackColor = SystemColors.Highlight;
            gridStyle.SelectionForeColor = SystemColors.HighlightText;
            gridStyle.WrapMode = DataGridViewTriState.True;
            this.grid.DefaultCellStyle = gridStyle;
            this.grid.MultiSelect = false;
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.DimGray;
            this.grid.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.White;
            this.grid.RowTemplate.Height = 40;
            this.grid.ScrollBars = ScrollBars.Vertical;
            this.grid.Scroll += new ScrollEventHandler(grid_Scroll);
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Column 0 only carries the line object; column 4 stays hidden until ResizeGrid sees
            // that a second total is needed.
            this.grid.Columns[0].Visible = false;
            this.grid.Columns[4].Visible = false;

            this.panelGridx.Controls.Add(this.grid);

            this.ResumeLayout();
        }

        /// <summary>
        /// Keeps the selected row inside the visible area while the user scrolls, moving the
        /// selection along instead of leaving it off screen. Scroll events that start at offset 0
        /// are ignored.
        /// </summary>
        void grid_Scroll(object sender, ScrollEventArgs e){
            //Evita o selected index nulo
            if (e.OldValue != 0)
                if (this.grid.Rows.Count > 0 && this.grid.FirstDisplayedCell != null){
                    int DisplayedRowCount = this.grid.DisplayedRowCount(false);
                    int FirstDisplayedRowIndex = this.grid.FirstDisplayedCell.RowIndex;
                    // A selection strictly after the first visible row and before the end of the
                    // visible range is left alone; a selection on the first visible row is still
                    // replaced.
                    if (this.grid.SelectedRowIndex > FirstDisplayedRowIndex && this.grid.SelectedRowIndex < DisplayedRowCount + FirstDisplayedRowIndex)
                        return;

                    // Example: with first visible row 5 and four rows displayed, rows 5 to 8 are
                    // visible; scrolling up selects row 8 and scrolling down selects row 5.
                    if (e.OldValue > e.NewValue) {//Up
                        int LastVisibleRowIndex = DisplayedRowCount + FirstDisplayedRowIndex - 1;
                        this.grid.Rows[LastVisibleRowIndex].Selected = true;
                    }
                    else
                        this.grid.Rows[FirstDisplayedRowIndex].Selected = true;
                }
        }
        /// <summary>
        /// The header text is also used as the column Name; the rest of the class addresses columns
        /// by index.
        /// </summary>
        private DataGridViewTextBoxColumn NewCol(string texto) {
            DataGridViewTextBoxColumn newCol = new DataGridViewTextBoxColumn();
            newCol.HeaderText = texto;
            newCol.Name = texto;
            newCol.ReadOnly = true;
            newCol.Visible = true;
            return newCol;
        }

        private void ResizeGrid(){
            grid.SuspendLayout();
            if (grid.Columns.Count == 0) return;
            // The totals column shows only when a session exists, and the second totals column
            // only when frmMain.SessionTotal2 is set.
            grid.Columns[3].Visible = frmMain.Session != null;
            grid.Columns[4].Visible = frmMain.SessionTotal2;

            grid.Location = new Point(0, 0);
            grid.Width = this.panelGridx.Width;
            grid.Height = this.panelGridx.Height;
            grid.Columns[1].Width = 40;
            grid.Columns[3].Width = Params.GridTotalsWidth;
            grid.Columns[4].Width = Params.GridTotalsWidth;

            // The description column takes the width that is left. Example: a grid 500 wide with
            // GridTotalsWidth 100 gives 500 - 40 - 100 - 100 = 260 with the second total, or 360
            // without it.
            if (frmMain.SessionTotal2)
                grid.Columns[2].Width = grid.Width - grid.Columns[1].Width - grid.Columns[3].Width - grid.Columns[4].Width;
            else
                grid.Columns[2].Width = grid.Width - grid.Columns[1].Width - grid.Columns[3].Width;

            grid.ResumeLayout(true);
        }
        /// <summary>
        /// Rebuilds every row from the session so the grid mirrors frmMain.Session.Lines after any
        /// change.
        /// </summary>
        private void RefreshGrid() {

            // Headers are rewritten on each refresh, guarded by column count, so a language change
            // shows up even when there is no session.
            if (grid.Columns.Count > 1)
                grid.Columns[1].HeaderText = MioResources.Qtd;
            if (grid.Columns.Count > 2)
                grid.Columns[2].HeaderText = MioResources.Produto;
            if (grid.Columns.Count > 3)
                grid.Columns[3].HeaderText = MioResources.Total;
            if (grid.Columns.Count > 4)
                grid.Columns[4].HeaderText = MioResources.Sub;

            // Without a session the existing rows are left untouched.
            if (frmMain.Session == null) return;
            grid.SuspendLayout();

            // If any line is a meal, every row is switched to an 8-point bold font through
            // RowsDefaultCellStyle.
            if (frmMain.Session.Lines.Count > 0 && frmMain.Session.Lines.Find(
                p => p.Tipo == IPosSessionLineTipos.Refeicao) != null)
                grid.RowsDefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

            // Saved before Clear so the same position can be selected again after the rebuild.
            int selectedRowIndex = grid.SelectedRowIndex;
            grid.Rows.Clear();
            for (int i = 0; i < frmMain.Session.Lines.Count; i++) {
                PosSessionProdutc thisLine = frmMain.Session.Lines[i];

                string descricao = thisLine.Descricao;
                int LinhasGrelha = 1;
                // Meal lines add up to three extra text lines (period name, first canteen name,
                // first dish from the agenda) and count each one for the row height.
                if (thisLine.Tipo == IPosSessionLineTipos.Refeicao){

                    if (thisLine.Refeicao.Periodo != null){
                        descricao += "\n" + thisLine.Refeicao.Periodo.Nome;
                        LinhasGrelha += 1;
                    }

                    if (thisLine.Refeicao.Refeitorios.Count > 0){
                        descricao += "\n" + thisLine.Refeicao.Refeitorios[0].Nome;
                        LinhasGrelha += 1;
                    }

                    if (thisLine.Refeicao.Agenda != null){
                        descricao += "\n" + thisLine.Refeicao.Agenda.RefeicaoPrato1;
                        LinhasGrelha += 1;
                    }
                }

                // In budget mode column 3 is relabelled as price and filled with the cost for the
                // session's requisition document; only four values are added, so column 4 stays
                // empty.
                if (frmMain.Session != null && frmMain.Session.Mode == PosSession.Modes.Orcamento) {
                    grid.Columns[3].HeaderText = MioResources.Preco;
                    grid.Rows.Add(thisLine, thisLine.Quant, descricao, thisLine.GetCusto(frmMain.Session.DocumentoRequisicao));
                }
                else {
                    grid.Columns[3].HeaderText = MioResources.Total;
                    // Row values must follow the column order set up in InitGrid, with the line
                    // object first.
                    if (frmMain.SessionTotal2)
                        grid.Rows.Add(thisLine, thisLine.Quant, descricao, thisLine.Total1AsStr, thisLine.Total2AsStr);
                    else
                        grid.Rows.Add(thisLine, thisLine.Quant, descricao, thisLine.TotalAsStr);
                }


                // Rows with extra text get 15 pixels per text line: a meal with period, canteen
                // and dish has four lines and becomes 60 pixels tall, while single-line rows keep
                // the 40-pixel template height.
                if (LinhasGrelha > 1)
                    grid.Rows[grid.Rows.Count - 1].Height = 15 * LinhasGrelha;
            }

            // The old index is set again only while it is still in range; for example, index 3 is
            // set again only if at least four rows remain.
            if (selectedRowIndex < grid.Rows.Count)
                grid.SelectedRowIndex = selectedRowIndex;

            grid.ResumeLayout();
        }
        /// <summary>
        /// Does nothing when the grid is missing or empty; SelectLastRow follows the same rule.
        /// </summary>
        public void SelectFirstRow(){
            if (grid == null) return;
            if (grid.RowCount == 0) return;

            grid.SelectedRowIndex = 0;
        }
        public void SelectLastRow() {
            if (grid == null) return;
            if (grid.RowCount == 0) return;

            grid.SelectedRowIndex = grid.RowCount - 1;
        }
        /// <summary>
        /// Rebuilds the button strip from scratch and disposes any previous strip. The order of
        /// creation fixes Controls indices 0 to 3, which ResizePanelBots uses to reset the
        /// captions.
        /// </summary>
        private void InitPanelBots(){
            this.SuspendLayout();
            if (this.panelBots != null){
                this.Controls.Remove(this.panelBots);
                this.panelBots.Dispose();
            }
            this.panelBots = new POSPanel();

            NewBot(
                0, 0,
                MioResources.ApagarLinha,
                QuabeLor.SIGE3.POS.App.Properties.Resources.IconEliminarProduto,
                new BotTag(DeleteLineClick, DeleteLineTest),
                ""
            );

            // A button with a non-empty security action name gets it as its CommandKey; an empty
            // string leaves CommandKey unset.
            NewBot(
                1, 0,
                MioResources.Alterar_quant,
                QuabeLor.SIGE3.POS.App.Properties.Resources.IconAlterarQuantidade,
                new BotTag(EditQuantClick, EditQuantTest),
                SecurityNS.Securities.ComprasVendasCarregamentos.POSAlterarQTD.ActionName
            );

            NewBot(
                2, 0,
                MioResources.LimparCompras,
                QuabeLor.SIGE3.POS.App.Properties.Resources.IconLimparCompras,
                new BotTag(DeleteAllClick, DeleteAllTest),
                ""
            );

            NewBot(
                3, 0,
                MioResources.Alterar_preco,
                QuabeLor.SIGE3.POS.App.Properties.Resources.IconMoney,
                new BotTag(AlterarPreco, AlterarPrecoTest),
                SecurityNS.Securities.ComprasVendasCarregamentos.POSAlterarPreco.ActionName
            );

            this.Controls.Add(this.panelBots);

            this.ResumeLayout();
        }
        /// <summary>
        /// Applies the captions again in creation order, centres the strip horizontally and places
        /// it 10 pixels above this panel's bottom edge.
        /// </summary>
        private void ResizePanelBots(){
            this.SuspendLayout();
            int botCount = this.panelBots.Controls.Count;
            if (botCount == 0) return;
            this.panelBots.Controls[0].Text = MioResources.ApagarLinha;
            this.panelBots.Controls[1].Text = MioResources.Alterar_quant;
            this.panelBots.Controls[2].Text = MioResources.LimparCompras;
            this.panelBots.Controls[3].Text = MioResources.Alterar_preco;

            // Integer division: a Width of 300 with four buttons gives (300 - 20 - 3*3) / 4 = 67.
            botWidth = (this.Width - 20 - this.botMargin * (botCount - 1)) / botCount;

            this.panelBots.Left = (this.Width - this.panelBots.Width) / 2;
            this.panelBots.Top = this.Height - this.panelBots.Height - 10;
            this.ResumeLayout();
        }

        /// <summary>
        /// A button is enabled only when frmMain.Active is true and, if its tag is a BotTag with a
        /// tester, that tester returns true; when the form is inactive, every button is disabled.
        /// </summary>
        private void PanelBotsRunTester() {
            if (panelBots == null) return;
            for (int i = 0; i < this.panelBots.Controls.Count; i++)
                if (this.panelBots.Controls[i].GetType().IsSubclassOf(typeof(System.Windows.Forms.Button))) {
                    MioBotao thisBot = (MioBotao)this.panelBots.Controls[i];
                    bool enabled = frmMain.Active;
                    if (enabled && thisBot.Tag != null && thisBot.Tag.GetType() == typeof(BotTag)) {
                        BotTag botTag = (BotTag)thisBot.Tag;
                        if (botTag.OnTester != null)
                            enabled = botTag.OnTester();
                    }
                    thisBot.Enabled = enabled;
                }
        }
        /// <summary>
        /// Creates a button at column x of the strip and grows panelBots to fit it; with the
        /// defaults, four buttons sit at 0, 68, 136 and 204, so the strip is 269 wide and 65 high.
        /// </summary>
        private MioBotao NewBot(int x, int y, String texto, System.Drawing.Icon icon, BotTag tag, string SecID){
            MioBotao botao = new MioBotao();
            if (SecID != "")
                botao.CommandKey = SecID;

            botao.Formato = MioBotao.Formatos.SoIcone;
            botao.Left = x * (botWidth + this.botMargin);
            botao.Top = 0;
            botao.Width = botWidth;
            botao.Height = botHeight;
            botao.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
            botao.BackgroundImageLayout = ImageLayout.Stretch;
            botao.Icone = icon;
            botao.Text = texto;
            botao.Tag = tag;

            this.panelBots.Controls.Add(botao);
            if (this.panelBots.Width < botao.Width + botao.Left)
                this.panelBots.Width = botao.Width + botao.Left;
            if (this.panelBots.Height < botao.Height + botao.Top)
                this.panelBots.Height = botao.Height + botao.Top;
            // All buttons share one click handler, which calls the OnClick delegate in each
            // button's BotTag.
            botao.Click += new EventHandler(bot_Click);
            return botao;
        }
        private void bot_Click(object sender, EventArgs e){
            MioBotao botao = (MioBotao)sender;
            if (botao.Tag == null)  return;
            BotTag botTag = (BotTag)botao.Tag;
            if (botTag.OnClick == null) return;
            botTag.OnClick();
        }


        /// <summary>
        /// Column 0 of the selected row holds the session line that frmMain deletes.
        /// </summary>
        private void DeleteLineClick(){
            int currentRow = this.grid.SelectedRowIndex;
            if (currentRow < 0) return;
            frmMain.SessionDeleteLine((PosSessionProdutc)this.grid[0, currentRow].Value);
        }
        /// <summary>
        /// Enabled only when a row is selected.
        /// </summary>
        private bool DeleteLineTest(){
            return this.grid.SelectedRowIndex >= 0;
        }
        private void EditQuantClick(){
            int currentRow = this.grid.SelectedRowIndex;
            if (currentRow < 0) return;
            frmMain.SessionEditQuant((PosSessionProdutc)this.grid[0, currentRow].Value);
        }
        private bool EditQuantTest(){
            return this.grid.SelectedRowIndex >= 0;
        }
        /// <summary>
        /// Clears all lines through frmMain; its test only requires the grid to have rows.
        /// </summary>
        private void DeleteAllClick(){
            frmMain.SessionDeleteAllLines();
        }
        private bool DeleteAllTest(){
            return this.grid.Rows.Count > 0;
        }

        /// <summary>
        /// Opens the price dialog for the selected line, then rebuilds the grid so the new values
        /// are shown.
        /// </summary>
        void AlterarPreco() {

            int currentRow = this.grid.SelectedRowIndex;
            if (currentRow < 0) return;

            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmPreco.Run(
                (PosSessionProdutc)this.grid[0, currentRow].Value,
                true
            );
            this.RefreshGrid();
        }
        /// <summary>
        /// Decides whether the price button is enabled. Only sale, requisition and budget sessions
        /// qualify. In budget mode any selected row is enough, even if Params.AlterarPrecoProduto
        /// is off. In the other modes the parameter must be on, a row must be selected and its
        /// product must have a variable price; a line with no Produto returns false.
        /// </summary>
        bool AlterarPrecoTest() {
            if (frmMain.Session == null) return false;
            if (frmMain.Session.Mode != PosSession.Modes.Venda &&
                frmMain.Session.Mode != PosSession.Modes.Requisicao &&
                frmMain.Session.Mode != PosSession.Modes.Orcamento)
                return false;

            if (frmMain.Session.Mode == PosSession.Modes.Orcamento && this.grid.SelectedRowIndex >= 0)
                return true;
            if (!Params.AlterarPrecoProduto) return false;

            int currentRow = this.grid.SelectedRowIndex;
            if (currentRow < 0) return false;
            PosSessionProdutc prod = (PosSessionProdutc)this.grid[0, currentRow].Value;
            if (prod.Produto == null || !prod.Produto.PrecoVariavel)  return false;
            return true;
        }
    }
}
