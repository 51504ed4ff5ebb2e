/*
 * Lets the user pick a user class from a grid of touch buttons, five per row, and returns the
 * chosen class. The constructor loads classes for the selected cost centre, or for the post when
 * none is selected. It creates one flow panel per row and places each class with AddButton, which
 * also widens the form. A click stores the button's class and closes the dialog with OK. Run
 * returns that class, or null when there are no classes or the dialog ends another way.
 */
namespace QuabeLor.SIGE3.POS.App.Main2
{
    using QuabeLor.Business.Utilizadores;
    using QuabeLor.Forms.Common;
    using QuabeLor.Forms.NewForms.CommonControls;
    using QuabeLor.Forms.NewForms.ToutchInterface;
    using QuabeLor.Strings;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmChooseClasses : Form
    {
        /// <summary>
        /// One flow panel per row of up to five buttons; it is empty when there are no classes,
        /// which Run checks before showing the form.
        /// </summary>
        private List<FlowLayoutPanel> ListaFlow;
        public UtilizadorClasse ClasseSelected { get; private set; }
        private int Buttons = 0;
        private RoundFrame roundFrame2;
        private RoundFrame roundFrame1;
        private CLabel cLabel1;
        private IContainer components = null;

        public frmChooseClasses()
        {
            this.InitializeComponent();
            UtilizadorClasseList UtilizadorClasses = new UtilizadorClasseList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            if (frmMain.CentroCustoSelected == null)
                UtilizadorClasses.SelectByPosto(QuabeLor.Business.MioApplication.PostoID);
            else
                UtilizadorClasses.SelectByCentroCusto(frmMain.CentroCustoSelected.ID);
            // The row count is the class count over five, rounded up: 7 classes give 1.4, so 2
            // rows, and 0 classes give 0 rows.
            this.InitFlows(Math.Ceiling((double)(UtilizadorClasses.Count / 5d)));
            // The designer height fits one row, so each extra row adds one frame height.
            this.Height += roundFrame2.Height * (ListaFlow.Count - 1);
            int ln = 0;
            foreach (UtilizadorClasse item in UtilizadorClasses)
            {
                ln++;
                // The running position ln maps to row ceil(ln/5)-1, so items 1 to 5 go to row 0
                // and item 6 to row 1.
                AddButton(item, ListaFlow[(int)Math.Ceiling((double)(ln / 5d)) - 1]);
            }
            cLabel1.Text = MioResources.EscolhaClasse;
        }

        private void InitFlows(double qtd)
        {
            ListaFlow = new System.Collections.Generic.List<System.Windows.Forms.FlowLayoutPanel>();
            for (var i = 0; i < qtd; i++)
            {
                System.Windows.Forms.FlowLayoutPanel flow2 = new System.Windows.Forms.FlowLayoutPanel();
                flow2.AutoSize = true;
                flow2.Dock = System.Windows.Forms.DockStyle.Bottom;
                flow2.Location = new System.Drawing.Point(6,6 + (i*130));
                flow2.Margin = new System.Windows.Forms.Padding(20);
                flow2.Size = new System.Drawing.Size(201, 128);
                flow2.Tag = i;
                this.roundFrame2.Controls.Add(flow2);
                ListaFlow.Add(flow2);
            }
        }

        private void AddButton(UtilizadorClasse p, FlowLayoutPanel flow2)
        {
            if (flow2 == null)
                return;
            // Buttons grows only when this row already holds as many buttons as the widest row so
            // far, so it ends as the largest row size, at most five.
            if (flow2.Controls.Count >= Buttons)
                Buttons++;
            MioBotaoPOS b = new MioBotaoPOS();
            b.Width = 120;
            b.Height = 120;
            b.Text = p.Nome;
            b.Font = new Font(b.Font.FontFamily, 13);
            b.TextAlign = ContentAlignment.MiddleCenter;
            b.ForeColor = Color.Black;
            b.Tag = p;
            flow2.Controls.Add(b);
            b.Click += bot_Click;
            // The width allows 120 pixels per button plus 6-pixel gaps: with 5 buttons,
            // (2+5)*6+5*120 = 642.
            this.Width = (2 + Buttons) * 6 + Buttons * 120;
        }

        private void bot_Click(object sender, System.EventArgs e)
        {
            var b = sender as MioBotaoPOS;
            if (b != null)
            {
                this.ClasseSelected = b.Tag as UtilizadorClasse;
                if (this.ClasseSelected != null)
                {
                    // Setting DialogResult on a modal form closes it, so ShowDialog in Run returns
                    // OK.
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        public static UtilizadorClasse Run()
        {
            frmChooseClasses f = new frmChooseClasses();
            if (f.ListaFlow.Count == 0)
                return null;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.ClasseSelected;
            }
            else
                return null;
        }

        private void cLabel1_Click(object sender, EventArgs e)
        {
        }

        private void roundFrame2_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 68);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(20);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(6);
            this.roundFrame2.Size = new System.Drawing.Size(212, 137);
            this.roundFrame2.TabIndex = 4;
            this.roundFrame2.Text = "roundFrame2";
            this.roundFrame2.Click += new System.EventHandler(this.roundFrame2_Click);
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(7);
            this.roundFrame1.Size = new System.Drawing.Size(212, 68);
            this.roundFrame1.TabIndex = 3;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // cLabel1
            // 
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.ForeColor = System.Drawing.Color.Black;
            this.cLabel1.Location = new System.Drawing.Point(7, 7);
            this.cLabel1.Margin = new System.Windows.Forms.Padding(50);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(198, 54);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Escolha o tipo de utilizador";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cLabel1.Click += new System.EventHandler(this.cLabel1_Click);
            // 
            // frmChooseClasses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(212, 205);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmChooseClasses";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
