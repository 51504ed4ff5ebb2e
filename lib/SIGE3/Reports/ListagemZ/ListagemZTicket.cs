/*
 * Groups the sold lines of every document in a Z listing by VAT rate and product, then prints a
 * sales section, a returns section and the totals.
 */
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.ListagensZ;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports.ListagemZ
{
    /// <summary>The ticket of a Z listing: sales and returns by VAT rate and product, and their totals.</summary>
    public static class ListagemZTicket
    {
        public static string Print(QuabeLor.Business.Documentos.ListagensZ.ListagemZ z, ReportSettings settings = null)
        {
            Ticket p = TicketBase.Novo("Listagem Z n.º " + z.Num);
            p.TextL(0, p.Largura, 3, "Data: " + z.DataAsStr);
            if (z.Posto != null) p.TextL(0, p.Largura, 3, "Posto: " + z.Posto.Nome);
            p.TextL(0, p.Largura, 3, "Operador: " + z.OperadorNome);
            ListagemZ_Ivas ivas = new ListagemZ_Ivas();
            foreach (Documento d in z.Documentos)
                foreach (DocumentoLinha l in d.Linhas)
                    if (l.Produto != null && l.Quant > 0 && l.TotalComIva > 0)
                        ivas.Add(l, d.TipoDocumento != null && d.TipoDocumento.Sinal < 0);
            ivas.SortDev();
            // Two passes over the same groups: the first prints sales and the second prints
            // returns, and each skips the groups of the other kind.
            foreach (bool dev in new[] { false, true })
            {
                p.Line();
                p.TextCL(0, p.Largura, 3, dev ? "Devoluções" : "Vendas");
                foreach (ListagemZ_Iva g in ivas)
                {
                    if (g.IsDevolucao != dev) continue;
                    // Each group prints its rate, its Quant in brackets and its total, followed by
                    // its products indented by two spaces.
                    p.TextValor("IVA " + g.Taxa.ToString("0.##") + "%  (" + g.Quant + ")", g.Total.ToString("N2"));
                    foreach (ListagemZ_Produto pr in g.Produtos)
                        p.TextValor("  " + pr.Quant + " x " + pr.Produto.Descricao, pr.Total.ToString("N2"));
                }
            }
            p.Line();
            p.TextValor("Total vendas (" + ivas.QuantVnd + ")", TicketBase.Valor(ivas.TotalVnd));
            p.TextValor("Total devoluções (" + ivas.QuantDev + ")", TicketBase.Valor(ivas.TotalDev));
            p.TextValor("Total", TicketBase.Valor(ivas.Total));
            return p.Imprimir("ListagemZ_" + z.Num, settings);
        }
    }
}
