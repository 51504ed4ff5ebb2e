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

        public static string DateToStr(this System.DateTime data, string formato)
        {
            return MioConv.DateToStr(data, formato);
        }

        public static string ToStr(this int valor)
        {
            return MioConv.ToStr(valor);
        }
    }
}
