using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>Meals of one product on a day: booked, consumed, cancelled and still to consume.</summary>
    public partial class RefeicaoEstatisticas2
    {
        public string Produto { get; set; }
        public int Marcadas { get; set; }
        public int Consumidas { get; set; }
        public int Anuladas { get; set; }
        public int PorConsumir { get { return Marcadas - Consumidas; } }
    }

    /// <summary>Meal statistics of a canteen.</summary>
    public class RefeicaoEstatisticas2List : List<RefeicaoEstatisticas2>
    {
        private readonly Sige3Database _db;

        public RefeicaoEstatisticas2List(Sige3Database db) { _db = db; }

        /// <summary>Per product, for the day, period (all when null) and canteen (bookings without canteen count).</summary>
        public void SelectByDiaRefeitorio(DateTime dia, Periodo periodo, int refRefeitorio)
        {
            Clear();
            foreach (DataRow r in _db.Query("select p.nome, count(*) filter (where not r.anulada) as marcadas, count(r.consumida) filter (where not r.anulada) as consumidas, count(*) filter (where r.anulada) as anuladas from refeicoes r join produtos p on p.id = r.produto_id where r.data_refeicao = @p0 and (@p1 = 0 or r.periodo_id = @p1) and (r.refeitorio_id is null or r.refeitorio_id = @p2) group by p.nome order by p.nome",
                dia.Date, periodo == null ? 0 : periodo.ID, refRefeitorio).Rows)
                Add(new RefeicaoEstatisticas2 { Produto = (string)r["nome"], Marcadas = Convert.ToInt32(r["marcadas"]), Consumidas = Convert.ToInt32(r["consumidas"]), Anuladas = Convert.ToInt32(r["anuladas"]) });
        }
    }
}
