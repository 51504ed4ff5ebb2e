using QuabeLor.Business.Takeaways;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports.Takeaways
{
    /// <summary>O talão de uma encomenda takeaway: nome, hora de entrega e observações.</summary>
    public static class TalaoEncomenda
    {
        /// <summary>Imprime o talão (segundaVia marca uma reimpressão); true se foi impresso.</summary>
        public static bool Print(TakeawayEncomendas encomenda, ReportSettings settings, bool segundaVia)
        {
            if (encomenda == null) return false;
            Ticket p = TicketBase.Novo("Encomenda takeaway" + (segundaVia ? " (2ª via)" : ""));
            int w = p.Largura;
            p.TextValor("Encomenda", encomenda.ID.ToString());
            p.TextL(0, w, 3, "Nome: " + (encomenda.UtilizadorNome ?? encomenda.Nome));
            p.TextValor("Entrega", encomenda.DataEntrega.ToString("dd-MM-yyyy HH:mm"));
            if (!string.IsNullOrEmpty(encomenda.Observacoes)) p.TextL(0, w, 3, "Obs: " + encomenda.Observacoes);
            p.Line();
            return !string.IsNullOrEmpty(p.Imprimir("Takeaway " + encomenda.ID, settings));
        }
    }
}
