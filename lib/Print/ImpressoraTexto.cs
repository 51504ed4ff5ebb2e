using System;
using System.Configuration;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace QuabeLor.Print
{
    /// <summary>Where a report goes: the printer, or an export.</summary>
    public enum SettingsTipos
    {
        Impressora = 0,
        Export = 1
    }

    /// <summary>How a report is printed: the printer's settings (null for the default) and where it goes.</summary>
    public class ReportSettings
    {
        public ReportSettings() : this(null, false, SettingsTipos.Impressora) { }

        public ReportSettings(PrinterSettings printerSettings, bool preview, SettingsTipos tipo)
        {
            PrinterSettings = printerSettings;
            Preview = preview;
            Tipo = tipo;
        }

        public PrinterSettings PrinterSettings { get; private set; }
        public bool Preview { get; private set; }
        public SettingsTipos Tipo { get; private set; }
    }

    /// <summary>
    /// The printer stand-in: each printout is written as a text file in the folder named by the
    /// appSettings key "PastaImpressoes" (default: the folder Impressoes beside the program).
    /// </summary>
    public static class ImpressoraTexto
    {
        private static readonly object _lock = new object();
        private static int _seq;
        private static string _pasta;

        /// <summary>The folder of the printouts; set it to print elsewhere than App.config says.</summary>
        public static string Pasta
        {
            set { _pasta = value; }
            get
            {
                string p = _pasta ?? ConfigurationManager.AppSettings["PastaImpressoes"];
                if (string.IsNullOrEmpty(p)) p = "Impressoes";
                return Path.IsPathRooted(p) ? p : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p);
            }
        }

        /// <summary>Writes the printout and gives the file's path.</summary>
        public static string Imprimir(string nome, string texto, ReportSettings settings = null)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(Pasta);
                string seguro = string.Join("_", (nome ?? "impressao").Split(Path.GetInvalidFileNameChars()));
                string prefixo = settings != null && settings.Tipo == SettingsTipos.Export ? "export-" : "";
                string f = Path.Combine(Pasta, prefixo + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + (++_seq) + "-" + seguro.Replace(' ', '_') + ".txt");
                File.WriteAllText(f, texto, Encoding.UTF8);
                return f;
            }
        }
    }
}
