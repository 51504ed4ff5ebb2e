/*
 * Holds the outcome of a direct sale as one of three Result values, fixed when the object is
 * created.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public class VendaDirectaResult
    {
        private Result _Result;
        public VendaDirectaResult(Result res) { _Result = res; }

        public Result Resultado { get { return _Result; } }
        public enum Result
        {
            OK, VoltarLista, CancelarVD
        }
    }
}
