using QuabeLor.Data.Sige3;

namespace QuabeLor.Business
{
    /// <summary>Addresses of the outside services; by default their stand-ins on this machine (stubs/Servicos).</summary>
    public partial class MioApplication
    {
        public static partial class Params
        {
            public static string UrlSIGEWeb { get { return Parametros.Get("UrlSIGEWeb", "http://127.0.0.1:9992/SIGEWeb"); } }
        }

        public partial class SIGE
        {
            public partial class POS
            {
                public static partial class Params
                {
                    public static string UrlCarregamentoAPI { get { return Parametros.Get("UrlCarregamentoAPI", "http://127.0.0.1:9992/CarregamentoAPI"); } }
                }
            }
        }
    }
}
