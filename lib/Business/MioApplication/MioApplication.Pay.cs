using QuabeLor.Business.Planos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business
{
    /// <summary>The parameters of top-ups and payments.</summary>
    public partial class MioApplication
    {
        public partial class SIGE
        {
            public partial class Sistema
            {
                public static partial class Params
                {
                    /// <summary>The client id sent to the SPG (SIBS gateway) MB WAY service.</summary>
                    public static string SIBSGatewayEntityId { get { return Parametros.Get("SIBSGatewayEntityId", ""); } }
                }
            }

            public static partial class Params
            {
                /// <summary>The plan where MB WAY payments through SPG go (a planos id; 0: the till).</summary>
                public static Plano CaixaMB
                {
                    get
                    {
                        int id = Parametros.Get("CaixaMB", 0);
                        return id == 0 ? Caixa : Plano.GetByID(Sige3AppBase.Database, id);
                    }
                }

                /// <summary>MB WAY payments.</summary>
                public static class Multibanco
                {
                    /// <summary>How long (ms) an MB WAY request waits for the customer before it is cancelled.</summary>
                    public static int MBWayTimeoutTransacao { get { return Parametros.Get("MBWayTimeoutTransacao", 240000); } }
                    public static decimal MontanteMinimo { get { return Parametros.Get("MBWayMontanteMinimo", 1m); } }
                    public static decimal MontanteMaximo { get { return Parametros.Get("MBWayMontanteMaximo", 1000m); } }
                    /// <summary>Which payment service takes the MB WAY requests.</summary>
                    public static APIPagamentoTipos APIPagamentoTipos { get { return (APIPagamentoTipos)Parametros.Get("APIPagamentoTipos", (int)Types.Enums.APIPagamentoTipos.API); } }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>The plan where card-terminal and MB WAY payments at the POS go (a planos id; 0: the till).</summary>
                    /// <summary>The kiosk gives change from its coin tubes when more than the amount is put in.</summary>
                    public static bool QuiosqueDaTroco { get { return Parametros.Get("QuiosqueDaTroco", false); } }

                    public static Plano PlanoCaixaTPA
                    {
                        get
                        {
                            int id = Parametros.Get("PlanoCaixaTPA", 0);
                            return id == 0 ? null : Plano.GetByID(Sige3AppBase.Database, id);
                        }
                    }
                }
            }
        }
    }
}
