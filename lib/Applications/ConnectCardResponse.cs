using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Applications.Hard;
using QuabeLor.Hardware;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Applications
{
    /// <summary>How a read was understood.</summary>
    public enum ConnectCardResponseTipo
    {
        Card,
        MifareCardWrong,
        SerialTime,
        Other
    }

    /// <summary>The result of a card read: the card found by its serial and its holder.</summary>
    public class ConnectCardResponse
    {
        /// <summary>Finds the card read and its holder (or the user by id); unknown serials leave both null.</summary>
        public ConnectCardResponse(Sige3Database db, Card card, object periferico, bool manual)
        {
            CardBase = card;
            this.periferico = periferico;
            Manual = manual;
            if (card == null || string.IsNullOrEmpty(card.Serial))
                return;
            int id;
            if (card.UserID)
                Utilizador = int.TryParse(card.Serial, out id) ? Utilizador.GetByID(db, id) : null;
            else
            {
                Cartao = Cartao.GetBySerial(db, card.Serial);
                Utilizador = Cartao == null ? null : Cartao.Utilizador;
            }
            // A card reader's read is a card even when unknown (it may be registered); other codes go to the barcode handler.
            Periferico leitor = periferico as Periferico;
            Tipo = Utilizador != null || (leitor != null && leitor.Tipo == HardwareTipos.CardReader) ? ConnectCardResponseTipo.Card : ConnectCardResponseTipo.Other;
        }

        public Card CardBase { get; private set; }
        public Cartao Cartao { get; private set; }
        public Utilizador Utilizador { get; private set; }
        public ConnectCardResponseTipo Tipo { get; private set; }
        /// <summary>The reader the card came from; null for a manual read.</summary>
        public object periferico { get; private set; }
        public bool Manual { get; private set; }
    }
}
