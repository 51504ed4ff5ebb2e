using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos.Refeicoes
{
    public partial class RefeicaoEstatisticas2
    {
        /// <summary>Meals served (consumed), as the statistics screen names them.</summary>
        public int Servidas { get { return Consumidas; } }

        /// <summary>
        /// Who booked this product's meals on the day, in the period (all when null) and canteen
        /// (bookings without canteen count): one line each, the served ones marked.
        /// </summary>
        public List<string> GetDetalhes(DateTime dia, Periodo periodo, int refRefeitorio)
        {
            List<string> l = new List<string>();
            foreach (DataRow r in Sige3AppBase.Database.Query("select u.nome, r.consumida from refeicoes r join produtos p on p.id = r.produto_id join utilizadores u on u.id = r.utilizador_id where p.nome = @p0 and r.data_refeicao = @p1 and (@p2 = 0 or r.periodo_id = @p2) and (r.refeitorio_id is null or r.refeitorio_id = @p3) and not r.anulada order by u.nome",
                Produto, dia.Date, periodo == null ? 0 : periodo.ID, refRefeitorio).Rows)
                l.Add((string)r["nome"] + (r["consumida"] is DateTime ? " (servida " + ((DateTime)r["consumida"]).ToString("HH:mm") + ")" : ""));
            return l;
        }
    }
}
