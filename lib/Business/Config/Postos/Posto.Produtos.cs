using QuabeLor.Business.Config.RedeSIGE.Refeitorios;

namespace QuabeLor.Business.Config.RedeSIGE.Postos
{
    /// <summary>The terminal's canteens (area products).</summary>
    public partial class Posto
    {
        /// <summary>The canteens this terminal serves (where its cash meal sales are booked).</summary>
        public RefeitorioList PontosRefeitorio
        {
            get { return RefeitorioList.GetRefeitorioByPosto(this); }
        }
    }
}
