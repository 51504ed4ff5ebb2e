using System;
using System.Collections.Generic;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;

namespace QuabeLor.SIGE3.Reports
{
    /// <summary>
    /// A ticket of two nested tables: for each line of the first list, a header, the lines of its
    /// own list and a footer, between the parameters and the footer of the whole. Subclasses lay
    /// out each part; Print sends the result to the printer.
    /// </summary>
    public abstract class SIGETicketList2
    {
        private readonly ReportSettings _settings;
        private readonly string _nome;

        protected SIGETicketList2(ReportSettings settings, string nome, bool usaDriverPos)
        {
            _settings = settings;
            _nome = nome;
            UsaDriverPos = usaDriverPos;
        }

        /// <summary>When set, the ticket goes to the POS printer's driver rather than a page printer.</summary>
        public bool UsaDriverPos { get; private set; }

        /// <summary>The paper's width in the units the parts use.</summary>
        public virtual int xx { get { return MioApplication.SIGE.Params.Documento.TicketWidth; } }

        /// <summary>The file the last Print wrote.</summary>
        public string Ficheiro { get; private set; }

        protected virtual void PrintParam(Ticket p) { }
        protected virtual void PrintTable1Header(Ticket p) { }
        protected virtual void PrintTable1Footer(Ticket p) { }
        protected virtual void PrintTable1Line(object line1, Ticket p) { }
        protected virtual void PrintTable2Header(object line1, Ticket p) { }
        protected virtual void PrintTable2Footer(object line1, Ticket p) { }
        protected virtual void PrintTable2Line(object line1, object line2, Ticket p) { }

        protected virtual List<object> GetList2(object line1)
        {
            return new List<object>();
        }

        /// <summary>Lays out the whole ticket and prints it.</summary>
        public void Print(List<object> list1)
        {
            Ticket p = new Ticket(xx, MioApplication.SIGE.Params.Documento.ColunasTicket);
            PrintParam(p);
            PrintTable1Header(p);
            foreach (object l1 in list1)
            {
                PrintTable1Line(l1, p);
                PrintTable2Header(l1, p);
                foreach (object l2 in GetList2(l1))
                    PrintTable2Line(l1, l2, p);
                PrintTable2Footer(l1, p);
            }
            PrintTable1Footer(p);
            Ficheiro = p.Imprimir(_nome, _settings);
        }

        /// <summary>
        /// The figures of a sold line (a sales-listing line or a document line): description, unit
        /// price and total without VAT, quantity, the VAT label and the VAT rate as a fraction.
        /// </summary>
        protected void GerarDados(object line, out string cod, out double preco, out double qtd, out double total, out string iva, out double taxa)
        {
            ListagemVendasLinha lv = line as ListagemVendasLinha;
            DocumentoLinha dl = line as DocumentoLinha;
            if (lv == null && dl == null) throw new ArgumentException("Linha desconhecida", "line");
            cod = lv != null ? lv.Descricao : dl.Descricao;
            qtd = lv != null ? lv.Quant : dl.Quant;
            decimal t = lv != null ? lv.TotalSemIva : dl.TotalSemIva;
            decimal tx = lv != null ? lv.TaxaIva : dl.TaxaIva;
            total = (double)t;
            preco = qtd == 0 ? 0 : Math.Round(total / qtd, 2);
            iva = tx.ToString("0.##") + "%";
            taxa = (double)(tx / 100);
        }
    }
}
