using System;
using System.Globalization;
using System.Text;

namespace QuabeLor.Strings
{
    /// <summary>
    /// Conversions between values and the text the program shows (Portuguese formats: "1234,50",
    /// "14-12-2026", "09:30"), and the barcode helpers of the readers.
    /// </summary>
    public class MioConv
    {
        protected MioConv()
        {
        }

        /// <summary>Culture of the shown numbers and dates.</summary>
        public static readonly CultureInfo Cultura = CultureInfo.GetCultureInfo("pt-PT");

        /// <summary>Money amount with two decimals ("12,50").</summary>
        public static string ToStr(decimal valor)
        {
            return valor.ToString("0.00", Cultura);
        }

        public static string ToStr(double valor)
        {
            return ToStr((decimal)Math.Round(valor, 2));
        }

        public static string ToStr(int valor)
        {
            return ToStr((decimal)valor);
        }

        /// <summary>Amount with the currency symbol ("12,50 €").</summary>
        public static string MoneyToStr(decimal valor)
        {
            return ToStr(valor) + " " + MioResources.SimboloMoeda;
        }

        public static string MoneyToStr(double valor)
        {
            return MoneyToStr((decimal)Math.Round(valor, 2));
        }

        /// <summary>
        /// Number typed by the user; accepts "," or "." as the decimal mark; 0 when it is not a number.
        /// </summary>
        public static double ToDouble(string texto)
        {
            double d;
            if (string.IsNullOrWhiteSpace(texto))
            {
                return 0;
            }
            texto = texto.Trim().Replace(" ", "").Replace('.', ',');
            return double.TryParse(texto, NumberStyles.Number, Cultura, out d) ? d : 0;
        }

        /// <summary>Rounds to the cent, halves away from zero.</summary>
        public static decimal Arredondamento(decimal valor)
        {
            return Math.Round(valor, 2, MidpointRounding.AwayFromZero);
        }

        public static double Arredondamento(double valor)
        {
            return Math.Round(valor, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Date as dd-MM-yyyy; <paramref name="formato"/>, when given, is a .NET date format.
        /// </summary>
        public static string DateToStr(DateTime data, string formato)
        {
            return data.ToString(string.IsNullOrEmpty(formato) ? "dd-MM-yyyy" : formato, Cultura);
        }

        public static string DateToStr(DateTime? data, string formato)
        {
            return data.HasValue ? DateToStr(data.Value, formato) : "";
        }

        /// <summary>
        /// Time of day: "hm" gives hours and minutes (09:30), "hms" adds seconds; other text is a
        /// .NET format.
        /// </summary>
        public static string TimeToStr(DateTime hora, string formato)
        {
            switch (formato)
            {
                case "hm":
                    return hora.ToString("HH:mm", Cultura);
                case "hms":
                case "":
                case null:
                    return hora.ToString("HH:mm:ss", Cultura);
                default:
                    return hora.ToString(formato, Cultura);
            }
        }

        /// <summary>The current date and time as dd-MM-yyyy HH:mm:ss (log lines).</summary>
        public static string GetDiaHora()
        {
            return DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss", Cultura);
        }

        /// <summary>Name of the month 1..12 (Janeiro ... Dezembro).</summary>
        public static string MonthToStr(int mes)
        {
            string[] meses = { MioResources.Janeiro, MioResources.Fevereiro, MioResources.Marco, MioResources.Abril,
                MioResources.Maio, MioResources.Junho, MioResources.Julho, MioResources.Agosto, MioResources.Setembro,
                MioResources.Outubro, MioResources.Novembro, MioResources.Dezembro };
            if (mes < 1 || mes > 12)
            {
                throw new ArgumentOutOfRangeException("mes");
            }
            return meses[mes - 1];
        }

        /// <summary>
        /// Code read by a barcode/QR reader, from the reader's raw buffer: control characters
        /// (STX, ETX, CR, LF, TAB) and the spaces around it are dropped.
        /// </summary>
        public static string GetCBFromBuffer(string buffer)
        {
            if (buffer == null)
            {
                return "";
            }
            var sb = new StringBuilder();
            foreach (char c in buffer)
            {
                if (!char.IsControl(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Decodes a code printed by the program: digits only, the number of the record (padded
        /// on the left with zeros to the reader's width) followed by one digit with the code's
        /// type (5 = meal voucher). Returns the number without the padding followed by the type
        /// digit ("0000012345" with type 5 gives "12345"), or "" when the code is not of
        /// that type, has other characters or no number.
        /// </summary>
        public static string DecodeCB(string codigo, int tipo)
        {
            codigo = GetCBFromBuffer(codigo);
            if (codigo.Length < 2 || tipo < 0 || tipo > 9)
            {
                return "";
            }
            foreach (char c in codigo)
            {
                if (c < '0' || c > '9')
                {
                    return "";
                }
            }
            if (codigo[codigo.Length - 1] - '0' != tipo)
            {
                return "";
            }
            string numero = codigo.Substring(0, codigo.Length - 1).TrimStart('0');
            if (numero.Length == 0)
            {
                return "";
            }
            return numero + tipo;
        }
    }

    /// <summary>Second name of MioConv.</summary>
    public class CalteviaConv : MioConv { }
}
