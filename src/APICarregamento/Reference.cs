namespace QuabeLor.SIGE3.POS.App.APICarregamento
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void AskRechargeCompletedEventHandler(object sender, AskRechargeCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void TransferInfoCompletedEventHandler(object sender, TransferInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void setRechargeCompletedEventHandler(object sender, setRechargeCompletedEventArgs e);
}
