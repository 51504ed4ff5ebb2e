/*
 * Prints one till's current balance: the date, the workstation and operator when known, the till's
 * code, name and whether it is open, and then its balance.
 */
using QuabeLor.Business.Planos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.Reports.Financeiros.SaldoCaixa
{
    /// <summary>The ticket of the till's balance now.</summary>
    public static class rptSaldoCaixaTicket
    {
        public static string Print(ReportSettings settings, Plano caixa, Utilizador utilizador)
        {
            Ticket p = TicketBase.Novo("Saldo de caixa");
            p.TextL(0, p.Largura, 3, "Data: " + Sige3AppBase.Now.ToString("dd/MM/yyyy HH:mm"));
            if (Sige3AppBase.Info.Computer != null) p.TextL(0, p.Largura, 3, "Posto: " + Sige3AppBase.Info.Computer.Nome);
            if (utilizador != null) p.TextL(0, p.Largura, 3, "Operador: " + utilizador.Nome);
            // caixa is read without a null check, so callers must pass one; open or closed comes
            // from IsInCaixaAberta at print time.
            p.TextL(0, p.Largura, 3, "Caixa: " + caixa.Codigo + " " + caixa.Nome + (caixa.IsInCaixaAberta() ? " (aberta)" : " (fechada)"));
            p.Line();
            p.TextValor("Saldo", TicketBase.Valor(caixa.Saldo));
            p.Line();
            return p.Imprimir("SaldoCaixa", settings);
        }
    }
}
