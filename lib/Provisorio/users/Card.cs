// Provisório: pertence à área stubs.
namespace QuabeLor.Hardware
{
    /// <summary>What a reader read: a card serial, or a user id when UserID is set.</summary>
    public class Card
    {
        public Card(string serial)
        {
            Serial = serial;
        }

        public string Serial { get; set; }
        public bool UserID { get; set; }
        public bool HasSenha { get; set; }
    }
}
