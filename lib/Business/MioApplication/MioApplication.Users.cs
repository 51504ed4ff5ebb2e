using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Terceiros;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>The users area's part: the running program (for permission checks) and its parameters.</summary>
    public partial class MioApplication
    {
        public static Sige3AppBase Instance
        {
            get { return Sige3AppBase.Instance; }
        }

        public partial class SIGE
        {
            public static partial class Params
            {
                /// <summary>The generic customer of cash sales (parameter ClientePublico, a terceiros id).</summary>
                public static Terceiro ClientePublico { get { return Terceiro.GetByID(Sige3AppBase.Database, Parametros.Get("ClientePublico", 1)); } }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>Whether the terminal registers attendance.</summary>
                    public static bool RegistaAssiduidade { get { return Parametros.Get("RegistaAssiduidade", false); } }
                    /// <summary>The access point where attendance is registered (an acesso_pontos id).</summary>
                    public static AcessoPonto RegistaAssiduidadePonto { get { return AcessoPonto.GetByID(Sige3AppBase.Database, Parametros.Get("RegistaAssiduidadePonto", 1)); } }
                    /// <summary>Years of validity of a card registered at the kiosk.</summary>
                    public static int ValidadeDeCartoesRegistadoNoQuiosque { get { return Parametros.Get("ValidadeDeCartoesRegistadoNoQuiosque", 1); } }
                }
            }
        }
    }
}
