namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>
    /// The meal product that add-on products chosen after it are attached to: a sale line added
    /// with it as parent groups under that meal's line.
    /// </summary>
    public class ProdutoInfoRefeicao
    {
    }
}
