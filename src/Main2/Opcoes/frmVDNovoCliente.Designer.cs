namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    partial class frmVDNovoCliente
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
            this.btnFactura = new QuabeLor.Forms.Common.MioBotao();
            this.mioBtnOK = new QuabeLor.Forms.Common.MioBotao();
            this.txtbZip1 = new QuabeLor.Forms.Common.MioTextBox();
            this.txtbZip = new QuabeLor.Forms.Common.MioTextBox();
            this.txtbLocalidade = new QuabeLor.Forms.Common.MioTextBox();
            this.txtBoxNIF = new QuabeLor.Forms.Common.MioTextBox();
            this.txtBoxMorada = new QuabeLor.Forms.Common.MioTextBox();
            this.txtBoxNome = new QuabeLor.Forms.Common.MioTextBox();
            this.lbltraco = new QuabeLor.Forms.Common.MioLabel();
            this.lblCodPostal = new QuabeLor.Forms.Common.MioLabel();
            this.lblLocalidade = new QuabeLor.Forms.Common.MioLabel();
            this.lblNIF = new QuabeLor.Forms.Common.MioLabel();
            this.lblMorada = new QuabeLor.Forms.Common.MioLabel();
            this.lblNome = new QuabeLor.Forms.Common.MioLabel();
            this.btPesquisa = new QuabeLor.Forms.Common.MioBotao();
            this.lbInfoNif = new QuabeLor.Forms.Common.MioLabel();
            this.btCancel = new QuabeLor.Forms.Common.MioBotao();
            this.SuspendLayout();
            // 
            // btnFactura
            // 
            this.btnFactura.CheckPermission = false;
            this.btnFactura.CommandID = 0L;
            this.btnFactura.CommandKey = "";
            this.btnFactura.DefaultButton = true;
            this.btnFactura.Enabled2 = true;
            this.btnFactura.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFactura.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Quadrado;
            this.btnFactura.Hash = "Ok";
            this.btnFactura.Icone = null;
            this.btnFactura.IconKey = null;
            this.btnFactura.Image = null;
            this.btnFactura.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFactura.IsTranslated = false;
            this.btnFactura.Location = new System.Drawing.Point(436, 257);
            this.btnFactura.Name = "btnFactura";
            this.btnFactura.ShortcutText = "";
            this.btnFactura.ShowShortcut = false;
            this.btnFactura.Size = new System.Drawing.Size(75, 75);
            this.btnFactura.TabIndex = 8;
            this.btnFactura.Text = "Fazer factura";
            this.btnFactura.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFactura.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnFactura.UseVisualStyleBackColor = true;
            this.btnFactura.Click += new System.EventHandler(this.mioBotao1_Click);
            // 
            // mioBtnOK
            // 
            this.mioBtnOK.CheckPermission = false;
            this.mioBtnOK.CommandID = 0L;
            this.mioBtnOK.CommandKey = "";
            this.mioBtnOK.DefaultButton = true;
            this.mioBtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mioBtnOK.Enabled2 = true;
            this.mioBtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioBtnOK.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Quadrado;
            this.mioBtnOK.Hash = "Ok";
            this.mioBtnOK.Icone = null;
            this.mioBtnOK.IconKey = null;
            this.mioBtnOK.Image = null;
            this.mioBtnOK.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBtnOK.IsTranslated = false;
            this.mioBtnOK.Location = new System.Drawing.Point(355, 257);
            this.mioBtnOK.Name = "mioBtnOK";
            this.mioBtnOK.ShortcutText = "";
            this.mioBtnOK.ShowShortcut = false;
            this.mioBtnOK.Size = new System.Drawing.Size(75, 75);
            this.mioBtnOK.TabIndex = 7;
            this.mioBtnOK.Text = "Ok";
            this.mioBtnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBtnOK.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Ok;
            this.mioBtnOK.UseVisualStyleBackColor = true;
            this.mioBtnOK.Click += new System.EventHandler(this.mioBtnOK_Click);
            // 
            // txtbZip1
            // 
            this.txtbZip1.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Numeric;
            this.txtbZip1.DecimalPlaces = 2;
            this.txtbZip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbZip1.HasSearchDelay = false;
            this.txtbZip1.HourFormat = "HH:MM";
            this.txtbZip1.Location = new System.Drawing.Point(312, 160);
            this.txtbZip1.MaxLength = 9;
            this.txtbZip1.Name = "txtbZip1";
            this.txtbZip1.Size = new System.Drawing.Size(50, 30);
            this.txtbZip1.TabIndex = 5;
            this.txtbZip1.Text = "0";
            this.txtbZip1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtbZip1.Click += new System.EventHandler(this.txtboxNumpad_Click);
            this.txtbZip1.TextChanged += new System.EventHandler(this.txtbZip1_TextChanged);
            this.txtbZip1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxNIF_KeyPress);
            // 
            // txtbZip
            // 
            this.txtbZip.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Integer;
            this.txtbZip.DecimalPlaces = 0;
            this.txtbZip.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbZip.HasSearchDelay = false;
            this.txtbZip.HourFormat = "HH:MM";
            this.txtbZip.Location = new System.Drawing.Point(210, 160);
            this.txtbZip.MaxLength = 4;
            this.txtbZip.Name = "txtbZip";
            this.txtbZip.Size = new System.Drawing.Size(71, 30);
            this.txtbZip.TabIndex = 4;
            this.txtbZip.Text = "0";
            this.txtbZip.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtbZip.Click += new System.EventHandler(this.txtboxNumpad_Click);
            this.txtbZip.TextChanged += new System.EventHandler(this.txtbZip_TextChanged);
            // 
            // txtbLocalidade
            // 
            this.txtbLocalidade.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Text;
            this.txtbLocalidade.DecimalPlaces = 2;
            this.txtbLocalidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbLocalidade.HasSearchDelay = false;
            this.txtbLocalidade.HourFormat = "HH:MM";
            this.txtbLocalidade.Location = new System.Drawing.Point(210, 114);
            this.txtbLocalidade.MaxLength = 32767;
            this.txtbLocalidade.Name = "txtbLocalidade";
            this.txtbLocalidade.Size = new System.Drawing.Size(180, 30);
            this.txtbLocalidade.TabIndex = 3;
            this.txtbLocalidade.Click += new System.EventHandler(this.txtBox_Click);
            this.txtbLocalidade.TextChanged += new System.EventHandler(this.txtbLocalidade_TextChanged);
            this.txtbLocalidade.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxNIF_KeyPress);
            // 
            // txtBoxNIF
            // 
            this.txtBoxNIF.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Numeric;
            this.txtBoxNIF.DecimalPlaces = 2;
            this.txtBoxNIF.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxNIF.HasSearchDelay = false;
            this.txtBoxNIF.HourFormat = "HH:MM";
            this.txtBoxNIF.Location = new System.Drawing.Point(210, 207);
            this.txtBoxNIF.MaxLength = 9;
            this.txtBoxNIF.Name = "txtBoxNIF";
            this.txtBoxNIF.Size = new System.Drawing.Size(180, 30);
            this.txtBoxNIF.TabIndex = 6;
            this.txtBoxNIF.Text = "0";
            this.txtBoxNIF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBoxNIF.Click += new System.EventHandler(this.txtboxNIF_Click);
            this.txtBoxNIF.TextChanged += new System.EventHandler(this.txtBoxNIF_TextChanged);
            this.txtBoxNIF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxNIF_KeyPress);
            // 
            // txtBoxMorada
            // 
            this.txtBoxMorada.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Text;
            this.txtBoxMorada.DecimalPlaces = 2;
            this.txtBoxMorada.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxMorada.HasSearchDelay = false;
            this.txtBoxMorada.HourFormat = "HH:MM";
            this.txtBoxMorada.Location = new System.Drawing.Point(210, 69);
            this.txtBoxMorada.Name = "txtBoxMorada";
            this.txtBoxMorada.Size = new System.Drawing.Size(407, 30);
            this.txtBoxMorada.TabIndex = 2;
            this.txtBoxMorada.Click += new System.EventHandler(this.txtBox_Click);
            this.txtBoxMorada.TextChanged += new System.EventHandler(this.txtBoxMorada_TextChanged);
            // 
            // txtBoxNome
            // 
            this.txtBoxNome.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Text;
            this.txtBoxNome.DecimalPlaces = 2;
            this.txtBoxNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxNome.HasSearchDelay = false;
            this.txtBoxNome.HourFormat = "HH:MM";
            this.txtBoxNome.Location = new System.Drawing.Point(210, 22);
            this.txtBoxNome.Name = "txtBoxNome";
            this.txtBoxNome.Size = new System.Drawing.Size(407, 30);
            this.txtBoxNome.TabIndex = 1;
            this.txtBoxNome.Click += new System.EventHandler(this.txtBoxCAP_Click);
            this.txtBoxNome.TextChanged += new System.EventHandler(this.txtBoxNome_TextChanged);
            // 
            // lbltraco
            // 
            this.lbltraco.AutoEllipsis = true;
            this.lbltraco.DoNotTranslate = false;
            this.lbltraco.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltraco.IsTranslated = false;
            this.lbltraco.Location = new System.Drawing.Point(287, 160);
            this.lbltraco.Name = "lbltraco";
            this.lbltraco.Size = new System.Drawing.Size(19, 30);
            this.lbltraco.TabIndex = 0;
            this.lbltraco.Text = "-";
            // 
            // lblCodPostal
            // 
            this.lblCodPostal.AutoEllipsis = true;
            this.lblCodPostal.AutoSize = true;
            this.lblCodPostal.DoNotTranslate = false;
            this.lblCodPostal.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodPostal.IsTranslated = false;
            this.lblCodPostal.Location = new System.Drawing.Point(18, 163);
            this.lblCodPostal.Name = "lblCodPostal";
            this.lblCodPostal.Size = new System.Drawing.Size(145, 25);
            this.lblCodPostal.TabIndex = 0;
            this.lblCodPostal.Text = "Código Postal: ";
            // 
            // lblLocalidade
            // 
            this.lblLocalidade.AutoEllipsis = true;
            this.lblLocalidade.AutoSize = true;
            this.lblLocalidade.DoNotTranslate = false;
            this.lblLocalidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLocalidade.IsTranslated = false;
            this.lblLocalidade.Location = new System.Drawing.Point(18, 116);
            this.lblLocalidade.Name = "lblLocalidade";
            this.lblLocalidade.Size = new System.Drawing.Size(113, 25);
            this.lblLocalidade.TabIndex = 0;
            this.lblLocalidade.Text = "Localidade:";
            // 
            // lblNIF
            // 
            this.lblNIF.AutoEllipsis = true;
            this.lblNIF.AutoSize = true;
            this.lblNIF.DoNotTranslate = false;
            this.lblNIF.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNIF.IsTranslated = false;
            this.lblNIF.Location = new System.Drawing.Point(18, 210);
            this.lblNIF.Name = "lblNIF";
            this.lblNIF.Size = new System.Drawing.Size(174, 25);
            this.lblNIF.TabIndex = 0;
            this.lblNIF.Text = "Num. Contribuinte:";
            // 
            // lblMorada
            // 
            this.lblMorada.AutoEllipsis = true;
            this.lblMorada.AutoSize = true;
            this.lblMorada.DoNotTranslate = false;
            this.lblMorada.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMorada.IsTranslated = false;
            this.lblMorada.Location = new System.Drawing.Point(18, 69);
            this.lblMorada.Name = "lblMorada";
            this.lblMorada.Size = new System.Drawing.Size(85, 25);
            this.lblMorada.TabIndex = 0;
            this.lblMorada.Text = "Morada:";
            // 
            // lblNome
            // 
            this.lblNome.AutoEllipsis = true;
            this.lblNome.AutoSize = true;
            this.lblNome.DoNotTranslate = false;
            this.lblNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNome.IsTranslated = false;
            this.lblNome.Location = new System.Drawing.Point(18, 22);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(70, 25);
            this.lblNome.TabIndex = 0;
            this.lblNome.Text = "Nome:";
            // 
            // btPesquisa
            // 
            this.btPesquisa.CheckPermission = true;
            this.btPesquisa.CommandID = 0L;
            this.btPesquisa.CommandKey = "";
            this.btPesquisa.DefaultButton = false;
            this.btPesquisa.Enabled2 = true;
            this.btPesquisa.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Normal;
            this.btPesquisa.Hash = null;
            this.btPesquisa.Icone = null;
            this.btPesquisa.IconKey = null;
            this.btPesquisa.Image = null;
            this.btPesquisa.IsTranslated = false;
            this.btPesquisa.Location = new System.Drawing.Point(403, 209);
            this.btPesquisa.Name = "btPesquisa";
            this.btPesquisa.ShortcutText = "";
            this.btPesquisa.ShowShortcut = false;
            this.btPesquisa.Size = new System.Drawing.Size(55, 30);
            this.btPesquisa.TabIndex = 24;
            this.btPesquisa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btPesquisa.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btPesquisa.UseVisualStyleBackColor = true;
            this.btPesquisa.Click += new System.EventHandler(this.btPesquisa_Click);
            // 
            // lbInfoNif
            // 
            this.lbInfoNif.AutoEllipsis = true;
            this.lbInfoNif.AutoSize = true;
            this.lbInfoNif.DoNotTranslate = false;
            this.lbInfoNif.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbInfoNif.ForeColor = System.Drawing.Color.Red;
            this.lbInfoNif.IsTranslated = false;
            this.lbInfoNif.Location = new System.Drawing.Point(213, 240);
            this.lbInfoNif.Name = "lbInfoNif";
            this.lbInfoNif.Size = new System.Drawing.Size(57, 15);
            this.lbInfoNif.TabIndex = 25;
            this.lbInfoNif.Text = "inválido";
            // 
            // btCancel
            // 
            this.btCancel.CheckPermission = false;
            this.btCancel.CommandID = 0L;
            this.btCancel.CommandKey = "";
            this.btCancel.DefaultButton = true;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Enabled2 = true;
            this.btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCancel.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Quadrado;
            this.btCancel.Hash = "Ok";
            this.btCancel.Icone = null;
            this.btCancel.IconKey = null;
            this.btCancel.Image = null;
            this.btCancel.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btCancel.IsTranslated = false;
            this.btCancel.Location = new System.Drawing.Point(556, 257);
            this.btCancel.Name = "btCancel";
            this.btCancel.ShortcutText = "";
            this.btCancel.ShowShortcut = false;
            this.btCancel.Size = new System.Drawing.Size(75, 75);
            this.btCancel.TabIndex = 26;
            this.btCancel.Text = "Cancelar";
            this.btCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btCancel.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // frmVDNovoCliente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 344);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lbInfoNif);
            this.Controls.Add(this.btPesquisa);
            this.Controls.Add(this.btnFactura);
            this.Controls.Add(this.mioBtnOK);
            this.Controls.Add(this.txtbZip1);
            this.Controls.Add(this.txtbZip);
            this.Controls.Add(this.txtbLocalidade);
            this.Controls.Add(this.txtBoxNIF);
            this.Controls.Add(this.txtBoxMorada);
            this.Controls.Add(this.txtBoxNome);
            this.Controls.Add(this.lbltraco);
            this.Controls.Add(this.lblCodPostal);
            this.Controls.Add(this.lblLocalidade);
            this.Controls.Add(this.lblNIF);
            this.Controls.Add(this.lblMorada);
            this.Controls.Add(this.lblNome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmVDNovoCliente";
            this.ShowInTaskbar = false;
            this.Text = "Novo Cliente Final ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private QuabeLor.Forms.Common.MioLabel lblNome;
        private QuabeLor.Forms.Common.MioLabel lblMorada;
        private QuabeLor.Forms.Common.MioLabel lblNIF;
        private QuabeLor.Forms.Common.MioTextBox txtBoxNome;
        private QuabeLor.Forms.Common.MioTextBox txtBoxMorada;
        private QuabeLor.Forms.Common.MioTextBox txtBoxNIF;
        private QuabeLor.Forms.Common.MioLabel lblLocalidade;
        private QuabeLor.Forms.Common.MioTextBox txtbLocalidade;
        private QuabeLor.Forms.Common.MioLabel lblCodPostal;
        private QuabeLor.Forms.Common.MioTextBox txtbZip;
        private QuabeLor.Forms.Common.MioTextBox txtbZip1;
        private QuabeLor.Forms.Common.MioLabel lbltraco;
        private QuabeLor.Forms.Common.MioBotao mioBtnOK;
        private QuabeLor.Forms.Common.MioBotao btnFactura;
        private QuabeLor.Forms.Common.MioBotao btPesquisa;
        private QuabeLor.Forms.Common.MioLabel lbInfoNif;
        private QuabeLor.Forms.Common.MioBotao btCancel;
    }
}
