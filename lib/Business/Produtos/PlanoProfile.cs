using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Produtos.PlanoProfiles
{
    /// <summary>A price profile (table planos_profile), named on the sales listing.</summary>
    public class PlanoProfile
    {
        public int ID { get; set; }
        public string Nome { get; set; }
    }

    /// <summary>The price profiles.</summary>
    public class PlanoProfileList : List<PlanoProfile>
    {
        public PlanoProfileList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        /// <summary>Reads the active profiles by name.</summary>
        public void SelectAll()
        {
            Clear();
            foreach (DataRow r in Database.Query("select id, nome from planos_profile where activo order by nome, id").Rows)
                Add(new PlanoProfile { ID = (int)r["id"], Nome = (string)r["nome"] });
        }
    }
}
