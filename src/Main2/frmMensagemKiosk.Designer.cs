namespace QuabeLor.SIGE3.POS.App.Main2
{
	partial class frmMensagemKiosk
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
            this.labelinfo1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.labelinfo = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelinfo1
            // 
            this.labelinfo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelinfo1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelinfo1.Image = QuabeLor.SIGE3.POS.App.Properties.Resources.warning;
            this.labelinfo1.Location = new System.Drawing.Point(0, 0);
            this.labelinfo1.Name = "labelinfo1";
            this.labelinfo1.Size = new System.Drawing.Size(862, 287);
            this.labelinfo1.TabIndex = 0;
            this.labelinfo1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.labelinfo1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.labelinfo);
            this.splitContainer1.Size = new System.Drawing.Size(862, 538);
            this.splitContainer1.SplitterDistance = 287;
            this.splitContainer1.TabIndex = 1;
            // 
            // labelinfo
            // 
            this.labelinfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelinfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelinfo.Location = new System.Drawing.Point(0, 0);
            this.labelinfo.Name = "labelinfo";
            this.labelinfo.Size = new System.Drawing.Size(862, 247);
            this.labelinfo.TabIndex = 1;
            this.labelinfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmMensagemKiosk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 538);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMensagemKiosk";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmMensagemRede";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion
        private QuabeLor.Forms.NewForms.CommonControls.CLabel labelinfo1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel labelinfo;
	}
}
