/*
 * Modal dialog that fills itself with a PageMenuAgenda page showing the given agenda and hands
 * back whatever agenda is passed to AddSelection.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    using QuabeLor.Business.Menus;
    using QuabeLor.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmMenuAgenda : Form
    {
        private MenuAgenda _menuagenda;
        private PageMenuAgenda _p;
        private IContainer components = null;

        public frmMenuAgenda()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Blocks until the dialog closes; if it closes without AddSelection being called,
        /// _menuagenda keeps its default and null is returned.
        /// </summary>
        public static MenuAgenda Run(MenuAgenda agenda)
        {
            frmMenuAgenda dialog = new frmMenuAgenda();
            dialog.Init(agenda);
            dialog.ShowDialog();
            return dialog._menuagenda;
        }

        private void Init(MenuAgenda agenda)
        {
            this._p = new PageMenuAgenda(this);
            this._p.Dock = DockStyle.Fill;

            this.Controls.Add(this._p);


            this._p.Refresh(agenda);


        }


        /// <summary>
        /// Storing the selection before Close matters: closing ends ShowDialog, and Run then
        /// returns this field.
        /// </summary>
        internal void AddSelection(MenuAgenda _ma)
        {
            this._menuagenda = _ma;
            this.Close();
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
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x4ff, 0x321);
            base.FormBorderStyle = FormBorderStyle.None;

            base.Name = "frmMenuAgenda";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "frmMenuAgenda";
            base.ResumeLayout(false);
        }
    }
}
