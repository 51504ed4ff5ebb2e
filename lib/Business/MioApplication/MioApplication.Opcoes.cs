using QuabeLor.Data.Sige3;

namespace QuabeLor.Business
{
    /// <summary>The parameters read by the till, refund and listing screens.</summary>
    public partial class MioApplication
    {
        public partial class SIGE
        {
            public partial class Gestor
            {
                public static partial class Params
                {
                    /// <summary>Listings go to the POS printer's driver instead of the ticket printer.</summary>
                    public static bool UtilizaDriverPOS { get { return Parametros.Get("UtilizaDriverPOS", false); } }
                }
            }

            public partial class Sistema
            {
                public static partial class Params
                {
                    /// <summary>Social top-ups: the till is used without being opened.</summary>
                    public static bool CarregamentoSocial { get { return Parametros.Get("CarregamentoSocial", false); } }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>The till movements show the customer's process number and NIF.</summary>
                    public static bool MostraDetalhesUtilizador { get { return Parametros.Get("MostraDetalhesUtilizador", false); } }
                    /// <summary>Width in pixels of the total columns of the sale grid.</summary>
                    public static int GridTotalsWidth { get { return Parametros.Get("GridTotalsWidth", 70); } }
                }
            }
        }
    }
}
