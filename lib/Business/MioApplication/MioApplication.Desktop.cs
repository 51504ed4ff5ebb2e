using System.Drawing;
using QuabeLor.Business.SIGE3.POS.Paginas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>Parameters read by the page selector and the desktop pages (products, bus, parking, restaurant).</summary>
    public partial class MioApplication
    {
        public static partial class Params
        {
            /// <summary>Text colour of the product buttons (an ARGB value; unset: the colour that contrasts with the button).</summary>
            public static Color CorBotoesPos
            {
                get
                {
                    int argb = Parametros.Get("CorBotoesPos", 0);
                    return argb == 0 ? Color.Empty : Color.FromArgb(argb);
                }
            }
        }

        public partial class SIGE
        {
            public static partial class Params
            {
                /// <summary>Integrations with outside systems.</summary>
                public static partial class Integracoes
                {
                    /// <summary>Meal bookings go through the SIGA system.</summary>
                    public static bool IntegracaoSIGAActiva { get { return Parametros.Get("IntegracaoSIGAActiva", false); } }
                }

                /// <summary>Access control (parking) options.</summary>
                public static partial class Acessos
                {
                    /// <summary>Post-paid parking is charged by month (one line per month to pay).</summary>
                    public static bool ParquePosPagoMensal { get { return Parametros.Get("ParquePosPagoMensal", false); } }
                }
            }

            public partial class Autocarro
            {
                public static partial class Params
                {
                }
            }

            public partial class Sistema
            {
                public static partial class Params
                {
                    /// <summary>Several entities share one database: pages are filtered by the current entity.</summary>
                    public static bool MultiEntidadeEmBaseDadosUnica { get { return Parametros.Get("MultiEntidadeEmBaseDadosUnica", false); } }

                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    public static int POSStartUPPositionX { get { return Parametros.Get("POSStartUPPositionX", 0); } }
                    public static int POSStartUPPositionY { get { return Parametros.Get("POSStartUPPositionY", 0); } }
                    /// <summary>Font size of the product and table buttons.</summary>
                    public static float TamanhoFonte { get { return Parametros.Get("TamanhoFonte", 9f); } }
                    /// <summary>Buttons without image show their colour instead of the default image.</summary>
                    public static bool BotaoBackColor { get { return Parametros.Get("BotaoBackColor", false); } }




                }
            }
        }
    }
}
