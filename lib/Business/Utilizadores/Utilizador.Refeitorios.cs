using QuabeLor.Business.Refeicoes;

namespace QuabeLor.Business.Utilizadores
{
    public partial class Utilizador
    {
        /// <summary>Os refeitórios onde o utilizador pode marcar e consumir refeições.</summary>
        public ItblRefeitorioList GetRefeitorios()
        {
            return Refeicoes.GetRefeitorios();
        }
    }
}
