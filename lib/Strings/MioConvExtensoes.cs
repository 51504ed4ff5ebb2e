namespace QuabeLor.Strings
{
    /// <summary>The conversions of <see cref="MioConv"/> called on the value itself (valor.ToStr()).</summary>
    public static class MioConvExtensoes
    {
        public static string ToStr(this decimal valor)
        {
            return MioConv.ToStr(valor);
        }

        public static string ToStr(this double valor)
        {
            return MioConv.ToStr(valor);
        }

        public static string ToStr(this int valor)
        {
            return MioConv.ToStr(valor);
        }

        public static string MoneyToStr(this decimal valor)
        {
            return MioConv.MoneyToStr(valor);
        }

        /// <summary>Whole number of the text; 0 when it is not one.</summary>
        public static int ToInt(this string texto)
        {
            int n;
            return int.TryParse((texto ?? "").Trim(), out n) ? n : 0;
        }
    }
}
