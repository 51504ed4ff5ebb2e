using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.EntregaIncrementals
{
    /// <summary>
    /// A paid order delivered bit by bit: each detail holds a product, the quantity paid and the
    /// quantity already handed out. Nothing is delivered past its balance.
    /// </summary>
    public class EntregaIncremental
    {
        public int ID { get; set; }
        public int refDocumento { get; set; }
        public int refUtilizador { get; set; }
        public DateTime? Validade { get; set; }

        public Utilizador Utilizador { get { return refUtilizador == 0 ? null : Utilizador.GetByID(Sige3AppBase.Database, refUtilizador); } }

        /// <summary>The details, read now.</summary>
        public EntregaIncrementalDetalheList Detalhes { get { return EntregaIncrementalDetalheList.Load("d.entrega_id = @p0", ID); } }

        public static EntregaIncremental GetByID(int id)
        {
            DataRow r = Sige3AppBase.Database.QueryRow("select * from entregas_incrementais where id = @p0", id);
            if (r == null) return null;
            return new EntregaIncremental
            {
                ID = id,
                refDocumento = r["documento_id"] is int ? (int)r["documento_id"] : 0,
                refUtilizador = r["utilizador_id"] is int ? (int)r["utilizador_id"] : 0,
                Validade = r["validade"] as DateTime?,
            };
        }

        /// <summary>Value still to deliver (quantity left times price of each detail).</summary>
        public decimal GetSaldo()
        {
            decimal s = 0;
            foreach (EntregaIncrementalDetalhe d in Detalhes)
                s += d.QuantidadeDisponivel * d.Preco;
            return s;
        }

        public EntregaIncrementalDetalheList GetProdutosComSaldo()
        {
            EntregaIncrementalDetalheList l = Detalhes;
            l.RemoveAll(d => d.QuantidadeDisponivel <= 0);
            return l;
        }

        /// <summary>Details with balance while the delivery is within its validity.</summary>
        public EntregaIncrementalDetalheList GetProdutosComSaldoValidade()
        {
            EntregaIncrementalDetalheList l = GetProdutosComSaldo();
            if (Validade.HasValue && Validade.Value.Date < Sige3AppBase.Now.Date) l.Clear();
            return l;
        }

        /// <summary>Hands out everything left; false when nothing was left.</summary>
        public bool EntregarTudo()
        {
            bool algum = false;
            var db = Sige3AppBase.Database;
            db.StartTransactionIfStartedByMe(true);
            foreach (EntregaIncrementalDetalhe d in GetProdutosComSaldo())
                algum |= d.EntregarTudo();
            db.CommitIfStartedByMe(true);
            return algum;
        }
    }
}
