using QuabeLor.Sige3.Escaloes;

namespace QuabeLor.Sige3.Refeicoes
{
    /// <summary>A meal product offered for booking.</summary>
    public class RefeicaoParaMarcacao
    {
        public int refProduto { get; set; }

        /// <summary>The meal's price rule for the subsidy level, or null (then the product's price holds).</summary>
        public RefeicaoRegra GetRegra(EscalaoRefeicao escalao)
        {
            return RefeicaoRegra.Get(refProduto, escalao);
        }
    }
}
