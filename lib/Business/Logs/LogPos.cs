using QuabeLor.Applications;

namespace QuabeLor.Business.Logs
{
    /// <summary>Log of what the operator does at the terminal (how a user was identified...).</summary>
    public static class LogPos
    {
        public static void Add(string texto)
        {
            MioApplicationBase.Log("POS: " + texto);
        }
    }
}
