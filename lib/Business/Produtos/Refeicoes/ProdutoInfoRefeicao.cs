namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>The meal an add-on product is sold with: the parent object of the add-on's session line.</summary>
    public class ProdutoInfoRefeicao
    {
    }
}
