// Substitui o desligar do computador: pede ao sistema que desligue só se a definição "PermitirDesligar" for true;
// caso contrário só regista o pedido no ficheiro de registo.
using System;
using System.Diagnostics;
using System.IO;

namespace QuabeLor.Hardware.Computer
{
    /// <summary>O computador do posto.</summary>
    public static class PC
    {
        /// <summary>Desliga o computador (ou regista o pedido); devolve true se o pedido foi feito ao sistema.</summary>
        public static bool Shutdown()
        {
            bool permitido = Definicoes.Booleano("PermitirDesligar");
            Registar(permitido ? "Pedido ao sistema para desligar" : "Desligar pedido; não permitido pela definição PermitirDesligar");
            if (!permitido)
                return false;
            ProcessStartInfo p = Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("shutdown", "-h now")
                : new ProcessStartInfo("shutdown", "/s /t 0");
            p.UseShellExecute = false;
            Process.Start(p);
            return true;
        }

        private static void Registar(string texto)
        {
            string f = Definicoes.Texto("LogFile", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SIGE3POS.log"));
            File.AppendAllText(f, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Information PC: " + texto + Environment.NewLine);
        }
    }
}
