namespace QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS
{
    partial class frmEntregaIncrementalTotal
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEntregaIncrementalTotal));
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.lblUtilizadorActual = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.ucEntregaIncremental3 = new QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS.ucEntregaIncremental();
            this.ucEntregaIncremental2 = new QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS.ucEntregaIncremental();
            this.ucEntregaIncremental1 = new QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS.ucEntregaIncremental();
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.btnApagarCodigosLidos = new QuabeLor.Forms.Common.MioBotao();
            this.lbCodigosLidos = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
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
            this.roundFrame2.Controls.Add(this.lblUtilizadorActual);
            this.roundFrame2.Controls.Add(this.ucEntregaIncremental3);
            this.roundFrame2.Controls.Add(this.ucEntregaIncremental2);
            this.roundFrame2.Controls.Add(this.ucEntregaIncremental1);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(5, 54);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(10);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(10);
            this.roundFrame2.Size = new System.Drawing.Size(1011, 459);
            this.roundFrame2.TabIndex = 2;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // lblUtilizadorActual
            // 
            this.lblUtilizadorActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUtilizadorActual.Location = new System.Drawing.Point(10, 9);
            this.lblUtilizadorActual.Margin = new System.Windows.Forms.Padding(3);
            this.lblUtilizadorActual.Name = "lblUtilizadorActual";
            this.lblUtilizadorActual.Size = new System.Drawing.Size(326, 19);
            this.lblUtilizadorActual.TabIndex = 1;
            this.lblUtilizadorActual.Text = "Utilizador actual";
            this.lblUtilizadorActual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucEntregaIncremental3
            // 
            this.ucEntregaIncremental3.Cartao = 0L;
            this.ucEntregaIncremental3.Grupo = "";
            this.ucEntregaIncremental3.Imagem = null;
            this.ucEntregaIncremental3.Location = new System.Drawing.Point(675, 34);
            this.ucEntregaIncremental3.Name = "ucEntregaIncremental3";
            this.ucEntregaIncremental3.Nome = "";
            this.ucEntregaIncremental3.Size = new System.Drawing.Size(327, 412);
            this.ucEntregaIncremental3.TabIndex = 2;
            this.ucEntregaIncremental3.Turma = "";
            this.ucEntregaIncremental3.Validade = "";
            // 
            // ucEntregaIncremental2
            // 
            this.ucEntregaIncremental2.Cartao = 0L;
            this.ucEntregaIncremental2.Grupo = "";
            this.ucEntregaIncremental2.Imagem = null;
            this.ucEntregaIncremental2.Location = new System.Drawing.Point(342, 34);
            this.ucEntregaIncremental2.Name = "ucEntregaIncremental2";
            this.ucEntregaIncremental2.Nome = "";
            this.ucEntregaIncremental2.Size = new System.Drawing.Size(327, 412);
            this.ucEntregaIncremental2.TabIndex = 1;
            this.ucEntregaIncremental2.Turma = "";
            this.ucEntregaIncremental2.Validade = "";
            // 
            // ucEntregaIncremental1
            // 
            this.ucEntregaIncremental1.Cartao = 0L;
            this.ucEntregaIncremental1.Grupo = "";
            this.ucEntregaIncremental1.Imagem = null;
            this.ucEntregaIncremental1.Location = new System.Drawing.Point(9, 34);
            this.ucEntregaIncremental1.Name = "ucEntregaIncremental1";
            this.ucEntregaIncremental1.Nome = "";
            this.ucEntregaIncremental1.Size = new System.Drawing.Size(327, 412);
            this.ucEntregaIncremental1.TabIndex = 0;
            this.ucEntregaIncremental1.Turma = "";
            this.ucEntregaIncremental1.Validade = "";
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 4F;
            this.roundFrame3.Controls.Add(this.btnApagarCodigosLidos);
            this.roundFrame3.Controls.Add(this.lbCodigosLidos);
            this.roundFrame3.Controls.Add(this.mioBotao1);
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(5, 513);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(1011, 99);
            this.roundFrame3.TabIndex = 2;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // btnApagarCodigosLidos
            // 
            this.btnApagarCodigosLidos.CommandKey = "";
            this.btnApagarCodigosLidos.DefaultButton = false;
            this.btnApagarCodigosLidos.Enabled2 = true;
            this.btnApagarCodigosLidos.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.SemImagemNemTexto;
            this.btnApagarCodigosLidos.Icone = null;
            this.btnApagarCodigosLidos.IconKey = null;
            this.btnApagarCodigosLidos.Image = null;
            this.btnApagarCodigosLidos.IsTranslated = false;
            this.btnApagarCodigosLidos.Location = new System.Drawing.Point(17, 47);
            this.btnApagarCodigosLidos.Name = "btnApagarCodigosLidos";
            this.btnApagarCodigosLidos.ShortcutText = "";
            this.btnApagarCodigosLidos.ShowShortcut = false;
            this.btnApagarCodigosLidos.Size = new System.Drawing.Size(37, 29);
            this.btnApagarCodigosLidos.TabIndex = 3;
            this.btnApagarCodigosLidos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnApagarCodigosLidos.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Cinzento;
            this.btnApagarCodigosLidos.UseVisualStyleBackColor = true;
            this.btnApagarCodigosLidos.Click += new System.EventHandler(this.btnApagarCodigosLidos_Click);
            // 
            // lbCodigosLidos
            // 
            this.lbCodigosLidos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbCodigosLidos.AutoSize = true;
            this.lbCodigosLidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCodigosLidos.Location = new System.Drawing.Point(60, 51);
            this.lbCodigosLidos.Margin = new System.Windows.Forms.Padding(3);
            this.lbCodigosLidos.Name = "lbCodigosLidos";
            this.lbCodigosLidos.Size = new System.Drawing.Size(223, 25);
            this.lbCodigosLidos.TabIndex = 2;
            this.lbCodigosLidos.Text = "Nº de códigos lidos:";
            this.lbCodigosLidos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mioBotao1
            // 
            this.mioBotao1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = false;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemComTexto;
            this.mioBotao1.Icone = ((System.Drawing.Icon)(resources.GetObject("mioBotao1.Icone")));
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = ((System.Drawing.Image)(resources.GetObject("mioBotao1.Image")));
            this.mioBotao1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new System.Drawing.Point(923, 13);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new System.Drawing.Size(75, 75);
            this.mioBotao1.TabIndex = 0;
            this.mioBotao1.Text = "Fechar";
            this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Cinzento;
            this.mioBotao1.UseVisualStyleBackColor = true;
            this.mioBotao1.Click += new System.EventHandler(this.mioBotao1_Click);
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(5, 5);
            this.roundFrame1.Margin = new System.Windows.Forms.Padding(10);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(10);
            this.roundFrame1.Size = new System.Drawing.Size(1011, 49);
            this.roundFrame1.TabIndex = 1;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // cLabel1
            // 
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.Location = new System.Drawing.Point(10, 10);
            this.cLabel1.Margin = new System.Windows.Forms.Padding(3);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(991, 29);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Entrega incremental";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmEntregaIncrementalTotal
            // 
            this.AcceptButton = this.mioBotao1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mioBotao1;
            this.ClientSize = new System.Drawing.Size(1021, 617);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmEntregaIncrementalTotal";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmEntregaIncremental";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame3.ResumeLayout(false);
            this.roundFrame3.PerformLayout();
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private static frmEntregaIncrementalTotal _Instance;
        private int CodigoLidos;
        private ucEntregaIncremental ucEntregaIncremental1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame3;
        private ucEntregaIncremental ucEntregaIncremental3;
        private ucEntregaIncremental ucEntregaIncremental2;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
        private QuabeLor.Forms.Common.MioBotao mioBotao1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lblUtilizadorActual;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lbCodigosLidos;
        private QuabeLor.Forms.Common.MioBotao btnApagarCodigosLidos;
    }
}
