using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Sige3.Pos
{
    public partial class PosSession
    {
        /// <summary>The customer class whose prices the session's products show (null: base prices).</summary>
        public UtilizadorClasse UtilizadorClasse { get; set; }
    }
}
