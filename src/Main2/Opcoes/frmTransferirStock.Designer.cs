namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    partial class frmTransferirStock
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Enviar and Receber both close the dialog with OK, so only From tells them apart;
        /// Cancelar closes with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTransferirStock));
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.gridModosPagamento = new QuabeLor.SIGE3.POS.App.Components.Gridx2();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.btReceber = new QuabeLor.Forms.Common.MioBotao();
            this.btEnviar = new QuabeLor.Forms.Common.MioBotao();
            this.btCancelar = new QuabeLor.Forms.Common.MioBotao();
            this.roundFrame2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridModosPagamento)).BeginInit();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 1F;
            this.roundFrame2.Controls.Add(this.gridModosPagamento);
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(12, 5);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Size = new System.Drawing.Size(410, 308);
            this.roundFrame2.TabIndex = 10;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // gridModosPagamento
            // 
            this.gridModosPagamento.AllowUserToAddRows = false;
            this.gridModosPagamento.AllowUserToResizeColumns = false;
            this.gridModosPagamento.AllowUserToResizeRows = false;
            this.gridModosPagamento.ArrowsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(164)))), ((int)(((byte)(0)))));
            this.gridModosPagamento.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridModosPagamento.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridModosPagamento.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridModosPagamento.DefaultCellStyle = dataGridViewCellStyle4;
            this.gridModosPagamento.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridModosPagamento.Location = new System.Drawing.Point(0, 0);
            this.gridModosPagamento.MultiSelect = false;
            this.gridModosPagamento.Name = "gridModosPagamento";
            this.gridModosPagamento.ReadOnly = true;
            this.gridModosPagamento.RowHeadersVisible = false;
            this.gridModosPagamento.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DimGray;
            this.gridModosPagamento.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.gridModosPagamento.RowTemplate.Height = 46;
            this.gridModosPagamento.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridModosPagamento.SelectedRowIndex = -1;
            this.gridModosPagamento.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridModosPagamento.Size = new System.Drawing.Size(410, 308);
            this.gridModosPagamento.TabIndex = 13;
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 1F;
            this.roundFrame1.Controls.Add(this.btReceber);
            this.roundFrame1.Controls.Add(this.btEnviar);
            this.roundFrame1.Controls.Add(this.btCancelar);
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(12, 319);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(410, 100);
            this.roundFrame1.TabIndex = 9;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // btReceber
            // 
            this.btReceber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btReceber.CheckPermission = true;
            this.btReceber.CommandID = 0L;
            this.btReceber.CommandKey = "";
            this.btReceber.DefaultButton = true;
            this.btReceber.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btReceber.Enabled2 = true;
            this.btReceber.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.blue100;
            this.btReceber.Hash = null;
            this.btReceber.Icone = null;
            this.btReceber.IconKey = null;
            this.btReceber.Image = null;
            this.btReceber.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btReceber.IsTranslated = false;
            this.btReceber.Location = new System.Drawing.Point(154, 13);
            this.btReceber.Name = "btReceber";
            this.btReceber.ShortcutText = "";
            this.btReceber.ShowShortcut = false;
            this.btReceber.Size = new System.Drawing.Size(75, 75);
            this.btReceber.TabIndex = 7;
            this.btReceber.Text = "Receber";
            this.btReceber.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btReceber.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.media;
            this.btReceber.UseVisualStyleBackColor = true;
            this.btReceber.Click += new System.EventHandler(this.btReceber_Click);
            // 
            // btEnviar
            // 
            this.btEnviar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btEnviar.CheckPermission = true;
            this.btEnviar.CommandID = 0L;
            this.btEnviar.CommandKey = "";
            this.btEnviar.DefaultButton = true;
            this.btEnviar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btEnviar.Enabled2 = true;
            this.btEnviar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.blue100;
            this.btEnviar.Hash = null;
            this.btEnviar.Icone = ((System.Drawing.Icon)(resources.GetObject("btEnviar.Icone")));
            this.btEnviar.IconKey = null;
            this.btEnviar.Image = ((System.Drawing.Image)(resources.GetObject("btEnviar.Image")));
            this.btEnviar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btEnviar.IsTranslated = false;
            this.btEnviar.Location = new System.Drawing.Point(239, 13);
            this.btEnviar.Name = "btEnviar";
            this.btEnviar.ShortcutText = "";
            this.btEnviar.ShowShortcut = false;
            this.btEnviar.Size = new System.Drawing.Size(75, 75);
            this.btEnviar.TabIndex = 5;
            this.btEnviar.Text = "Enviar";
            this.btEnviar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btEnviar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.media;
            this.btEnviar.UseVisualStyleBackColor = true;
            this.btEnviar.Click += new System.EventHandler(this.btEnviar_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancelar.CheckPermission = false;
            this.btCancelar.CommandID = 0L;
            this.btCancelar.CommandKey = "";
            this.btCancelar.DefaultButton = false;
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.Enabled2 = true;
            this.btCancelar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.blue100;
            this.btCancelar.Hash = null;
            this.btCancelar.Icone = ((System.Drawing.Icon)(resources.GetObject("btCancelar.Icone")));
            this.btCancelar.IconKey = null;
            this.btCancelar.Image = ((System.Drawing.Image)(resources.GetObject("btCancelar.Image")));
            this.btCancelar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btCancelar.IsTranslated = false;
            this.btCancelar.Location = new System.Drawing.Point(324, 13);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.ShortcutText = "";
            this.btCancelar.ShowShortcut = false;
            this.btCancelar.Size = new System.Drawing.Size(75, 75);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btCancelar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.media;
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // frmTransferirStock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 423);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmTransferirStock";
            this.Text = "frmTransferirStock";
            this.roundFrame2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridModosPagamento)).EndInit();
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private QuabeLor.SIGE3.POS.App.Components.Gridx2 gridModosPagamento;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.Common.MioBotao btEnviar;
        private QuabeLor.Forms.Common.MioBotao btCancelar;
        private QuabeLor.Forms.Common.MioBotao btReceber;
    }
}
