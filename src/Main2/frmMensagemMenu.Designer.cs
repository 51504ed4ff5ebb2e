namespace QuabeLor.SIGE3.POS.App.Main2
{
    partial class frmMensagemMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMensagemMenu));
            this.btnConsumo = new QuabeLor.Forms.NewForms.CommonControls.CButton(this.components);
            this.btnTroca = new QuabeLor.Forms.NewForms.CommonControls.CButton(this.components);
            this.btnComprar = new QuabeLor.Forms.NewForms.CommonControls.CButton(this.components);
            this.SuspendLayout();
            // 
            // btnConsumo
            // 
            this.btnConsumo.AutoDisable = true;
            this.btnConsumo.Hash = null;
            this.btnConsumo.Icone = ((System.Drawing.Icon)(resources.GetObject("btnConsumo.Icone")));
            this.btnConsumo.iconeSize = 32;
            this.btnConsumo.Image = ((System.Drawing.Image)(resources.GetObject("btnConsumo.Image")));
            this.btnConsumo.Location = new System.Drawing.Point(42, 24);
            this.btnConsumo.Name = "btnConsumo";
            this.btnConsumo.Size = new System.Drawing.Size(75, 75);
            this.btnConsumo.TabIndex = 0;
            this.btnConsumo.Text = "Consumir";
            this.btnConsumo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConsumo.UseVisualStyleBackColor = true;
            this.btnConsumo.Click += new System.EventHandler(this.btnConsumo_Click);
            // 
            // btnTroca
            // 
            this.btnTroca.AutoDisable = true;
            this.btnTroca.Hash = null;
            this.btnTroca.Icone = ((System.Drawing.Icon)(resources.GetObject("btnTroca.Icone")));
            this.btnTroca.iconeSize = 32;
            this.btnTroca.Image = ((System.Drawing.Image)(resources.GetObject("btnTroca.Image")));
            this.btnTroca.Location = new System.Drawing.Point(143, 24);
            this.btnTroca.Name = "btnTroca";
            this.btnTroca.Size = new System.Drawing.Size(75, 75);
            this.btnTroca.TabIndex = 1;
            this.btnTroca.Text = "Trocar menu";
            this.btnTroca.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTroca.UseVisualStyleBackColor = true;
            this.btnTroca.Click += new System.EventHandler(this.btnTroca_Click);
            // 
            // btnComprar
            // 
            this.btnComprar.AutoDisable = true;
            this.btnComprar.Hash = null;
            this.btnComprar.Icone = ((System.Drawing.Icon)(resources.GetObject("btnComprar.Icone")));
            this.btnComprar.iconeSize = 32;
            this.btnComprar.Image = ((System.Drawing.Image)(resources.GetObject("btnComprar.Image")));
            this.btnComprar.Location = new System.Drawing.Point(242, 24);
            this.btnComprar.Name = "btnComprar";
            this.btnComprar.Size = new System.Drawing.Size(75, 75);
            this.btnComprar.TabIndex = 2;
            this.btnComprar.Text = "Continuar a comprar";
            this.btnComprar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnComprar.UseVisualStyleBackColor = true;
            this.btnComprar.Click += new System.EventHandler(this.btnComprar_Click);
            // 
            // frmMensagemMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 123);
            this.Controls.Add(this.btnComprar);
            this.Controls.Add(this.btnTroca);
            this.Controls.Add(this.btnConsumo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMensagemMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion
        private QuabeLor.Forms.NewForms.CommonControls.CButton btnConsumo;
        private QuabeLor.Forms.NewForms.CommonControls.CButton btnTroca;
        private QuabeLor.Forms.NewForms.CommonControls.CButton btnComprar;

    }
}
