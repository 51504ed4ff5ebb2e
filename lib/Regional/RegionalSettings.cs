using System.Data;
using System.Globalization;
using System.Threading;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;

namespace QuabeLor.Regional
{
    /// <summary>A language of the table idiomas.</summary>
    public class Language
    {
        public string Sigla { get; set; }
        public string Nome { get; set; }
        /// <summary>Culture name (pt-PT, en-GB ...).</summary>
        public string Cultura { get; set; }
    }

    /// <summary>The language the program shows; choosing one sets the culture of the text table and of the program.</summary>
    public static class RegionalSettings
    {
        private static Language _selected;

        public static Language SelectedLanguage
        {
            get { return _selected; }
            set
            {
                _selected = value;
                MioResources.Culture = value == null || string.IsNullOrEmpty(value.Cultura) ? null : new CultureInfo(value.Cultura);
                // The program reads and writes numbers, money and dates in the culture of its
                // language, whatever the machine's.
                if (MioResources.Culture != null)
                    CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = MioResources.Culture;
            }
        }

        /// <summary>The language with that code (case ignored), or null.</summary>
        public static Language FindBySigla(string sigla)
        {
            DataRow r = Sige3AppBase.Database.QueryRow("select sigla, nome, cultura from idiomas where lower(sigla) = lower(@p0)", sigla ?? "");
            if (r == null)
            {
                return null;
            }
            return new Language { Sigla = (string)r["sigla"], Nome = (string)r["nome"], Cultura = (string)r["cultura"] };
        }
    }
}
