/*
 * Reads warehouses from the armazens table into Armazem objects that compare by ID, so list
 * lookups and removals match by value. ArmazemList.Select maps each row of any query given it, and
 * GetAll lists them all by name.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Armazems
{
    /// <summary>A warehouse (table armazens) that stock moves from.</summary>
    public class Armazem
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public int refEntidade { get; set; }

        public override string ToString()
        {
            return Nome;
        }

        /// <summary>The same warehouse (same id), so lists find and remove it by value.</summary>
        public override bool Equals(object obj)
        {
            Armazem a = obj as Armazem;
            // Only the ID counts: the same ID with a different name is equal, and null or a
            // non-Armazem gives false.
            return a != null && a.ID == ID;
        }

        public override int GetHashCode()
        {
            // The ID as hash keeps hashing consistent with Equals.
            return ID;
        }
    }

    /// <summary>A list of warehouses.</summary>
    public class ArmazemList : List<Armazem>
    {
        internal static ArmazemList Select(Sige3Database db, string sql, params object[] args)
        {
            ArmazemList l = new ArmazemList();
            foreach (DataRow r in db.Query(sql, args).Rows)
                l.Add(new Armazem { ID = (int)r["id"], Nome = (string)r["nome"], refEntidade = r["entidade_id"] as int? ?? 0 });
            return l;
        }

        public static ArmazemList GetAll()
        {
            return Select(Sige3AppBase.Database, "select * from armazens order by nome");
        }
    }
}
