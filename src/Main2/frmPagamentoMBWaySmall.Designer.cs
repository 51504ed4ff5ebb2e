namespace QuabeLor.SIGE3.POS.App.Main2
{
    partial class frmPagamentoMBWaySmall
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPagamentoMBWaySmall));
            this.Content = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.pPagamento = new QuabeLor.Forms.Containers.MioPanel();
            this.mioBtnOK = new QuabeLor.Forms.Common.MioBotao();
            this.bCancelar = new QuabeLor.Forms.Common.MioBotao();
            this.tbValor = new QuabeLor.Forms.Common.MioTextBox();
            this.lbValor = new QuabeLor.Forms.Common.MioLabel();
            this.tbTelemovel = new QuabeLor.Forms.Common.MioTextBox();
            this.lTelemovel = new QuabeLor.Forms.Common.MioLabel();
            this.lInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.mioLabel1 = new QuabeLor.Forms.Common.MioLabel();
            this.lMontanteMinMax = new System.Windows.Forms.Label();
            this.Content.SuspendLayout();
            this.pPagamento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Content
            // 
            this.Content.BackColor = System.Drawing.SystemColors.Control;
            this.Content.BorderTickness = 4F;
            this.Content.Controls.Add(this.pPagamento);
            this.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Content.InnerBackColor = System.Drawing.SystemColors.Control;
            this.Content.Location = new System.Drawing.Point(0, 72);
            this.Content.Name = "Content";
            this.Content.Size = new System.Drawing.Size(720, 534);
            this.Content.TabIndex = 3;
            this.Content.Text = "roundFrame2";
            this.Content.Click += new System.EventHandler(this.Content_Click);
            // 
            // pPagamento
            // 
            this.pPagamento.BackColor = System.Drawing.Color.Transparent;
            this.pPagamento.Controls.Add(this.lMontanteMinMax);
            this.pPagamento.Controls.Add(this.mioBtnOK);
            this.pPagamento.Controls.Add(this.bCancelar);
            this.pPagamento.Controls.Add(this.tbValor);
            this.pPagamento.Controls.Add(this.lbValor);
            this.pPagamento.Controls.Add(this.tbTelemovel);
            this.pPagamento.Controls.Add(this.lTelemovel);
            this.pPagamento.Controls.Add(this.lInfo);
            this.pPagamento.Controls.Add(this.pictureBox1);
            this.pPagamento.Location = new System.Drawing.Point(12, 6);
            this.pPagamento.Name = "pPagamento";
            this.pPagamento.Size = new System.Drawing.Size(696, 516);
            this.pPagamento.TabIndex = 0;
            this.pPagamento.Paint += new System.Windows.Forms.PaintEventHandler(this.pPagamento_Paint);
            // 
            // mioBtnOK
            // 
            this.mioBtnOK.CheckPermission = false;
            this.mioBtnOK.CommandID = ((long)(0));
            this.mioBtnOK.CommandKey = "";
            this.mioBtnOK.DefaultButton = true;
            this.mioBtnOK.Enabled2 = true;
            this.mioBtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioBtnOK.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Arredondado;
            this.mioBtnOK.Hash = "Ok";
            this.mioBtnOK.Icone = null;
            this.mioBtnOK.IconKey = null;
            this.mioBtnOK.Image = null;
            this.mioBtnOK.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBtnOK.IsTranslated = false;
            this.mioBtnOK.Location = new System.Drawing.Point(401, 453);
            this.mioBtnOK.Name = "mioBtnOK";
            this.mioBtnOK.ShortcutText = "";
            this.mioBtnOK.ShowShortcut = false;
            this.mioBtnOK.Size = new System.Drawing.Size(160, 60);
            this.mioBtnOK.TabIndex = 8;
            this.mioBtnOK.Text = "Solicitar Transação";
            this.mioBtnOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBtnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBtnOK.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.mioBtnOK.UseVisualStyleBackColor = true;
            this.mioBtnOK.Click += new System.EventHandler(this.mioBtnOK_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.CheckPermission = false;
            this.bCancelar.CommandID = ((long)(0));
            this.bCancelar.CommandKey = "";
            this.bCancelar.DefaultButton = true;
            this.bCancelar.Enabled2 = true;
            this.bCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCancelar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Arredondado;
            this.bCancelar.Hash = "Ok";
            this.bCancelar.Icone = null;
            this.bCancelar.IconKey = null;
            this.bCancelar.Image = null;
            this.bCancelar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bCancelar.IsTranslated = false;
            this.bCancelar.Location = new System.Drawing.Point(567, 453);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.ShortcutText = "";
            this.bCancelar.ShowShortcut = false;
            this.bCancelar.Size = new System.Drawing.Size(121, 60);
            this.bCancelar.TabIndex = 12;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bCancelar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // tbValor
            // 
            this.tbValor.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Texto;
            this.tbValor.DecimalPlaces = 2;
            this.tbValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbValor.HasSearchDelay = false;
            this.tbValor.HourFormat = "HH:MM";
            this.tbValor.Location = new System.Drawing.Point(346, 335);
            this.tbValor.Name = "tbValor";
            this.tbValor.Size = new System.Drawing.Size(108, 30);
            this.tbValor.TabIndex = 6;
            this.tbValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValor.Click += new System.EventHandler(this.tbValor_Click);
            // 
            // lbValor
            // 
            this.lbValor.AutoEllipsis = true;
            this.lbValor.AutoSize = true;
            this.lbValor.DoNotTranslate = false;
            this.lbValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValor.IsTranslated = false;
            this.lbValor.Location = new System.Drawing.Point(276, 338);
            this.lbValor.Name = "lbValor";
            this.lbValor.Size = new System.Drawing.Size(64, 25);
            this.lbValor.TabIndex = 5;
            this.lbValor.Text = "Valor:";
            // 
            // tbTelemovel
            // 
            this.tbTelemovel.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Texto;
            this.tbTelemovel.DecimalPlaces = 2;
            this.tbTelemovel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTelemovel.HasSearchDelay = false;
            this.tbTelemovel.HourFormat = "HH:MM";
            this.tbTelemovel.Location = new System.Drawing.Point(346, 279);
            this.tbTelemovel.Name = "tbTelemovel";
            this.tbTelemovel.Size = new System.Drawing.Size(108, 30);
            this.tbTelemovel.TabIndex = 4;
            this.tbTelemovel.Click += new System.EventHandler(this.tbTelemovel_Click);
            // 
            // lTelemovel
            // 
            this.lTelemovel.AutoEllipsis = true;
            this.lTelemovel.AutoSize = true;
            this.lTelemovel.DoNotTranslate = false;
            this.lTelemovel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTelemovel.IsTranslated = false;
            this.lTelemovel.Location = new System.Drawing.Point(231, 282);
            this.lTelemovel.Name = "lTelemovel";
            this.lTelemovel.Size = new System.Drawing.Size(109, 25);
            this.lTelemovel.TabIndex = 3;
            this.lTelemovel.Text = "Telemóvel:";
            // 
            // lInfo
            // 
            this.lInfo.BackColor = System.Drawing.Color.Transparent;
            this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lInfo.Location = new System.Drawing.Point(170, 159);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(363, 117);
            this.lInfo.TabIndex = 1;
            this.lInfo.Text = resources.GetString("lInfo.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::QuabeLor.SIGE3.POS.App.Properties.Resources.logo_MBWay;
            this.pictureBox1.Location = new System.Drawing.Point(238, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(230, 101);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.mioLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(720, 72);
            this.roundFrame1.TabIndex = 2;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // mioLabel1
            // 
            this.mioLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mioLabel1.AutoEllipsis = true;
            this.mioLabel1.DoNotTranslate = false;
            this.mioLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioLabel1.IsTranslated = false;
            this.mioLabel1.Location = new System.Drawing.Point(18, 18);
            this.mioLabel1.Name = "mioLabel1";
            this.mioLabel1.Size = new System.Drawing.Size(682, 31);
            this.mioLabel1.TabIndex = 0;
            this.mioLabel1.Text = "Carregamento MB WAY";
            this.mioLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lMontanteMinMax
            // 
            this.lMontanteMinMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMontanteMinMax.Location = new System.Drawing.Point(199, 380);
            this.lMontanteMinMax.Name = "lMontanteMinMax";
            this.lMontanteMinMax.Size = new System.Drawing.Size(325, 20);
            this.lMontanteMinMax.TabIndex = 13;
            this.lMontanteMinMax.Text = "label1";
            this.lMontanteMinMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmPagamentoMBWaySmall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 606);
            this.Controls.Add(this.Content);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPagamentoMBWaySmall";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmEscolheModoCarregamento";
            this.Content.ResumeLayout(false);
            this.pPagamento.ResumeLayout(false);
            this.pPagamento.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame Content;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.Common.MioLabel mioLabel1;
        private QuabeLor.Forms.Containers.MioPanel pPagamento;
        private System.Windows.Forms.Label lInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private QuabeLor.Forms.Common.MioTextBox tbValor;
        private QuabeLor.Forms.Common.MioLabel lbValor;
        private QuabeLor.Forms.Common.MioTextBox tbTelemovel;
        private QuabeLor.Forms.Common.MioLabel lTelemovel;
        private QuabeLor.Forms.Common.MioBotao mioBtnOK;
        private QuabeLor.Forms.Common.MioBotao bCancelar;
        private System.Windows.Forms.Label lMontanteMinMax;
    }
}
