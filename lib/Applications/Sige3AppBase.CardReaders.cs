using System.Collections.Generic;
using QuabeLor.Applications;
using QuabeLor.Hardware;

namespace QuabeLor.Sige3.Business
{
    public abstract partial class Sige3AppBase
    {
        /// <summary>A card read, with the card and its holder found.</summary>
        public delegate void EventCardReaded(ConnectCardResponse resp);

        private readonly Dictionary<EventCardReaded, QuabeLor.Applications.Hard.EventCardReaded> _leitores =
            new Dictionary<EventCardReaded, QuabeLor.Applications.Hard.EventCardReaded>();

        /// <summary>
        /// Each card the terminal's readers read reaches the handler, as a ConnectCardResponse; a
        /// number typed or a user picked by hand (not read) is a manual read.
        /// </summary>
        public void CardReadersConnect(EventCardReaded aviso)
        {
            QuabeLor.Applications.Hard.EventCardReaded h = (p, c) => aviso(new ConnectCardResponse(Database, c, p, c.Tipo != LeituraInformacaoTipos.Lida));
            _leitores[aviso] = h;
            Hardware.CardReaders.Connect(h);
        }

        public void CardReadersDisConnect(EventCardReaded aviso)
        {
            QuabeLor.Applications.Hard.EventCardReaded h;
            if (_leitores.TryGetValue(aviso, out h))
            {
                Hardware.CardReaders.Disconnect(h);
                _leitores.Remove(aviso);
            }
        }
    }
}
