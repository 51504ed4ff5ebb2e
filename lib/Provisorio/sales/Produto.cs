// Provisório: pertence à área products.
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Produtos
{
    /// <summary>A product that can be sold (table produtos): only what the sale engine needs.</summary>
    public partial class Produto : BusinessBase
    {
        public Produto(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Descricao { get; set; }
        public decimal Preco { get; set; }
        /// <summary>VAT rate in percent.</summary>
        public decimal Iva { get; set; }

        public static Produto GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from produtos where id = @p0", id);
            if (r == null) return null;
            return new Produto(db) { ID = id, Descricao = (string)r["nome"], Preco = (decimal)r["preco"], Iva = (decimal)r["iva"] };
        }
    }
}
