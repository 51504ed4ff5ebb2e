using QuabeLor.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    /// <summary>
    /// Tag of a button of a PanelBotsBase grid: its place (x, y), the index of its item on the
    /// page (-1 for the scroll buttons), its kind, and the item it shows (Tag).
    /// </summary>
    public abstract class IBotTag
    {
        public enum Tipos { Null, Data, ScrollUp, ScrollDown, ScrollLeft, ScrollRight, Produto = Data }

        protected Tipos _tipo = Tipos.Null;
        protected int _x, _y;
        protected int _index = -1;
        protected object _tag;

        public Tipos Tipo { get { return _tipo; } }
        public int X { get { return _x; } }
        public int Y { get { return _y; } }
        public int Index { get { return _index; } }
        public object Tag { get { return _tag; } set { _tag = value; } }

        /// <summary>True for the buttons that move the page.</summary>
        public bool IsScroll
        {
            get { return _tipo == Tipos.ScrollUp || _tipo == Tipos.ScrollDown || _tipo == Tipos.ScrollLeft || _tipo == Tipos.ScrollRight; }
        }

        public abstract string GetText();

        public virtual string GetPreco()
        {
            return "";
        }

        public abstract IResultBase GetResult();
    }
}
