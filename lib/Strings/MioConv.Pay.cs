namespace QuabeLor.Strings
{
    /// <summary>MioConv's conversions called on the value (valor.ToStr()).</summary>
    public static class MioConvExtensoes
    {
        /// <summary>Money amount with two decimals ("12,50").</summary>
        public static string ToStr(this decimal valor)
        {
            return MioConv.ToStr(valor);
        }
    }
}
