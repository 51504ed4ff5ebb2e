using System.Data;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>What the SIGA system says of a customer: whether they may book meals, and whether they have a wallet there.</summary>
    public class UtilizadorSIGA
    {
        public bool PodeMarcarRefeicoes { get; set; }
        public bool TemWallet { get; set; }
    }

    public partial class Utilizador
    {
        /// <summary>The customer's SIGA data (null when SIGA does not know them).</summary>
        public UtilizadorSIGA SIGA
        {
            get
            {
                DataRow r = Database.QueryRow("select * from utilizadores_siga where utilizador_id = @p0", ID);
                return r == null ? null : new UtilizadorSIGA { PodeMarcarRefeicoes = (bool)r["pode_marcar_refeicoes"], TemWallet = (bool)r["tem_wallet"] };
            }
        }
    }
}
