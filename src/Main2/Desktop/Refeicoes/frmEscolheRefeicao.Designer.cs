namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
	partial class frmEscolheRefeicao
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
			this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
			this.flow = new System.Windows.Forms.FlowLayoutPanel();
			this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
			this.mioBotao2 = new QuabeLor.Forms.Common.MioBotao();
			this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
			this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
			this.lbTitulo = new QuabeLor.Forms.Common.MioLabel();
			this.roundFrame2.SuspendLayout();
			this.roundFrame3.SuspendLayout();
			this.roundFrame1.SuspendLayout();
			this.SuspendLayout();
			// 
			// roundFrame2
			// 
			this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
			this.roundFrame2.BorderTickness = 4F;
			this.roundFrame2.Controls.Add(this.flow);
			this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
			this.roundFrame2.Location = new System.Drawing.Point(0, 83);
			this.roundFrame2.Margin = new System.Windows.Forms.Padding(10);
			this.roundFrame2.Name = "roundFrame2";
			this.roundFrame2.Padding = new System.Windows.Forms.Padding(10);
			this.roundFrame2.Size = new System.Drawing.Size(757, 416);
			this.roundFrame2.TabIndex = 1;
			this.roundFrame2.Text = "roundFrame2";
			// 
			// flow
			// 
			this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flow.Location = new System.Drawing.Point(10, 10);
			this.flow.Name = "flow";
			this.flow.Size = new System.Drawing.Size(737, 396);
			this.flow.TabIndex = 0;
			// 
			// roundFrame3
			// 
			this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
			this.roundFrame3.BorderTickness = 4F;
			this.roundFrame3.Controls.Add(this.mioBotao2);
			this.roundFrame3.Controls.Add(this.mioBotao1);
			this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
			this.roundFrame3.Location = new System.Drawing.Point(0, 499);
			this.roundFrame3.Name = "roundFrame3";
			this.roundFrame3.Size = new System.Drawing.Size(757, 103);
			this.roundFrame3.TabIndex = 2;
			this.roundFrame3.Text = "roundFrame3";
			// 
			// mioBotao2
			// 
			this.mioBotao2.CheckPermission = false;
			this.mioBotao2.CommandID = ((long)(0));
			this.mioBotao2.CommandKey = "";
			this.mioBotao2.DefaultButton = false;
			this.mioBotao2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mioBotao2.Enabled2 = true;
			this.mioBotao2.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Texto;
			this.mioBotao2.Hash = "Cancel";
			this.mioBotao2.Icone = null;
			this.mioBotao2.IconKey = null;
			this.mioBotao2.Image = null;
			this.mioBotao2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.mioBotao2.IsTranslated = false;
			this.mioBotao2.Location = new System.Drawing.Point(666, 16);
			this.mioBotao2.Name = "mioBotao2";
			this.mioBotao2.ShortcutText = "";
			this.mioBotao2.ShowShortcut = false;
			this.mioBotao2.Size = new System.Drawing.Size(75, 75);
			this.mioBotao2.TabIndex = 1;
			this.mioBotao2.Text = "Cancelar";
			this.mioBotao2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.mioBotao2.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Cancelar;
			this.mioBotao2.UseVisualStyleBackColor = true;
			// 
			// mioBotao1
			// 
			this.mioBotao1.CheckPermission = true;
			this.mioBotao1.CommandID = ((long)(0));
			this.mioBotao1.CommandKey = "";
			this.mioBotao1.DefaultButton = false;
			this.mioBotao1.Enabled2 = true;
			this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Texto;
			this.mioBotao1.Hash = "Ok";
			this.mioBotao1.Icone = null;
			this.mioBotao1.IconKey = null;
			this.mioBotao1.Image = null;
			this.mioBotao1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.mioBotao1.IsTranslated = false;
			this.mioBotao1.Location = new System.Drawing.Point(585, 16);
			this.mioBotao1.Name = "mioBotao1";
			this.mioBotao1.ShortcutText = "";
			this.mioBotao1.ShowShortcut = false;
			this.mioBotao1.Size = new System.Drawing.Size(75, 75);
			this.mioBotao1.TabIndex = 0;
			this.mioBotao1.Text = "Ok";
			this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Ok;
			this.mioBotao1.UseVisualStyleBackColor = true;
			this.mioBotao1.Click += new System.EventHandler(this.mioBotao1_Click);
			// 
			// roundFrame1
			// 
			this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
			this.roundFrame1.BorderTickness = 4F;
			this.roundFrame1.Controls.Add(this.lbTitulo);
			this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
			this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
			this.roundFrame1.Location = new System.Drawing.Point(0, 0);
			this.roundFrame1.Name = "roundFrame1";
			this.roundFrame1.Size = new System.Drawing.Size(757, 83);
			this.roundFrame1.TabIndex = 0;
			this.roundFrame1.Text = "roundFrame1";
			// 
			// lbTitulo
			// 
			this.lbTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lbTitulo.AutoEllipsis = true;
			this.lbTitulo.DoNotTranslate = false;
			this.lbTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitulo.IsTranslated = false;
			this.lbTitulo.Location = new System.Drawing.Point(15, 26);
			this.lbTitulo.Name = "lbTitulo";
			this.lbTitulo.Size = new System.Drawing.Size(726, 31);
			this.lbTitulo.TabIndex = 1;
			this.lbTitulo.Text = "Troca de refeição";
			this.lbTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbTitulo.Click += new System.EventHandler(this.lbTitulo_Click);
			// 
			// frmEscolheRefeicao
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(757, 602);
			this.ControlBox = false;
			this.Controls.Add(this.roundFrame2);
			this.Controls.Add(this.roundFrame3);
			this.Controls.Add(this.roundFrame1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmEscolheRefeicao";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmEscolheRefeicao";
			this.roundFrame2.ResumeLayout(false);
			this.roundFrame3.ResumeLayout(false);
			this.roundFrame1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
		private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
		private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame3;
		private QuabeLor.Forms.Common.MioLabel lbTitulo;
		private System.Windows.Forms.FlowLayoutPanel flow;
		private QuabeLor.Forms.Common.MioBotao mioBotao2;
		private QuabeLor.Forms.Common.MioBotao mioBotao1;
	}
}
