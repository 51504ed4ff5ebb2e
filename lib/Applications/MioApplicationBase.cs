using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace QuabeLor.Applications
{
    /// <summary>What every program of the family shares: the log and the message pump.</summary>
    public abstract partial class MioApplicationBase
    {
        /// <summary>The log file: SIGE3POS.log beside the program, or the path in the setting LogFile.</summary>
        public static string LogFile = System.Configuration.ConfigurationManager.AppSettings["LogFile"]
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SIGE3POS.log");

        public static void Log(string mensagem)
        {
            Log(mensagem, EventLogEntryType.Information);
        }

        public static void Log(string mensagem, EventLogEntryType tipo)
        {
            try
            {
                lock (LogFile)
                    File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + tipo + " " + mensagem + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }

        public static void DoEvents()
        {
            Application.DoEvents();
        }
    }
}
