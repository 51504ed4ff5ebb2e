namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>A meal of a user, seen by whom it belongs to.</summary>
    public interface IRefeicao
    {
        int refUtilizador { get; }
    }
}
