using QuabeLor.Business.Takeaways;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports.Takeaways
{
    /// <summary>The kitchen slip of a takeaway order: name, delivery time, state and notes.</summary>
    public static class TalaoEncomenda
    {
        /// <summary>Prints the order; a reprint (segundaVia) is marked as such. False when nothing was printed.</summary>
        public static bool Print(TakeawayEncomendas enc, ReportSettings settings, bool segundaVia)
        {
            if (enc == null)
                return false;
            Ticket p = TicketBase.Novo("Encomenda takeaway" + (segundaVia ? " (2ª via)" : ""));
            int w = p.Largura;
            p.TextL(0, w, 3, "Nº " + enc.ID + " - " + enc.Nome);
            p.TextValor("Entrega", enc.DataEntrega.ToString("dd-MM-yyyy HH:mm"));
            p.TextValor("Estado", enc.Estado.ToString());
            if (!string.IsNullOrEmpty(enc.Observacoes))
                p.TextL(0, w, 3, "Obs: " + enc.Observacoes);
            p.Line();
            return !string.IsNullOrEmpty(p.Imprimir("Encomenda " + enc.ID, settings));
        }
    }
}
