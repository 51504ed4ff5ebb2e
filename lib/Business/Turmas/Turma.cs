/*
 * Reads school classes from the turmas table and lists those of a group. Ler turns a missing year
 * into "", so NomeAno and SortByAno can compare the year without null checks. Each class and the
 * list keep the database they were loaded with.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Turmas
{
    /// <summary>A school class, within a group.</summary>
    public class Turma : BusinessBase
    {
        public Turma(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Nome { get; set; }
        public string AnoNome { get; set; }

        /// <summary>Year and name, e.g. "7º 7A".</summary>
        public string NomeAno
        {
            // With AnoNome "7" and Nome "7A" this gives "7º 7A"; with an empty year it gives just
            // "7A".
            get { return string.IsNullOrEmpty(AnoNome) ? Nome : AnoNome + "º " + Nome; }
        }

        internal static Turma Ler(Sige3Database db, DataRow r)
        {
            return r == null ? null : new Turma(db) { ID = (int)r["id"], Nome = (string)r["nome"], AnoNome = r["ano"] as string ?? "" };
        }

        public static Turma GetByID(Sige3Database db, int id)
        {
            return Ler(db, db.QueryRow("select * from turmas where id = @p0", id));
        }

        public override string ToString()
        {
            return Nome;
        }
    }

    /// <summary>A list of school classes.</summary>
    public class TurmaList : List<Turma>
    {
        private readonly Sige3Database _db;

        public TurmaList(Sige3Database db)
        {
            _db = db;
        }

        public void SelectByGrupo(UtilizadorGrupo grupo)
        {
            Clear();
            // grupo must not be null, because its ID is read here; classes come ordered by name.
            foreach (DataRow r in _db.Query("select * from turmas where grupo_id = @p0 order by nome", grupo.ID).Rows)
                Add(Turma.Ler(_db, r));
        }

        public void SortByAno()
        {
            // Sorts by year, then by name within the same year. The year is compared as text, so
            // "10" sorts before "7".
            Sort((a, b) => a.AnoNome == b.AnoNome ? string.Compare(a.Nome, b.Nome) : string.Compare(a.AnoNome, b.AnoNome));
        }
    }
}
