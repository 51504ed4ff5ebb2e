using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.CentroCustos
{
    /// <summary>A cost centre a sale can be charged to.</summary>
    public class CentroCusto
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }

    /// <summary>The cost centres of a terminal.</summary>
    public class CentroCustoList : List<CentroCusto>
    {
        /// <summary>The active cost centres linked to the terminal, or all active ones when none is linked.</summary>
        public static CentroCustoList GetByPosto(Posto posto)
        {
            CentroCustoList l = new CentroCustoList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select c.* from centros_custo c where c.activo and (exists (select 1 from centros_custo_postos x where x.centro_custo_id = c.id and x.posto_id = @p0) or not exists (select 1 from centros_custo_postos x where x.posto_id = @p0)) order by c.codigo", posto.ID).Rows)
                l.Add(new CentroCusto { ID = (int)r["id"], Codigo = (string)r["codigo"], Descricao = (string)r["nome"] });
            return l;
        }
    }
}
