namespace QuabeLor.SIGE3.POS.App.Components
{
    /// <summary>
    /// Tag of a command button: what a click runs (OnClick) and, optionally, the test that says
    /// whether the button is enabled now (OnTester).
    /// </summary>
    public class BotTag
    {
        public delegate void Event_Click();
        public delegate bool Event_Tester();

        public BotTag(Event_Click onClick) : this(onClick, null)
        {
        }

        public BotTag(Event_Click onClick, Event_Tester onTester)
        {
            OnClick = onClick;
            OnTester = onTester;
        }

        public Event_Click OnClick { get; private set; }
        public Event_Tester OnTester { get; private set; }
    }

    /// <summary>BotTag whose button text is read again in the current language (GetTraducao).</summary>
    public class BotaoTag : BotTag
    {
        public delegate string Event_Traducao();

        public BotaoTag(Event_Click onClick, Event_Tester onTester, Event_Traducao getTraducao) : base(onClick, onTester)
        {
            GetTraducao = getTraducao;
        }

        public Event_Traducao GetTraducao { get; private set; }
    }
}
