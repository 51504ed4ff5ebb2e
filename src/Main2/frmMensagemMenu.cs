/*
 * Modal chooser whose three buttons each store an AcaoMenu value and set DialogResult to OK, which
 * closes the dialog.
 */
using System;

using System.Windows.Forms;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMensagemMenu : Form
    {
        AcaoMenu acao;

        public frmMensagemMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the stored action only on OK; closing the dialog any other way yields
        /// AcaoMenu.None, so callers need not check a result code.
        /// </summary>
        public static AcaoMenu Run()
        {
            frmMensagemMenu frm = new frmMensagemMenu();

            DialogResult ok = frm.ShowDialog();
            if (ok == DialogResult.OK)
                return frm.acao;
            else
                return AcaoMenu.None;
        }

        private void btnConsumo_Click(object sender, EventArgs e)
        {
            acao = AcaoMenu.ConsumoMenu;
            DialogResult = DialogResult.OK;
        }

        private void btnTroca_Click(object sender, EventArgs e)
        {
            acao = AcaoMenu.TrocarMenu;
            DialogResult = DialogResult.OK;
        }

        private void btnComprar_Click(object sender, EventArgs e)
        {
            acao = AcaoMenu.Venda;
            DialogResult = DialogResult.OK;
        }
    }
}
