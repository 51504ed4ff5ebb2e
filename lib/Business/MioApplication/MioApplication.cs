using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;

namespace QuabeLor.Business
{
    /// <summary>
    /// The parameters of the programs, grouped as the code reads them
    /// (MioApplication.Params, MioApplication.SIGE.Params, MioApplication.SIGE.POS.Params, ...).
    /// Each reads the parameters table with its default.
    /// </summary>
    public partial class MioApplication
    {
        public static partial class Params
        {
            public static string IdiomaSistema { get { return Parametros.Get("IdiomaSistema", "pt"); } }
            public static bool LogSQL { get { return Parametros.Get("LogSQL", false); } }
        }

        public partial class SIGE
        {
            public static partial class Params
            {
            }

            public partial class POS
            {
                public static partial class Params
                {
                    public static Modos ModoInicial { get { return Parametros.Get("ModoInicial", Modos.POS); } }
                }
            }
        }
    }

    /// <summary>The second name of MioApplication.</summary>
    public class CalteviaApplication : MioApplication { }
}
