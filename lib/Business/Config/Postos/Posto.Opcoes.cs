using QuabeLor.Business.Armazems;

namespace QuabeLor.Business.Config.RedeSIGE.Postos
{
    public partial class Posto
    {
        /// <summary>The terminal's own warehouse (where its sales take stock from); null when none is set.</summary>
        public Armazem Armazem
        {
            get { return refArmazem == 0 ? null : ArmazemList.Select(Database, "select * from armazens where id = @p0", refArmazem).Find(a => true); }
        }
    }
}
