namespace QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas
{
    partial class frmEscolheMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEscolheMenu));
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.bok = new QuabeLor.Forms.Common.MioBotao();
            this.btnClose = new QuabeLor.Forms.Common.MioBotao();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.lInfo = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame3.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 4F;
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 49);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.roundFrame2.Size = new System.Drawing.Size(1113, 514);
            this.roundFrame2.TabIndex = 7;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 4F;
            this.roundFrame3.Controls.Add(this.bok);
            this.roundFrame3.Controls.Add(this.btnClose);
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(0, 563);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(1113, 99);
            this.roundFrame3.TabIndex = 8;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // bok
            // 
            this.bok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bok.CheckPermission = true;
            this.bok.CommandID = ((long)(0));
            this.bok.CommandKey = "";
            this.bok.DefaultButton = true;
            this.bok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bok.Enabled2 = true;
            this.bok.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemEsquerda;
            this.bok.Hash = null;
            this.bok.Icone = ((System.Drawing.Icon)(resources.GetObject("bok.Icone")));
            this.bok.IconKey = null;
            this.bok.Image = ((System.Drawing.Image)(resources.GetObject("bok.Image")));
            this.bok.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bok.IsTranslated = false;
            this.bok.Location = new System.Drawing.Point(908, 13);
            this.bok.Name = "bok";
            this.bok.ShortcutText = "";
            this.bok.ShowShortcut = false;
            this.bok.Size = new System.Drawing.Size(75, 75);
            this.bok.TabIndex = 1;
            this.bok.Text = "Confirmar";
            this.bok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bok.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.bok.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.CheckPermission = true;
            this.btnClose.CommandID = ((long)(0));
            this.btnClose.CommandKey = "";
            this.btnClose.DefaultButton = false;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Enabled2 = true;
            this.btnClose.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemEsquerda;
            this.btnClose.Hash = null;
            this.btnClose.Icone = ((System.Drawing.Icon)(resources.GetObject("btnClose.Icone")));
            this.btnClose.IconKey = null;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnClose.IsTranslated = false;
            this.btnClose.Location = new System.Drawing.Point(1025, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.ShortcutText = "";
            this.btnClose.ShowShortcut = false;
            this.btnClose.Size = new System.Drawing.Size(75, 75);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Cancelar";
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnClose.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.lInfo);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.roundFrame1.Size = new System.Drawing.Size(1113, 49);
            this.roundFrame1.TabIndex = 6;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // lInfo
            // 
            this.lInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lInfo.Location = new System.Drawing.Point(10, 10);
            this.lInfo.Margin = new System.Windows.Forms.Padding(3);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(1093, 29);
            this.lInfo.TabIndex = 0;
            this.lInfo.Text = "Menu de Refeição";
            this.lInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmEscolheMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1113, 662);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEscolheMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.roundFrame3.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
