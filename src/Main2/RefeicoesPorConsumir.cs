/*
 * Holds the process number and name of the user a meal belongs to, both looked up by the meal's
 * user reference when the object is created.
 */
using QuabeLor.Business.Utilizadores.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Produtos.Refeicoes;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public class RefeicoesPorConsumir
    {
        public RefeicoesPorConsumir(IRefeicao refeicao)
        {
            Utilizador u = Utilizador.GetByID(refeicao.refUtilizador);
            Processo = u.Processo;
            Nome = u.Nome;
        }

        public long Processo { get; set; }
        public string Nome { get; set; }

    }
}
