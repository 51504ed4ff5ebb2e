/*
 * Exposes the running program's clock, terminal (Posto) and operator from Sige3AppBase, and
 * forwards event pumping and logging to MioApplicationBase, so callers reach them through
 * MioApplication.
 */
using System.Diagnostics;
using QuabeLor.Applications;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    public partial class MioApplication
    {
        public static System.DateTime Now { get { return Sige3AppBase.Now; } }
        public static Posto PostoPC { get { return Sige3AppBase.Info.Computer; } }
        /// <summary>
        /// Unlike OperadorNome, this has no null check on PostoPC.
        /// </summary>
        public static int PostoID { get { return PostoPC.ID; } }
        public static string PostoNome { get { return PostoPC.Nome; } }
        public static Operador Operador { get { return Sige3AppBase.Info.Operator; } }
        /// <summary>
        /// Returns an empty string, not null, when no operator is logged in.
        /// </summary>
        public static string OperadorNome { get { return Operador == null ? "" : Operador.Nome; } }

        public static void DoEvents()
        {
            MioApplicationBase.DoEvents();
        }

        public static void Log(string mensagem, EventLogEntryType tipo)
        {
            MioApplicationBase.Log(mensagem, tipo);
        }
    }
}
