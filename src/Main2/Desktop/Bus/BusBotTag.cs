/*
 * Holds the data behind one bus-sale button. Tag carries the item shown (a pass, a pass period or
 * a zone), and rvr carries the sale check that PanelBots.RefreshBot stores and GetResult hands
 * back. GetText and GetPreco turn the Tag into the button caption and price, choosing by the
 * runtime type of Tag.
 */
using QuabeLor.Business;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus
{
    class BusBotTag : IBotTag
    {
        private BackImages _backImage = BackImages.none;
        public BusVendaResult rvr;
        public delegate string EventGetText();
        private EventGetText OnGetText;

        public BusBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            _tipo = tipo;
            _x = x;
            _y = y;
            _index = index;
        }
        public BusBotTag(int x, int y)
        {
            _tipo = IBotTag.Tipos.Null;
            _x = x; _y = y;
        }

        public Object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// images for background
        /// </summary>
        private enum BackImages { none, DaySelected, WeekOn, WeekOff, WeekendOn, WeekendOff };

        public void RefreshBot(MioBotaoPOS bot)
        {

        }

        /// <summary>
        /// Every Tipo falls to the default case, so the caption always comes from the Tag's type.
        /// </summary>
        public override string GetText()
        {
            switch (Tipo)
            {
                default: return GetTextNull();
            }
        }

        /// <summary>
        /// Returns a pass's description, a pass period's period name or a zone's designation; a
        /// null Tag or any other type gives an empty caption.
        /// </summary>
        private string GetTextNull()
        {
            if (Tag == null) return "";
            if (Tag is BusPasse) return ((BusPasse)Tag).Descricao;
            if (Tag is BusPeriodoPasse) return ((BusPeriodoPasse)Tag).BusPeriodoNome;
            if (Tag is BusZona) return ((BusZona)Tag).Designacao;
            return "";
        }

        /// <summary>
        /// A pass shows a price only when its Tipo is Produto and GetPrecoBus(1) finds one. A pass
        /// period is priced for its own Utilizador. Zones, null and other types get an empty
        /// string.
        /// </summary>
        public override string GetPreco()
        {
            if (Tag == null) return "";
            if (Tag is BusPasse)
            {
                BusPasse passe = (BusPasse)Tag;
                if (passe.Tipo == ProdutoTipos.Produto)
                {
                    PrecoBus preco = passe.GetBusiness().GetPrecoBus(1);
                    if (preco != null) return preco.Valor.ToStr();
                }
                return "";
            }
            if (Tag is BusPeriodoPasse)
            {
                BusPeriodoPasse passe = (BusPeriodoPasse)Tag;
                PrecoBus preco = passe.GetBusiness().GetPreco(1, passe.Utilizador);
                if (preco != null) return preco.Valor.ToStr();
            }
            if (Tag is BusZona) return "";

            return "";
        }
        public override IResultBase GetResult()
        {
            return rvr;
        }
    }
}
