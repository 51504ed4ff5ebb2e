using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Business.Senhas;
using QuabeLor.Business.VendasSuspensas;

namespace QuabeLor.Sige3.Pos
{
    public partial class PosSession
    {
        /// <summary>The held table order the session builds (restaurant mode).</summary>
        public VendaSuspensa VendaSuspensa { get; set; }
        /// <summary>The meal ticket the session spends (Senha mode).</summary>
        public Senha Senha { get; set; }
        /// <summary>The incremental delivery whose balance the session spends.</summary>
        public EntregaIncremental EntregaIncremental { get; set; }
    }
}
