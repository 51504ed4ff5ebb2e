using QuabeLor.Applications;
using QuabeLor.Forms.Common;
using QuabeLor.Hardware.Ethernets.CashDro;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    /// <summary>
    /// Drives one operation of the CashDro machine: shows the amount asked and the money put in,
    /// and ends the operation when the amount is reached (or on OK when confirmar is set).
    /// Cancel returns the money put in. Operations that only pay out end at once.
    /// </summary>
    public partial class frmCashDro : Form
    {
        private readonly CashDroClient cliente;
        private readonly CashDroOperationType tipo;
        private readonly decimal valor;
        private readonly bool confirmar;
        private readonly Label labelValor = new Label();
        private readonly Label labelIntroduzido = new Label();
        private readonly MioBotao botOk = new MioBotao();
        private readonly MioBotao botCancelar = new MioBotao();
        private readonly Timer timer = new Timer();

        /// <summary>The outcome of the operation once the form has closed.</summary>
        public Result<CashDroResult> Resultado { get; private set; }

        /// <summary>The operation has ended (done, cancelled or refused).</summary>
        public bool Terminado { get; private set; }

        /// <summary>
        /// confirmar: the operation ends only on OK (a top-up takes all the money put in, a payout
        /// waits for the operator); otherwise a payment ends by itself once the amount is reached.
        /// </summary>
        public frmCashDro(CashDroClient cliente, CashDroOperationType tipo, decimal valor, bool confirmar)
        {
            this.cliente = cliente;
            this.tipo = tipo;
            this.valor = valor;
            this.confirmar = confirmar;
            Resultado = Result<CashDroResult>.Error("Operação não iniciada");
            Text = "CashDro";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 230);
            labelValor.SetBounds(10, 10, 400, 50);
            labelValor.Font = new Font("Arial", 20, FontStyle.Bold);
            labelValor.Text = (Recebe ? "Introduza " : "A entregar ") + valor.ToString("0.00") + " €";
            labelIntroduzido.SetBounds(10, 70, 400, 50);
            labelIntroduzido.Font = new Font("Arial", 16);
            botOk.SetBounds(10, 150, 195, 70);
            botOk.Text = "OK";
            botOk.Click += (s, e) => Concluir();
            botCancelar.SetBounds(215, 150, 195, 70);
            botCancelar.Text = "Cancelar";
            botCancelar.Click += (s, e) => Cancelar();
            Controls.AddRange(new Control[] { labelValor, labelIntroduzido, botOk, botCancelar });
            timer.Interval = 250;
            timer.Tick += (s, e) => Actualizar();
        }

        private bool Recebe
        {
            get { return tipo == CashDroOperationType.Payment || tipo == CashDroOperationType.ReceiveMoney; }
        }

        /// <summary>Starts the operation; a payout ends here (the machine pays at once).</summary>
        public void Iniciar()
        {
            LogInTextFile("Start | " + tipo + " | Valor: " + valor.ToString("0.00"));
            Result<CashDroResult> r = cliente.StartOperation(tipo, valor);
            if (!r.Ok || !Recebe)
            {
                Terminar(r);
                return;
            }
            Actualizar();
            timer.Start();
        }

        /// <summary>Shows the money put in; a payment without confirmation ends once it covers the amount.</summary>
        public void Actualizar()
        {
            Result<CashDroResult> r = cliente.AskOperation();
            if (!r.Ok) return;
            labelIntroduzido.Text = "Introduzido: " + r.Value.Total.ToString("0.00") + " €";
            botOk.Enabled = tipo == CashDroOperationType.ReceiveMoney ? r.Value.Total > 0 : r.Value.Total >= valor;
            if (!confirmar && tipo == CashDroOperationType.Payment && r.Value.Total >= valor) Concluir();
        }

        /// <summary>Ends the operation: a payment gives the change, a top-up keeps all the money.</summary>
        public void Concluir()
        {
            Result<CashDroResult> r = cliente.Concluir();
            // Refused while the operation goes on (not enough money yet): the form stays open.
            if (!r.Ok && cliente.OperacaoEmCurso != 0)
            {
                labelIntroduzido.Text = r.Message;
                return;
            }
            Terminar(r);
        }

        /// <summary>Cancels: the machine gives back what was put in.</summary>
        public void Cancelar()
        {
            Terminar(cliente.OperacaoEmCurso == 0 ? Result<CashDroResult>.Error("Operação cancelada") : cliente.CancelOperation());
        }

        private void Terminar(Result<CashDroResult> r)
        {
            timer.Stop();
            Terminado = true;
            Resultado = r;
            if (r.Value != null)
                LogInTextFile((r.Ok ? "End" : "Cancel") + " | OperationID: " + r.Value.OperationID + " | Total: " + r.Value.Total.ToString("0.00") + " | Troco: " + r.Value.Troco.ToString("0.00"));
            else
                LogInTextFile("Error | " + r.Message);
            DialogResult = r.Ok ? DialogResult.OK : DialogResult.Cancel;
            if (Visible) Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!Terminado && cliente.OperacaoEmCurso != 0) Cancelar();
            base.OnFormClosing(e);
        }

        /// <summary>The file where each CashDro operation is written (CashDro.log beside the program log).</summary>
        public static string LogFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(MioApplicationBase.LogFile)), "CashDro.log"); }
        }

        /// <summary>Writes a line to the CashDro log, so each machine operation can be matched to its document.</summary>
        public static void LogInTextFile(string texto)
        {
            try
            {
                lock (typeof(frmCashDro))
                    File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + texto + Environment.NewLine);
            }
            catch (IOException e)
            {
                MioApplicationBase.Log(e.Message);
            }
        }
    }
}
