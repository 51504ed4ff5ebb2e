// Provisório: pertence à área users.
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores.Contas
{
    /// <summary>A user's account (row of contas), only what the product sales read.</summary>
    public partial class UtilizadorConta : BusinessBase
    {
        public UtilizadorConta(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refUtilizador { get; set; }
        public decimal Saldo { get; set; }

        /// <summary>The user's first active account, or null.</summary>
        public static UtilizadorConta GetByUtilizador(Sige3Database db, int utilizador)
        {
            System.Data.DataRow r = db.QueryRow("select * from contas where utilizador_id = @p0 and activa order by id limit 1", utilizador);
            if (r == null) return null;
            return new UtilizadorConta(db) { ID = (int)r["id"], refUtilizador = utilizador, Saldo = (decimal)r["saldo"] };
        }
    }
}
