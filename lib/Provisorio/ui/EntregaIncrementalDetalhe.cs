// Provisório: pertence à área products.
namespace QuabeLor.Business.EntregaIncrementalDetalhes
{
    /// <summary>A product line of an incremental delivery (only what the delivery grid reads).</summary>
    public class EntregaIncrementalDetalhe
    {
        public string Descricao { get; set; }
        /// <summary>Quantity still to deliver.</summary>
        public decimal QuantidadeDisponivel { get; set; }

        /// <summary>Delivers <paramref name="quantidade"/> units.</summary>
        public void Intregar(int quantidade)
        {
            QuantidadeDisponivel -= quantidade;
        }
    }
}
