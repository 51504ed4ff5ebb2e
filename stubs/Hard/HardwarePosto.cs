// Os aparelhos do posto reunidos (MioApplicationBase.Hardware): leitores de cartões, de dinheiro, gavetas e visor.
namespace QuabeLor.Applications.Hard
{
    /// <summary>Os aparelhos do posto, criados quando usados pela primeira vez.</summary>
    public class HardwarePosto
    {
        private CardReaders cardReaders;
        private MoneyReaders.MoneyReaders moneyReaders;
        private CashDrawers.CashDrawers cashDrawers;
        private Displays.Displays displays;

        public CardReaders CardReaders
        {
            get { return cardReaders ?? (cardReaders = new CardReaders()); }
        }

        public MoneyReaders.MoneyReaders MoneyReaders
        {
            get { return moneyReaders ?? (moneyReaders = new MoneyReaders.MoneyReaders()); }
        }

        public CashDrawers.CashDrawers CashDrawers
        {
            get { return cashDrawers ?? (cashDrawers = new CashDrawers.CashDrawers()); }
        }

        public Displays.Displays Displays
        {
            get { return displays ?? (displays = new Displays.Displays()); }
        }
    }
}
