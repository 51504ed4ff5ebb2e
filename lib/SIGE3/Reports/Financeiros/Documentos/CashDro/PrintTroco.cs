using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.Reports.Financeiros.Documentos.CashDro
{
    /// <summary>The slip for change the cash machine owes: what it could not give back for lack of coins and notes.</summary>
    public static class PrintTroco
    {
        /// <summary>Prints the slip of the operation and gives the file the printer wrote.</summary>
        public static string Print(ReportSettings settings, CashDroResult resultado)
        {
            Ticket p = TicketBase.Novo("Troco em falta");
            int w = p.Largura;
            p.TextValor("Data: " + Sige3AppBase.Now.ToString("dd/MM/yyyy HH:mm"), "Operação: " + resultado.OperationID);
            p.TextValor("Valor", TicketBase.Valor(resultado.Valor));
            p.TextValor("Recebido", TicketBase.Valor(resultado.Total));
            p.TextValor("Troco entregue", TicketBase.Valor(resultado.Troco));
            p.Line();
            p.TextValor("Troco em falta", TicketBase.Valor(resultado.TrocoEmFalta));
            p.TextL(0, w, 3, "Apresente este talão na caixa para receber o troco.");
            p.Line();
            return p.Imprimir("troco-" + resultado.OperationID, settings);
        }
    }
}
