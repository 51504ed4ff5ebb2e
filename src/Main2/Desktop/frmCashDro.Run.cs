/*
 * Runs one CashDro operation through a frmCashDro over frmMain.cashDroClient and returns its
 * Resultado once the form is done.
 */
using QuabeLor.Hardware.Ethernets.CashDro;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    public partial class frmCashDro
    {
        /// <summary>Runs one operation on the terminal's CashDro (frmMain.cashDroClient) and returns its result.</summary>
        public static Result<CashDroResult> Run(CashDroOperationType tipo, decimal valor, bool confirmar = false)
        {
            // With no client set up, no form is built and an error result comes back.
            if (frmMain.cashDroClient == null) return Result<CashDroResult>.Error("CashDro não configurado");
            using (frmCashDro f = new frmCashDro(frmMain.cashDroClient, tipo, valor, confirmar))
            {
                f.Iniciar();
                // A failed start or a payout has already ended inside Iniciar, so the dialog opens
                // only for money still being put in.
                if (!f.Terminado) f.ShowDialog();
                return f.Resultado;
            }
        }
    }
}
