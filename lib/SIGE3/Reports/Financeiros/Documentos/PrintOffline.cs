using System;
using System.Data;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.Reports.Financeiros.Documentos
{
    /// <summary>
    /// The slip of the top-ups paid while offline and not yet credited (table
    /// carregamentos_pendentes): the proof the customer keeps until ProcessarCarregamentos runs.
    /// </summary>
    public static class PrintOffline
    {
        /// <summary>Prints the pending top-ups and gives the file the printer wrote.</summary>
        public static string Print(ReportSettings settings)
        {
            Ticket p = TicketBase.Novo("Carregamentos por creditar");
            int w = p.Largura;
            decimal total = 0;
            foreach (DataRow r in Sige3AppBase.Database.Query(
                "select c.data, c.valor, u.nome from carregamentos_pendentes c join contas k on k.id = c.conta_id join utilizadores u on u.id = k.utilizador_id " +
                "where c.documento_id is null order by c.id").Rows)
            {
                p.TextValor(((DateTime)r["data"]).ToString("dd/MM/yyyy HH:mm") + " " + r["nome"], TicketBase.Valor((decimal)r["valor"]));
                total += (decimal)r["valor"];
            }
            p.Line();
            p.TextValor("Total", TicketBase.Valor(total));
            p.TextL(0, w, 3, "Creditado na conta quando o posto voltar a estar ligado.");
            p.Line();
            return p.Imprimir("offline", settings);
        }
    }
}
