/*
 * Pairs a user account with an entity in one mutable holder; both properties start null until a
 * caller sets them.
 */
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Utilizadores.Contas;

namespace QuabeLor.SIGE3.POS.App.Components
{
    public class EntidadeConta
    {
        public UtilizadorConta Conta { get; set; }
        public Entidade Entidade { get; set; }

        public EntidadeConta()
        {
        }
    }
}
