/*
 * Shows one 120x120 MioBotaoPOS per entry in frmMain.CentroCustos inside the flow panel, and
 * passes the clicked entry to the owning PageCentroCusto through SetCentroCusto. The constructor
 * builds the controls, stores the parent, fills the panel and then docks it into that parent.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.CentrosCustos
{
    public partial class PanelCentroCusto : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because InitPanel uses flow and cLabel1, and _parent
        /// must be set before InitPanel adds this control to it.
        /// </summary>
        public PanelCentroCusto(PageCentroCusto parent)
        {
            InitializeComponent();
            _parent = parent;
            InitPanel();
        }

        void InitPanel()
        {
            cLabel1.Text = MioResources.Escolha_o_centro_de_custo;
            // Buttons are added in list order, and the FlowLayoutPanel wraps them into rows.
            frmMain.CentroCustos.ForEach(p => AddButton(p));
            this.Dock = DockStyle.Fill;
            _parent.Controls.Add(this);
        }

        private void AddButton(Business.CentroCustos.CentroCusto p)
        {
            if (flow == null)
                return;           
            // Buttons is raised before each add, so it tracks the button count: with two entries,
            // counts 0 and 1 take it to 1, then 2.
            if (flow.Controls.Count >= Buttons)
                Buttons++;
            MioBotaoPOS mb = new MioBotaoPOS();
            mb.Width = 120;
            mb.Height = 120;
            mb.Text = p.Descricao;
            mb.ForeColor = System.Drawing.Color.Black;
            // The Tag carries the entry itself, so bot_Click can get it back without a lookup.
            mb.Tag = p;
            mb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            flow.Controls.Add(mb);
            mb.Click += new EventHandler(bot_Click);
        }

        void bot_Click(object sender, EventArgs e)
        {
            // Senders that are not MioBotaoPOS, and buttons whose Tag is not a CentroCusto, are
            // ignored.
            MioBotaoPOS mb = sender as MioBotaoPOS;
            if (mb != null)
            {
                Business.CentroCustos.CentroCusto cc = mb.Tag as Business.CentroCustos.CentroCusto;
                if (cc != null)
                {
                    _parent.SetCentroCusto(cc);
                }
            }
        }

        internal void ResizePanel()
        {
          
        }

        private int Buttons = 0;
        PageCentroCusto _parent;
    }
}
