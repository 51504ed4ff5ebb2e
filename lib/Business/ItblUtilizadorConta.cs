using QuabeLor.Business.Utilizadores.Contas;

namespace QuabeLor.Business
{
    /// <summary>What the code needs of any account.</summary>
    public interface ItblUtilizadorConta
    {
        int ID { get; }
        ContaTipos Tipo { get; }
        decimal Saldo { get; }
    }
}
