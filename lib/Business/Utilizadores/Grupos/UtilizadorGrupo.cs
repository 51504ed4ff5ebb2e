/*
 * Loads user groups and the warehouses they grant. Both static selectors go through Ler, which
 * hands the database to the list and to every group. GetArmazens needs that stored database for
 * its own query. A user's groups are found through the utilizador_grupos link table.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Armazems;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores.Grupos
{
    /// <summary>Kind of group.</summary>
    public enum UtilizadorGrupoTipos
    {
        Normal = 0,
        /// <summary>
        /// Stored as an integer in the tipo column and cast back by Ler.
        /// </summary>
        Alunos = 1
    }

    /// <summary>A group of users; permissions and warehouses are given per group.</summary>
    public class UtilizadorGrupo : BusinessBase
    {
        public UtilizadorGrupo(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Nome { get; set; }
        /// <summary>Members of a blocked group are not served at the point of sale.</summary>
        public bool BloqueiaPOS { get; set; }
        public UtilizadorGrupoTipos Tipo { get; set; }

        public override string ToString()
        {
            return Nome;
        }
    }

    /// <summary>A list of groups.</summary>
    public class UtilizadorGrupoList : List<UtilizadorGrupo>
    {
        private readonly Sige3Database _db;

        public UtilizadorGrupoList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>
        /// Every row needs a nome, bloqueia_pos and tipo that aren't null; a null value would make
        /// the casts below throw.
        /// </summary>
        private static UtilizadorGrupoList Ler(Sige3Database db, DataTable t)
        {
            UtilizadorGrupoList l = new UtilizadorGrupoList(db);
            foreach (DataRow r in t.Rows)
                l.Add(new UtilizadorGrupo(db) { ID = (int)r["id"], Nome = (string)r["nome"], BloqueiaPOS = (bool)r["bloqueia_pos"], Tipo = (UtilizadorGrupoTipos)(int)r["tipo"] });
            return l;
        }

        public static UtilizadorGrupoList SelectAll(Sige3Database db)
        {
            return Ler(db, db.Query("select * from grupos order by nome"));
        }

        public static UtilizadorGrupoList SelectByUtilizador(Sige3Database db, int utilizador)
        {
            // A user with no link rows gets an empty list.
            return Ler(db, db.Query("select g.* from grupos g join utilizador_grupos ug on ug.grupo_id = g.id where ug.utilizador_id = @p0 order by g.nome", utilizador));
        }

        public int IndexOfID(int id)
        {
            // Returns the position of the first group with that id, or -1 when none has it.
            return FindIndex(g => g.ID == id);
        }

        /// <summary>The warehouses given to any of these groups.</summary>
        public ArmazemList GetArmazens()
        {
            // The group ids go in as one array for any(@p0). distinct lists a warehouse once even
            // when two groups share it, and an empty list of groups gives no warehouses.
            return ArmazemList.Select(_db, "select distinct a.* from armazens a join grupo_armazens ga on ga.armazem_id = a.id where ga.grupo_id = any(@p0) order by a.nome", ConvertAll(g => g.ID).ToArray());
        }
    }
}
