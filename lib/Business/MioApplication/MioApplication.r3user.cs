using QuabeLor.Data.Sige3;

namespace QuabeLor.Business
{
    /// <summary>Parameters read by the kiosk self-service screens and the user panel.</summary>
    public partial class MioApplication
    {
        public partial class SIGE
        {
            public static partial class Params
            {
                /// <summary>Integrations with outside systems.</summary>
                public static class Integracoes
                {
                    /// <summary>The external wallet (SIGA) balance is shown with the user.</summary>
                    public static bool IntegracaoSIGAActiva { get { return Parametros.Get("IntegracaoSIGAActiva", false); } }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>The self-service kiosk offers cancelling orders.</summary>
                    public static bool PermiteAnularEncomendasKiosk { get { return Parametros.Get("PermiteAnularEncomendasKiosk", false); } }
                    /// <summary>The self-service kiosk offers delivering orders.</summary>
                    public static bool PermiteEntregarEncomendasKiosk { get { return Parametros.Get("PermiteEntregarEncomendasKiosk", false); } }
                    /// <summary>The user panel hides the user's meal price step.</summary>
                    public static bool HideEscalao { get { return Parametros.Get("HideEscalao", false); } }
                    /// <summary>The kiosk start screen offers direct sale when its timetable allows.</summary>
                    public static bool KIOSKVD { get { return Parametros.Get("KIOSKVD", false); } }
                    /// <summary>The direct-sale button is shown on the kiosk start screen.</summary>
                    public static bool BotaoVD { get { return Parametros.Get("BotaoVD", false); } }
                }
            }
        }
    }
}
