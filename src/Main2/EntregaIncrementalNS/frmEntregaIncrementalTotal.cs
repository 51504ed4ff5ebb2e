/*
 * Records scanned delivery codes in one shared, maximized window and shows the last three in three
 * side-by-side panels, with the newest on the left. Show creates the single instance the first
 * time it is called. Each call then passes the code to Add, raises the read-codes counter and
 * makes the window visible again. Add parses the code, records the delivery through the business
 * objects and loads the result into the panel that GetControl frees by shifting older results one
 * panel to the right. SetSize lays the panels out again whenever the form is resized.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using QuabeLor.Types.Enums;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS
{
    public partial class frmEntregaIncrementalTotal : Form
    {
        /// <summary>
        /// Order matters: index 0 is the leftmost, newest panel and index 2 the oldest, which
        /// GetControl relies on when shifting.
        /// </summary>
        private List<ucEntregaIncremental> Entregas = new List<ucEntregaIncremental>();

        public frmEntregaIncrementalTotal()
        {
            InitializeComponent();
            // Panels are added only after InitializeComponent, so size changes raised during
            // designer setup find an empty list and lay out nothing.
            Entregas.Add(ucEntregaIncremental1);
            Entregas.Add(ucEntregaIncremental2);
            Entregas.Add(ucEntregaIncremental3);
            this.SetSize();

            this.lblUtilizadorActual.Text = MioResources.Utilizador_atual;
            this.lbCodigosLidos.Text = MioResources.N_codigos_lidos_;
            this.mioBotao1.Text = MioResources.Fechar;
            this.cLabel1.Text = MioResources.Entrega_incremental;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.SetSize();
        }

        private void SetSize()
        {
            int x = 15;
            bool first = true;
            foreach (ucEntregaIncremental item in Entregas)
            {
                // Each panel gets a third of the frame minus 16, with gaps of 8. For a 1011-pixel
                // frame, wi = 321 and the panels start at x = 15, 344 and 673.
                int wi = (int)(item.Parent.Width / 3.0f - 16);

                if (first)
                {
                    // The current-user label takes the width and position of the first panel.
                    this.lblUtilizadorActual.Width = wi;
                    this.lblUtilizadorActual.Left = x;
                    first = false;
                }

                item.Left = x;
                item.Top = 30;
                item.Width = wi;
                item.Height = item.Parent.Height - 45;

                x = x + wi + 8;
            }
        }

        public static void Show(string codigo)
        {
            ShowLocal(codigo);
        }

        private static void ShowLocal(string Codigo)
        {
            if (_Instance == null)
            {
                _Instance = new frmEntregaIncrementalTotal();
                // The instance is only hidden, never cleared, so the counter and panels carry over
                // between calls.
                _Instance.Show();
            }

            _Instance.Add(Codigo);
            // The counter rises even when Add rejects or ignores the code.
            _Instance.CodigoLidos += 1;
            _Instance.lbCodigosLidos.Text = QuabeLor.Strings.MioResources.N_codigos_lidos_ + " " + _Instance.CodigoLidos;

            if (!_Instance.Visible)
                _Instance.Visible = true;
        }

        private void Add(string codigo)
        {
            // Codes shorter than 8 characters only mark the leftmost panel invalid, after shifting
            // the others.
            if (codigo.Length < 8)
            {
                var itemerro = this.GetControl();
                itemerro.LoadInvalid();
                return;
            }

            int tipo = 0;
            // The last character is the type. If it is not a digit, tipo stays 0.
            int.TryParse(codigo.Substring(codigo.Length - 1, 1), out tipo);

            int codigoLimpo;
            // The rest is the ID. For example, "123456782" gives type 2 and ID 12345678. Codes
            // whose ID does not fit an int are dropped silently.
            if (!int.TryParse(codigo.Substring(0, codigo.Length - 1), out codigoLimpo))
            {
                return;
            }

            switch ((ImprimePreVendaTipos)tipo)
            {
                case ImprimePreVendaTipos.Individual:
                case ImprimePreVendaTipos.Recibo:
                case ImprimePreVendaTipos.A4_Recibo_Cativados:
                    {
                        var ei = EntregaIncremental.GetByID(codigoLimpo);
                        if (ei == null)
                            return;

                        ei.EntregarTudo();
                        var item = this.GetControl();
                        item.Load(ei);
                        break;
                    }
                case ImprimePreVendaTipos.A4_Detalhe:
                    {
                        var ei = EntregaIncrementalDetalhe.GetByID(codigoLimpo);
                        if (ei == null)
                            return;

                        // A detail code delivers one unit per scan, while the other types deliver
                        // everything at once.
                        ei.Intregar(1);
                        var item = this.GetControl();
                        item.Load(ei);
                        break;
                    }
            }
        }

        private ucEntregaIncremental GetControl()
        {
            ucEntregaIncremental c = Entregas[0];
            // Shift right starting with the oldest slot, so panel 1 is copied before it is
            // overwritten. The returned panel 0 keeps its content until the caller loads it.
            Copy(Entregas[1], Entregas[2]);
            Copy(Entregas[0], Entregas[1]);
            return c;
        }

        private void Copy(ucEntregaIncremental control1, ucEntregaIncremental control2)
        {
            // A source with no Tag leaves the target unchanged.
            if (control1.Tag == null)
                return;

            if (control1.Tag.GetType().Equals(typeof(EntregaIncremental)))
            {
                EntregaIncremental ei = control1.Tag as EntregaIncremental;
                control2.Load(ei);
            }
            else
            {
                // Any Tag that is not exactly an EntregaIncremental is treated as a detail.
                EntregaIncrementalDetalhe ei = control1.Tag as EntregaIncrementalDetalhe;
                control2.Load(ei);
            }
        }

        private void mioBotao1_Click(object sender, EventArgs e)
        {
            // This button is also the Accept and Cancel button, so Enter and Esc hide the window
            // too.
            if (_Instance != null)
                _Instance.Visible = false;
        }

        private void btnApagarCodigosLidos_Click(object sender, EventArgs e)
        {
            // Resets only the count. The panels keep their content.
            CodigoLidos = 0;
            this.lbCodigosLidos.Text = QuabeLor.Strings.MioResources.N_codigos_lidos_ + " " + _Instance.CodigoLidos;
        }
    }
}
