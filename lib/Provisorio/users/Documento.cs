// Provisório: pertence à área sales.
using System.Collections.Generic;

namespace QuabeLor.Business.Documentos
{
    /// <summary>A saved document (table documentos); only what the account operations return.</summary>
    public partial class Documento
    {
        public int DocumentoID { get; set; }
        public int Numero { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>A payment of a document: its mode (by name) and amount.</summary>
    public partial class DocumentoPagamento
    {
        public string ModoNome { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorEntregue { get; set; }
    }

    /// <summary>The payments of a document.</summary>
    public partial class DocumentoPagamentoList : List<DocumentoPagamento>
    {
    }
}
