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
            return r == null ? null : new UtilizadorClasse { ID = id, Nome = (string)r["nome"] };
        }

        public override string ToString()
        {
            return Nome;
        }
    }
}
