using QuabeLor.Business.Hardware.Perifericos;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business
{
    /// <summary>Addresses of the outside services; by default their stand-ins on this machine (stubs/Servicos).</summary>
    public partial class MioApplication
    {
        private static BarCodeReader _barCode;

        /// <summary>The barcode/QR reader of the terminal.</summary>
        public static BarCodeReader BarCode
        {
            get { return _barCode ?? (_barCode = new BarCodeReader()); }
        }

        public static partial class Params
        {
            public static string UrlSIGEWeb { get { return Parametros.Get("UrlSIGEWeb", "http://127.0.0.1:9992/SIGEWeb"); } }

            /// <summary>Serial port of the Legic card reader used to link new cards.</summary>
            public static string PortaLegicCartao { get { return Parametros.Get("PortaLegicCartao", "COM3"); } }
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
