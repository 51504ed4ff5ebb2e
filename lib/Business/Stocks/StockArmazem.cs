/*
 * Reads and changes the stock of each product per warehouse in the stocks table, and logs every
 * change as a row in stock_movimentos. Movimentar adds a signed quantity and writes its log row
 * inside a transaction opened with StartTransactionIfStartedByMe and closed with the matching
 * commit or rollback, then calls Produto.EsquecerStock for the product. Transferir checks the
 * origin's balance and then calls Movimentar twice inside its own outer transaction, so the two
 * legs commit or roll back together.
 */
using System;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Stocks
{
    /// <summary>Stock of a product per warehouse: reads it and moves it, logging each movement.</summary>
    public static class StockArmazem
    {
        public static decimal Get(Sige3Database db, int produto, int armazem)
        {
            object q = db.Scalar("select quantidade from stocks where produto_id = @p0 and armazem_id = @p1", produto, armazem);
            // A missing row for that product and warehouse gives 0, and so does any result that
            // isn't a decimal; a product never moved into warehouse 3 reads 0 there.
            return q is decimal ? (decimal)q : 0;
        }

        /// <summary>Adds (or with a negative quantity takes) stock; tipo says why (Entrada, Venda, Transferencia).</summary>
        public static void Movimentar(Sige3Database db, int produto, int armazem, decimal quantidade, string tipo, string documento = null)
        {
            db.StartTransactionIfStartedByMe(true);
            try
            {
                // Upsert: the first movement for a product and warehouse inserts the row, and
                // later ones add to it, so -5 on a row holding 12 leaves 7. Movimentar does not
                // check the balance itself; Transferir does that before calling it.
                db.Execute("insert into stocks (produto_id, armazem_id, quantidade) values (@p0, @p1, @p2) on conflict (produto_id, armazem_id) do update set quantidade = stocks.quantidade + excluded.quantidade", produto, armazem, quantidade);
                // The log keeps the signed quantity and the reason; documento may be null, as it
                // is for transfers.
                db.Execute("insert into stock_movimentos (produto_id, armazem_id, quantidade, tipo, documento) values (@p0, @p1, @p2, @p3, @p4)", produto, armazem, quantidade, tipo, documento);
                Produtos.Produto.EsquecerStock(produto);
                db.CommitIfStartedByMe(true);
            }
            catch
            {
                db.RollbackIfStartedByMe(true);
                // The exception is rethrown after the rollback, so the caller still sees the
                // failure.
                throw;
            }
        }

        /// <summary>Moves stock between two warehouses; refuses more than the origin holds.</summary>
        public static void Transferir(Sige3Database db, int produto, int origem, int destino, decimal quantidade)
        {
            // Zero or negative quantities are refused before any transaction starts.
            if (quantidade <= 0) throw new ArgumentException("Quantidade inválida");
            if (origem == destino) throw new ArgumentException("Armazém de origem igual ao de destino");
            db.StartTransactionIfStartedByMe(true);
            try
            {
                // The balance is read inside the transaction and an equal amount is allowed:
                // holding 10 and moving 10 passes and leaves 0.
                if (Get(db, produto, origem) < quantidade)
                    throw new InvalidOperationException("Stock insuficiente no armazém de origem");
                Movimentar(db, produto, origem, -quantidade, "Transferencia");
                Movimentar(db, produto, destino, quantidade, "Transferencia");
                db.CommitIfStartedByMe(true);
            }
            catch
            {
                // This also runs when the stock is too low, because that throw happens inside the
                // try.
                db.RollbackIfStartedByMe(true);
                throw;
            }
        }
    }
}
