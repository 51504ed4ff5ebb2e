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

        /// <summary>The customer's subsidy level today (null: none), which prices what they buy.</summary>
        public QuabeLor.Sige3.Escaloes.EscalaoRefeicao GetEscalaoProduto()
        {
            return _u.GetEscalaoRefeicao(QuabeLor.Sige3.Business.Sige3AppBase.Now);
        }
    }
}
