using System;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos
{
    /// <summary>
    /// Writes the document of a sale made outside the open session (meal booking, cancellation,
    /// order): document, one line, payment from the user's account and the account movement.
    /// A negative quantity writes a credit (refund) to the account.
    /// </summary>
    internal static class DocumentoVenda
    {
        /// <summary>The new document's id. Throws when the account has not enough balance and saldo is checked.</summary>
        internal static int Escrever(Sige3Database db, int utilizador, int produto, string descricao, decimal quant, decimal preco, decimal iva, bool verificaSaldo)
        {
            decimal total = Math.Round(quant * preco, 2);
            db.StartTransactionIfStartedByMe(true);
            try
            {
                object conta = db.Scalar("select id from contas where utilizador_id = @p0 and activa order by id limit 1 for update", utilizador);
                if (conta == null && total != 0)
                    throw new InvalidOperationException("O utilizador não tem conta");
                if (verificaSaldo && total > 0 && (decimal)db.Scalar("select saldo from contas where id = @p0", conta) < total)
                    throw new InvalidOperationException("Saldo insuficiente");
                int entidade = db.EntidadeActual != null ? db.EntidadeActual.ID : Convert.ToInt32(db.Scalar("select coalesce((select entidade_id from utilizadores where id = @p0), (select min(id) from entidades))", utilizador));
                int serie = Convert.ToInt32(db.Scalar("update series set ultimo_numero = ultimo_numero + 1 where id = (select min(id) from series where tipo_documento = @p0 and (entidade_id = @p1 or entidade_id is null)) returning id", quant < 0 ? "NC" : "FS", entidade)
                    ?? db.Scalar("update series set ultimo_numero = ultimo_numero + 1 where id = (select min(id) from series where tipo_documento = 'FS') returning id"));
                object operador = Sige3AppBase.Info.Operator != null ? (object)Sige3AppBase.Info.Operator.ID : null;
                object posto = Sige3AppBase.Info.Computer != null ? (object)Sige3AppBase.Info.Computer.ID : null;
                int doc = db.Insert("insert into documentos (serie_id, numero, entidade_id, posto_id, operador_id, utilizador_id, total) select @p0, ultimo_numero, @p1, @p2, @p3, @p4, @p5 from series where id = @p0 returning id",
                    serie, entidade, posto, operador, utilizador, total);
                db.Execute("insert into documento_linhas (documento_id, ordem, produto_id, descricao, quantidade, preco, iva, total) values (@p0, 1, @p1, @p2, @p3, @p4, @p5, @p6)",
                    doc, produto, descricao, quant, preco, iva, total);
                if (conta != null && total != 0)
                {
                    db.Execute("insert into documento_pagamentos (documento_id, modo, valor, conta_id) values (@p0, 'Conta', @p1, @p2)", doc, total, conta);
                    db.Execute("insert into movimentos_conta (conta_id, valor, documento_id, descricao) values (@p0, @p1, @p2, @p3)", conta, -total, doc, descricao);
                    db.Execute("update contas set saldo = saldo - @p1 where id = @p0", conta, total);
                }
                db.CommitIfStartedByMe(true);
                return doc;
            }
            catch
            {
                db.RollbackIfStartedByMe(true);
                throw;
            }
        }
    }

}
