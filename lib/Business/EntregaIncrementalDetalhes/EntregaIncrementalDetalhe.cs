/*
 * Tracks, per product, how much of a paid incremental delivery has been handed out. Load reads the
 * details together with the product name, whether the paying document was cancelled, and the
 * warehouse of the terminal that sold the product. Intregar adds to the delivered quantity in the
 * database only while the balance allows it, and records each handout as a movement. The list
 * checks which warehouse sold each detail and can expand each detail into one entry per unit still
 * due.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.EntregaIncrementalDetalhes
{
    /// <summary>Normal, or Fraude when the document that paid it was cancelled.</summary>
    public enum EntregaIncrementalDetalheTipos { Normal, Fraude }

    /// <summary>A product of an incremental delivery: quantity paid and quantity delivered.</summary>
    public class EntregaIncrementalDetalhe
    {
        public int ID { get; set; }
        public int refEntrega { get; set; }
        public int refProduto { get; set; }
        public string ProdutoNome { get; set; }
        /// <summary>The product's name as the delivery grids show it.</summary>
        public string DisplayName { get { return ProdutoNome; } }
        public decimal Quantidade { get; set; }
        public decimal Entregue { get; set; }
        public decimal Preco { get; set; }
        public EntregaIncrementalDetalheTipos Tipo { get; set; }
        /// <summary>Armazém of the terminal that sold it (0 when unknown).</summary>
        public int refArmazem { get; set; }

        /// <summary>The line of the paying document that sold this product, read now (null without one).</summary>
        public DocumentoLinha DocumentoLinha
        {
            get
            {
                // Runs a query on every read. It takes the lowest-id line of the paying document
                // for this product.
                DataRow r = Sige3AppBase.Database.QueryRow("select l.* from documento_linhas l join entregas_incrementais e on e.documento_id = l.documento_id where e.id = @p0 and l.produto_id = @p1 order by l.id limit 1", refEntrega, refProduto);
                return r == null ? null : DocumentoLinha.Fill(Sige3AppBase.Database, r);
            }
        }

        /// <summary>
        /// A detail whose paying document was cancelled has nothing left to deliver. Example:
        /// quantity 5 with 2 delivered leaves 3.
        /// </summary>
        public decimal QuantidadeDisponivel { get { return Tipo == EntregaIncrementalDetalheTipos.Fraude ? 0 : Quantidade - Entregue; } }

        public static EntregaIncrementalDetalhe GetByID(int id)
        {
            // Null when no detail has this id.
            EntregaIncrementalDetalheList l = EntregaIncrementalDetalheList.Load("d.id = @p0", id);
            return l.Count > 0 ? l[0] : null;
        }

        /// <summary>Hands out quant units; refuses (false) more than the balance.</summary>
        public bool Intregar(decimal quant)
        {
            // This first check uses the in-memory balance, which may be out of date.
            if (quant <= 0 || quant > QuantidadeDisponivel) return false;
            var db = Sige3AppBase.Database;
            db.StartTransactionIfStartedByMe(true);
            // The condition in the where clause checks the balance again in the database. Example:
            // with 3 left in memory but only 1 left in the row, asking for 2 updates no row and
            // returns false, and no movement is written.
            if (db.Execute("update entregas_incrementais_detalhes set entregue = entregue + @p1 where id = @p0 and quantidade - entregue >= @p1", ID, quant) == 0)
            {
                db.CommitIfStartedByMe(true);
                return false;
            }
            // Each successful handout adds one movement row in the same transaction as the update.
            db.Execute("insert into entregas_incrementais_movimentos (detalhe_id, quantidade) values (@p0, @p1)", ID, quant);
            db.CommitIfStartedByMe(true);
            // Updated only after the commit, so QuantidadeDisponivel matches the stored row.
            Entregue += quant;
            return true;
        }

        public bool EntregarTudo()
        {
            // Returns false when nothing is left, because Intregar refuses a quantity of 0.
            return Intregar(QuantidadeDisponivel);
        }
    }

    /// <summary>Details of incremental deliveries.</summary>
    public class EntregaIncrementalDetalheList : List<EntregaIncrementalDetalhe>
    {
        internal static EntregaIncrementalDetalheList Load(string onde, params object[] args)
        {
            EntregaIncrementalDetalheList l = new EntregaIncrementalDetalheList();
            // onde is inserted into the SQL as text, and args bind to @p0, @p1 and so on. The left
            // joins let a detail with no document or no terminal read as not cancelled and with
            // warehouse 0.
            foreach (DataRow r in Sige3AppBase.Database.Query("select d.*, p.nome, coalesce(doc.anulado, false) as anulado, coalesce(ps.armazem_id, 0) as armazem_id from entregas_incrementais_detalhes d join entregas_incrementais e on e.id = d.entrega_id join produtos p on p.id = d.produto_id left join documentos doc on doc.id = e.documento_id left join postos ps on ps.id = doc.posto_id where " + onde + " order by d.id", args).Rows)
                l.Add(new EntregaIncrementalDetalhe
                {
                    ID = (int)r["id"],
                    refEntrega = (int)r["entrega_id"],
                    refProduto = (int)r["produto_id"],
                    ProdutoNome = (string)r["nome"],
                    Quantidade = (decimal)r["quantidade"],
                    Entregue = (decimal)r["entregue"],
                    Preco = (decimal)r["preco"],
                    Tipo = (bool)r["anulado"] ? EntregaIncrementalDetalheTipos.Fraude : EntregaIncrementalDetalheTipos.Normal,
                    refArmazem = (int)r["armazem_id"],
                });
            return l;
        }

        /// <summary>True when every detail was sold at a terminal of this terminal's warehouse.</summary>
        public bool CheckEntregaPosto()
        {
            int armazem = Sige3AppBase.Info.Computer.refArmazem;
            // A warehouse of 0 (unknown) counts as a match, and an empty list gives true.
            return TrueForAll(d => d.refArmazem == 0 || d.refArmazem == armazem);
        }

        /// <summary>One entry per unit still to deliver.</summary>
        public EntregaIncrementalDetalheList GetDesagrupado()
        {
            EntregaIncrementalDetalheList l = new EntregaIncrementalDetalheList();
            foreach (EntregaIncrementalDetalhe d in this)
                for (int i = 0; i < (int)d.QuantidadeDisponivel; i++)
                    l.Add(d);
            return l;
        }
    }
}
