namespace QuabeLor.Business.Interfaces
{
    /// <summary>A price that can tell its total with VAT.</summary>
    public interface IPreco
    {
        decimal TotalComIVa { get; }
    }
}
