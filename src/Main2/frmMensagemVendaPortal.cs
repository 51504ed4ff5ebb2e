using System;
using System.Windows.Forms;
using QuabeLor.Business.Entidades;
using QuabeLor.Data.Sige3;
using QuabeLor.Data.Utilities.Network;
using QuabeLor.Forms.NewForms.CommonControls;
using System.Drawing.Extended;
using QuabeLor.Business.Impressao;
using QuabeLor.Business.Temas;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Forms.Common;
using System.ServiceModel;
using QuabeLor.Business.Vendas.Operacoes;
using QuabeLor.Business.Vendas.Produtos;
using System.ServiceModel.Http;
using QuabeLor.Business.Vendas;
using System.Drawing.Extended.ShadowControls;
using QuabeLor.Data;
using QuabeLor.Business.Licenciamento.LIC;
using QuabeLor.SIGE3.POS.App.Main2;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMensagemVendaPortal : Form
    {
        public frmMensagemVendaPortal()
        {
            InitializeComponent();
          
        }

        /// <summary>
        /// Returns true only when Entregar is pressed. Continuar a comprar or closing the window
        /// both give false.
        /// </summary>
        public static bool Run()
        {
            frmMensagemVendaPortal frm = new frmMensagemVendaPortal();
            DialogResult Diag = frm.ShowDialog();
            if (Diag == System.Windows.Forms.DialogResult.OK)
                return true;
            else
                return false;
        }

        private void btnEntregar_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes the modal dialog, and Run reads this value.
            this.DialogResult = DialogResult.OK;
        }

        private void btnComprar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
