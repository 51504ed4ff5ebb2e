/*
 * Builds the till receipts for a cash closing (FechoCaixa) as plain-text tickets. FechoCaixaPartes
 * supplies the header, the balances and the cash-count sections. Each ticket class starts with a
 * header ticket, appends its own lines and sections in order, and finishes through
 * Ticket.Imprimir, which returns what ImpressoraTexto gives for the settings.
 * FechoCaixaTotalTicket adds per-payment-mode totals that it recomputes on each print. The
 * multi-entity tickets list one amount per entity, followed by a total.
 */
using System.Collections.Generic;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports.FechoCaixa2
{
    /// <summary>Shared parts of the till tickets.</summary>
    internal static class FechoCaixaPartes
    {
        /// <summary>
        /// Every till ticket starts here; the returned ticket already ends with a rule, ready for
        /// the caller's lines.
        /// </summary>
        internal static Ticket Cabecalho(string titulo, FechoCaixa fc)
        {
            Ticket p = TicketBase.Novo(titulo);
            // With no Plano the till code is left blank.
            p.TextValor("Data: " + fc.DataAsStr, "Caixa: " + (fc.Plano == null ? "" : fc.Plano.Codigo));
            p.TextL(0, p.Largura, 3, "Operador: " + fc.OperadorNome);
            if (fc.Posto != null) p.TextL(0, p.Largura, 3, "Posto: " + fc.Posto.Nome);
            p.Line();
            return p;
        }

        internal static void Saldos(Ticket p, FechoCaixa fc)
        {
            p.TextValor("Saldo anterior", TicketBase.Valor(fc.SaldoAnterior));
            p.TextValor("Valor retirado", TicketBase.Valor(fc.Valor));
            p.TextValor("Saldo em caixa", TicketBase.Valor(fc.SaldoFinal));
            // The safebag line appears only when a safebag code is set.
            if (!string.IsNullOrEmpty(fc.Safebag)) p.TextL(0, p.Largura, 3, "Safebag: " + fc.Safebag);
        }

        internal static void Contagem(Ticket p, FechoCaixa fc, FechoCaixaNumerarioList numerario)
        {
            // With no count, the whole section, rule and title included, is left out.
            if (numerario == null || numerario.Count == 0) return;
            p.Line();
            p.TextL(0, p.Largura, 3, "Contagem");
            foreach (FechoCaixaNumerario n in numerario)
                p.TextValor("  " + n.Quantidade.ToString("0.###") + " x " + n.ValorFacial.ToString("N2") + " (" + n.Tipo + ")", n.Valor.ToString("N2"));
            p.TextValor("Numerário contado", TicketBase.Valor(numerario.GetValor()));
            // Example: 150.00 counted against a previous balance of 100.00 prints a difference of
            // 50.00.
            p.TextValor("Diferença", TicketBase.Valor(numerario.GetValor() - fc.SaldoAnterior));
        }
    }

    /// <summary>The ticket of a withdrawal from the till.</summary>
    public static class LevantamentoTicket
    {
        public static string Print(ReportSettings settings, FechoCaixa fc)
        {
            Ticket p = FechoCaixaPartes.Cabecalho("Levantamento de caixa", fc);
            FechoCaixaPartes.Saldos(p, fc);
            p.Line();
            return p.Imprimir("Levantamento", settings);
        }
    }

    /// <summary>The ticket of a closing: every document that moved the till, then the balances.</summary>
    public static class FechoCaixaTicket
    {
        public static string Print(ReportSettings settings, FechoCaixa fc)
        {
            Ticket p = FechoCaixaPartes.Cabecalho("Fecho de caixa", fc);
            // Each payment prints on its own line under its document's date and description.
            foreach (Documento d in fc.Documentos)
            {
                foreach (DocumentoPagamento pg in d.Pagamentos)
                    if (pg.refConta == 0)
                        p.TextValor(d.DataAsStr + " " + d.Descricao, pg.Valor.ToString("N2"));
            }
            p.Line();
            FechoCaixaPartes.Saldos(p, fc);
            // This ticket counts the closing's own Numerario, while the summary ticket counts the
            // list it is given.
            FechoCaixaPartes.Contagem(p, fc, fc.Numerario);
            p.Line();
            return p.Imprimir("FechoCaixa", settings);
        }
    }

    /// <summary>The summary of a closing: the amounts received by payment mode, the balances and the count.</summary>
    public class FechoCaixaTotalTicket
    {
        private readonly ReportSettings _settings;
        private readonly FechoCaixa _fc;
        private readonly bool _restaurante;

        public FechoCaixaTotalTicket(ReportSettings settings, FechoCaixa fc, bool restaurante)
        {
            _settings = settings;
            _fc = fc;
            _restaurante = restaurante;
            // A SortedDictionary makes the payment modes print in key order.
            Modos = new SortedDictionary<string, decimal>();
        }

        /// <summary>Received (less refunded) by payment mode.</summary>
        public SortedDictionary<string, decimal> Modos { get; private set; }
        /// <summary>Everything received less refunded in the period of the closing.</summary>
        public decimal Total { get; private set; }
        public int NumDocumentos { get; private set; }

        public void CalcularTotais()
        {
            // Clearing first means repeated calls give the same totals instead of adding up.
            Modos.Clear();
            Total = 0;
            DocumentoList docs = _fc.Documentos;
            // Every document is counted, even those whose payments are all skipped below.
            NumDocumentos = docs.Count;
            foreach (Documento d in docs)
                foreach (DocumentoPagamento pg in d.Pagamentos)
                {
                    if (pg.refConta != 0) continue;
                    // The document type's Sign turns refunds negative; with no type the amount
                    // counts as positive. Example: a document with Sinal -1 paying 20 lowers its
                    // mode and Total by 20.
                    decimal v = (d.TipoDocumento != null ? d.TipoDocumento.Sinal : 1) * pg.Valor;
                    // Payments without a mode are grouped under "?".
                    string nome = pg.Modo == null ? "?" : pg.Modo.Nome;
                    decimal t;
                    // For a mode not yet seen, TryGetValue leaves t at 0.
                    Modos.TryGetValue(nome, out t);
                    Modos[nome] = t + v;
                    Total += v;
                }
        }

        public string Imprimir(FechoCaixaNumerarioList numerario)
        {
            // The totals are recomputed on every print, so the ticket reflects the closing's
            // documents at that moment.
            CalcularTotais();
            Ticket p = FechoCaixaPartes.Cabecalho(_restaurante ? "Fecho de caixa (restaurante)" : "Fecho de caixa - resumo", _fc);
            p.TextValor("Documentos", NumDocumentos.ToString());
            foreach (KeyValuePair<string, decimal> m in Modos)
                p.TextValor(m.Key, TicketBase.Valor(m.Value));
            p.TextValor("Total", TicketBase.Valor(Total));
            p.Line();
            FechoCaixaPartes.Saldos(p, _fc);
            FechoCaixaPartes.Contagem(p, _fc, numerario);
            p.Line();
            return p.Imprimir("FechoCaixaResumo", _settings);
        }

        /// <summary>
        /// This is a shortcut for creating the ticket object and printing it once.
        /// </summary>
        public static string Print(ReportSettings settings, FechoCaixa fc, FechoCaixaNumerarioList numerario, bool restaurante)
        {
            return new FechoCaixaTotalTicket(settings, fc, restaurante).Imprimir(numerario);
        }
    }

    /// <summary>One ticket with the closings of every entity's till.</summary>
    public static class FechoCaixaResumoMultiEntidadeTicket
    {
        public static string Print(ReportSettings settings, FechoMultiEntidadeList lista)
        {
            Ticket p = TicketBase.Novo("Fecho de caixa - entidades");
            // Each entry pairs an entity with its closing; the line shows the amount withdrawn
            // from that closing.
            foreach (KeyValuePair<QuabeLor.Business.Entidades.Entidade, FechoCaixa> f in lista)
                p.TextValor(f.Key.Nome, TicketBase.Valor(f.Value.Valor));
            p.Line();
            p.TextValor("Total retirado", TicketBase.Valor(lista.GetTotal()));
            return p.Imprimir("FechoCaixaEntidades", settings);
        }
    }

    /// <summary>One ticket with the outcome of each entity's closing, failed ones included.</summary>
    public static class FechoCaixaTotalMultiEntidadeTicket
    {
        public static string Print(ReportSettings settings, List<FechoCaixaResult> resultados)
        {
            Ticket p = TicketBase.Novo("Fecho de caixa - entidades");
            decimal total = 0;
            foreach (FechoCaixaResult r in resultados)
            {
                string nome = r.Entidade == null ? "" : r.Entidade.Nome;
                // A failed result prints its ToString in the value column and its FechoCaixa is
                // not read, so only successful closings add to the total.
                if (r.Ok)
                {
                    p.TextValor(nome, TicketBase.Valor(r.FechoCaixa.Valor));
                    total += r.FechoCaixa.Valor;
                }
                else
                    p.TextValor(nome, r.ToString());
            }
            p.Line();
            p.TextValor("Total retirado", TicketBase.Valor(total));
            return p.Imprimir("FechoCaixaEntidades", settings);
        }
    }
}
