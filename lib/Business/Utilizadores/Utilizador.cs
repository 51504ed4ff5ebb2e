using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Utils;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>A person known to the system: customer, operator or both.</summary>
    public partial class Utilizador : BusinessBase
    {
        public Utilizador(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }

        protected virtual void Fill(DataRow r)
        {
            ID = (int)r["id"];
            Nome = (string)r["nome"];
            Login = r["login"] as string;
        }

        public static Utilizador GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from utilizadores where id = @p0", id);
            if (r == null) return null;
            Utilizador u = new Utilizador(db);
            u.Fill(r);
            return u;
        }

        /// <summary>
        /// The active operator with this login whose password matches the stored salted hash, or null.
        /// </summary>
        public static Utilizador GetOperadorByLogin(Sige3Database db, string login, string password)
        {
            DataRow r = db.QueryRow("select * from utilizadores where login = @p0 and operador and activo", login);
            if (r == null || (string)r["password"] != Validacao.CalculateSha256(password, r["salt"] as string))
                return null;
            Utilizador u = new Utilizador(db);
            u.Fill(r);
            return u;
        }
    }
}
