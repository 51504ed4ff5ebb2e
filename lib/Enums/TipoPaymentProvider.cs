namespace QuabeLor.Enums
{
    /// <summary>Who processed an MB WAY payment.</summary>
    public enum TipoPaymentProvider
    {
        Desconhecido = 0,
        Sibs = 1,
        Outro = 2,
        Ingenico = 3
    }
}
