// Os aparelhos do posto reunidos (MioApplicationBase.Hardware): leitores de cartões, de dinheiro, gavetas e visor.
namespace QuabeLor.Applications.Hard
{
    /// <summary>Os aparelhos do posto, criados quando usados pela primeira vez.</summary>
    public class HardwarePosto
    {
        private LeitoresCartoes cardReaders;
        private MoneyReaders.LeitoresDinheiro moneyReaders;
        private CashDrawers.Gavetas cashDrawers;
        private Displays.Visor displays;

        public LeitoresCartoes CardReaders
        {
            get { return cardReaders ?? (cardReaders = new LeitoresCartoes()); }
        }

        public MoneyReaders.LeitoresDinheiro MoneyReaders
        {
            get { return moneyReaders ?? (moneyReaders = new MoneyReaders.LeitoresDinheiro()); }
        }

        public CashDrawers.Gavetas CashDrawers
        {
            get { return cashDrawers ?? (cashDrawers = new CashDrawers.Gavetas()); }
        }

        public Displays.Visor Displays
        {
            get { return displays ?? (displays = new Displays.Visor()); }
        }
    }
}
