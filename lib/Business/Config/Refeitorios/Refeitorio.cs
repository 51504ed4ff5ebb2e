/*
 * Reads canteens from refeitorios, either one by id, all of them, or those whose posto_id is a
 * given terminal, and maps each row through From. Canteens compare equal by ID alone, so lists
 * built from separate reads can still be searched with Contains or Contem.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Config.RedeSIGE.Refeitorios
{
    /// <summary>A canteen, served by the terminals linked to it.</summary>
    public class Refeitorio
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public int refPosto { get; set; }

        public static Refeitorio GetByID(int id)
        {
            DataRow r = Sige3AppBase.Database.QueryRow("select * from refeitorios where id = @p0", id);
            // An id with no row gives null.
            return r == null ? null : From(r);
        }

        internal static Refeitorio From(DataRow r)
        {
            // A null posto_id becomes 0, meaning the canteen is tied to no terminal.
            return new Refeitorio { ID = (int)r["id"], Nome = (string)r["nome"], refPosto = r["posto_id"] is int ? (int)r["posto_id"] : 0 };
        }

        public override string ToString()
        {
            return Nome;
        }

        /// <summary>Two reads of one canteen are the same canteen (lists of them are searched with Contains).</summary>
        public override bool Equals(object obj)
        {
            Refeitorio r = obj as Refeitorio;
            return r != null && r.ID == ID;
        }

        public override int GetHashCode()
        {
            // The hash is the ID, in step with Equals, so equal canteens always share a hash.
            return ID;
        }
    }

    /// <summary>A list of canteens.</summary>
    public class RefeitorioList : List<Refeitorio>, ItblRefeitorioList
    {
        public static RefeitorioList GetRefeitorioByPosto(Posto posto)
        {
            // The posto argument must not be null; its canteens come back sorted by id, or an
            // empty list.
            return Load(Sige3AppBase.Database.Query("select * from refeitorios where posto_id = @p0 order by id", posto.ID));
        }

        public static RefeitorioList SelectAll(Sige3Database db)
        {
            return Load(db.Query("select * from refeitorios order by id"));
        }

        private static RefeitorioList Load(DataTable t)
        {
            RefeitorioList l = new RefeitorioList();
            foreach (DataRow r in t.Rows)
                l.Add(Refeitorio.From(r));
            return l;
        }

        public bool Contem(int refRefeitorio)
        {
            // Matches by id only, so no Refeitorio object is needed.
            return Exists(r => r.ID == refRefeitorio);
        }
    }
}
