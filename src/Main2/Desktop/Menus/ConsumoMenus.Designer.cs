namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    partial class ConsumoMenus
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
            this.SuspendLayout();
            // 
            // ConsumoMenus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ConsumoMenus";
            this.Size = new System.Drawing.Size(808, 556);
            this.Load += new System.EventHandler(this.ConsumoMenus_Load);
            this.ResumeLayout(false);
        }
    }
}
