// Provisório: pertence à área sales.
using System.Collections.Generic;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>The open sale: its customer and its lines (only what the product sales need).</summary>
    public partial class PosSession
    {
        public Utilizador Utilizador { get; set; }
        public List<PosSessionProdutc> Lines { get; } = new List<PosSessionProdutc>();
    }

    /// <summary>A line of the open sale.</summary>
    public partial class PosSessionProdutc
    {
        public Produto Produto { get; set; }
        public decimal Quant { get; set; }
        public decimal Preco { get; set; }
        public decimal Total { get { return Quant * Preco; } }
        public string Descricao { get; set; }
    }
}
