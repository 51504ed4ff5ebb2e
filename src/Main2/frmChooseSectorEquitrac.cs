/*
 * Lets the user pick a printing sector from every sector returned by SectorEquitracList.GetAll,
 * with one touch button each in the designer's single flow panel. Run returns the chosen sector,
 * or null if the dialog ends without OK. The constructor adds the buttons, each widening the form,
 * and a click stores the tapped sector and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.NewForms.CommonControls;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmChooseSectorEquitrac : Form
    {
        List<FlowLayoutPanel> ListaFlow;

        public SectorEquitrac EntidadeSelected { get; private set; }

        int Buttons = 0;

        public frmChooseSectorEquitrac()
        {
            InitializeComponent();

            SectorEquitracList Lista = SectorEquitracList.GetAll();
            Lista.ForEach(p => AddButton(p));
            
            cLabel1.Text= "Sector";
        }

        private void AddButton(SectorEquitrac p)
        {
            if (flow == null)
                return;

            // All buttons go into the one panel, so its count equals Buttons before each add and
            // the counter grows by one per sector.
            if (flow.Controls.Count >= Buttons)
                Buttons++;

            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Width = 120;
            bot.Height = 120;
            bot.Text = p.Nome;
            bot.ForeColor = Color.Black;
            bot.Tag = p;

            // The sector's linked entity supplies the button picture when found; otherwise the
            // button shows text only.
            var Ent = Entidade.GetByID(p.refEntidade);
            if (Ent != null)
            bot.Image = Ent.ImagemBMP;

            bot.TextAlign = ContentAlignment.MiddleCenter;

            flow.Controls.Add(bot);
            bot.Click += new System.EventHandler(bot_Click);
            // Three sectors give (2 + 3) * 6 + 3 * 120 = 390 pixels.
            this.Width = (2 + Buttons) * 6 + Buttons * 120;
        }

        private void bot_Click(object sender, EventArgs e)
        {
            MioBotaoPOS bot = sender as MioBotaoPOS;
            if (bot != null)
            {
                // Setting DialogResult to OK ends ShowDialog in Run.
                EntidadeSelected = bot.Tag as SectorEquitrac;
                if (EntidadeSelected != null)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        public static SectorEquitrac Run()
        {
            frmChooseSectorEquitrac Form = new frmChooseSectorEquitrac();
            if (Form.ShowDialog() == DialogResult.OK)
                return Form.EntidadeSelected;
            return null;
        }
    }
}
