/*
 * Reads users' price classes from the database, either one class by id or the classes that
 * classe_postos links to a terminal or a cost centre. Both list loaders pass their SQL to one
 * private runner, which empties the list and refills it with the id and name of each row.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>A price class of users (table classes).</summary>
    public class UtilizadorClasse
    {
        public int ID { get; set; }
        public string Nome { get; set; }

        public static UtilizadorClasse Select(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from classes where id = @p0", id);
            // A missing row gives null, not a class with an empty name, and the id passed in
            // becomes the class id.
            return r == null ? null : new UtilizadorClasse { ID = id, Nome = (string)r["nome"] };
        }

        public override string ToString()
        {
            return Nome;
        }
    }

    /// <summary>The price classes offered at a terminal or cost centre (table classe_postos).</summary>
    public class UtilizadorClasseList : List<UtilizadorClasse>
    {
        private readonly Sige3Database _db;

        public UtilizadorClasseList(Sige3Database db)
        {
            _db = db;
        }

        public void SelectByPosto(int posto)
        {
            // Distinct keeps each class once even when several classe_postos rows link it to the
            // same terminal.
            Select("select distinct c.* from classes c join classe_postos cp on cp.classe_id = c.id where cp.posto_id = @p0 order by c.nome", posto);
        }

        public void SelectByCentroCusto(int centroCusto)
        {
            Select("select distinct c.* from classes c join classe_postos cp on cp.classe_id = c.id where cp.centro_custo_id = @p0 order by c.nome", centroCusto);
        }

        private void Select(string sql, int id)
        {
            // Clearing first makes a second call replace the earlier results instead of adding to
            // them.
            Clear();
            foreach (DataRow r in _db.Query(sql, id).Rows)
                Add(new UtilizadorClasse { ID = (int)r["id"], Nome = (string)r["nome"] });
        }
    }
}
