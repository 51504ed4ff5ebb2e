/*
 * Percent discounts on products, valid between optional dates, loaded from produto_descontos
 * either all together or for one product. The price rule applies the first discount in id order
 * that is valid on the day.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Produtos.Desconto
{
    /// <summary>A percent discount on a product within dates.</summary>
    public class ProdutoDesconto
    {
        public int ID { get; set; }
        public int refProduto { get; set; }
        public decimal Percentagem { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }

        public bool IsValido(DateTime dia)
        {
            // Both bounds are inclusive and a missing bound is open, so a discount with no dates
            // is always valid.
            return (!DataInicio.HasValue || DataInicio.Value <= dia) && (!DataFim.HasValue || DataFim.Value >= dia);
        }
    }

    /// <summary>The product discounts (all of them when built from the database).</summary>
    public class ProdutoDescontoList : List<ProdutoDesconto>
    {
        private readonly Sige3Database _db;

        public ProdutoDescontoList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>Loads every discount.</summary>
        public void SelectAll()
        {
            Clear();
            // Clearing first lets a repeated call reload the list instead of adding the rows
            // twice.
            Load(_db, _db.Query("select * from produto_descontos order by id"));
        }

        private void Load(Sige3Database db, DataTable t)
        {
            // The id, produto_id and percentagem columns are cast directly and must not be null.
            foreach (DataRow r in t.Rows)
                Add(new ProdutoDesconto
                {
                    ID = (int)r["id"],
                    refProduto = (int)r["produto_id"],
                    Percentagem = (decimal)r["percentagem"],
                    DataInicio = r["data_inicio"] as DateTime?,
                    DataFim = r["data_fim"] as DateTime?,
                });
        }

        /// <summary>
        /// Ordering by id matters because the price uses only the first valid discount in this
        /// list.
        /// </summary>
        internal static ProdutoDescontoList GetByProduto(Sige3Database db, int produto)
        {
            ProdutoDescontoList l = new ProdutoDescontoList(db);
            l.Load(db, db.Query("select * from produto_descontos where produto_id = @p0 order by id", produto));
            return l;
        }
    }
}
