using QuabeLor.Business.Documentos;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMain
    {
        /// <summary>
        /// Prints the document's ticket. A reprint from a list (ultimo false) prints it without
        /// marking it as the last document printed, so "print last" keeps its own.
        /// </summary>
        internal static void DocumentoPrint(Documento doc, bool ultimo)
        {
            if (ultimo)
            {
                DocumentoPrint(doc);
                return;
            }
            if (doc == null) return;
            QuabeLor.SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(doc);
        }
    }
}
