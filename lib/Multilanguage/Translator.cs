using System.Collections.Generic;
using System.Data;
using QuabeLor.Regional;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Multilanguage
{
    /// <summary>
    /// Translations of screen texts from the table traducoes (idioma, texto, traducao), kept in
    /// memory after FillFromDB; a text is shown in the language of RegionalSettings.SelectedLanguage.
    /// </summary>
    public static class Translator
    {
        private static readonly Dictionary<string, string> _traducoes = new Dictionary<string, string>();

        /// <summary>Loads (again) every translation from the database.</summary>
        public static void FillFromDB()
        {
            _traducoes.Clear();
            DataTable dt = Sige3AppBase.Database.Query("select idioma, texto, traducao from traducoes");
            foreach (DataRow r in dt.Rows)
            {
                _traducoes[Chave((string)r["idioma"], (string)r["texto"])] = (string)r["traducao"];
            }
        }

        /// <summary>The text in the selected language; the text itself when it has no translation.</summary>
        public static string Translate(string texto)
        {
            string t;
            Language l = RegionalSettings.SelectedLanguage;
            if (texto == null || l == null || !_traducoes.TryGetValue(Chave(l.Sigla, texto), out t))
            {
                return texto;
            }
            return t;
        }

        private static string Chave(string idioma, string texto)
        {
            return idioma.ToLowerInvariant() + "\u0001" + texto;
        }
    }
}
