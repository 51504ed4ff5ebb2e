namespace QuabeLor.Strings
{
    /// <summary>MioConv's conversions called on the value itself (valor.ToStr()).</summary>
    public static class MioConvExtensoes
    {
        public static string ToStr(this decimal valor)
        {
            return MioConv.ToStr(valor);
        }

        public static string ToStr(this int valor)
        {
            return MioConv.ToStr(valor);
        }
    }
}
