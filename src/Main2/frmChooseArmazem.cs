/*
 * Lets the user pick a warehouse by tapping one of a row of large buttons, one per warehouse, and
 * stores the choice as the machine's warehouse reference. The constructor puts a flow panel inside
 * the lower frame and adds a button for each item, widening the form each time. A click keeps the
 * button's tagged warehouse and closes the dialog with OK, and Run then reads that choice back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.Forms.Common;
using QuabeLor.Business.Armazems;
using QuabeLor.Business;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmChooseArmazem : Form
    {
        /// <summary>
        /// Number of buttons added so far; it is used only to size the form's width.
        /// </summary>
        int Buttons = 0;
        public Armazem ArmazemSelected { get; private set; }

        public frmChooseArmazem(ArmazemList al)
        {
            InitializeComponent();
            InitFlows();
            al.ForEach(p => AddButton(p));
            this.cLabel1.Text = QuabeLor.Strings.MioResources.Escolha_o_armazem;
        }

        private void InitFlows()
        {
            flow2 = new FlowLayoutPanel();
            flow2.AutoSize = true;
            flow2.Dock = DockStyle.Bottom;
            flow2.Location = new Point(6, 6);
            flow2.Margin = new Padding(20);
            flow2.Size = new Size(201, 128);
            this.roundFrame2.Controls.Add(flow2);
        }

        private void AddButton(Armazem p)
        {
            if (flow2 == null)
                return;
            // Before each add the panel holds exactly Buttons controls, so this always increments:
            // the first call gives 0 >= 0 and then 1, the second gives 1 >= 1 and then 2.
            if (flow2.Controls.Count >= Buttons)
                Buttons++;
            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Width = 120;
            bot.Height = 120;
            bot.Text = p.Nome;
            bot.ForeColor = Color.Black;
            bot.Tag = p;
            flow2.Controls.Add(bot);
            bot.Click += new EventHandler(bot_Click);
            // Two buttons give (2 + 2) * 6 + 2 * 120 + 1 = 265 pixels; the 1 more keeps Mono's flow
            // from wrapping a row that fills it exactly.
            this.Width = (2 + Buttons) * 6 + (Buttons) * 120 + 1; // distancia entre botões + padding frame
        }

        void bot_Click(object sender, EventArgs e)
        {
            MioBotaoPOS bot = sender as MioBotaoPOS;
            if (bot != null)
            {
                ArmazemSelected = bot.Tag as Armazem;
                // Setting DialogResult on the modal form closes it and makes ShowDialog return OK;
                // a button without a warehouse tag leaves the dialog open.
                if (ArmazemSelected != null)
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        public static Armazem Run(ArmazemList al)
        {
            // A single warehouse is returned without showing a dialog; any result other than OK
            // gives null.
            if (al.Count == 1)
                return al[0];
            frmChooseArmazem f = new frmChooseArmazem(al);
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.ArmazemSelected;
            }
            return null;
        }


        public static void MudarArmazemSeNecessario(QuabeLor.Business.Utilizadores.Utilizador ut)
        {
            if (ut == null)
                return;
            var armazens = ut.Grupos.GetArmazens();
            // No warehouses, or no choice made, leaves the current warehouse reference unchanged.
            if (armazens.Count == 0)
                return;
            var armazem = frmChooseArmazem.Run(armazens);
            if (armazem == null)
                return;

            Sige3AppBase.Info.Computer.refArmazem = armazem.ID;
        }
    }
}
