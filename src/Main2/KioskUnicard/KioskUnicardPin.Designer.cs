using QuabeLor.Forms.Containers;

namespace QuabeLor.SIGE3.POS.App.Main2.KioskUnicard
{
    partial class KioskUnicardPin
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KioskUnicardPin));
            this.pimagens = new QuabeLor.Forms.Containers.MioPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pbImpressora = new System.Windows.Forms.PictureBox();
            this.pimg1 = new QuabeLor.Forms.Containers.MioPanel();
            this.pbMB = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pquabelor = new QuabeLor.Forms.Containers.MioPanel();
            this.plogotipo = new QuabeLor.Forms.Containers.MioPanel();
            this.ppin = new QuabeLor.Forms.Containers.MioPanel();
            this.lNumero = new System.Windows.Forms.Label();
            this.tpin = new System.Windows.Forms.TableLayoutPanel();
            this.lOK = new System.Windows.Forms.Label();
            this.lNumero0 = new System.Windows.Forms.Label();
            this.lX = new System.Windows.Forms.Label();
            this.lNumero9 = new System.Windows.Forms.Label();
            this.lNumero8 = new System.Windows.Forms.Label();
            this.lNumero7 = new System.Windows.Forms.Label();
            this.lNumero6 = new System.Windows.Forms.Label();
            this.lNumero5 = new System.Windows.Forms.Label();
            this.lNumero4 = new System.Windows.Forms.Label();
            this.lNumero3 = new System.Windows.Forms.Label();
            this.lNumero2 = new System.Windows.Forms.Label();
            this.lNumero1 = new System.Windows.Forms.Label();
            this.pimagens.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImpressora)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMB)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.ppin.SuspendLayout();
            this.tpin.SuspendLayout();
            this.SuspendLayout();
            // 
            // pimagens
            // 
            this.pimagens.Controls.Add(this.tableLayoutPanel2);
            this.pimagens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pimagens.Location = new System.Drawing.Point(3, 785);
            this.pimagens.Name = "pimagens";
            this.pimagens.Size = new System.Drawing.Size(451, 114);
            this.pimagens.TabIndex = 5;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this.pbImpressora, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pimg1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pbMB, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(451, 114);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // pbImpressora
            // 
            this.pbImpressora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbImpressora.Image = global::QuabeLor.SIGE3.POS.App.Properties.Resources.Impressoranotok;
            this.pbImpressora.Location = new System.Drawing.Point(120, 13);
            this.pbImpressora.Name = "pbImpressora";
            this.pbImpressora.Size = new System.Drawing.Size(101, 88);
            this.pbImpressora.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbImpressora.TabIndex = 4;
            this.pbImpressora.TabStop = false;
            // 
            // pimg1
            // 
            this.pimg1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pimg1.Location = new System.Drawing.Point(13, 13);
            this.pimg1.Name = "pimg1";
            this.pimg1.Size = new System.Drawing.Size(101, 88);
            this.pimg1.TabIndex = 0;
            // 
            // pbMB
            // 
            this.pbMB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbMB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbMB.Image = global::QuabeLor.SIGE3.POS.App.Properties.Resources.MBOK;
            this.pbMB.Location = new System.Drawing.Point(227, 13);
            this.pbMB.Name = "pbMB";
            this.pbMB.Size = new System.Drawing.Size(101, 88);
            this.pbMB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMB.TabIndex = 3;
            this.pbMB.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pquabelor, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pimagens, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.plogotipo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ppin, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.53F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.03F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.72F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.72F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(457, 1024);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // pquabelor
            // 
            this.pquabelor.BackgroundImage = global::QuabeLor.SIGE3.POS.App.Properties.Resources.Logo_Quabelor2;
            this.pquabelor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pquabelor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pquabelor.Location = new System.Drawing.Point(3, 905);
            this.pquabelor.Name = "pquabelor";
            this.pquabelor.Size = new System.Drawing.Size(451, 116);
            this.pquabelor.TabIndex = 6;
            // 
            // plogotipo
            // 
            this.plogotipo.BackColor = System.Drawing.Color.White;
            this.plogotipo.BackgroundImage = global::QuabeLor.SIGE3.POS.App.Properties.Resources.logo_unicard2;
            this.plogotipo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plogotipo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plogotipo.Location = new System.Drawing.Point(3, 3);
            this.plogotipo.Name = "plogotipo";
            this.plogotipo.Size = new System.Drawing.Size(451, 193);
            this.plogotipo.TabIndex = 1;
            // 
            // ppin
            // 
            this.ppin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ppin.BackgroundImage")));
            this.ppin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ppin.Controls.Add(this.lNumero);
            this.ppin.Controls.Add(this.tpin);
            this.ppin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ppin.Location = new System.Drawing.Point(3, 202);
            this.ppin.Name = "ppin";
            this.ppin.Size = new System.Drawing.Size(451, 577);
            this.ppin.TabIndex = 7;
            // 
            // lNumero
            // 
            this.lNumero.BackColor = System.Drawing.Color.Transparent;
            this.lNumero.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lNumero.Location = new System.Drawing.Point(120, 116);
            this.lNumero.Name = "lNumero";
            this.lNumero.Size = new System.Drawing.Size(218, 39);
            this.lNumero.TabIndex = 1;
            this.lNumero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tpin
            // 
            this.tpin.BackColor = System.Drawing.Color.Transparent;
            this.tpin.ColumnCount = 3;
            this.tpin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tpin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tpin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tpin.Controls.Add(this.lOK, 2, 3);
            this.tpin.Controls.Add(this.lNumero0, 1, 3);
            this.tpin.Controls.Add(this.lX, 0, 3);
            this.tpin.Controls.Add(this.lNumero9, 2, 2);
            this.tpin.Controls.Add(this.lNumero8, 1, 2);
            this.tpin.Controls.Add(this.lNumero7, 0, 2);
            this.tpin.Controls.Add(this.lNumero6, 2, 1);
            this.tpin.Controls.Add(this.lNumero5, 1, 1);
            this.tpin.Controls.Add(this.lNumero4, 0, 1);
            this.tpin.Controls.Add(this.lNumero3, 2, 0);
            this.tpin.Controls.Add(this.lNumero2, 1, 0);
            this.tpin.Controls.Add(this.lNumero1, 0, 0);
            this.tpin.Location = new System.Drawing.Point(120, 158);
            this.tpin.Name = "tpin";
            this.tpin.RowCount = 4;
            this.tpin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tpin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tpin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tpin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tpin.Size = new System.Drawing.Size(218, 284);
            this.tpin.TabIndex = 0;
            // 
            // lOK
            // 
            this.lOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lOK.Location = new System.Drawing.Point(145, 213);
            this.lOK.Name = "lOK";
            this.lOK.Size = new System.Drawing.Size(70, 71);
            this.lOK.TabIndex = 11;
            this.lOK.Click += new System.EventHandler(this.lOK_Click);
            // 
            // lNumero0
            // 
            this.lNumero0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero0.Location = new System.Drawing.Point(74, 213);
            this.lNumero0.Name = "lNumero0";
            this.lNumero0.Size = new System.Drawing.Size(65, 71);
            this.lNumero0.TabIndex = 10;
            this.lNumero0.Click += new System.EventHandler(this.lNumero0_Click);
            // 
            // lX
            // 
            this.lX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lX.Location = new System.Drawing.Point(3, 213);
            this.lX.Name = "lX";
            this.lX.Size = new System.Drawing.Size(65, 71);
            this.lX.TabIndex = 9;
            this.lX.Click += new System.EventHandler(this.lX_Click);
            // 
            // lNumero9
            // 
            this.lNumero9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero9.Location = new System.Drawing.Point(145, 142);
            this.lNumero9.Name = "lNumero9";
            this.lNumero9.Size = new System.Drawing.Size(70, 71);
            this.lNumero9.TabIndex = 8;
            this.lNumero9.Click += new System.EventHandler(this.lNumero9_Click);
            // 
            // lNumero8
            // 
            this.lNumero8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero8.Location = new System.Drawing.Point(74, 142);
            this.lNumero8.Name = "lNumero8";
            this.lNumero8.Size = new System.Drawing.Size(65, 71);
            this.lNumero8.TabIndex = 7;
            this.lNumero8.Click += new System.EventHandler(this.lNumero8_Click);
            // 
            // lNumero7
            // 
            this.lNumero7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero7.Location = new System.Drawing.Point(3, 142);
            this.lNumero7.Name = "lNumero7";
            this.lNumero7.Size = new System.Drawing.Size(65, 71);
            this.lNumero7.TabIndex = 6;
            this.lNumero7.Click += new System.EventHandler(this.lNumero7_Click);
            // 
            // lNumero6
            // 
            this.lNumero6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero6.Location = new System.Drawing.Point(145, 71);
            this.lNumero6.Name = "lNumero6";
            this.lNumero6.Size = new System.Drawing.Size(70, 71);
            this.lNumero6.TabIndex = 5;
            this.lNumero6.Click += new System.EventHandler(this.lNumero6_Click);
            // 
            // lNumero5
            // 
            this.lNumero5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero5.Location = new System.Drawing.Point(74, 71);
            this.lNumero5.Name = "lNumero5";
            this.lNumero5.Size = new System.Drawing.Size(65, 71);
            this.lNumero5.TabIndex = 4;
            this.lNumero5.Click += new System.EventHandler(this.lNumero5_Click);
            // 
            // lNumero4
            // 
            this.lNumero4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero4.Location = new System.Drawing.Point(3, 71);
            this.lNumero4.Name = "lNumero4";
            this.lNumero4.Size = new System.Drawing.Size(65, 71);
            this.lNumero4.TabIndex = 3;
            this.lNumero4.Click += new System.EventHandler(this.lNumero4_Click);
            // 
            // lNumero3
            // 
            this.lNumero3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero3.Location = new System.Drawing.Point(145, 0);
            this.lNumero3.Name = "lNumero3";
            this.lNumero3.Size = new System.Drawing.Size(70, 71);
            this.lNumero3.TabIndex = 2;
            this.lNumero3.Click += new System.EventHandler(this.lNumero3_Click);
            // 
            // lNumero2
            // 
            this.lNumero2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero2.Location = new System.Drawing.Point(74, 0);
            this.lNumero2.Name = "lNumero2";
            this.lNumero2.Size = new System.Drawing.Size(65, 71);
            this.lNumero2.TabIndex = 1;
            this.lNumero2.Click += new System.EventHandler(this.lNumero2_Click);
            // 
            // lNumero1
            // 
            this.lNumero1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumero1.Location = new System.Drawing.Point(3, 0);
            this.lNumero1.Name = "lNumero1";
            this.lNumero1.Size = new System.Drawing.Size(65, 71);
            this.lNumero1.TabIndex = 0;
            this.lNumero1.Click += new System.EventHandler(this.lNumero1_Click);
            // 
            // KioskUnicardPin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "KioskUnicardPin";
            this.Size = new System.Drawing.Size(457, 1024);
            this.pimagens.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImpressora)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMB)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ppin.ResumeLayout(false);
            this.tpin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private MioPanel ppin;
        private System.Windows.Forms.TableLayoutPanel tpin;
        private MioPanel plogotipo;
        private MioPanel pimagens;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.PictureBox pbImpressora;
        private MioPanel pimg1;
        private System.Windows.Forms.PictureBox pbMB;
        private MioPanel pquabelor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lNumero;
        private System.Windows.Forms.Label lOK;
        private System.Windows.Forms.Label lNumero0;
        private System.Windows.Forms.Label lX;
        private System.Windows.Forms.Label lNumero9;
        private System.Windows.Forms.Label lNumero8;
        private System.Windows.Forms.Label lNumero7;
        private System.Windows.Forms.Label lNumero6;
        private System.Windows.Forms.Label lNumero5;
        private System.Windows.Forms.Label lNumero4;
        private System.Windows.Forms.Label lNumero3;
        private System.Windows.Forms.Label lNumero2;
        private System.Windows.Forms.Label lNumero1;
    }
}
