using System;
using System.Configuration;
using System.IO;

namespace QuabeLor.SIGE3.POS
{
    /// <summary>
    /// The licence of this installation: a text file of "Nome=valor" lines (setting LicencaFicheiro,
    /// default licenca.txt beside the program). With no licence the values are empty.
    /// </summary>
    public static class Licenca
    {
        /// <summary>The licensed system's id (empty when there is no licence).</summary>
        public static string SYSID
        {
            get { return Ler("SYSID"); }
        }

        private static string Ler(string nome)
        {
            string ficheiro = ConfigurationManager.AppSettings["LicencaFicheiro"]
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "licenca.txt");
            if (!File.Exists(ficheiro)) return "";
            foreach (string linha in File.ReadAllLines(ficheiro))
            {
                int i = linha.IndexOf('=');
                if (i > 0 && linha.Substring(0, i).Trim() == nome) return linha.Substring(i + 1).Trim();
            }
            return "";
        }
    }
}
