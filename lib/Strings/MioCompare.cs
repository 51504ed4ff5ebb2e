using System;
using System.Globalization;

namespace QuabeLor.Strings
{
    /// <summary>Comparisons used to sort lists (negative, 0, positive, as Comparison&lt;T&gt;).</summary>
    public static class MioCompare
    {
        /// <summary>Text in Portuguese order, ignoring case and accents; null first.</summary>
        public static int String(string a, string b)
        {
            return CultureInfo.GetCultureInfo("pt-PT").CompareInfo.Compare(a ?? "", b ?? "",
                CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
        }

        /// <summary>
        /// By day only (the time is ignored): &gt; 0 when a is an earlier day than b (a validity
        /// date before today has passed; sorted lists come newest first).
        /// </summary>
        public static int Dates(DateTime a, DateTime b)
        {
            return b.Date.CompareTo(a.Date);
        }

        /// <summary>As Dates; a missing date is before any other.</summary>
        public static int Dates(DateTime? a, DateTime? b)
        {
            if (!a.HasValue || !b.HasValue)
            {
                return b.HasValue.CompareTo(a.HasValue);
            }
            return Dates(a.Value, b.Value);
        }
    }
}
