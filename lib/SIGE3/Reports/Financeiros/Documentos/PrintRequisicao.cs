using QuabeLor.Business.Requisicoes;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports.Financeiros.Documentos
{
    /// <summary>The slip of a document request: what was asked for, its number and when to collect it.</summary>
    public static class PrintRequisicao
    {
        /// <summary>Prints the request and gives the file the printer wrote; null when there is no request.</summary>
        public static string Print(RequisicaoUtilizador req, ReportSettings settings)
        {
            if (req == null) return null;
            Ticket p = TicketBase.Novo("Pedido de documento");
            int w = p.Largura;
            p.TextValor("Pedido n.º", req.ID.ToString());
            p.TextL(0, w, 3, req.Nome);
            p.TextValor("Estado", req.Estado);
            p.TextValor("Entrega prevista", req.DataPrevistaEntregaAsStr);
            p.Line();
            return p.Imprimir("requisicao", settings);
        }
    }
}
