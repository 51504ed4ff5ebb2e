using System.Drawing.Printing;

namespace QuabeLor.Print
{
    /// <summary>Where a report goes: the printer, or an export.</summary>
    public enum SettingsTipos
    {
        Impressora = 0,
        Export = 1,
        /// <summary>Not printed: the laid-out text is given back (for a printer of its own, as the NewVision kiosk's).</summary>
        Texto = 2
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
    /// Sends the laid-out printouts to the receipt printer (its stand-in, StatusPrinter, writes each
    /// one as a text file in the folder named by the appSettings key "PastaImpressoes").
    /// </summary>
    public static class ImpressoraTexto
    {
        /// <summary>Prints the text and gives the file's path; null when the printer is not ready. SettingsTipos.Texto gives the text back unprinted.</summary>
        public static string Imprimir(string nome, string texto, ReportSettings settings = null)
        {
            if (settings != null && settings.Tipo == SettingsTipos.Texto) return texto;
            string prefixo = settings != null && settings.Tipo == SettingsTipos.Export ? "export-" : "";
            return QuabeLor.Print.Status.StatusPrinter.Imprimir(prefixo + (nome ?? "impressao"), texto);
        }
    }
}
