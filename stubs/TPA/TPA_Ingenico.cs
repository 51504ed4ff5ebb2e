// Substitui o terminal de pagamento Ingenico: o mesmo comportamento do TPA, aberto pela porta dada.
namespace QuabeLor.Hardware.TPAIngenico
{
    /// <summary>Terminal Ingenico (talão de largura normal).</summary>
    public class TPA_Ingenico : TPA
    {
        public TPA_Ingenico(string porta) : base(false)
        {
            ComPort = porta;
        }
    }
}
