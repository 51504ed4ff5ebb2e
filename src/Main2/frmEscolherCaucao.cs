/*
 * Shows a borderless modal dialog that lists one user's Caucao records and hands back the one
 * picked. Run sets the heading and the user, then shows the form. OnLoad builds four fixed columns
 * and binds the grid to CaucaoList.GetByUser for that user. The Ok handler copies the selected
 * row's bound object into the Caucao property. Run returns that property only when the dialog ends
 * with DialogResult.OK, and null otherwise.
 */
using QuabeLor.Business.CAES;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms;
using QuabeLor.Strings;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public class frmEscolherCaucao : Form
    {
        #region Designer
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private MioBotao mioBotao2;
        private MioBotao mioBotao1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame3;
        private System.Windows.Forms.Label label1;
        private gridx Grid;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Main

        /// <summary>
        /// The label caption from resources replaces the designer text. AutoGenerateColumns is off,
        /// so only the four columns added in OnLoad appear, whatever properties the bound list has.
        /// </summary>
        public frmEscolherCaucao()
        {
            InitializeComponent();
            this.label1.Text = QuabeLor.Strings.MioResources.EscolherCauçãoRetornar;
            this.Grid.AutoGenerateColumns = false;
            this.Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
        }

        /// <summary>
        /// Declared with new, so this hides Form.Text rather than overriding it. Through a
        /// frmEscolherCaucao reference it reads and writes the heading label. Through a plain Form
        /// reference it still changes the window title.
        /// </summary>
        public new string Text
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        /// <summary>
        /// Index 3 is the ValorEntregue column, because it is the fourth one added in OnLoad.
        /// Changing the column order means changing this index. The cast expects the bound value to
        /// be a decimal.
        /// </summary>
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                e.Value = MioConv.ToStr((decimal)e.Value);
            }
        }

        public QuabeLor.Business.Utilizadores.Utilizador Utilizador { get; set; }
        public Caucao Caucao { get; set; }

        /// <summary>
        /// Columns are cleared and rebuilt on every load. The order they are added in sets the
        /// index checked in Grid_CellFormatting.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.Grid.Columns.Clear();
            this.Grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = QuabeLor.Strings.MioResources.Descricao, DataPropertyName = "Descricao", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            this.Grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = QuabeLor.Strings.MioResources.Data, DataPropertyName = "Data", FillWeight = 40 });
            this.Grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = QuabeLor.Strings.MioResources.Doc, DataPropertyName = "DocumentoName", FillWeight = 20 });
            this.Grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = QuabeLor.Strings.MioResources.Valor, DataPropertyName = "ValorEntregue", FillWeight = 20 });


            // With no user given the grid stays unbound and empty, and Ok can only return
            // null.
            if (Utilizador != null)
                this.Grid.DataSource = CaucaoList.GetByUser(Utilizador);
        }

        /// <summary>
        /// Returns null on Cancel, and also on Ok with no row selected, because the Ok handler
        /// turns that case into Cancel.
        /// </summary>
        public static Caucao Run(QuabeLor.Business.Utilizadores.Utilizador ut, string text)
        {
            frmEscolherCaucao frm = new frmEscolherCaucao();
            frm.Text = text;
            frm.Utilizador = ut;
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                return frm.Caucao;
            }
            else
                return null;
        }

        #endregion

        /// <summary>
        /// The OK set first is overwritten in both branches. With no selected row the result
        /// becomes Cancel, so Run returns null. MultiSelect is off, so SelectedRows[0] is the only
        /// selection. The as cast leaves Caucao null if the bound item is of another type.
        /// </summary>
        private void mioBotao2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            if (Grid.SelectedRows.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                Caucao = null;
            }
            else
            {
                DialogResult = DialogResult.OK;
                Caucao = Grid.SelectedRows[0].DataBoundItem as QuabeLor.Business.CAES.Caucao;
            }
            this.Close();
        }

        private void mioBotao1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }


        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        /// <summary>
        /// Lays out a fixed 712x567 form: heading frame on top, grid frame in the middle, and the
        /// Ok and Cancel buttons at the bottom. The grid selects whole single rows and shows no
        /// scroll bars.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.label1 = new System.Windows.Forms.Label();
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.mioBotao2 = new QuabeLor.Forms.Common.MioBotao();
            this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.Grid = new gridx();
            this.roundFrame3.SuspendLayout();
            this.roundFrame2.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 3F;
            this.roundFrame3.Controls.Add(this.label1);
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(0, 0);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(712, 96);
            this.roundFrame3.TabIndex = 1;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(688, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "Escolher caução para retornar";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Controls.Add(this.mioBotao2);
            this.roundFrame2.Controls.Add(this.mioBotao1);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 470);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Size = new System.Drawing.Size(712, 97);
            this.roundFrame2.TabIndex = 1;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // mioBotao2
            // 
            this.mioBotao2.CheckPermission = false;
            this.mioBotao2.CommandID = ((long)(0));
            this.mioBotao2.CommandKey = "";
            this.mioBotao2.DefaultButton = false;
            this.mioBotao2.Enabled2 = true;
            this.mioBotao2.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.SemImagem;
            this.mioBotao2.Hash = "Ok";
            this.mioBotao2.Icone = null;
            this.mioBotao2.IconKey = null;
            this.mioBotao2.Image = null;
            this.mioBotao2.IsTranslated = false;
            this.mioBotao2.Location = new System.Drawing.Point(512, 10);
            this.mioBotao2.Name = "mioBotao2";
            this.mioBotao2.ShortcutText = "";
            this.mioBotao2.ShowShortcut = false;
            this.mioBotao2.Size = new System.Drawing.Size(88, 75);
            this.mioBotao2.TabIndex = 1;
            this.mioBotao2.Text = "Ok";
            this.mioBotao2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mioBotao2.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Confirmar;
            this.mioBotao2.UseVisualStyleBackColor = true;
            this.mioBotao2.Click += new System.EventHandler(this.mioBotao2_Click);
            // 
            // mioBotao1
            // 
            this.mioBotao1.CheckPermission = false;
            this.mioBotao1.CommandID = ((long)(0));
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = false;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.SemImagem;
            this.mioBotao1.Hash = "Cancel";
            this.mioBotao1.Icone = null;
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = null;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new System.Drawing.Point(606, 10);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new System.Drawing.Size(94, 75);
            this.mioBotao1.TabIndex = 0;
            this.mioBotao1.Text = "Cancelar";
            this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Cancelar;
            this.mioBotao1.UseVisualStyleBackColor = true;
            this.mioBotao1.Click += new System.EventHandler(this.mioBotao1_Click);
            // 
            // roundFrame1
            // 
            this.roundFrame1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.Grid);
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 102);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(711, 362);
            this.roundFrame1.TabIndex = 0;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToResizeColumns = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid.ArrowsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.Location = new System.Drawing.Point(12, 12);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowTemplate.Height = 35;
            this.Grid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Grid.SelectedRowIndex = -1;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.Size = new System.Drawing.Size(688, 337);
            this.Grid.TabIndex = 0;
            // 
            // frmEscolherCaucao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 567);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmEscolherCaucao";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmEscolherCaucao";
            this.roundFrame3.ResumeLayout(false);
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
