namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>O registo do posto (QuabeLor.Business.Logs.LogPos) com o nome que o ecrã principal usa.</summary>
    internal class LogPos : QuabeLor.Business.Logs.LogPos { }
}
