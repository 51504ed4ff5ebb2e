using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business.Documentos
{
    public partial class ModoPagamento
    {
        /// <summary>The terminal's card payment mode (the first active TPA mode), or null when there is none.</summary>
        public static ModoPagamento getDefaultTPA()
        {
            return GetByTipo(Sige3AppBase.Database, ModoPagamentoTipos.TPA);
        }
    }
}
