// Provisório: pertence à área users.
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores.Contas
{
    /// <summary>Kinds of customer account (contas.tipo).</summary>
    public enum ContaTipos
    {
        Normal,
        Eventual
    }

    /// <summary>A customer's prepaid account (table contas): only what the sale engine needs.</summary>
    public partial class UtilizadorConta : BusinessBase
    {
        public UtilizadorConta(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refUtilizador { get; set; }
        public ContaTipos Tipo { get; set; }

        /// <summary>The balance as stored now.</summary>
        public decimal Saldo
        {
            get { return System.Convert.ToDecimal(Database.Scalar("select saldo from contas where id = @p0", ID)); }
        }

        public Utilizador Utilizador
        {
            get { return Utilizador.GetByID(Database, refUtilizador); }
        }

        public static UtilizadorConta GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from contas where id = @p0", id);
            if (r == null) return null;
            UtilizadorConta c = new UtilizadorConta(db);
            c.ID = id;
            c.refUtilizador = (int)r["utilizador_id"];
            c.Tipo = (string)r["tipo"] == "Eventual" ? ContaTipos.Eventual : ContaTipos.Normal;
            return c;
        }
    }
}
