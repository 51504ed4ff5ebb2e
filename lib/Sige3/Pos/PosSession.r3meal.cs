using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Sige3.Pos
{
    public partial class PosSession
    {
        /// <summary>The class the session's customer buys as (its prices), or null.</summary>
        public UtilizadorClasse UtilizadorClasse { get; set; }
    }
}
