/*
 * Writes the statistics as a receipt: a heading, the canteen when given, period and day, then a
 * three-column table of the lines and a totals row, and sends it to Ticket.Imprimir.
 */
using System;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    /// <summary>
    /// Prints the meal statistics listed in frmListarEstatistica: canteen, period and day, then per
    /// product the meals booked and served, and the totals.
    /// </summary>
    internal static class frmImprimirEstatistica
    {
        /// <summary>Prints the list on the receipt printer; gives the printout's file (null when not printed).</summary>
        internal static string Print(RefeicaoEstatisticas2List lista, Refeitorio refeitorio, Periodo periodo, DateTime dia)
        {
            // A null list prints nothing and returns null.
            if (lista == null) return null;
            int w = MioApplication.SIGE.Params.Documento.TicketWidth;
            Ticket p = new Ticket(w, MioApplication.SIGE.Params.Documento.ColunasTicket);
            p.TextCL(0, w, 4, MioResources.Estatistica);
            p.Line();
            if (refeitorio != null) p.TextL(0, w, 3, refeitorio.Nome);
            // A null period prints an empty value instead of being skipped like the canteen.
            p.TextValor(MioResources.Periodo, periodo == null ? "" : periodo.Nome);
            p.TextValor(MioResources.Dia, dia.ToString("dd-MM-yyyy"));
            p.Line();
            // Column edges as fractions of the ticket width with integer division: w 40 gives c1
            // 16 and c2 26, so product takes 16 characters, booked 10 and served 14.
            int c1 = w * 2 / 5, c2 = w * 13 / 20;
            p.Text(0, c1, 3, MioResources.Produto);
            p.TextR(c1, c2 - c1, 3, MioResources.Marcadas);
            p.TextRL(c2, w - c2, 3, MioResources.ServidasTotal);
            // Summed from the same lines that are printed, so the totals row matches the table.
            int marcadas = 0, servidas = 0;
            foreach (RefeicaoEstatisticas2 e in lista)
            {
                p.Text(0, c1, 3, e.Produto);
                p.TextR(c1, c2 - c1, 3, e.Marcadas.ToString());
                p.TextRL(c2, w - c2, 3, e.Servidas.ToString());
                marcadas += e.Marcadas;
                servidas += e.Servidas;
            }
            p.Line();
            p.Text(0, c1, 3, MioResources.Total);
            p.TextR(c1, c2 - c1, 3, marcadas.ToString());
            p.TextRL(c2, w - c2, 3, servidas.ToString());
            return p.Imprimir("estatistica-refeicoes", new ReportSettings());
        }
    }
}
