namespace QuabeLor.SIGE3.POS.App.CodigoBarras
{
    partial class ucProdutoCB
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
            this.calteviaLabel1 = new QuabeLor.Forms.Common.CalteviaLabel();
            this.lcodigo = new QuabeLor.Forms.Common.CalteviaLabel();
            this.ldesignacao = new QuabeLor.Forms.Common.CalteviaLabel();
            this.lMeal2 = new QuabeLor.Forms.Common.CalteviaLabel();
            this.lprecobase = new QuabeLor.Forms.Common.CalteviaLabel();
            this.lSoup = new QuabeLor.Forms.Common.CalteviaLabel();
            this.lstock = new QuabeLor.Forms.Common.CalteviaLabel();
            this.lstock1 = new QuabeLor.Forms.Common.CalteviaLabel();
            this.SuspendLayout();
            // 
            // calteviaLabel1
            // 
            this.calteviaLabel1.AutoEllipsis = true;
            this.calteviaLabel1.AutoSize = true;
            this.calteviaLabel1.DoNotTranslate = false;
            this.calteviaLabel1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calteviaLabel1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.calteviaLabel1.IsTranslated = false;
            this.calteviaLabel1.Location = new System.Drawing.Point(42, 58);
            this.calteviaLabel1.Name = "calteviaLabel1";
            this.calteviaLabel1.Size = new System.Drawing.Size(84, 23);
            this.calteviaLabel1.TabIndex = 36;
            this.calteviaLabel1.Text = "Código:";
            // 
            // lcodigo
            // 
            this.lcodigo.AutoEllipsis = true;
            this.lcodigo.DoNotTranslate = false;
            this.lcodigo.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lcodigo.ForeColor = System.Drawing.Color.DimGray;
            this.lcodigo.IsTranslated = false;
            this.lcodigo.Location = new System.Drawing.Point(82, 86);
            this.lcodigo.Name = "lcodigo";
            this.lcodigo.Size = new System.Drawing.Size(674, 49);
            this.lcodigo.TabIndex = 37;
            this.lcodigo.Text = "_";
            // 
            // ldesignacao
            // 
            this.ldesignacao.AutoEllipsis = true;
            this.ldesignacao.DoNotTranslate = false;
            this.ldesignacao.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ldesignacao.ForeColor = System.Drawing.Color.DimGray;
            this.ldesignacao.IsTranslated = false;
            this.ldesignacao.Location = new System.Drawing.Point(82, 160);
            this.ldesignacao.Name = "ldesignacao";
            this.ldesignacao.Size = new System.Drawing.Size(674, 51);
            this.ldesignacao.TabIndex = 39;
            this.ldesignacao.Text = "_";
            // 
            // lMeal2
            // 
            this.lMeal2.AutoEllipsis = true;
            this.lMeal2.AutoSize = true;
            this.lMeal2.DoNotTranslate = false;
            this.lMeal2.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMeal2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lMeal2.IsTranslated = false;
            this.lMeal2.Location = new System.Drawing.Point(42, 135);
            this.lMeal2.Name = "lMeal2";
            this.lMeal2.Size = new System.Drawing.Size(126, 23);
            this.lMeal2.TabIndex = 38;
            this.lMeal2.Text = "Designação:";
            // 
            // lprecobase
            // 
            this.lprecobase.AutoEllipsis = true;
            this.lprecobase.DoNotTranslate = false;
            this.lprecobase.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lprecobase.ForeColor = System.Drawing.Color.DimGray;
            this.lprecobase.IsTranslated = false;
            this.lprecobase.Location = new System.Drawing.Point(82, 237);
            this.lprecobase.Name = "lprecobase";
            this.lprecobase.Size = new System.Drawing.Size(674, 51);
            this.lprecobase.TabIndex = 41;
            this.lprecobase.Text = "_";
            // 
            // lSoup
            // 
            this.lSoup.AutoEllipsis = true;
            this.lSoup.AutoSize = true;
            this.lSoup.DoNotTranslate = false;
            this.lSoup.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSoup.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lSoup.IsTranslated = false;
            this.lSoup.Location = new System.Drawing.Point(42, 212);
            this.lSoup.Name = "lSoup";
            this.lSoup.Size = new System.Drawing.Size(121, 23);
            this.lSoup.TabIndex = 40;
            this.lSoup.Text = "Preço Base:";
            // 
            // lstock
            // 
            this.lstock.AutoEllipsis = true;
            this.lstock.DoNotTranslate = false;
            this.lstock.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstock.ForeColor = System.Drawing.Color.DimGray;
            this.lstock.IsTranslated = false;
            this.lstock.Location = new System.Drawing.Point(82, 314);
            this.lstock.Name = "lstock";
            this.lstock.Size = new System.Drawing.Size(674, 51);
            this.lstock.TabIndex = 43;
            this.lstock.Text = "_";
            this.lstock.Visible = false;
            // 
            // lstock1
            // 
            this.lstock1.AutoEllipsis = true;
            this.lstock1.AutoSize = true;
            this.lstock1.DoNotTranslate = false;
            this.lstock1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstock1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lstock1.IsTranslated = false;
            this.lstock1.Location = new System.Drawing.Point(42, 289);
            this.lstock1.Name = "lstock1";
            this.lstock1.Size = new System.Drawing.Size(70, 23);
            this.lstock1.TabIndex = 42;
            this.lstock1.Text = "Stock:";
            this.lstock1.Visible = false;
            // 
            // ucProdutoCB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lstock);
            this.Controls.Add(this.lstock1);
            this.Controls.Add(this.lprecobase);
            this.Controls.Add(this.lSoup);
            this.Controls.Add(this.ldesignacao);
            this.Controls.Add(this.lMeal2);
            this.Controls.Add(this.lcodigo);
            this.Controls.Add(this.calteviaLabel1);
            this.Name = "ucProdutoCB";
            this.Size = new System.Drawing.Size(596, 521);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private QuabeLor.Forms.Common.CalteviaLabel calteviaLabel1;
        private QuabeLor.Forms.Common.CalteviaLabel lcodigo;
        private QuabeLor.Forms.Common.CalteviaLabel ldesignacao;
        private QuabeLor.Forms.Common.CalteviaLabel lMeal2;
        private QuabeLor.Forms.Common.CalteviaLabel lprecobase;
        private QuabeLor.Forms.Common.CalteviaLabel lSoup;
        private QuabeLor.Forms.Common.CalteviaLabel lstock;
        private QuabeLor.Forms.Common.CalteviaLabel lstock1;
    }
}
