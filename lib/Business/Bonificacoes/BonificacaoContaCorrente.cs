/*
 * Builds a customer's points statement from pontos_movimentos: each row becomes a movement with
 * its document number and the balance after it, in date then id order. Earned points past their
 * validity add nothing, while spent points are always subtracted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Bonificacoes
{
    /// <summary>A points movement of a customer (table pontos_movimentos) with the running balance.</summary>
    public class BonificacaoContaCorrente
    {
        public DateTime Data { get; set; }
        public string InvoiceNo { get; set; }
        public string Nome { get; set; }
        public int PontosGanhos { get; set; }
        public int pontosDescontados { get; set; }
        public DateTime? Validade { get; set; }
        public int Saldo { get; set; }

        public string ValidadeAsStr
        {
            // Day-month-year, or empty when there is no validity.
            get { return Validade == null ? "" : Validade.Value.ToString("dd-MM-yyyy"); }
        }
    }

    /// <summary>A customer's points statement.</summary>
    public class BonificacaoContaCorrenteList : List<BonificacaoContaCorrente>
    {
        /// <summary>The movements, oldest first, each with the balance after it; points past their validity are not counted (as Utilizador.SaldoPontos).</summary>
        public static BonificacaoContaCorrenteList GetByUser(Utilizador ut)
        {
            BonificacaoContaCorrenteList l = new BonificacaoContaCorrenteList();
            // The balance starts at zero and accumulates in query order, so the order by decides
            // each row's Saldo.
            int saldo = 0;
            DateTime hoje = Sige3AppBase.Now.Date;
            // The left joins keep movements with no document; doc then comes back null and
            // InvoiceNo is empty.
            foreach (DataRow r in ut.Database.Query("select p.*, s.codigo || '/' || d.numero as doc from pontos_movimentos p left join documentos d on d.id = p.documento_id left join series s on s.id = d.serie_id where p.utilizador_id = @p0 order by p.data, p.id", ut.ID).Rows)
            {
                BonificacaoContaCorrente b = new BonificacaoContaCorrente { Data = (DateTime)r["data"], InvoiceNo = r["doc"] as string ?? "", Nome = (string)r["nome"], PontosGanhos = (int)r["ganhos"], pontosDescontados = (int)r["descontados"], Validade = r["validade"] as DateTime? };
                // Earned points count when there is no validity or it is today or later: balance
                // 10, a row earning 5 that expired yesterday and spending 2 gives 10 + 0 - 2 = 8.
                saldo += (b.Validade == null || b.Validade >= hoje ? b.PontosGanhos : 0) - b.pontosDescontados;
                b.Saldo = saldo;
                l.Add(b);
            }
            return l;
        }
    }
}
