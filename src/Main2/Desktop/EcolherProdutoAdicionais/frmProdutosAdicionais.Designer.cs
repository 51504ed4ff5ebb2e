namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.EcolherProdutoAdicionais
{
    partial class frmProdutosAdicionais
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
            this.pageProductosAdicionais1 = new Products.PageProductosAdicionais();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.mioBotao1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 704);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(1279, 97);
            this.roundFrame1.TabIndex = 1;
            this.roundFrame1.Text = "roundFrame1";
            this.roundFrame1.Click += new System.EventHandler(this.roundFrame1_Click);
            // 
            // mioBotao1
            // 
            this.mioBotao1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mioBotao1.CheckPermission = true;
            this.mioBotao1.CommandID = ((long)(0));
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = false;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Texto;
            this.mioBotao1.Hash = "Ok";
            this.mioBotao1.Icone = null;
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = null;
            this.mioBotao1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new System.Drawing.Point(1180, 10);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new System.Drawing.Size(86, 75);
            this.mioBotao1.TabIndex = 0;
            this.mioBotao1.Text = "Fechar";
            this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Painel;
            this.mioBotao1.UseVisualStyleBackColor = true;
            this.mioBotao1.Click += new System.EventHandler(this.mioBotao1_Click);
            // 
            // pageProductosAdicionais1
            // 
            this.pageProductosAdicionais1.BackColor = System.Drawing.Color.Transparent;
            this.pageProductosAdicionais1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageProductosAdicionais1.Location = new System.Drawing.Point(0, 0);
            this.pageProductosAdicionais1.Name = "pageProductosAdicionais1";
            this.pageProductosAdicionais1.ParentProduct = null;
            this.pageProductosAdicionais1.Size = new System.Drawing.Size(1279, 704);
            this.pageProductosAdicionais1.TabIndex = 0;
            this.pageProductosAdicionais1.Titulo = "";
            this.pageProductosAdicionais1.Paint += new System.Windows.Forms.PaintEventHandler(this.pageProductosAdicionais1_Paint);
            // 
            // frmProdutosAdicionais
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1279, 801);
            this.ControlBox = false;
            this.Controls.Add(this.pageProductosAdicionais1);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "frmProdutosAdicionais";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "frmProdutosAdicionais";
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Products.PageProductosAdicionais pageProductosAdicionais1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.Common.MioBotao mioBotao1;
    }

}
