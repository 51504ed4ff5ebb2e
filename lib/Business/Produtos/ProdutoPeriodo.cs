namespace QuabeLor.Business.Produtos
{
    /// <summary>A period a product (a pass) is sold for: its name and how many days it is valid.</summary>
    public class ProdutoPeriodo
    {
        public string Nome { get; set; }
        public int diasValidade { get; set; }
    }
}
