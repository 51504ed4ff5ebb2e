/*
 * Shows a modal dialog for a partial delivery of either a whole EntregaIncremental or a single
 * EntregaIncrementalDetalhe, loading the chosen object into Grid. The static Run overloads check
 * the object first and show a message instead of the dialog when delivery is not allowed. The
 * string overload splits a code into a trailing type digit and a leading ID. Marking, unmarking
 * and confirming are all forwarded to Grid, while Entregar Tudo acts on the loaded object
 * directly.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS
{
    public partial class frmEntregaIncrementalParcial : Form
    {

        /// <summary>
        /// At most one of these two fields is set, depending on which constructor ran. The
        /// parameterless constructor leaves both null, so Entregar Tudo then does nothing.
        /// </summary>
        EntregaIncremental _EntregaIncremental = null;
        EntregaIncrementalDetalhe _EntregaIncrementald = null;

        #region Constructors

        public frmEntregaIncrementalParcial()
        {
            InitializeComponent();
            AtribuirNomes();
        }

        private void AtribuirNomes()
        {
            btnConfirmar.Text = QuabeLor.Strings.MioResources.Confirmar;
            btnEntregarTudo.Text = QuabeLor.Strings.MioResources.Entregar_tudo;
            btnAnular.Text = QuabeLor.Strings.MioResources.Anular;
            btnEntregar.Text = QuabeLor.Strings.MioResources.Entregar;
            btnClose.Text = QuabeLor.Strings.MioResources.Cancel;
            cLabel1.Text = QuabeLor.Strings.MioResources.Entrega_incremental;
        }

        /// <summary>
        /// AtribuirNomes runs after Grid.Load, so the localized texts replace the designer texts
        /// whichever constructor is used.
        /// </summary>
        public frmEntregaIncrementalParcial(EntregaIncremental entregaIncremental)
        {
            InitializeComponent();
            this._EntregaIncremental = entregaIncremental;
            this.Grid.Load(_EntregaIncremental);
            AtribuirNomes();
        }

        public frmEntregaIncrementalParcial(EntregaIncrementalDetalhe entregaIncrementald)
        {
            InitializeComponent();
            this._EntregaIncrementald = entregaIncrementald;
            this.Grid.Load(entregaIncrementald);
            AtribuirNomes();
        }

        #endregion Constructors

        internal static bool Run(string codigo)
        {
            var tipo = 0;
            // The last character is the type and everything before it is the ID. For example,
            // "1253" gives tipo 3 and push 125. A non-digit last character leaves tipo at 0.
            int.TryParse(codigo.Substring(codigo.Length - 1, 1), out tipo);
            int push = 0;
            // A one-character code leaves an empty ID string, so TryParse fails and the method
            // returns false without a lookup.
            if (int.TryParse(codigo.Substring(0, codigo.Length - 1), out push))
            {
                switch ((QuabeLor.Types.Enums.ImprimePreVendaTipos)tipo)
                {
                    case QuabeLor.Types.Enums.ImprimePreVendaTipos.Tickets:
                    case QuabeLor.Types.Enums.ImprimePreVendaTipos.TicketA4:
                    case QuabeLor.Types.Enums.ImprimePreVendaTipos.TicketsAgrupados:
                        EntregaIncremental ei = EntregaIncremental.GetByID(push);
                        if (ei != null)
                        {
                            // True means a record was found, even when Run then shows a refusal
                            // message instead of the dialog.
                            Run(ei);
                            return true;
                        }
                        break;
                    case QuabeLor.Types.Enums.ImprimePreVendaTipos.EntregaIncremental:
                        EntregaIncrementalDetalhe eid = EntregaIncrementalDetalhe.GetByID(push);
                        if (eid != null)
                        {
                            Run(eid);
                            return true;
                        }
                        break;
                }
            }
            return false;

        }

        /// <summary>
        /// The checks run in order: no product with balance, then none still within validity, then
        /// the station check. Only the first failing check shows its message.
        /// </summary>
        internal static void Run(EntregaIncremental ei)
        {
            if (ei.GetProdutosComSaldo().Count == 0)
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Ja_foram_entregues_todos_os_produtos);
            }
            else if (ei.GetProdutosComSaldoValidade().Count == 0)
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Os_produtos_estao_fora_da_validade);
            }
            else if (!ei.Detalhes.CheckEntregaPosto())
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Nao_pode_entregar_este_produto_neste_posto);
            }
            else
            {
                var f = new frmEntregaIncrementalParcial(ei);
                f.ShowDialog();
            }
        }

        internal static void Run(EntregaIncrementalDetalhe eid)
        {
            // Fraude details are refused before the available quantity is looked at.
            if (eid.Tipo == EntregaIncrementalDetalheTipos.Fraude)
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Fraude__Apontar_numero_do_processo);
            }
            else if (eid.QuantidadeDisponivel == 0)
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Ja_foram_entregues_todos_os_produtos);
            }
            else if (eid.DocumentoLinha != null && eid.DocumentoLinha.Documento != null && eid.DocumentoLinha.Documento.refArmazem != QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer.refArmazem)
            {
                frmMensagem.Run(QuabeLor.Strings.MioResources.Entrega, QuabeLor.Strings.MioResources.Nao_pode_entregar_este_produto_neste_posto);
            }
            else
            {
                var f = new frmEntregaIncrementalParcial(eid);
                f.ShowDialog();
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the modal dialog closes after Grid.Entregar returns.
        /// </summary>
        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            Grid.Entregar();
        }

        private void btnEntregarTudo_Click(object sender, EventArgs e)
        {
            if (_EntregaIncremental != null)
            {
                _EntregaIncremental.EntregarTudo();
            }
            else if (_EntregaIncrementald != null)
            {
                // This delivers the single detail directly, bypassing the marks in Grid.
                _EntregaIncrementald.Intregar(1);
            }
            btnConfirmar.Focus();
        }

        /// <summary>
        /// Entregar only marks items in Grid. Nothing is delivered until Confirmar calls
        /// Grid.Entregar.
        /// </summary>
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
