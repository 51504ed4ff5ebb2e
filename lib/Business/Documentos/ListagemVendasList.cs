using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos.PlanoProfiles;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos
{
    /// <summary>One product of a sales listing: quantity and totals without VAT (not rounded, so the VAT added back gives the documents' total), and its VAT rate.</summary>
    public class ListagemVendasLinha
    {
        public string Descricao { get; set; }
        public double Quant { get; set; }
        public decimal TotalSemIva { get; set; }
        /// <summary>VAT rate in percent.</summary>
        public decimal TaxaIva { get; set; }

        public decimal PrecoSemIva
        {
            get { return Quant == 0 ? 0 : Math.Round(TotalSemIva / (decimal)Quant, 2); }
        }
    }

    /// <summary>
    /// One section of the sales listing of the entity between two dates: the products and values
    /// (top-ups, returned balances) sold or refunded, from customers' cards (accounts) or for
    /// cash, summed by description.
    /// </summary>
    public class ListagemVendasList : List<ListagemVendasLinha>
    {
        public string PlanoNome { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public bool Cartao { get; set; }
        public bool Devolucao { get; set; }

        /// <summary>The lines as plain objects, for the ticket.</summary>
        public List<object> AsGeneric
        {
            get { return ConvertAll(l => (object)l); }
        }

        public decimal GetTotalComIva()
        {
            decimal t = 0;
            foreach (ListagemVendasLinha l in this) t += Math.Round(l.TotalSemIva * (1 + l.TaxaIva / 100), 2);
            return t;
        }

        /// <summary>
        /// The four sections (card sales, card refunds, cash sales, cash refunds) of the documents
        /// of the current entity from dataInicio to dataFim, whichever order the two dates come in.
        /// </summary>
        public static ListagemVendasResult NovaListagem(PlanoProfile plano, DateTime dataFim, DateTime dataInicio)
        {
            if (dataFim < dataInicio)
            {
                DateTime t = dataFim;
                dataFim = dataInicio;
                dataInicio = t;
            }
            Sige3Database db = Sige3AppBase.Database;
            List<ListagemVendasList> r = new List<ListagemVendasList>();
            foreach (bool cartao in new[] { true, false })
                foreach (bool dev in new[] { false, true })
                {
                    ListagemVendasList l = new ListagemVendasList { PlanoNome = plano == null ? "" : plano.Nome, DataInicio = dataInicio.Date, DataFinal = dataFim.Date, Cartao = cartao, Devolucao = dev };
                    DataTable dt = db.Query(
                        "select l.descricao, l.iva, sum(l.quantidade) q, sum(l.total / (1 + l.iva / 100)) t from documento_linhas l join documentos d on d.id = l.documento_id " +
                        "where l.tipo in (0, 1) and not d.anulado and d.data >= @p0 and d.data < @p1 and (@p2 = 0 or d.entidade_id = @p2) " +
                        "and (d.conta_id is not null) = @p3 and coalesce((select t.sinal from tipos_documento t where t.id = d.tipo_documento_id), 1) = @p4 " +
                        "group by l.descricao, l.iva order by l.descricao",
                        dataInicio.Date, dataFim.Date.AddDays(1), db.EntidadeActual == null ? 0 : db.EntidadeActual.ID, cartao, dev ? -1 : 1);
                    foreach (DataRow row in dt.Rows)
                        l.Add(new ListagemVendasLinha { Descricao = row["descricao"] as string, TaxaIva = (decimal)row["iva"], Quant = (double)(decimal)row["q"], TotalSemIva = (decimal)row["t"] });
                    r.Add(l);
                }
            int n = 0;
            foreach (ListagemVendasList l in r) n += l.Count;
            if (n == 0) return new ListagemVendasResult { Mensagem = "Não há vendas no período" };
            return new ListagemVendasResult { ListagemVendas = r };
        }
    }

    /// <summary>The outcome of making a sales listing.</summary>
    public class ListagemVendasResult
    {
        public List<ListagemVendasList> ListagemVendas { get; set; }
        public string Mensagem { get; set; }
        public bool Ok { get { return ListagemVendas != null; } }

        public override string ToString()
        {
            return Ok ? "Ok" : Mensagem;
        }
    }
}
