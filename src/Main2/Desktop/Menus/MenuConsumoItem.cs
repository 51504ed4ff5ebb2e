/*
 * Shows a titled row of square toggle buttons, one per menu component, and reports which one is
 * selected. Assigning Componentes rebuilds the buttons under the title label. Clicking a button
 * toggles it and unchecks every other button, so at most one stays checked. GetChecked then reads
 * the chosen component back from the checked button's Tag.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using QuabeLor.Business.Menus;
    using QuabeLor.Forms.Common;
    using QuabeLor.Forms.NewForms.CommonControls;

    public class MenuConsumoItem : UserControl
    {
        private MenuAgendaComponenteList _Componentes;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lblTitle;
        public MenuAgendaComponenteList Componentes
        {
            get { return _Componentes; }
            // The buttons are rebuilt as soon as the list is assigned, and their size is taken
            // from the control's current Height, so the height should be final before this setter
            // runs.
            set
            {
                _Componentes = value;
                this.RefreshComponentes();
            }
        }

        private void RefreshComponentes()
        {

            lblTitle.BringToFront();

            int largura = 0;
            if (Parent != null)
                this.BackColor = this.FindForm().BackColor;


            // The child list is copied with ToList first, because removing controls while
            // enumerating Controls directly would change the collection being iterated.
            foreach (Control c in this.Controls.Cast<Control>().ToList())
            {
                if (c is MioBotaoPOS)
                {
                    this.Controls.Remove(c);
                }
            }


            foreach (MenuAgendaComponente c in this._Componentes)
            {
                MioBotaoPOS b = new MioBotaoPOS();
                b.Text = c.ProdutoNome;
                // Each button is a square filling the space below the title: with Height 100 and a
                // 13-pixel label, buttons are 84 by 84 at top 16, placed at lefts 0, 84, 168 and
                // so on.
                b.Height = this.Height - (lblTitle.Height + 3);
                b.Width = (this.Height - (lblTitle.Height + 3));
                b.Top = lblTitle.Height + 3;
                b.Left = largura;
                largura += b.Width;
                b.Click += new EventHandler(b_Click);
                // A single Opcao component starts preselected. Forced is decided by the first
                // component for all buttons, and index 0 is only read inside the loop, so an empty
                // list never reaches it.
                b.Check = _Componentes.Count == 1 && _Componentes[0].Tipo == MenuComponenteTipos.Opcao;
                b.Forced = _Componentes[0].Tipo == MenuComponenteTipos.Opcao;
                b.Tag = c;

                this.Controls.Add(b);
            }

        }

        private void b_Click(object sender, EventArgs e)
        {
            MioBotaoPOS b = sender as MioBotaoPOS;
            // A forced button that is already checked ignores clicks, so the selection can move to
            // another button but cannot be cleared.
            if (b.Forced && b.Check) return;


            b.Check = !b.Check;
            foreach (Control c in Controls)
            {
                if (c is MioBotaoPOS && c != b)
                {
                    (c as MioBotaoPOS).Check = false;
                }
            }
        }


        private bool _Consumo = false;        


        private IContainer components = null;

        public MenuConsumoItem()
        {
            InitializeComponent();
            lblTitle.Top = 2;
            lblTitle.Left = 0;
            lblTitle.ForeColor = Color.Black;
        }

        public string Title
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }

        public bool Consumo
        {
            get;
            set;
        }

        /// <summary>
        /// Because the click handler keeps at most one button checked, the first checked button
        /// found is the selection; null means nothing is selected.
        /// </summary>
        public MenuAgendaComponente GetChecked()
        {
            foreach (Control c in Controls)
            {
                if (c is MioBotaoPOS)
                {
                    if ((c as MioBotaoPOS).Check)
                        return c.Tag as MenuAgendaComponente;
                }
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(52, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "cLabel1";
            // 
            // MenuConsumoItem
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lblTitle);
            this.Name = "MenuConsumoItem";
            this.Size = new System.Drawing.Size(530, 100);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
