namespace QuabeLor.Business
{
    /// <summary>A user as the meal pages see it (implemented by Utilizador).</summary>
    public interface ItblUtilizador
    {
        int ID { get; }
    }
}

namespace QuabeLor.Business.Escaloes
{
    /// <summary>A meal subsidy level (implemented by EscalaoRefeicao).</summary>
    public interface ItblEscalaoRefeicao
    {
        int ID { get; }
    }
}

namespace QuabeLor.Business.Utilizadores
{
    public partial class Utilizador : ItblUtilizador
    {
    }
}
