using QuabeLor.Hardware.Servicos;

namespace QuabeLor.Applications
{
    public abstract partial class MioApplicationBase
    {
        /// <summary>
        /// Starts the stand-ins of the outside web services on this machine when the setting ServicosSubstitutos
        /// is true (to be called once at start, after the database connection is known). Errors go to the log.
        /// </summary>
        public static void IniciarServicosSubstitutos(string connectionString)
        {
            string erro = ServicosSubstitutos.Iniciar(connectionString);
            if (erro != null)
                Log(erro, System.Diagnostics.EventLogEntryType.Warning);
        }
    }
}
