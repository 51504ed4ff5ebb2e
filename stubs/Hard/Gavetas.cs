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

        /// <summary>Quantas vezes a gaveta foi aberta desde o arranque.</summary>
        public int Aberturas { get; private set; }

        /// <summary>Abre a gaveta: fica uma linha com a hora em Gaveta.txt da pasta das impressões.</summary>
        public void Abrir()
        {
            Aberturas++;
            System.IO.File.AppendAllText(System.IO.Path.Combine(QuabeLor.Print.Status.StatusPrinter.Pasta, "Gaveta.txt"), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " aberta\n");
        }

        public void Disconnect(EventConnect aviso)
        {
            ligados -= aviso;
            Ligacoes--;
        }
    }
}
