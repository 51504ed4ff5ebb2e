namespace QuabeLor.Business
{
    /// <summary>Result of a business check (the button tags return it).</summary>
    public interface IResultBase
    {
    }
}
