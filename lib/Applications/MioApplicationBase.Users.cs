using System;
using System.Diagnostics;

namespace QuabeLor.Applications
{
    public abstract partial class MioApplicationBase
    {
        /// <summary>Logs an error with its message and where it came from.</summary>
        public static void Log(Exception ex)
        {
            Log(ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
        }
    }
}
