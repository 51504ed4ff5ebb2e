/*
 * Shows a borderless modal picker with one large touch button for each of the logged-in user's
 * family account and direct SIGA account, and returns the account tapped. The constructor collects
 * the accounts, creates one flow panel per group of five, grows the form, and places each button
 * into its group's panel through AddButton, which also widens the form. A click stores the
 * button's account in ContaSelected and closes the dialog with OK, which Run turns into its return
 * value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business.Entidades;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Strings;
using QuabeLor.Business.Utilizadores.Contas;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmChooseContaNomalOuSIGA : Form
    {
        /// <summary>
        /// Flow panels built by InitFlows, one per row of up to five buttons, in the order they are
        /// filled.
        /// </summary>
        List<FlowLayoutPanel> ListaFlow;

        public UtilizadorConta ContaSelected { get; private set; }

        /// <summary>
        /// Largest number of buttons placed in any one panel so far; AddButton derives the form
        /// width from it.
        /// </summary>
        int Buttons = 0;

        public frmChooseContaNomalOuSIGA()
        {
            InitializeComponent();

            List<UtilizadorConta> Lista = new List<UtilizadorConta>();
            Lista.Add(frmMain.Utilizador.GetConta(ContaTipos.Familia));
            Lista.Add(frmMain.Utilizador.GetConta(ContaTipos.DirectaSIGA));
            // Row count is the number of accounts divided by five, rounded up: two accounts give
            // ceil(0.4) = 1 panel.
            InitFlows(Math.Ceiling((Lista.Count / 5f)));
            // Adds one frame height for each row beyond the first; with a single row it adds
            // nothing.
            Height += roundFrame2.Height * (ListaFlow.Count - 1);
            int i = 0;
            foreach (UtilizadorConta conta in Lista)
            {
              i++;  
              // Buttons 1 to 5 map to panel 0 and 6 to 10 to panel 1; here i = 1 and i = 2 give
              // ceil(0.2) - 1 and ceil(0.4) - 1, both 0.
              AddButton(conta, ListaFlow[((int)Math.Ceiling((i / 5f))) - 1]);
            }

            // Replaces the designer's caption with the resource text.
            cLabel1.Text = MioResources.EscolherConta;
        }

        private void InitFlows(double qtd)
        {
            ListaFlow = new List<FlowLayoutPanel>();
            FlowLayoutPanel flow;
            for (int i = 0; i < qtd; i++)
            {
                flow = new FlowLayoutPanel();
                flow.AutoSize = true;
                flow.Dock = DockStyle.Bottom;
                flow.Location = new System.Drawing.Point(6, 6 + (i * 130));
                flow.Margin = new System.Windows.Forms.Padding(20);
                flow.Size = new System.Drawing.Size(201, 128);
                flow.Tag = i;
                roundFrame2.Controls.Add(flow);
                ListaFlow.Add(flow);
            }
        }

        private void AddButton(UtilizadorConta p, FlowLayoutPanel flow2)
        {
            if (flow2 == null)
                return;

            // The count is read before the new button is added, so Buttons rises only when this
            // panel already holds as many as the widest row: the first add takes it from 0 to 1,
            // the second from 1 to 2.
            if (flow2.Controls.Count >= Buttons)
                Buttons++;

            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Width = 120;
            bot.Height = 120;
            bot.Text =  p.TipoAsStr;
            bot.Font = new System.Drawing.Font(bot.Font.FontFamily,13);
            bot.TextAlign = ContentAlignment.MiddleCenter;
            bot.ForeColor = Color.Black;
            bot.Tag = p;

            flow2.Controls.Add(bot);
            bot.Click += new System.EventHandler(bot_Click);
            // Six pixels of spacing per button plus two, and 120 per button: two buttons give 4 *
            // 6 + 240 = 264.
            this.Width = (2 + Buttons) * 6 + Buttons * 120;
        }

        private void bot_Click(object sender, EventArgs e)
        {
            MioBotaoPOS bot = sender as MioBotaoPOS;
            if (bot != null)
            {
                // Assigning DialogResult closes the modal form; a button whose tag is not an
                // account leaves the dialog open.
                ContaSelected = bot.Tag as UtilizadorConta;
                if (ContaSelected != null)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Returns null when the dialog ends without OK.
        /// </summary>
        public static UtilizadorConta Run()
        {
            frmChooseContaNomalOuSIGA Form = new frmChooseContaNomalOuSIGA();
            if (Form.ShowDialog() == DialogResult.OK)
                return Form.ContaSelected;
            return null;
        }
    }
}
