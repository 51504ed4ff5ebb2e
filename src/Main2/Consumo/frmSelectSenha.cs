/*
 * Shows a borderless touch dialog that asks for a number on an on-screen numpad and, when it
 * closes with OK, passes the entry through MioConv.DecodeCB with 5 to frmConsumo.Run. The
 * constructor copies the main form's background colour onto the form, both frames and the numpad.
 * OnLoad then resizes the form to the desktop panel and centres the numpad. Run is the entry point
 * and shows the form modally.
 */
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Strings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Consumo
{
    public class frmSelectSenha : Form
    {
        public frmSelectSenha()
        {
            InitializeComponent();
            // frmMain.fmain must already exist, or construction fails here.
            BackColor = frmMain.fmain.BackColor;
            roundFrame1.InnerBackColor = frmMain.fmain.BackColor;
            roundFrame2.InnerBackColor = frmMain.fmain.BackColor;
            numpad1.BackColor = frmMain.fmain.BackColor;

            this.BackColor = frmMain.fmain.BackColor;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after InitializeComponent, so this replaces the designer's 1214x705 client size
            // with the panel size plus 20 pixels.
            Width = frmMain.PanelDesktop.Width + 20;
            Height = frmMain.PanelDesktop.Height+20;

            this.Location= new Point(10, 10);

            // Centres the numpad: for a 1000-pixel panel, 500 - 122.5 = 377.5, truncated to 377.
            this.numpad1.Left = (int)(frmMain.PanelDesktop.Width / 2d - this.numpad1.Width / 2d);

        }
        public static void Run()
        {
           
            frmSelectSenha frm = new frmSelectSenha();
            DialogResult dr = frm.ShowDialog();
            // Any other result leaves frmConsumo unopened.
            if (dr == DialogResult.OK)
                frmConsumo.Run(MioConv.DecodeCB(frm.numpad1.ValorStr, 5));
        }

        private void numpad1_Load(object sender, EventArgs e)
        {

        }



        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
        private QuabeLor.Forms.NewForms.ToutchInterface.Numpad numpad1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(components);
            roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            numpad1 = new QuabeLor.Forms.NewForms.ToutchInterface.Numpad();
            roundFrame1.SuspendLayout();
            roundFrame2.SuspendLayout();
            SuspendLayout();
            // 
            // roundFrame1
            // 
            roundFrame1.BackColor = SystemColors.Control;
            roundFrame1.BorderTickness = 4F;
            roundFrame1.Controls.Add(cLabel1);
            roundFrame1.Dock = DockStyle.Top;
            roundFrame1.InnerBackColor = SystemColors.Control;
            roundFrame1.Location = new Point(0, 0);
            roundFrame1.Name = "roundFrame1";
            roundFrame1.Size = new Size(1214, 117);
            roundFrame1.TabIndex = 0;
            // 
            // cLabel1
            // 
            cLabel1.BackColor = Color.Transparent;
            cLabel1.Dock = DockStyle.Fill;
            cLabel1.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cLabel1.Location = new Point(0, 0);
            cLabel1.Name = "cLabel1";
            cLabel1.Size = new Size(1214, 117);
            cLabel1.TabIndex = 0;
            cLabel1.Text = "Insira o número da senha";
            cLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // roundFrame2
            // 
            roundFrame2.BackColor = SystemColors.Control;
            roundFrame2.BorderTickness = 4F;
            roundFrame2.Controls.Add(numpad1);
            roundFrame2.Dock = DockStyle.Fill;
            roundFrame2.InnerBackColor = SystemColors.Control;
            roundFrame2.Location = new Point(0, 117);
            roundFrame2.Name = "roundFrame2";
            roundFrame2.Size = new Size(1214, 588);
            roundFrame2.TabIndex = 1;
            roundFrame2.Text = "roundFrame2";
            // 
            // numpad1
            // 
            numpad1.LimitaPin = 0;
            numpad1.Location = new Point(482, 61);
            numpad1.Name = "numpad1";
            numpad1.ShowPoint = false;
            numpad1.ShowTextBox = true;
            numpad1.Size = new Size(245, 460);
            numpad1.TabIndex = 0;
            numpad1.Load += numpad1_Load;
            // 
            // frmSelectSenha
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1214, 705);
            ControlBox = false;
            Controls.Add(roundFrame2);
            Controls.Add(roundFrame1);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            Name = "frmSelectSenha";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "frmSelectSenha";
            roundFrame1.ResumeLayout(false);
            roundFrame2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
