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
        public static string Texto(string chave, string padrao)
        {
            string v = ConfigurationManager.AppSettings[chave];
            return string.IsNullOrEmpty(v) ? padrao : v;
        }

        public static decimal Decimal(string chave, decimal padrao)
        {
            decimal d;
            return decimal.TryParse(ConfigurationManager.AppSettings[chave], NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : padrao;
        }

        public static bool Booleano(string chave)
        {
            return string.Equals(ConfigurationManager.AppSettings[chave], "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Uma pasta das definições (relativa à pasta do programa), criada se faltar.</summary>
        public static string Pasta(string chave, string padrao)
        {
            string p = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Texto(chave, padrao));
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
