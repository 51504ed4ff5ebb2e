/*
 * Shows a touch dialog for delivering part of an incremental delivery. The static Run entry point
 * checks the delivery's remaining balance, product validity and whether it may be delivered at
 * this post, then opens the form on it. The constructor loads the delivery into the grid. Entregar
 * and Anular mark or unmark grid rows. Confirmar passes the selected products to
 * frmMain.AddToCart, and Entregar Tudo passes all in-date products with balance; both buttons
 * carry DialogResult.OK, so a click also closes the dialog.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Forms.NewForms.ToutchInterface;

namespace QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS
{
    public partial class frmEntregaIncrementalValorParcial : Form
    {
        /// <summary>
        /// Delivery on screen. Only the constructor that takes a delivery sets it, and the confirm
        /// buttons read it.
        /// </summary>
        private EntregaIncremental _EntregaIncremental;
        private QuabeLor.Business.EntregaIncrementalDetalhes.EntregaIncrementalDetalhe _EntregaIncrementald;

        public frmEntregaIncrementalValorParcial()
        {
            InitializeComponent();

            AtribuirNomes();
        }

        /// <summary>
        /// Replaces the designer's captions with localized resource strings. It runs after
        /// InitializeComponent so those texts are not overwritten.
        /// </summary>
        private void AtribuirNomes()
        {
            btnConfirmar.Text = QuabeLor.Strings.MioResources.Confirmar;
            btnEntregarTudo.Text = QuabeLor.Strings.MioResources.Entregar_tudo;
            btnAnular.Text = QuabeLor.Strings.MioResources.Anular;
            btnEntregar.Text = QuabeLor.Strings.MioResources.Entregar;
            btnClose.Text = QuabeLor.Strings.MioResources.Cancel;
            cLabel1.Text = QuabeLor.Strings.MioResources.Entrega_incremental;
        }

        public frmEntregaIncrementalValorParcial(EntregaIncremental entregaIncremental)
        {
            InitializeComponent();
            _EntregaIncremental = entregaIncremental;
            // The grid builds its rows from the delivery before the form is shown.
            Grid.Load(_EntregaIncremental);

            AtribuirNomes();
        }

        /// <summary>
        /// The code's last character is split off and the rest is read as the delivery ID, so
        /// "1234" looks up ID 123. Returns false for empty input, a non-numeric ID or no matching
        /// delivery, and true once the dialog has run.
        /// </summary>
        internal static bool Run(string codigo)
        {
            int saldopendente = 0;
            int r = 0;

            if (string.IsNullOrEmpty(codigo))
                return false;

            int.TryParse(codigo.Substring(codigo.Length - 1, 1), out r);

            if (int.TryParse(codigo.Substring(0, codigo.Length - 1), out saldopendente))
            {
                EntregaIncremental e = EntregaIncremental.GetByID(saldopendente);

                if (e != null)
                {
                    Run(e);

                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Checks run in order, and each can stop before the dialog opens: no balance left, then no
        /// in-date products, then the post check.
        /// </summary>
        internal static void Run(EntregaIncremental ei)
        {
            if (ei.GetSaldo() <= 0)
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Ja_foram_entregues_todos_os_produtos);
                return;
            }

            if (ei.GetProdutosComSaldoValidade().Count == 0)
            {
                // With no in-date products, this POS parameter decides between asking the operator
                // to continue and refusing with an error.
                if (QuabeLor.Business.MioApplication.SIGE.POS.Params.SenhaEntregaForaValidade)
                {
                    if (frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Os_produtos_estao_fora_da_validade_deseja_continuar_, frmMensagem.Tipos.YesNo) == System.Windows.Forms.DialogResult.No) return;

                    // Adds the delivery to the cart with a null product list; the dialog below
                    // still opens afterwards.
                    frmMain.AddToCart(ei, null);
                }
                else
                {
                    MsgBox.ShowError(QuabeLor.Strings.MioResources.Produtos_Fora_Validade);
                    return;
                }
            }

            if (!ei.Detalhes.CheckEntregaPosto())
            {
                if (frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Nao_pode_entregar_este_produto_neste_posto_deseja_continuar_, frmMensagem.Tipos.YesNo) == System.Windows.Forms.DialogResult.No) return;

                frmMain.AddToCart(ei, null);
            }

            var frmEntrega = new frmEntregaIncrementalValorParcial(ei);
            frmEntrega.ShowDialog();            
        }






        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            // Nothing is added when no row is selected, but the button's DialogResult still closes
            // the dialog.
            if (Grid.GetSelected().Count > 0)
                frmMain.AddToCart(_EntregaIncremental, Grid.GetSelected());
        }

        private void btnEntregarTudo_Click(object sender, EventArgs e)
        {
            if (_EntregaIncremental.GetProdutosComSaldoValidade().Count > 0)
                frmMain.AddToCart(_EntregaIncremental, _EntregaIncremental.GetProdutosComSaldoValidade());

            btnConfirmar.Focus();
        }

        private void btnEntregar_Click(object sender, EventArgs e)
        {
            Grid.Mark();
        }

        private void btnAnular_Click(object sender, EventArgs e)
        {
            Grid.Unmark();
        }

        private void Grid_Load(object sender, EventArgs e)
        {

        }

    }
}
