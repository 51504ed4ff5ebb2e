/*
 * Pairs a supplier with an order number as two settable properties.
 */
using QuabeLor.Business.Terceiros;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public class StockDetalhes
    {
        public Terceiro Fornecedor { set; get; }
        public string NumeroEncomenda { set; get; }
    }
}
