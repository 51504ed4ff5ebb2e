/*
 * Lays out a document's receipt on a ticket started by TicketBase.Novo and prints it under the
 * document's description as the file name. While the item lines print in three columns, their net
 * value and VAT are summed per rate. The footer then gives the total, one line per rate, each
 * payment, the account's balance when there is an account, and the notes.
 */
using System.Collections.Generic;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports.Financeiros.Documentos
{
    /// <summary>The receipt of a document: its lines, totals by VAT rate, payments and the account's balance.</summary>
    public static class PrintTicket2
    {
        /// <summary>Prints the document and gives the file the printer wrote.</summary>
        public static string Print(Documento doc, ReportSettings settings = null)
        {
            Ticket p = TicketBase.Novo((doc.TipoDocumento == null ? "Documento" : doc.TipoDocumento.Nome) + (doc.Correcao ? " (correção)" : ""));
            int w = p.Largura;
            p.TextL(0, w, 3, doc.Descricao);
            p.TextValor("Data: " + doc.DataAsStr, "Operador: " + doc.OperadorNome);
            // A named third party wins over the linked user, so at most one customer line prints.
            if (!string.IsNullOrEmpty(doc.TerceiroNome)) p.TextL(0, w, 3, "Cliente: " + doc.TerceiroNome);
            else if (doc.Utilizador != null) p.TextL(0, w, 3, "Cliente: " + doc.Utilizador.Nome);
            if (!string.IsNullOrEmpty(doc.Morada)) p.TextL(0, w, 3, doc.Morada);
            if (!string.IsNullOrEmpty(doc.NIF)) p.TextL(0, w, 3, "NIF: " + doc.NIF);
            // Zero means there is no origin; an origin that the lookup does not find is left out
            // of the ticket.
            if (doc.refDocumentoOrigem != 0)
            {
                Documento origem = Documento.GetByID(doc.Database, doc.refDocumentoOrigem);
                if (origem != null) p.TextL(0, w, 3, "Referente a: " + origem.Descricao);
            }
            p.Line();
            // Keyed by VAT rate, so the rates print in ascending order; each array holds the net
            // total, then the VAT.
            SortedDictionary<decimal, decimal[]> ivas = new SortedDictionary<decimal, decimal[]>();
            foreach (DocumentoLinha l in doc.Linhas)
            {
                if (l.Tipo == DocumentoLinhaTipos.Texto)
                {
                    p.TextL(4, w - 4, 3, l.Descricao);
                    continue;
                }
                // The columns take 10, 43 and 20 of every 73 units of width; with w = 48, integer
                // division starts them at 0, 6 and 34, and the last ends at 47.
                p.Text(0, w * 10 / 73, 3, l.QuantAsStr);
                p.Text(w * 10 / 73, w * 43 / 73, 3, l.Descricao);
                p.TextRL(w * 53 / 73, w * 20 / 73, 3, l.TotalComIvaAsStr);
                decimal[] t;
                // The first line at a rate creates its pair; e.g. a 23% line of 10.00 net and
                // 12.30 with VAT adds 10.00 to t[0] and 2.30 to t[1].
                if (!ivas.TryGetValue(l.TaxaIva, out t)) ivas[l.TaxaIva] = t = new decimal[2];
                t[0] += l.TotalSemIva;
                t[1] += l.TotalComIva - l.TotalSemIva;
            }
            p.Line();
            p.TextValor("Total", TicketBase.Valor(doc.Totais.TotalComIva));
            foreach (KeyValuePair<decimal, decimal[]> i in ivas)
                p.TextValor("IVA " + i.Key.ToString("0.##") + "% s/ " + i.Value[0].ToString("N2"), i.Value[1].ToString("N2"));
            foreach (DocumentoPagamento pg in doc.Pagamentos)
            {
                p.TextValor(pg.Modo == null ? "Conta" : pg.Modo.Nome, TicketBase.Valor(pg.ValorEntregue));
                if (pg.Troco != 0) p.TextValor("Troco", TicketBase.Valor(pg.Troco));
            }
            UtilizadorConta conta = doc.Conta;
            if (conta != null)
            {
                // Prints the document's whole total, not the sum of its payments.
                p.TextValor("Pago pela conta", TicketBase.Valor(doc.Totais.TotalComIva));
                p.TextValor("Saldo disponível", TicketBase.Valor(conta.SaldoInv));
            }
            if (!string.IsNullOrEmpty(doc.Obs)) p.TextL(0, w, 3, "Obs: " + doc.Obs);
            p.Line();
            return p.Imprimir(doc.Descricao, settings);
        }
    }
}
