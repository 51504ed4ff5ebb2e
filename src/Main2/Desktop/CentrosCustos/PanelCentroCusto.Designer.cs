using QuabeLor.Forms.NewForms.ToutchInterface;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.CentrosCustos
{
    partial class PanelCentroCusto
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

        #region Código gerado pelo Windows Form Designer

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundFrame2 = new RoundFrame();
            this.flow = new System.Windows.Forms.FlowLayoutPanel();
            this.roundFrame1 = new RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame2.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Controls.Add(this.flow);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.Color.Transparent;
            this.roundFrame2.Location = new System.Drawing.Point(0, 48);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(20);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(6);
            this.roundFrame2.Size = new System.Drawing.Size(440, 236);
            this.roundFrame2.TabIndex = 4;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // flow
            // 
            this.flow.BackColor = System.Drawing.Color.Transparent;
            this.flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flow.Location = new System.Drawing.Point(6, 6);
            this.flow.Name = "flow";
            this.flow.Size = new System.Drawing.Size(428, 224);
            this.flow.TabIndex = 0;
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.Color.Transparent;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(7);
            this.roundFrame1.Size = new System.Drawing.Size(440, 48);
            this.roundFrame1.TabIndex = 3;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // cLabel1
            // 
            this.cLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.ForeColor = System.Drawing.Color.Black;
            this.cLabel1.Location = new System.Drawing.Point(7, 7);
            this.cLabel1.Margin = new System.Windows.Forms.Padding(50);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(426, 34);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Escolha o  Centro de custo";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PanelCentroCusto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.Name = "PanelCentroCusto";
            this.Size = new System.Drawing.Size(440, 284);
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private System.Windows.Forms.FlowLayoutPanel flow;
        private RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
    }
}
