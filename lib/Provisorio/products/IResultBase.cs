// Provisório: pertence à área shell.
namespace QuabeLor.Business
{
    /// <summary>The outcome of the check a button runs before it acts (the sale results of the areas).</summary>
    public interface IResultBase
    {
    }
}
