// Provisório: pertence à área users.
namespace QuabeLor.Business.Terceiros
{
    /// <summary>A third party (customer without account) named on a document.</summary>
    public partial class Terceiro
    {
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
    }
}
