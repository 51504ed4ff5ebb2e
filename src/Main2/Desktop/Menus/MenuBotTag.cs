/*
 * A button tag that holds only a position, an optional index and a type, and gives empty text and
 * no result.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    using QuabeLor.Business;
    using QuabeLor.Business.Produtos;

    public class MenuBotTag : IBotTag
    {
        public MenuBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            this._tipo = tipo;
            this._x = x;
            this._y = y;
            this._index = index;
        }

        /// <summary>
        /// Position-only tag: the type is Null and the index is left unset.
        /// </summary>
        public MenuBotTag(int x, int y)
        {
            this._tipo = IBotTag.Tipos.Null;
            this._x = x;
            this._y = y;
        }

        public override string GetText()
        {
            return "";
        }

        public override IResultBase GetResult()
        {
            return null;
        }
    }
}
