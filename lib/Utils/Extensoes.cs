using System;

namespace QuabeLor
{
    /// <summary>Extensões de texto e datas usadas no ecrã principal.</summary>
    public static class Extensoes
    {
        public static bool IsNullOrEmpty(this string texto)
        {
            return string.IsNullOrEmpty(texto);
        }

        /// <summary>Compara só os dias (sem horas): negativo antes, 0 no mesmo dia, positivo depois.</summary>
        public static int CompareDates(this DateTime data, DateTime outra)
        {
            return data.Date.CompareTo(outra.Date);
        }
    }
}
