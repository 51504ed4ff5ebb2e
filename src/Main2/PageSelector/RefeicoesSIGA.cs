using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    /// <summary>
    /// Meals of customers known to SIGA are booked in SIGA, not on the meals page: the customer
    /// is told so and the page is not opened.
    /// </summary>
    internal static class RefeicoesSIGA
    {
        /// <summary>True when the customer books meals in SIGA (the meals page must not open for them).</summary>
        internal static bool Open(Utilizador ut)
        {
            if (ut == null || ut.SIGA == null) return false;
            MsgBox.GoPOS(MsgTipo.Aviso, "As refeições deste utilizador são marcadas no SIGA.");
            return true;
        }
    }
}
