// Os dados de um cartão lido por um leitor (Legic, leitores do posto ou introdução manual).
namespace QuabeLor.Hardware
{
    /// <summary>Como chegou o número do cartão.</summary>
    public enum LeituraInformacaoTipos
    {
        Lida = 0,
        Impressa = 1
    }

    /// <summary>Um cartão lido: o número de série e como foi obtido.</summary>
    public class Card
    {
        public Card(string serial, LeituraInformacaoTipos tipo)
        {
            Serial = serial;
            Tipo = tipo;
        }

        public string Serial { get; private set; }

        public LeituraInformacaoTipos Tipo { get; private set; }

        /// <summary>Set when the code read carries a user id instead of a card serial.</summary>
        public bool UserID { get; set; }

        /// <summary>Set when the card was presented with its PIN already checked.</summary>
        public bool HasSenha { get; set; }

        public bool HasSerial
        {
            get { return !string.IsNullOrEmpty(Serial); }
        }
    }
}
