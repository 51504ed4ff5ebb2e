using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>A user's link to the external wallet (table utilizadores_siga).</summary>
    public class SIGAUtilizador
    {
        public int refUtilizador { get; set; }
        public bool TemWallet { get; set; }
        public bool PodeMarcarRefeicoes { get; set; }
        public decimal Saldo { get; set; }

        /// <summary>The user's link, or null when the user has none.</summary>
        public static SIGAUtilizador GetByUtilizador(Sige3Database db, int utilizador)
        {
            DataRow r = db.QueryRow("select * from utilizadores_siga where utilizador_id = @p0", utilizador);
            if (r == null) return null;
            return new SIGAUtilizador { refUtilizador = utilizador, TemWallet = (bool)r["tem_wallet"], PodeMarcarRefeicoes = (bool)r["pode_marcar_refeicoes"], Saldo = (decimal)r["saldo_guardado"] };
        }

        /// <summary>The wallet balance last stored for the user; 0 without a link.</summary>
        public static decimal SaldoGuardado(Utilizador ut)
        {
            SIGAUtilizador s = ut == null ? null : GetByUtilizador(Sige3AppBase.Database, ut.ID);
            return s == null ? 0 : s.Saldo;
        }
    }

    public partial class Utilizador
    {
        /// <summary>The user's external wallet link, or null.</summary>
        public SIGAUtilizador SIGA
        {
            get { return SIGAUtilizador.GetByUtilizador(Database, ID); }
        }
    }
}
