namespace QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas
{
    partial class frmEntregaSenhas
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEntregaSenhas));
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.lSemValidade = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.linfov = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.linfod = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.linfoN = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.linfoNumero = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.lValidade = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.lDescricao = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.lNome = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.lnumero = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.btnConfirmar = new QuabeLor.Forms.Common.MioBotao();
            this.btnClose = new QuabeLor.Forms.Common.MioBotao();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame2.SuspendLayout();
            this.roundFrame3.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 4F;
            this.roundFrame2.Controls.Add(this.lSemValidade);
            this.roundFrame2.Controls.Add(this.linfov);
            this.roundFrame2.Controls.Add(this.linfod);
            this.roundFrame2.Controls.Add(this.linfoN);
            this.roundFrame2.Controls.Add(this.linfoNumero);
            this.roundFrame2.Controls.Add(this.lValidade);
            this.roundFrame2.Controls.Add(this.lDescricao);
            this.roundFrame2.Controls.Add(this.lNome);
            this.roundFrame2.Controls.Add(this.lnumero);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 49);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(10);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(10);
            this.roundFrame2.Size = new System.Drawing.Size(485, 261);
            this.roundFrame2.TabIndex = 4;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // lSemValidade
            // 
            this.lSemValidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSemValidade.ForeColor = System.Drawing.Color.Red;
            this.lSemValidade.Location = new System.Drawing.Point(15, 213);
            this.lSemValidade.Margin = new System.Windows.Forms.Padding(3);
            this.lSemValidade.Name = "lSemValidade";
            this.lSemValidade.Size = new System.Drawing.Size(457, 29);
            this.lSemValidade.TabIndex = 9;
            this.lSemValidade.Text = "Sem Validade";
            this.lSemValidade.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linfov
            // 
            this.linfov.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linfov.Location = new System.Drawing.Point(171, 157);
            this.linfov.Margin = new System.Windows.Forms.Padding(3);
            this.linfov.Name = "linfov";
            this.linfov.Size = new System.Drawing.Size(301, 29);
            this.linfov.TabIndex = 8;
            this.linfov.Text = "Validade";
            this.linfov.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linfod
            // 
            this.linfod.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linfod.Location = new System.Drawing.Point(172, 110);
            this.linfod.Margin = new System.Windows.Forms.Padding(3);
            this.linfod.Name = "linfod";
            this.linfod.Size = new System.Drawing.Size(300, 29);
            this.linfod.TabIndex = 7;
            this.linfod.Text = "Descrição";
            this.linfod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linfoN
            // 
            this.linfoN.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linfoN.Location = new System.Drawing.Point(173, 61);
            this.linfoN.Margin = new System.Windows.Forms.Padding(3);
            this.linfoN.Name = "linfoN";
            this.linfoN.Size = new System.Drawing.Size(299, 29);
            this.linfoN.TabIndex = 6;
            this.linfoN.Text = "Nome";
            this.linfoN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linfoNumero
            // 
            this.linfoNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linfoNumero.Location = new System.Drawing.Point(173, 19);
            this.linfoNumero.Margin = new System.Windows.Forms.Padding(3);
            this.linfoNumero.Name = "linfoNumero";
            this.linfoNumero.Size = new System.Drawing.Size(299, 29);
            this.linfoNumero.TabIndex = 5;
            this.linfoNumero.Text = "Nº";
            this.linfoNumero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lValidade
            // 
            this.lValidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lValidade.Location = new System.Drawing.Point(8, 157);
            this.lValidade.Margin = new System.Windows.Forms.Padding(3);
            this.lValidade.Name = "lValidade";
            this.lValidade.Size = new System.Drawing.Size(143, 29);
            this.lValidade.TabIndex = 4;
            this.lValidade.Text = "Validade";
            this.lValidade.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lDescricao
            // 
            this.lDescricao.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDescricao.Location = new System.Drawing.Point(9, 110);
            this.lDescricao.Margin = new System.Windows.Forms.Padding(3);
            this.lDescricao.Name = "lDescricao";
            this.lDescricao.Size = new System.Drawing.Size(142, 29);
            this.lDescricao.TabIndex = 3;
            this.lDescricao.Text = "Descrição";
            this.lDescricao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lNome
            // 
            this.lNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lNome.Location = new System.Drawing.Point(10, 61);
            this.lNome.Margin = new System.Windows.Forms.Padding(3);
            this.lNome.Name = "lNome";
            this.lNome.Size = new System.Drawing.Size(141, 29);
            this.lNome.TabIndex = 2;
            this.lNome.Text = "Nome";
            this.lNome.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lnumero
            // 
            this.lnumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnumero.Location = new System.Drawing.Point(10, 19);
            this.lnumero.Margin = new System.Windows.Forms.Padding(3);
            this.lnumero.Name = "lnumero";
            this.lnumero.Size = new System.Drawing.Size(141, 29);
            this.lnumero.TabIndex = 1;
            this.lnumero.Text = "Nº";
            this.lnumero.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 4F;
            this.roundFrame3.Controls.Add(this.btnConfirmar);
            this.roundFrame3.Controls.Add(this.btnClose);
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(0, 310);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(485, 99);
            this.roundFrame3.TabIndex = 5;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirmar.CheckPermission = true;
            this.btnConfirmar.CommandID = ((long)(0));
            this.btnConfirmar.CommandKey = "";
            this.btnConfirmar.DefaultButton = true;
            this.btnConfirmar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConfirmar.Enabled2 = true;
            this.btnConfirmar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Quadrado;
            this.btnConfirmar.Hash = null;
            this.btnConfirmar.Icone = ((System.Drawing.Icon)(resources.GetObject("btnConfirmar.Icone")));
            this.btnConfirmar.IconKey = null;
            this.btnConfirmar.Image = ((System.Drawing.Image)(resources.GetObject("btnConfirmar.Image")));
            this.btnConfirmar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnConfirmar.IsTranslated = false;
            this.btnConfirmar.Location = new System.Drawing.Point(280, 13);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.ShortcutText = "";
            this.btnConfirmar.ShowShortcut = false;
            this.btnConfirmar.Size = new System.Drawing.Size(75, 75);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Text = "Confirmar";
            this.btnConfirmar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConfirmar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnConfirmar.UseVisualStyleBackColor = true;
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
            this.btnClose.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Quadrado;
            this.btnClose.Hash = null;
            this.btnClose.Icone = ((System.Drawing.Icon)(resources.GetObject("btnClose.Icone")));
            this.btnClose.IconKey = null;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnClose.IsTranslated = false;
            this.btnClose.Location = new System.Drawing.Point(397, 13);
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
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Margin = new System.Windows.Forms.Padding(10);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(10);
            this.roundFrame1.Size = new System.Drawing.Size(485, 49);
            this.roundFrame1.TabIndex = 3;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // cLabel1
            // 
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.Location = new System.Drawing.Point(10, 10);
            this.cLabel1.Margin = new System.Windows.Forms.Padding(3);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(465, 29);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Senha de Refeição";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmEntregaSenhas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 409);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEntregaSenhas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame3.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame3;
        private QuabeLor.Forms.Common.MioBotao btnConfirmar;
        private QuabeLor.Forms.Common.MioBotao btnClose;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lSemValidade;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel linfov;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel linfod;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel linfoN;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel linfoNumero;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lValidade;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lDescricao;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lNome;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lnumero;
    }
}
