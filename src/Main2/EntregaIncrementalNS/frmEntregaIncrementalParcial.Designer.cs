namespace QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS
{
    partial class frmEntregaIncrementalParcial
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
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
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEntregaIncrementalParcial));
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.Grid = new QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS.ucEntregaIncremental();
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.btnConfirmar = new QuabeLor.Forms.Common.MioBotao();
            this.btnEntregarTudo = new QuabeLor.Forms.Common.MioBotao();
            this.btnAnular = new QuabeLor.Forms.Common.MioBotao();
            this.btnEntregar = new QuabeLor.Forms.Common.MioBotao();
            this.btnClose = new QuabeLor.Forms.Common.MioBotao();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame2.SuspendLayout();
            this.roundFrame3.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // roundFrame2
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 4F;
            this.roundFrame2.Controls.Add(this.Grid);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(5, 54);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(10);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(10);
            this.roundFrame2.Size = new System.Drawing.Size(526, 554);
            this.roundFrame2.TabIndex = 2;
            this.roundFrame2.Text = "roundFrame2";
            // Grid
            this.Grid.Cartao = 0;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.Grupo = "cLabel4";
            this.Grid.Imagem = null;
            this.Grid.Location = new System.Drawing.Point(10, 10);
            this.Grid.Name = "Grid";
            this.Grid.Nome = "cLabel1";
            this.Grid.Size = new System.Drawing.Size(506, 534);
            this.Grid.TabIndex = 1;
            this.Grid.Turma = "-";
            this.Grid.Validade = "-";
            // roundFrame3
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 4F;
            this.roundFrame3.Controls.Add(this.btnConfirmar);
            this.roundFrame3.Controls.Add(this.btnEntregarTudo);
            this.roundFrame3.Controls.Add(this.btnAnular);
            this.roundFrame3.Controls.Add(this.btnEntregar);
            this.roundFrame3.Controls.Add(this.btnClose);
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(5, 608);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(526, 99);
            this.roundFrame3.TabIndex = 2;
            this.roundFrame3.Text = "roundFrame3";
            // btnConfirmar
            this.btnConfirmar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirmar.CheckPermission = true;
            this.btnConfirmar.CommandID = 0;
            this.btnConfirmar.CommandKey = "";
            this.btnConfirmar.DefaultButton = true;
            this.btnConfirmar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConfirmar.Enabled2 = true;
            this.btnConfirmar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Horizontal;
            this.btnConfirmar.Hash = null;
            this.btnConfirmar.Icone = ((System.Drawing.Icon)(resources.GetObject("btnConfirmar.Icone")));
            this.btnConfirmar.IconKey = null;
            this.btnConfirmar.Image = ((System.Drawing.Image)(resources.GetObject("btnConfirmar.Image")));
            this.btnConfirmar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnConfirmar.IsTranslated = false;
            this.btnConfirmar.Location = new System.Drawing.Point(114, 13);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.ShortcutText = "";
            this.btnConfirmar.ShowShortcut = false;
            this.btnConfirmar.Size = new System.Drawing.Size(75, 75);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Text = "Confirmar";
            this.btnConfirmar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConfirmar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new System.EventHandler(this.btnConfirmar_Click);
            // btnEntregarTudo
            this.btnEntregarTudo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEntregarTudo.CheckPermission = true;
            this.btnEntregarTudo.CommandID = 0;
            this.btnEntregarTudo.CommandKey = "";
            this.btnEntregarTudo.DefaultButton = true;
            this.btnEntregarTudo.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnEntregarTudo.Enabled2 = true;
            this.btnEntregarTudo.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Horizontal;
            this.btnEntregarTudo.Hash = null;
            this.btnEntregarTudo.Icone = ((System.Drawing.Icon)(resources.GetObject("btnEntregarTudo.Icone")));
            this.btnEntregarTudo.IconKey = null;
            this.btnEntregarTudo.Image = ((System.Drawing.Image)(resources.GetObject("btnEntregarTudo.Image")));
            this.btnEntregarTudo.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnEntregarTudo.IsTranslated = false;
            this.btnEntregarTudo.Location = new System.Drawing.Point(195, 13);
            this.btnEntregarTudo.Name = "btnEntregarTudo";
            this.btnEntregarTudo.ShortcutText = "";
            this.btnEntregarTudo.ShowShortcut = false;
            this.btnEntregarTudo.Size = new System.Drawing.Size(75, 75);
            this.btnEntregarTudo.TabIndex = 0;
            this.btnEntregarTudo.Text = "Entregar Tudo";
            this.btnEntregarTudo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEntregarTudo.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnEntregarTudo.UseVisualStyleBackColor = true;
            this.btnEntregarTudo.Click += new System.EventHandler(this.btnEntregarTudo_Click);
            // btnAnular
            this.btnAnular.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnular.CheckPermission = true;
            this.btnAnular.CommandID = 0;
            this.btnAnular.CommandKey = "";
            this.btnAnular.DefaultButton = false;
            this.btnAnular.Enabled2 = true;
            this.btnAnular.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Horizontal;
            this.btnAnular.Hash = null;
            this.btnAnular.Icone = ((System.Drawing.Icon)(resources.GetObject("btnAnular.Icone")));
            this.btnAnular.IconKey = null;
            this.btnAnular.Image = ((System.Drawing.Image)(resources.GetObject("btnAnular.Image")));
            this.btnAnular.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAnular.IsTranslated = false;
            this.btnAnular.Location = new System.Drawing.Point(357, 13);
            this.btnAnular.Name = "btnAnular";
            this.btnAnular.ShortcutText = "";
            this.btnAnular.ShowShortcut = false;
            this.btnAnular.Size = new System.Drawing.Size(75, 75);
            this.btnAnular.TabIndex = 3;
            this.btnAnular.Text = "Anular";
            this.btnAnular.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAnular.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnAnular.UseVisualStyleBackColor = true;
            this.btnAnular.Click += new System.EventHandler(this.btnAnular_Click);
            // btnEntregar
            this.btnEntregar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEntregar.CheckPermission = true;
            this.btnEntregar.CommandID = 0;
            this.btnEntregar.CommandKey = "";
            this.btnEntregar.DefaultButton = false;
            this.btnEntregar.Enabled2 = true;
            this.btnEntregar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Horizontal;
            this.btnEntregar.Hash = null;
            this.btnEntregar.Icone = ((System.Drawing.Icon)(resources.GetObject("btnEntregar.Icone")));
            this.btnEntregar.IconKey = null;
            this.btnEntregar.Image = ((System.Drawing.Image)(resources.GetObject("btnEntregar.Image")));
            this.btnEntregar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnEntregar.IsTranslated = false;
            this.btnEntregar.Location = new System.Drawing.Point(276, 13);
            this.btnEntregar.Name = "btnEntregar";
            this.btnEntregar.ShortcutText = "";
            this.btnEntregar.ShowShortcut = false;
            this.btnEntregar.Size = new System.Drawing.Size(75, 75);
            this.btnEntregar.TabIndex = 2;
            this.btnEntregar.Text = "Entregar";
            this.btnEntregar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEntregar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnEntregar.UseVisualStyleBackColor = true;
            this.btnEntregar.Click += new System.EventHandler(this.btnEntregar_Click);
            // btnClose
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.CheckPermission = true;
            this.btnClose.CommandID = 0;
            this.btnClose.CommandKey = "";
            this.btnClose.DefaultButton = false;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Enabled2 = true;
            this.btnClose.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Horizontal;
            this.btnClose.Hash = null;
            this.btnClose.Icone = ((System.Drawing.Icon)(resources.GetObject("btnClose.Icone")));
            this.btnClose.IconKey = null;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnClose.IsTranslated = false;
            this.btnClose.Location = new System.Drawing.Point(438, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.ShortcutText = "";
            this.btnClose.ShowShortcut = false;
            this.btnClose.Size = new System.Drawing.Size(75, 75);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Cancelar";
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnClose.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnClose.UseVisualStyleBackColor = true;
            // roundFrame1
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(5, 5);
            this.roundFrame1.Margin = new System.Windows.Forms.Padding(10);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(10);
            this.roundFrame1.Size = new System.Drawing.Size(526, 49);
            this.roundFrame1.TabIndex = 1;
            this.roundFrame1.Text = "roundFrame1";
            // cLabel1
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.Location = new System.Drawing.Point(10, 10);
            this.cLabel1.Margin = new System.Windows.Forms.Padding(3);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(506, 29);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Entrega incremental";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // frmEntregaIncrementalParcial
            this.AcceptButton = this.btnConfirmar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(536, 712);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEntregaIncrementalParcial";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame3.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame3;
        private ucEntregaIncremental Grid;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
        private QuabeLor.Forms.Common.MioBotao btnClose;
        private QuabeLor.Forms.Common.MioBotao btnEntregarTudo;
        private QuabeLor.Forms.Common.MioBotao btnAnular;
        private QuabeLor.Forms.Common.MioBotao btnEntregar;
        private QuabeLor.Forms.Common.MioBotao btnConfirmar;
    }
}
