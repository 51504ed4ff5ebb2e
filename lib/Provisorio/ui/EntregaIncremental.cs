// Provisório: pertence à área products.
using System.Collections.Generic;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Business.EntregaIncrementals
{
    /// <summary>An order delivered in parts (only what the delivery grid reads).</summary>
    public class EntregaIncremental
    {
        public Utilizador Utilizador { get; set; }
        public List<EntregaIncrementalDetalhe> Detalhes { get; } = new List<EntregaIncrementalDetalhe>();
    }
}
