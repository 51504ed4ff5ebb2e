/*
 * Wraps a user as the operator at this terminal; ID and Nome are read from that user on each call,
 * so they need a non-null user behind them.
 */
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Business.Config.Operadores
{
    /// <summary>The operator logged in at this terminal.</summary>
    public partial class Operador
    {
        public Operador(Utilizador utilizador)
        {
            Utilizador = utilizador;
        }

        public Utilizador Utilizador { get; private set; }
        public int ID { get { return Utilizador.ID; } }
        public string Nome { get { return Utilizador.Nome; } }
    }
}
