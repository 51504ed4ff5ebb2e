// Substitui o leitor de cartões Legic (TWM3, porta série) e os leitores de cartões do posto: um cartão
// apresentado com "tools/ler cartao SERIAL" chega como Card pelo evento OnCardReaded.
using System;
using QuabeLor.Hardware;

namespace QuabeLor.Hardware.CardReaders
{
    /// <summary>Leitor de cartões: entre Open e Close avisa de cada cartão apresentado.</summary>
    public class TWM3Legic
    {
        private readonly Action<string> aviso;

        public TWM3Legic(string porta, bool continuo)
        {
            Porta = porta;
            Continuo = continuo;
            aviso = Lido;
        }

        public string Porta { get; private set; }

        /// <summary>Continua a ler depois do primeiro cartão.</summary>
        public bool Continuo { get; private set; }

        public bool IsOpen { get; private set; }

        public event Action<Card> OnCardReaded;

        /// <summary>Abre o leitor; os cartões chegam na thread de quem o abriu.</summary>
        public void Open()
        {
            if (IsOpen)
                return;
            IsOpen = true;
            Entradas.Inscrever("cartao", aviso);
        }

        public void Close()
        {
            IsOpen = false;
            Entradas.Desinscrever("cartao", aviso);
        }

        private void Lido(string serial)
        {
            if (!IsOpen)
                return;
            if (!Continuo)
                Close();
            Action<Card> h = OnCardReaded;
            if (h != null)
                h(new Card(serial, LeituraInformacaoTipos.Lida));
        }
    }
}
