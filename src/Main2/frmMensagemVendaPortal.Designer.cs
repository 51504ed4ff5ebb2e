namespace QuabeLor.SIGE3.POS.App.Main2
{
    partial class frmMensagemVendaPortal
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMensagemVendaPortal));
            this.label1 = new System.Windows.Forms.Label();
            this.btnEntregar = new QuabeLor.Forms.NewForms.CommonControls.CButton(this.components);
            this.btnComprar = new QuabeLor.Forms.NewForms.CommonControls.CButton(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(37, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Existem encomendas prontas";
            // 
            // btnEntregar
            // 
            this.btnEntregar.AutoDisable = true;
            this.btnEntregar.Hash = null;
            this.btnEntregar.Icone = ((System.Drawing.Icon)(resources.GetObject("btnEntregar.Icone")));
            this.btnEntregar.iconeSize = 32;
            this.btnEntregar.Image = ((System.Drawing.Image)(resources.GetObject("btnEntregar.Image")));
            this.btnEntregar.Location = new System.Drawing.Point(64, 63);
            this.btnEntregar.Name = "btnEntregar";
            this.btnEntregar.Size = new System.Drawing.Size(75, 75);
            this.btnEntregar.TabIndex = 1;
            this.btnEntregar.Text = "Entregar";
            this.btnEntregar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEntregar.UseVisualStyleBackColor = true;
            this.btnEntregar.Click += new System.EventHandler(this.btnEntregar_Click);
            // 
            // btnComprar
            // 
            this.btnComprar.AutoDisable = true;
            this.btnComprar.Hash = null;
            this.btnComprar.Icone = ((System.Drawing.Icon)(resources.GetObject("btnComprar.Icone")));
            this.btnComprar.iconeSize = 32;
            this.btnComprar.Image = ((System.Drawing.Image)(resources.GetObject("btnComprar.Image")));
            this.btnComprar.Location = new System.Drawing.Point(175, 63);
            this.btnComprar.Name = "btnComprar";
            this.btnComprar.Size = new System.Drawing.Size(75, 75);
            this.btnComprar.TabIndex = 3;
            this.btnComprar.Text = "Continuar a comprar";
            this.btnComprar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnComprar.UseVisualStyleBackColor = true;
            this.btnComprar.Click += new System.EventHandler(this.btnComprar_Click);
            // 
            // frmMensagemVendaPortal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 177);
            this.Controls.Add(this.btnComprar);
            this.Controls.Add(this.btnEntregar);
            this.Controls.Add(this.label1);
            this.Name = "frmMensagemVendaPortal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Venda Portal";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private QuabeLor.Forms.NewForms.CommonControls.CButton btnEntregar;
        private QuabeLor.Forms.NewForms.CommonControls.CButton btnComprar;
    }
}
