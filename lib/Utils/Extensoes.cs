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

        /// <summary>Compara só os dias (sem horas), como MioCompare.Dates: positivo quando data é anterior a outra.</summary>
        public static int CompareDates(this DateTime data, DateTime outra)
        {
            return QuabeLor.Strings.MioCompare.Dates(data, outra);
        }
    }
}
