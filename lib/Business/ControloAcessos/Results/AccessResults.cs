/*
 * Holds one of three outcomes for an access; the constructor sets Resultado once and nothing
 * changes it afterwards.
 */
namespace QuabeLor.Business.ControloAcessos.Results
{
    /// <summary>The answer given to an access.</summary>
    public class AccessResults
    {
        public enum Results
        {
            AccessWithCard = 0,
            AccessManual = 1,
            Denied = 2
        }

        public AccessResults(Results resultado)
        {
            Resultado = resultado;
        }

        public Results Resultado { get; private set; }
    }
}
