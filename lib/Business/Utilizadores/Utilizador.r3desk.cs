namespace QuabeLor.Business.Utilizadores
{
    public partial class Utilizador
    {
        public UtilizadorBusiness GetBusiness()
        {
            return new UtilizadorBusiness(this);
        }
    }

    /// <summary>Rules of a customer used when listing what they can buy.</summary>
    public class UtilizadorBusiness
    {
        private readonly Utilizador _u;

        public UtilizadorBusiness(Utilizador u) { _u = u; }

        /// <summary>The price tier of the customer's products: their class (0: none).</summary>
        public int GetEscalaoProduto()
        {
            return _u.refUtilizadorClasse;
        }
    }
}
