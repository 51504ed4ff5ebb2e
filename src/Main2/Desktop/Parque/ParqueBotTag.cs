/*
 * Button tag for the parking grids: it records grid position, index and kind, holds the bound
 * product in Tag and keeps the last sale check in rvr. PanelBotsParque.RefreshBot fills rvr and
 * GetResult returns it. GetText and GetPreco turn the bound product into the button's caption and
 * price.
 */
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Business;
using QuabeLor.Data.Sige3;

using QuabeLor.Business.Produtos;


namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class ParqueBotTag : IBotTag
    {
        /// <summary>
        /// Set on every redraw by PanelBotsParque.RefreshBot. It is null for products that are
        /// neither monthly nor post-paid.
        /// </summary>
        public ProdutoVendaResult rvr;

        public ParqueBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            _tipo = tipo;
            _x = x;
            _y = y;
            _index = index;
        }
        /// <summary>
        /// Position-only tag of kind Null. The index is not set here.
        /// </summary>
        public ParqueBotTag(int x, int y)
        {
            _tipo = IBotTag.Tipos.Null;
            _x = x;
            _y = y;
        }


        private enum BackImages
        {
            none,
            DaySelected,
            WeekOn,
            WeekOff,
            WeekendOn,
            WeekendOff
        }

        #region TAG
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        #endregion

        public delegate string EventGetText();
        private EventGetText OnGetText;

        private BackImages _backImage = BackImages.none;


        public void RefreshBot(MioBotaoPOS bot)
        {
        }

        /// <summary>
        /// Produto tags and every other kind alike return the product description, read through the
        /// tblProduto cast. Anything that is not a Produto gives an empty caption.
        /// </summary>
        public override string GetText()
        {
            switch (_tipo)
            {
                case Tipos.Produto:
                    if (Tag == null) return "";
                    if (Tag is Produto)
                        return ((tblProduto)(Produto)Tag).Descricao;
                   
                    return "";
                default:
                    return GetTextNull();
            }
        }

        private string GetTextNull()
        {
            if (Tag == null) return "";
            if (Tag is Produto)
                return ((tblProduto)(Produto)Tag).Descricao;
            return "";
        }

        private bool ISPosPAgo()
        {
            if (Tag == null) return false;
            if (Tag is Produto)
            {
                Produto t = (Produto)Tag;
                if (t.Tipo == ProdutoTipos.IPARQUE__POSPAGO) return true;
            }
            return false;
        }

        /// <summary>
        /// Only monthly passes get a price here, the plain GetPrecoProduto(null, null, 0) value.
        /// Post-paid products return "" because their user-dependent price is computed in
        /// PanelPosPago.GetPreco.
        /// </summary>
        public override string GetPreco()
        {
            if (Tag == null) return "";

            if (Tag is Produto)
            {
                PrecoProduto p;
                Produto t = (Produto)Tag;
                if (t.Tipo == ProdutoTipos.IPARQUE__MENSALIDADE)
                {
                    p = t.GetBusiness().GetPrecoProduto(null, null, 0);
                    if (p != null) return MioConv.ToStr(p.Valor);
                }
                else
                    if (t.Tipo == ProdutoTipos.IPARQUE__POSPAGO)
                    {
                    }
                    else return "";
            }
            return "";
        }


        #region Resultado

        public override Business.IResultBase GetResult()
        {
            return rvr;
        }

        #endregion


    }
}
