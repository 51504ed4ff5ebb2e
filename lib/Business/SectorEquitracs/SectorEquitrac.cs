/*
 * Reads the print sectors, ordered by name, through the shared database. ToString gives the name,
 * so displays of a sector show it.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.SectorEquitracs
{
    /// <summary>A print sector whose quota a customer can buy from the account.</summary>
    public class SectorEquitrac
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// 0 when the sector has no entity.
        /// </summary>
        public int refEntidade { get; set; }

        public override string ToString()
        {
            return Nome;
        }
    }

    /// <summary>The print sectors.</summary>
    public class SectorEquitracList : List<SectorEquitrac>
    {
        public static SectorEquitracList GetAll()
        {
            SectorEquitracList l = new SectorEquitracList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from sectores_equitrac order by nome").Rows)
                l.Add(new SectorEquitrac { ID = (int)r["id"], Nome = (string)r["nome"], refEntidade = r["entidade_id"] as int? ?? 0 });
            return l;
        }
    }
}
