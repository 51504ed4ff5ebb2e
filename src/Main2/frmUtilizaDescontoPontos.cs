/*
 * A borderless modal dialog that lets the operator spend the current user's points on discounts
 * from the list given to Run. The constructor builds four panels stacked under the title frame:
 * the grid, a row of apply/clear buttons, a totals block, and an OK/Cancel row. Every button is
 * routed through bot_Click by its Tag string. The apply and clear cases change the discount state
 * held in frmMain.Session, and RefreshGrid then rebuilds the rows and totals from that session.
 * Cancel clears the applied discounts before closing, while OK leaves them in the session; Run
 * reports which one was chosen.
 */
namespace QuabeLor.SIGE3.POS.App.Main2
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using QuabeLor.Forms.Common;
    using QuabeLor.Forms.Containers;
    using QuabeLor.Forms.NewForms.ToutchInterface;
    using QuabeLor.SIGE3.POS.App.Components;
    using QuabeLor.Strings;
    using QuabeLor.SIGE3.POS.App.Properties;
    using QuabeLor.Business.Bonificacoes;
    using QuabeLor.Sige3.Business;

    public class frmUtilizaDescontoPontos : Form
    {
        Gridx2 _grid;
        /// <summary>
        /// The full list of offered discounts; it is never changed here, and the rows are
        /// recomputed from it against the session on every refresh.
        /// </summary>
        BonificacaoDescontoList _lista;
        /// <summary>
        /// Value labels created by InitInfo and rewritten by each RefreshGrid call.
        /// </summary>
        MioLabel _pontos;
        MioLabel _desconto;
        MioLabel _total;
        RoundFrame roundFrame1;
        MioLabel lbTitulo;
        RoundFrame roundFrame3;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because InitPanels sizes its panels from roundFrame1
        /// and roundFrame3, which it creates.
        /// </summary>
        public frmUtilizaDescontoPontos(BonificacaoDescontoList lista)
        {
            InitializeComponent();

            this.lbTitulo.Text = MioResources.Tem + " " + frmMain.Utilizador.SaldoPontos.ToString() + " " + MioResources.Pontos;
            this.Width = 530;
            this.Height = 550;
            _lista = lista;
            InitPanels();
        }

        private void InitPanels()
        {
            MioPanel p1 = new MioPanel();
            p1.Top = roundFrame1.Height;
            p1.Left = 0;
            p1.Width = roundFrame3.Width;
            // The three 80-pixel rows are reserved at the bottom, and the grid takes the rest
            // below the title frame. With the designer's sizes (557 and 64) this gives 557 - 240 -
            // 64 = 253.
            p1.Height = roundFrame3.Height - 80 * 3 - roundFrame1.Height;
            this.roundFrame3.Controls.Add(p1);

            MioPanel p2 = new MioPanel();
            p2.Top = roundFrame1.Height + p1.Height;
            p2.Height = 80;
            p2.Width = roundFrame3.Width;
            this.roundFrame3.Controls.Add(p2);

            MioPanel p3 = new MioPanel();
            p3.Top = p2.Top + p2.Height;
            p3.Height = 80;
            p3.Width = roundFrame3.Width;
            this.roundFrame3.Controls.Add(p3);

            // InitInfo must come before RefreshGrid, because RefreshGrid writes to _pontos,
            // _desconto and _total, which InitInfo creates. RefreshGrid also clears the rows
            // InitGrid just added.
            this.InitGrid(p1);
            this.InitInfo(p3);
            this.RefreshGrid();

            MioPanel p4 = new MioPanel();
            p4.Top = p3.Top + p3.Height;
            p4.Height = 80;
            p4.Width = roundFrame3.Width;
            this.roundFrame3.Controls.Add(p4);

            // Slot 0 is the rightmost button, so each row fills from right to left.
            this.NewBot2(p2, 0, MioResources.Aplicar, QuabeLor.Resources.Resources.GetIcon("icon_insert"), "Aplicar");
            this.NewBot2(p2, 1, MioResources.Anular, QuabeLor.Resources.Resources.GetIcon("no"), "Anular");
            this.NewBot2(p2, 2, MioResources.AplicarTudo, QuabeLor.Resources.Resources.GetIcon("candle"), "AplicarTudo");
            this.NewBot2(p2, 3, MioResources.AnularTudo, QuabeLor.Resources.Resources.GetIcon("eliminar"), "AnularTudo");

            this.NewBot2(p4, 0, MioResources.Ok, QuabeLor.Resources.Resources.GetIcon("Ok"), "OK");
            this.NewBot2(p4, 1, MioResources.Cancel, QuabeLor.Resources.Resources.GetIcon("Cancel"), "Cancelar");
        }

        private void InitGrid(MioPanel p1)
        {
            _grid = new Gridx2();
            _grid.Location = new Point(0, 0);
            _grid.Dock = DockStyle.Fill;

            p1.Controls.Add(_grid);

            AddCols();

            // These first rows show each discount's full points. The RefreshGrid call in
            // InitPanels replaces them straight away.
            for (int i = 0; i < _lista.Count; i++)
            {
                BonificacaoDesconto item = _lista[i];
                _grid.Rows.Add(item, 1, item.Designacao, item.Pontos, item.Desconto);
            }

            _grid.Refresh();
        }

        private void RefreshGrid()
        {
            _grid.Rows.Clear();
            // The points still available are the balance minus the points the session has already
            // used for discounts.
            _pontos.Text = (frmMain.Session.Utilizador.SaldoPontos - frmMain.Session.GetPontosDesconto()).ToString();
            // The discount is shown as the total minus the rounded discounted total, so any
            // rounding difference is counted in the discount shown. It also always matches the
            // difference from the amount to pay below.
            _desconto.Text = MioConv.ToStr(frmMain.Session.Total.Total - MioConv.Arredondamento(frmMain.Session.Total.Total - frmMain.Session.GetValorDesconto()));
            _total.Text = MioConv.ToStr(MioConv.Arredondamento(frmMain.Session.Total.Total - frmMain.Session.GetValorDesconto()));

            for (int i = 0; i < _lista.Count; i++)
            {
                BonificacaoDesconto item = _lista[i];
                // Points left for this offer are its points minus those the session reports as
                // already used for the same ID. Offers at zero or below get no row; for example,
                // 100 points with 100 already used leaves the offer off the grid.
                int qtdPontos = item.Pontos - frmMain.Session.GetPontosBonificado(item.ID);
                if (qtdPontos > 0)
                    _grid.Rows.Add(item, 1, item.Designacao, qtdPontos, item.Desconto);
            }

            _grid.Refresh();
        }

        private void AddCols()
        {
            // Column 0 holds the BonificacaoDesconto object itself, and bot_Click reads the
            // selected offer back from it. It is added with false, unlike the aligned columns.
            _grid.AddCol(MioResources.Obj, false);
            _grid.AddCol(MioResources.Qtd, Gridx2.Align.Left);
            _grid.AddCol(MioResources.Produto, Gridx2.Align.Left);
            _grid.AddCol(MioResources.Pontos, Gridx2.Align.Right);
            _grid.AddCol(MioResources.Desconto, Gridx2.Align.Right);

            // Only columns 1 to 4 get a fixed sort mode and width; column 0 keeps the grid's
            // defaults.
            _grid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            _grid.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
            _grid.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
            _grid.Columns[4].SortMode = DataGridViewColumnSortMode.NotSortable;

            _grid.Columns[1].Width = 100;
            _grid.Columns[2].Width = 200;
            _grid.Columns[3].Width = 100;
            _grid.Columns[4].Width = 100;
        }

        private void InitInfo(MioPanel p3)
        {
            MioLabel p3lb1 = new MioLabel();
            p3lb1.Text = MioResources.Pontos + ":";
            p3lb1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            // Captions sit in a 200-pixel right-aligned strip starting 400 pixels from the right
            // edge. Their values sit in 80-pixel strips starting 100 from the right, on rows at 5,
            // 25 and 45.
            p3lb1.Left = (p3.Width - 400);
            p3lb1.Top = 5;
            p3lb1.Width = 200;
            p3lb1.TextAlign = ContentAlignment.MiddleRight;
            p3.Controls.Add(p3lb1);
      
            MioLabel p3lb2 = new MioLabel();
            p3lb2.Text = MioResources.Valor_de_desconto + ":";
            p3lb2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            p3lb2.TextAlign = ContentAlignment.MiddleRight;
            p3lb2.Left = (p3.Width - 400);
            p3lb2.Top = 25;
            p3lb2.Width = 200;
            p3.Controls.Add(p3lb2);

            MioLabel p3lb3 = new MioLabel();
            p3lb3.Text = MioResources.Valor_a_pagar + ":";
            p3lb3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            p3lb3.Top = 45;
            p3lb3.TextAlign = ContentAlignment.MiddleRight;
            p3lb3.Left = (p3.Width - 400);
            p3lb3.Width = 200;
            p3.Controls.Add(p3lb3);      
            
            _pontos = new MioLabel();
            // These starting texts are replaced by the RefreshGrid call that follows InitInfo.
            _pontos.Text = frmMain.Session.Utilizador.SaldoPontos.ToString();
            _pontos.TextAlign = ContentAlignment.MiddleRight;
            _pontos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            _pontos.Left = (p3.Width - 100);
            _pontos.Width = 80;
            _pontos.Top = 5;

            p3.Controls.Add(_pontos);

            _desconto = new MioLabel();
            _desconto.Text = MioConv.ToStr(0m);
            _desconto.Font = new System.Drawing.Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            _desconto.TextAlign = ContentAlignment.MiddleRight;
            _desconto.Left = (p3.Width - 100);
            _desconto.Width = 80;
            _desconto.Top = 25;

            p3.Controls.Add(_desconto);

            _total = new MioLabel();
            _total.Text = frmMain.Session.TotalAsStr;
            _total.Font = new System.Drawing.Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            _total.Top = 45;
            _total.TextAlign = ContentAlignment.MiddleRight;
            _total.Left = (p3.Width - 100);
            _total.Width = 80;

            p3.Controls.Add(_total);
        }

        /// <summary>
        /// Builds a 65x65 button in slot x of panel c and wires it to bot_Click. Slot x is placed
        /// at c.Width - (x + 1) * 75; for example, slot 3 sits 300 pixels from the right. Top is
        /// c.Height - 75, which is 5 in the 80-pixel panels.
        /// </summary>
        private MioBotao NewBot2(System.Windows.Forms.Control c, int x, string texto, Icon icon, string tag)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Vertical;
            bot.Width = 65;
            bot.Height = 65;
            bot.Left = c.Width - (x + 1) * 75;
            bot.Top = c.Height - 75;
            bot.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Text = texto;
            bot.Tag = tag;
            c.Controls.Add(bot);
            bot.Click += new EventHandler(bot_Click);

            return bot;
        }

        void bot_Click(object sender, EventArgs e)
        {
            MioBotao bot = (MioBotao)sender;
            switch ((string)bot.Tag)
            {
                case "Aplicar":
                    // With no row selected, Aplicar does nothing.
                    if (_grid.SelectedRowIndex < 0)
                        return;
                    // AddBonificado takes a list, so the single offer read from column 0 of the
                    // selected row is wrapped in a new one.
                    BonificacaoDescontoList selecionado = new BonificacaoDescontoList(Sige3AppBase.Database);
                    selecionado.Add((BonificacaoDesconto)_grid[0, _grid.SelectedRowIndex].Value);
                    frmMain.Session.AddBonificado(selecionado);
                    this.RefreshGrid();
                    break;
                case "Anular":
                    // Anular passes false and AnularTudo passes true; both are followed by a
                    // refresh.
                    frmMain.Session.ClearBonificado(false);
                    this.RefreshGrid();
                    break;
                case "AplicarTudo":
                    // This passes the whole offered list, including offers that no longer have a
                    // row.
                    frmMain.Session.AddBonificado(_lista);
                    this.RefreshGrid();
                    break;
                case "AnularTudo":
                    frmMain.Session.ClearBonificado(true);
                    this.RefreshGrid();
                    break;
                case "OK":
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
                case "Cancelar":
                    DialogResult = DialogResult.Cancel;
                    // Cancel clears the session's applied discounts before closing, so the caller
                    // sees none.
                    frmMain.Session.ClearBonificado(true);
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Returns true only when the dialog closed with OK. Any other result, including Cancel,
        /// gives false, and the applied discounts are read from frmMain.Session.
        /// </summary>
        internal static Boolean Run(BonificacaoDescontoList lista)
        {
            frmUtilizaDescontoPontos form = new frmUtilizaDescontoPontos(lista);
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disposes the designer's component container, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 524x557 client size set here is changed by the constructor, which sets the outer
        /// size to 530x550 afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundFrame1 = new RoundFrame();
            this.lbTitulo = new MioLabel();
            this.roundFrame3 = new RoundFrame();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.lbTitulo);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(524, 64);
            this.roundFrame1.TabIndex = 8;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // lbTitulo
            // 
            this.lbTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitulo.AutoEllipsis = true;
            this.lbTitulo.DoNotTranslate = false;
            this.lbTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitulo.IsTranslated = false;
            this.lbTitulo.Location = new System.Drawing.Point(18, 14);
            this.lbTitulo.Name = "lbTitulo";
            this.lbTitulo.Size = new System.Drawing.Size(486, 31);
            this.lbTitulo.TabIndex = 0;
            this.lbTitulo.Text = "Pontos";
            this.lbTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 4F;
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(0, 0);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(524, 557);
            this.roundFrame3.TabIndex = 9;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // frmUtilizaDescontoPontos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 557);
            this.Controls.Add(this.roundFrame1);
            this.Controls.Add(this.roundFrame3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmUtilizaDescontoPontos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmUtilizaDescontoPontos";
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
