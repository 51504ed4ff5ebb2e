using QuabeLor.Business.Entidades;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Config
{
    /// <summary>The school (entity) named at the top of the kiosk's printouts.</summary>
    public class Escola
    {
        public string Nome { get; set; }
        public string Morada { get; set; }

        /// <summary>The entity's school data; no entity: the current one (else the first active).</summary>
        public static Escola Get(Entidade entidade = null)
        {
            Entidade e = entidade ?? Sige3AppBase.Database.EntidadeActual;
            if (e == null)
            {
                var l = Sige3AppBase.Entidades;
                e = l.Count > 0 ? l[0] : null;
            }
            return e == null ? new Escola { Nome = "", Morada = "" } : new Escola { Nome = e.Nome, Morada = e.Morada ?? "" };
        }
    }
}
