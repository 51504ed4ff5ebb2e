namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    partial class frmEscolheModoCarregamento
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEscolheModoCarregamento));
            this.Content = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.panel1 = new QuabeLor.Forms.Containers.MioPanel();
            this.flow = new System.Windows.Forms.Panel();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.mioLabel1 = new QuabeLor.Forms.Common.MioLabel();
            this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
            this.Content.SuspendLayout();
            this.panel1.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Content
            // 
            this.Content.BackColor = System.Drawing.SystemColors.Control;
            this.Content.BorderTickness = 4F;
            this.Content.Controls.Add(this.panel1);
            this.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Content.InnerBackColor = System.Drawing.SystemColors.Control;
            this.Content.Location = new System.Drawing.Point(0, 114);
            this.Content.Name = "Content";
            this.Content.Size = new System.Drawing.Size(768, 625);
            this.Content.TabIndex = 3;
            this.Content.Text = "roundFrame2";
            this.Content.Click += new System.EventHandler(this.Content_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.flow);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(768, 625);
            this.panel1.TabIndex = 0;
            // 
            // flow
            // 
            this.flow.AutoSize = true;
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Location = new System.Drawing.Point(0, 0);
            this.flow.Name = "flow";
            this.flow.Padding = new System.Windows.Forms.Padding(10);
            this.flow.Size = new System.Drawing.Size(768, 625);
            this.flow.TabIndex = 6;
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
            this.roundFrame1.Size = new System.Drawing.Size(768, 114);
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
            this.mioLabel1.Location = new System.Drawing.Point(18, 39);
            this.mioLabel1.Name = "mioLabel1";
            this.mioLabel1.Size = new System.Drawing.Size(730, 31);
            this.mioLabel1.TabIndex = 0;
            this.mioLabel1.Text = "Escolha o modo de carregamento";
            this.mioLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mioBotao1
            // 
            this.mioBotao1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mioBotao1.BackgroundImage = global::QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
            this.mioBotao1.CheckPermission = true;
            this.mioBotao1.CommandID = ((long)(0));
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = false;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Quadrado;
            this.mioBotao1.Hash = null;
            this.mioBotao1.Icone = global::QuabeLor.SIGE3.POS.App.Properties.Resources.IconCancelarCompra;
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = ((System.Drawing.Image)(resources.GetObject("mioBotao1.Image")));
            this.mioBotao1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new System.Drawing.Point(691, 661);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new System.Drawing.Size(65, 65);
            this.mioBotao1.TabIndex = 4;
            this.mioBotao1.Text = "Cancelar";
            this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.mioBotao1.UseVisualStyleBackColor = true;
            this.mioBotao1.Click += new System.EventHandler(this.mioBotao1_Click);
            // 
            // frmEscolheModoCarregamento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 739);
            this.Controls.Add(this.mioBotao1);
            this.Controls.Add(this.Content);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmEscolheModoCarregamento";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmEscolheModoCarregamento";
            this.Content.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame Content;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.Common.MioLabel mioLabel1;
        private QuabeLor.Forms.Containers.MioPanel panel1;
        private System.Windows.Forms.Panel flow;
        private QuabeLor.Forms.Common.MioBotao mioBotao1;
    }
}
