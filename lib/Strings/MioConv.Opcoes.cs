namespace QuabeLor.Strings
{
    /// <summary>
    /// More of <see cref="MioConv"/>'s conversions called on the value itself: double amounts, money
    /// and whole numbers typed as text.
    /// </summary>
    public static class MioConvExtensoesOpcoes
    {
        public static string ToStr(this double valor)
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
