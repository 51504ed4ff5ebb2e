using QuabeLor.Data.Sige3;

namespace QuabeLor.Business
{
    /// <summary>Parameters read by the kiosk self-service screens and the user panel.</summary>
    public partial class MioApplication
    {
        public partial class SIGE
        {
            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>The user panel hides the user's meal price step.</summary>
                    public static bool HideEscalao { get { return Parametros.Get("HideEscalao", false); } }
                    /// <summary>The direct-sale button is shown on the kiosk start screen.</summary>
                    public static bool BotaoVD { get { return Parametros.Get("BotaoVD", false); } }
                }
            }
        }
    }
}
