using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Agenda
{
    /// <summary>A meal on the agenda (a row of menus_agenda): product, day, period and canteen (0 = all).</summary>
    public class AgendaRefeicao
    {
        public int ID { get; set; }
        public DateTime Data { get; set; }
        public int refPeriodo { get; set; }
        public int refRefeitorio { get; set; }
        public int refProduto { get; set; }
        public bool Ativo { get; set; }

        /// <summary>True when one of the canteens serves it.</summary>
        public bool CanSellRefeitorios(ItblRefeitorioList refeitorios)
        {
            return refeitorios != null && refeitorios.Count > 0 && (refRefeitorio == 0 || refeitorios.Contem(refRefeitorio));
        }
    }

    /// <summary>Meals on the agenda.</summary>
    public class AgendaRefeicaoList : List<AgendaRefeicao>
    {
        /// <summary>The meals of the days from de to ate served in the canteen (or in every canteen).</summary>
        public static AgendaRefeicaoList GetFromUtilizadorRefeitorio(int refUtilizador, DateTime de, DateTime ate, int refRefeitorio)
        {
            return Load("a.data between @p0 and @p1 and (a.refeitorio_id is null or a.refeitorio_id = @p2)", de.Date, ate.Date, refRefeitorio);
        }

        internal static AgendaRefeicaoList Load(string onde, params object[] args)
        {
            AgendaRefeicaoList l = new AgendaRefeicaoList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select a.*, m.produto_id, p.activo and p.pode_vender as ativo from menus_agenda a join menus m on m.id = a.menu_id join produtos p on p.id = m.produto_id where " + onde + " order by a.data, a.periodo_id, a.id", args).Rows)
                l.Add(new AgendaRefeicao
                {
                    ID = (int)r["id"],
                    Data = (DateTime)r["data"],
                    refPeriodo = (int)r["periodo_id"],
                    refRefeitorio = r["refeitorio_id"] is int ? (int)r["refeitorio_id"] : 0,
                    refProduto = (int)r["produto_id"],
                    Ativo = (bool)r["ativo"],
                });
            return l;
        }
    }
}
