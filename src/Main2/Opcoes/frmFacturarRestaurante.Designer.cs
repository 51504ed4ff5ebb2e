namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    partial class frmFacturarRestaurante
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFacturarRestaurante));
            this.Content = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.btCancelar = new QuabeLor.Forms.Common.CalteviaBotao();
            this.btConsulta = new QuabeLor.Forms.Common.CalteviaBotao();
            this.btFacturar = new QuabeLor.Forms.Common.CalteviaBotao();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.calteviaLabel1 = new QuabeLor.Forms.Common.CalteviaLabel();
            this.btSenha = new QuabeLor.Forms.Common.CalteviaBotao();
            this.Content.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Content
            // 
            this.Content.BackColor = System.Drawing.SystemColors.Control;
            this.Content.BorderTickness = 4F;
            this.Content.Controls.Add(this.btSenha);
            this.Content.Controls.Add(this.btCancelar);
            this.Content.Controls.Add(this.btConsulta);
            this.Content.Controls.Add(this.btFacturar);
            this.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Content.InnerBackColor = System.Drawing.SystemColors.Control;
            this.Content.Location = new System.Drawing.Point(0, 114);
            this.Content.Name = "Content";
            this.Content.Size = new System.Drawing.Size(856, 497);
            this.Content.TabIndex = 5;
            this.Content.Text = "roundFrame2";
            // 
            // btCancelar
            // 
            this.btCancelar.CheckPermission = true;
            this.btCancelar.CommandID = ((long)(0));
            this.btCancelar.CommandKey = "";
            this.btCancelar.DefaultButton = false;
            this.btCancelar.Enabled2 = true;
            this.btCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btCancelar.Formato = default(QuabeLor.Forms.Common.CalteviaBotao.Formatos);
            this.btCancelar.Hash = null;
            this.btCancelar.Icone = ((System.Drawing.Icon)(resources.GetObject("btCancelar.Icone")));
            this.btCancelar.IconKey = "0";
            this.btCancelar.Image = null;
            this.btCancelar.IsTranslated = false;
            this.btCancelar.Location = new System.Drawing.Point(648, 165);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.ShortcutText = "";
            this.btCancelar.ShowShortcut = false;
            this.btCancelar.Size = new System.Drawing.Size(188, 192);
            this.btCancelar.TabIndex = 2;
            this.btCancelar.Text = "Cancelar";
            this.btCancelar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btCancelar.Tipo = default(QuabeLor.Forms.Common.CalteviaBotao.Tipos);
            this.btCancelar.UseVisualStyleBackColor = true;
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // 
            // btConsulta
            // 
            this.btConsulta.CheckPermission = true;
            this.btConsulta.CommandID = ((long)(0));
            this.btConsulta.CommandKey = "";
            this.btConsulta.DefaultButton = false;
            this.btConsulta.Enabled2 = true;
            this.btConsulta.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btConsulta.Formato = default(QuabeLor.Forms.Common.CalteviaBotao.Formatos);
            this.btConsulta.Hash = null;
            this.btConsulta.Icone = ((System.Drawing.Icon)(resources.GetObject("btConsulta.Icone")));
            this.btConsulta.IconKey = "0";
            this.btConsulta.Image = null;
            this.btConsulta.IsTranslated = false;
            this.btConsulta.Location = new System.Drawing.Point(233, 165);
            this.btConsulta.Name = "btConsulta";
            this.btConsulta.ShortcutText = "";
            this.btConsulta.ShowShortcut = false;
            this.btConsulta.Size = new System.Drawing.Size(188, 192);
            this.btConsulta.TabIndex = 1;
            this.btConsulta.Text = "Consulta";
            this.btConsulta.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btConsulta.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btConsulta.Tipo = default(QuabeLor.Forms.Common.CalteviaBotao.Tipos);
            this.btConsulta.UseVisualStyleBackColor = true;
            this.btConsulta.Click += new System.EventHandler(this.btConsulta_Click);
            // 
            // btFacturar
            // 
            this.btFacturar.CheckPermission = true;
            this.btFacturar.CommandID = ((long)(0));
            this.btFacturar.CommandKey = "";
            this.btFacturar.DefaultButton = false;
            this.btFacturar.Enabled2 = true;
            this.btFacturar.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btFacturar.Formato = default(QuabeLor.Forms.Common.CalteviaBotao.Formatos);
            this.btFacturar.Hash = null;
            this.btFacturar.Icone = ((System.Drawing.Icon)(resources.GetObject("btFacturar.Icone")));
            this.btFacturar.IconKey = null;
            this.btFacturar.Image = ((System.Drawing.Image)(resources.GetObject("btFacturar.Image")));
            this.btFacturar.IsTranslated = false;
            this.btFacturar.Location = new System.Drawing.Point(23, 165);
            this.btFacturar.Name = "btFacturar";
            this.btFacturar.ShortcutText = "";
            this.btFacturar.ShowShortcut = false;
            this.btFacturar.Size = new System.Drawing.Size(188, 192);
            this.btFacturar.TabIndex = 0;
            this.btFacturar.Text = "Facturar";
            this.btFacturar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btFacturar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btFacturar.Tipo = default(QuabeLor.Forms.Common.CalteviaBotao.Tipos);
            this.btFacturar.UseVisualStyleBackColor = true;
            this.btFacturar.Click += new System.EventHandler(this.btFacturar_Click);
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.calteviaLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(856, 114);
            this.roundFrame1.TabIndex = 4;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // calteviaLabel1
            // 
            this.calteviaLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.calteviaLabel1.AutoEllipsis = true;
            this.calteviaLabel1.DoNotTranslate = false;
            this.calteviaLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calteviaLabel1.IsTranslated = false;
            this.calteviaLabel1.Location = new System.Drawing.Point(18, 39);
            this.calteviaLabel1.Name = "calteviaLabel1";
            this.calteviaLabel1.Size = new System.Drawing.Size(818, 31);
            this.calteviaLabel1.TabIndex = 0;
            this.calteviaLabel1.Text = "Fechar Conta";
            this.calteviaLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btSenha
            // 
            this.btSenha.CheckPermission = true;
            this.btSenha.CommandID = ((long)(0));
            this.btSenha.CommandKey = "";
            this.btSenha.DefaultButton = false;
            this.btSenha.Enabled2 = true;
            this.btSenha.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSenha.Formato = default(QuabeLor.Forms.Common.CalteviaBotao.Formatos);
            this.btSenha.Hash = null;
            this.btSenha.Icone = ((System.Drawing.Icon)(resources.GetObject("btSenha.Icone")));
            this.btSenha.IconKey = null;
            this.btSenha.Image = ((System.Drawing.Image)(resources.GetObject("btSenha.Image")));
            this.btSenha.IsTranslated = false;
            this.btSenha.Location = new System.Drawing.Point(442, 165);
            this.btSenha.Name = "btSenha";
            this.btSenha.ShortcutText = "";
            this.btSenha.ShowShortcut = false;
            this.btSenha.Size = new System.Drawing.Size(188, 192);
            this.btSenha.TabIndex = 3;
            this.btSenha.Text = "Senha";
            this.btSenha.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btSenha.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btSenha.Tipo = default(QuabeLor.Forms.Common.CalteviaBotao.Tipos);
            this.btSenha.UseVisualStyleBackColor = true;
            this.btSenha.Click += new System.EventHandler(this.btSenha_Click);
            // 
            // frmFacturarRestaurante
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 611);
            this.Controls.Add(this.Content);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmFacturarRestaurante";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmFacturarRestaurante";
            this.Content.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame Content;
        public QuabeLor.Forms.Common.CalteviaBotao btConsulta;
        public QuabeLor.Forms.Common.CalteviaBotao btFacturar;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.Common.CalteviaLabel calteviaLabel1;
        public QuabeLor.Forms.Common.CalteviaBotao btCancelar;
        public QuabeLor.Forms.Common.CalteviaBotao btSenha;
    }
}
