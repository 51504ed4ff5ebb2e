namespace QuabeLor.Utils
{
    public static partial class Validacao
    {
        /// <summary>
        /// A Portuguese tax number (NIF): nine digits, the last one the check digit
        /// (11 minus the weighted sum, weights 9 to 2, modulo 11; 10 and 11 give 0).
        /// </summary>
        public static bool IsValidNIF(string nif)
        {
            nif = (nif ?? "").Trim();
            if (nif.Length != 9)
                return false;
            int soma = 0;
            for (int i = 0; i < 9; i++)
            {
                if (!char.IsDigit(nif[i]))
                    return false;
                if (i < 8)
                    soma += (nif[i] - '0') * (9 - i);
            }
            int controlo = 11 - soma % 11;
            if (controlo >= 10)
                controlo = 0;
            return nif[0] != '0' && nif[8] - '0' == controlo;
        }
    }
}
