using QuabeLor.Applications;
using System;
using System.IO;

namespace QuabeLor.Business.Logs
{
    /// <summary>
    /// Registo das entradas no posto (cartão, pesquisa, número): uma linha com data e hora no
    /// ficheiro LogPos.log da pasta do programa e no registo da aplicação.
    /// </summary>
    public class LogPos
    {
        private static readonly object trinco = new object();

        /// <summary>Caminho do ficheiro de registo.</summary>
        public static string Ficheiro
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogPos.log"); }
        }

        public static void Add(string texto)
        {
            MioApplicationBase.Log(texto);
            lock (trinco)
            {
                try
                {
                    File.AppendAllText(Ficheiro, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + texto + Environment.NewLine);
                }
                catch (IOException ex)
                {
                    MioApplicationBase.Log(ex);
                }
            }
        }
    }
}
