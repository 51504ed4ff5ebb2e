using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Sige3.Refeicoes
{
    /// <summary>A meal on a canteen's agenda: the menu served (table menus_agenda) on a day and period.</summary>
    public class RefeicaoAgenda
    {
        public int ID { get; set; }
        public int refMenu { get; set; }
        public int refPeriodo { get; set; }
        public int refRefeitorio { get; set; }
        public DateTime Data { get; set; }
    }

    /// <summary>Meals on the agenda.</summary>
    public class RefeicaoAgendaList : List<RefeicaoAgenda>
    {
        public RefeicaoAgendaList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        /// <summary>The agenda's menus of the product (the menu's product) that day and period, in the canteen or in every canteen.</summary>
        public void SelectRowByRefeitorioPeriodoProdutoData(int refRefeitorio, int refPeriodo, int refProduto, DateTime data)
        {
            Clear();
            foreach (DataRow r in Database.Query("select a.* from menus_agenda a join menus m on m.id = a.menu_id where (a.refeitorio_id is null or a.refeitorio_id = @p0) and a.periodo_id = @p1 and m.produto_id = @p2 and a.data = @p3 order by a.refeitorio_id nulls last, a.id",
                refRefeitorio, refPeriodo, refProduto, data.Date).Rows)
                Add(new RefeicaoAgenda
                {
                    ID = (int)r["id"],
                    refMenu = (int)r["menu_id"],
                    refPeriodo = (int)r["periodo_id"],
                    refRefeitorio = r["refeitorio_id"] is int ? (int)r["refeitorio_id"] : 0,
                    Data = (DateTime)r["data"],
                });
        }
    }
}
