/*
 * Holds an entity's id, name, tax number and address. Rows of the entidades table are read into it
 * one at a time or as the list of active entities.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Entidades
{
    /// <summary>An entity (school, company) that owns documents, accounts and terminals.</summary>
    public partial class Entidade
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }

        public Entidade() { }

        internal Entidade(DataRow r)
        {
            ID = (int)r["id"];
            // Nome must be present in the row, while nif and morada may be null and are then kept
            // as null.
            Nome = (string)r["nome"];
            NIF = r["nif"] as string;
            Morada = r["morada"] as string;
        }

        public static Entidade GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from entidades where id = @p0", id);
            // Returns null when no row has this id.
            return r == null ? null : new Entidade(r);
        }

        public static List<Entidade> GetActivas(Sige3Database db)
        {
            List<Entidade> l = new List<Entidade>();
            // Only active entities are listed, in id order.
            foreach (DataRow r in db.Query("select * from entidades where activa order by id").Rows)
                l.Add(new Entidade(r));
            return l;
        }

        public override string ToString()
        {
            return Nome;
        }
    }
}
