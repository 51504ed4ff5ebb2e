// Leitura das definições (appSettings do App.config) usadas pelos substitutos dos aparelhos e serviços.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace QuabeLor.Hardware
{
    /// <summary>Definições dos substitutos, com o valor por omissão quando a chave falta.</summary>
    public static class Definicoes
    {
        private static Configuration ficheiro;

        /// <summary>Pasta do programa (a destes substitutos), onde estão o .exe.config e os ficheiros dos substitutos.</summary>
        public static string PastaPrograma
        {
            get { return Path.GetDirectoryName(typeof(Definicoes).Assembly.Location); }
        }

        /// <summary>Um valor das appSettings; se o processo corre com a configuração de outro programa (ex. o executor dos testes), lê a do .exe.config da pasta do programa.</summary>
        public static string Valor(string chave)
        {
            string v = ConfigurationManager.AppSettings[chave];
            if (v != null)
                return v;
            if (ficheiro == null)
            {
                string[] cfg = Directory.GetFiles(PastaPrograma, "*.exe.config");
                if (cfg.Length == 0)
                    return null;
                ficheiro = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = cfg[0] }, ConfigurationUserLevel.None);
            }
            KeyValueConfigurationElement e = ficheiro.AppSettings.Settings[chave];
            return e == null ? null : e.Value;
        }

        public static string Texto(string chave, string padrao)
        {
            string v = Valor(chave);
            return string.IsNullOrEmpty(v) ? padrao : v;
        }

        public static decimal Decimal(string chave, decimal padrao)
        {
            decimal d;
            return decimal.TryParse(Valor(chave), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : padrao;
        }

        public static bool Booleano(string chave)
        {
            return string.Equals(Valor(chave), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Uma pasta das definições (relativa à pasta do programa), criada se faltar.</summary>
        public static string Pasta(string chave, string padrao)
        {
            string p = Path.Combine(PastaPrograma, Texto(chave, padrao));
            Directory.CreateDirectory(p);
            return p;
        }

        /// <summary>Ligação à base de dados (connectionStrings SIGE3) para os serviços substitutos.</summary>
        public static string LigacaoBD
        {
            get
            {
                ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["SIGE3"];
                return cs == null ? null : cs.ConnectionString;
            }
        }
    }
}
