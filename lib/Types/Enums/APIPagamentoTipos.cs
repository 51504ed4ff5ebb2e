namespace QuabeLor.Types.Enums
{
    /// <summary>The service that takes MB WAY requests: the carregamento API, or SPG (also named PayOffSPG).</summary>
    public enum APIPagamentoTipos
    {
        API = 0,
        SPG = 1,
        PayOffSPG = SPG
    }
}
