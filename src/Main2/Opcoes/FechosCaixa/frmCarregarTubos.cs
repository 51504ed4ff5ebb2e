/*
 * Lets the operator load coins into the money changer's tubes and prints a slip of what was
 * loaded. On load the form saves the hardware's coin callback, puts its own ValorIntroduzido in
 * its place, starts a loading and shows the amounts. Each coin callback is moved to the UI thread,
 * stores the reported amount in Carregado and refreshes both labels. On close the changer is put
 * to sleep, the saved callback goes back, and a slip is printed only if some value was loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewHardwareLayer;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa
{
    /// <summary>
    /// Coin tubes of the kiosk's money changer: the operator inserts coins (no value asked), they go to
    /// the change tubes; at the end a slip with the value loaded is printed on the kiosk's printer.
    /// </summary>
    internal class frmCarregarTubos : Form
    {
        private readonly Label lblIntroduzido = new Label();
        private readonly Label lblTubos = new Label();
        private readonly MioBotao btnTerminar = new MioBotao();
        /// <summary>
        /// The coin callback that was installed before this form opened, kept so OnFormClosed can
        /// put it back.
        /// </summary>
        private Action<decimal, decimal> _anterior;

        /// <summary>Value inserted in this loading.</summary>
        internal decimal Carregado { get; private set; }

        public frmCarregarTubos()
        {
            Text = MioResources.Carregar_tubos;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 180);
            lblIntroduzido.SetBounds(15, 15, 330, 35);
            lblIntroduzido.Font = new Font(Font.FontFamily, 16F, FontStyle.Bold);
            lblTubos.SetBounds(15, 60, 330, 25);
            btnTerminar.Text = "Terminar";
            btnTerminar.SetBounds(235, 120, 110, 45);
            btnTerminar.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblIntroduzido, lblTubos, btnTerminar });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The old callback must be read before it is overwritten on the next line, or it could
            // not be restored.
            _anterior = NewHardware.OnValorIntroduzido;
            NewHardware.OnValorIntroduzido = ValorIntroduzido;
            NewHardware.IniciarCarregamento(0);
            // The labels are filled once here, so the tube total shows before any coin arrives.
            Mostrar();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The changer is put to sleep before the old callback returns.
            NewHardware.Sleep();
            NewHardware.OnValorIntroduzido = _anterior;
            // With nothing inserted (Carregado still 0) the form closes without printing.
            if (Carregado > 0)
            {
                NewHardware.PrintTitle(MioResources.Carregar_tubos.ToUpper());
                NewHardware.PrintSeparatedString(DateTime.Now.ToString("dd/MM/yyyy"), DateTime.Now.ToString("HH:mm:ss"));
                NewHardware.PrintTicketLine("Carregado", 1, Carregado);
                NewHardware.PrintTicketLine("Total nos tubos", 1, NewHardware.TotalTubos);
                NewHardware.Cut();
            }
            base.OnFormClosed(e);
        }

        /// <summary>A coin reached the tubes (called by the money changer with the running total put in).</summary>
        internal void ValorIntroduzido(decimal valor, decimal falta)
        {
            // The callback can come from a thread other than the UI thread; BeginInvoke posts the
            // same call to the UI thread without blocking the caller, and the return stops this
            // call from also touching the labels.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<decimal, decimal>(ValorIntroduzido), valor, falta);
                return;
            }
            // The value is assigned, not added: the changer passes the total put in so far, so
            // after coins of 1.00 and 0.50 the second call brings 1.50.
            Carregado = valor;
            Mostrar();
        }

        private void Mostrar()
        {
            lblIntroduzido.Text = "Carregado: " + MioConv.MoneyToStr(Carregado);
            lblTubos.Text = "Total nos tubos: " + MioConv.MoneyToStr(NewHardware.TotalTubos);
        }

        internal static void Run()
        {
            // The using block disposes the form once ShowDialog returns.
            using (frmCarregarTubos frm = new frmCarregarTubos())
                frm.ShowDialog();
        }
    }
}
