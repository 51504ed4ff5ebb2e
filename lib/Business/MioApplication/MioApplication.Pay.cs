using QuabeLor.Business.Planos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>The parameters of top-ups and payments.</summary>
    public partial class MioApplication
    {
        public partial class SIGE
        {
            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>The plan where card-terminal and MB WAY payments at the POS go (a planos id; 0: the till).</summary>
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
