using QuabeLor.Print;

namespace QuabeLor.SIGE3.Reports.Financeiros.FechoCaixa
{
    /// <summary>The page (A4) report of a closing: the same content as the closing ticket.</summary>
    public static class rptFechoCaixa
    {
        public static string RPTPrint(ReportSettings settings, QuabeLor.Business.Documentos.FechosCaixa.FechoCaixa fc)
        {
            return QuabeLor.SIGE3.Reports.FechoCaixa2.FechoCaixaTicket.Print(settings, fc);
        }
    }
}
