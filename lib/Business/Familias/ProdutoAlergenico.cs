using System.Data;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Familias
{
    /// <summary>The allergens a product holds (table produto_alergenicos), shown beside it on the menu.</summary>
    public class ProdutoAlergenico
    {
        public int refProduto { get; set; }
        /// <summary>The allergens, as text (e.g. "Glúten, Leite").</summary>
        public string Alergenicos { get; set; }

        /// <summary>The product's allergens, or null when none are recorded.</summary>
        public static ProdutoAlergenico GetByProduto(int refProduto)
        {
            DataRow r = Sige3AppBase.Database.QueryRow("select * from produto_alergenicos where produto_id = @p0", refProduto);
            return r == null ? null : new ProdutoAlergenico { refProduto = refProduto, Alergenicos = (string)r["alergenicos"] };
        }
    }
}
