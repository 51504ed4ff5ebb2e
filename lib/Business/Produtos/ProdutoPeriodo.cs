namespace QuabeLor.Business.Produtos
{
    /// <summary>A period a product is sold for (a pass's month, term...): the days it stays valid from the sale.</summary>
    public class ProdutoPeriodo
    {
        public int diasValidade { get; set; }
    }
}
