/*
 * Reads one operator's rows from operador_postos into a list of operator and terminal pairs,
 * sorted by terminal id.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Config.Operadores.Postos
{
    /// <summary>A terminal where an operator may work (table operador_postos).</summary>
    public class OperadorPosto
    {
        public int refOperador { get; set; }
        public int refPosto { get; set; }
    }

    /// <summary>The terminals of an operator.</summary>
    public class OperadorPostoList : List<OperadorPosto>
    {
        public static OperadorPostoList SelectByOperador(Sige3Database db, Operador o)
        {
            OperadorPostoList l = new OperadorPostoList();
            // The query keys on o.ID, which is the wrapped user's ID; an operator with no rows
            // gets an empty list.
            foreach (DataRow r in db.Query("select * from operador_postos where operador_id = @p0 order by posto_id", o.ID).Rows)
                l.Add(new OperadorPosto { refOperador = (int)r["operador_id"], refPosto = (int)r["posto_id"] });
            return l;
        }
    }
}
