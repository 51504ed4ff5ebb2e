/*
 * Holds the payments of a document. Fill builds a payment from a documento_pagamentos row and
 * Insert writes one back, with the mode looked up lazily from refModoPagamento.
 * DocumentoPagamentoList loads a document's payments in insertion order and sums them. The stored
 * valor column carries the sign the caller passes, while valor_entregue and troco are written as
 * given, so a payment read back gets its Valor from those two columns rather than from the signed
 * one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Documentos
{
    /// <summary>
    /// One payment of a document (table documento_pagamentos): the mode, what was handed over and
    /// the change; the amount that pays the document is ValorEntregue - Troco.
    /// </summary>
    public class DocumentoPagamento : BusinessBase
    {
        private ModoPagamento _modo;

        public DocumentoPagamento(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refDocumento { get; set; }
        public int refModoPagamento { get; set; }
        /// <summary>The till (Caixa.PlanoID) that receives a cash payment.</summary>
        public int refPlano { get; set; }
        /// <summary>The account paid from, when the document is paid from a balance.</summary>
        public int refConta { get; set; }
        public DateTime DataPagamento { get; set; }
        public decimal ValorEntregue { get; set; }
        public decimal Troco { get; set; }
        /// <summary>The most this payment may cover.</summary>
        public decimal Maximo { get; set; }
        public string NumeroCheque { get; set; }
        public string banco { get; set; }

        public decimal Valor
        {
            get { return ValorEntregue - Troco; }
        }

        public ModoPagamento Modo
        {
            get
            {
                // Reloads when the cached mode's ID no longer matches refModoPagamento, so setting
                // refModoPagamento directly is enough to change the mode returned.
                if (_modo == null || _modo.ID != refModoPagamento) _modo = ModoPagamento.GetByID(Database, refModoPagamento);
                return _modo;
            }
            set
            {
                _modo = value;
                refModoPagamento = value == null ? 0 : value.ID;
            }
        }

        public DocumentoPagamentoList AsList()
        {
            DocumentoPagamentoList l = new DocumentoPagamentoList(Database);
            l.Add(this);
            return l;
        }

        /// <summary>
        /// sinal signs only the stored valor: 20 handed over with 3.50 change and sinal -1 stores
        /// valor -16.50, valor_entregue 20 and troco 3.50. With no mode the row is written with the
        /// code CONTA and a null modo_pagamento_id.
        /// </summary>
        internal void Insert(int documentoId, int sinal)
        {
            refDocumento = documentoId;
            ModoPagamento m = Modo;
            ID = Database.Insert(
                "insert into documento_pagamentos (documento_id, modo, valor, conta_id, modo_pagamento_id, valor_entregue, troco, plano_id) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) returning id",
                documentoId, m == null ? "CONTA" : m.Codigo, Valor * sinal, refConta == 0 ? (object)null : refConta,
                m == null ? (object)null : m.ID, ValorEntregue, Troco, refPlano == 0 ? (object)null : refPlano);
        }

        internal static DocumentoPagamento Fill(Sige3Database db, DataRow r)
        {
            DocumentoPagamento p = new DocumentoPagamento(db);
            p.ID = (int)r["id"];
            p.refDocumento = (int)r["documento_id"];
            p.refModoPagamento = r["modo_pagamento_id"] is int ? (int)r["modo_pagamento_id"] : 0;
            p.refConta = r["conta_id"] is int ? (int)r["conta_id"] : 0;
            p.refPlano = r["plano_id"] is int ? (int)r["plano_id"] : 0;
            p.ValorEntregue = (decimal)r["valor_entregue"];
            p.Troco = (decimal)r["troco"];
            // Rows without a handed-over amount fall back to the absolute value of the signed
            // valor, so Valor comes out positive for them even when valor was stored negative.
            if (p.ValorEntregue == 0) p.ValorEntregue = Math.Abs((decimal)r["valor"]);
            // A loaded payment may cover at most what it already paid.
            p.Maximo = p.Valor;
            return p;
        }
    }

    /// <summary>The payments of a document.</summary>
    public class DocumentoPagamentoList : List<DocumentoPagamento>
    {
        public DocumentoPagamentoList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        /// <summary>
        /// Sums the net Valor of each payment (handed over minus change), without any sign; an
        /// empty list gives 0.
        /// </summary>
        public decimal GetTotal()
        {
            decimal t = 0;
            foreach (DocumentoPagamento p in this) t += p.Valor;
            return t;
        }

        public void SelectByDocumento(int documentoId)
        {
            // Replaces any payments already in the list.
            Clear();
            foreach (DataRow r in Database.Query("select * from documento_pagamentos where documento_id = @p0 order by id", documentoId).Rows)
                Add(DocumentoPagamento.Fill(Database, r));
        }
    }
}
