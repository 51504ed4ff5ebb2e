// Substitui as gavetas de dinheiro do posto: quem se liga é avisado de que a gaveta está ligada.
namespace QuabeLor.Applications.Hard.CashDrawers
{
    /// <summary>Aviso de gaveta ligada.</summary>
    public delegate void EventConnect(object sender);

    /// <summary>As gavetas de dinheiro.</summary>
    public class Gavetas
    {
        private EventConnect ligados;

        public int Ligacoes { get; private set; }

        /// <summary>Liga o aviso; a gaveta (sempre presente) responde logo que está ligada.</summary>
        public void Connect(EventConnect aviso)
        {
            ligados += aviso;
            Ligacoes++;
            aviso(this);
        }

        public void Disconnect(EventConnect aviso)
        {
            ligados -= aviso;
            Ligacoes--;
        }
    }
}
