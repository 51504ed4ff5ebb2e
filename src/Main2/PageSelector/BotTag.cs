/*
 * Describes a page-selector button's role (previous, next or a specific page), plus, for page
 * buttons, the Page and a callback that takes an object and returns a bool.
 */
using QuabeLor.SIGE3.POS.App.ProductPages;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    class BotTag
    {
        public delegate bool EventTester(object bot);
        public enum Tipos { Prev, Next, Page };

        
        BotTag.Tipos tipo;
        Page page;
        EventTester tester = null;
        
        /// <summary>
        /// Prev and Next tags leave Page and OnTest null.
        /// </summary>
        public BotTag(BotTag.Tipos tipo)
        {
            this.tipo = tipo;
        }

        public BotTag(Page page, EventTester tester)
        {
            this.tipo = Tipos.Page;
            this.page = page;
            this.tester = tester;
        }

        public Tipos Tipo
        {
            get { return tipo; }
        }

        public Page Page
        {
            get { return page; }
        }

        public EventTester OnTest
        {
            get { return tester; }
        }

    }
}
