// Substitui os leitores de cartões do posto: um cartão apresentado com "tools/ler cartao SERIAL" (ou lido à mão,
// ReadManual/CardReaded) chega a quem se ligou, na thread da interface.
using System;
using QuabeLor.Hardware;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Applications.Hard
{
    /// <summary>Aviso de um cartão lido num periférico.</summary>
    public delegate void EventCardReaded(Periferico leitor, Card cartao);

    /// <summary>Os leitores de cartões do posto.</summary>
    public class LeitoresCartoes
    {
        private readonly Periferico leitor = new Periferico(true, HardwareTipos.CardReader, 0, AccessTypes.Open, "Leitor de cartões");
        private EventCardReaded avisos;

        public LeitoresCartoes()
        {
            Entradas.Inscrever("cartao", s => CardReaded(leitor, new Card(s, LeituraInformacaoTipos.Lida)));
        }

        public void Connect(EventCardReaded aviso)
        {
            avisos += aviso;
        }

        public void Disconnect(EventCardReaded aviso)
        {
            avisos -= aviso;
        }

        /// <summary>Um cartão lido no periférico dado: avisa todos os ligados.</summary>
        public void CardReaded(Periferico p, Card cartao)
        {
            EventCardReaded h = avisos;
            if (h != null && cartao.HasSerial)
                h(p, cartao);
        }

        /// <summary>Número de cartão escrito à mão, tratado como uma leitura (impresso: o número visível no cartão).</summary>
        public void ReadManual(string serial, bool lido)
        {
            CardReaded(leitor, new Card(serial, lido ? LeituraInformacaoTipos.Lida : LeituraInformacaoTipos.Impressa));
        }

        /// <summary>Utilizador escolhido à mão (pesquisa): o seu número interno chega a quem se ligou como uma leitura.</summary>
        public void ReadUserID(string id)
        {
            CardReaded(leitor, new Card(id, LeituraInformacaoTipos.Impressa) { UserID = true });
        }
    }
}
