/*
 * Wraps a product for display as a POS button, built from a bare product (optionally flagged as
 * takeaway) or from a POS page entry whose product is taken over. Image, colour, text, prices and
 * sale checks are read from the wrapped product together with the static session state in frmMain
 * (account, session user and user class). Those values are therefore recomputed on every read
 * rather than stored. ProductList holds these wrappers and offers first-match lookups by barcode
 * or product ID.
 */
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.SIGE3.POS.App.Main2;
using System.Collections.Generic;
namespace QuabeLor.SIGE3.POS.App.ProductPages
{
    public class Product
    {
        QuabeLor.Business.SIGE3.POS.Paginas.POSPaginaProduto posProduto;
        QuabeLor.Business.Produtos.Produto _Produto;
        /// <summary>
        /// Set only through the PrecoBase setter. Nothing here computes it, so it stays 0 unless a
        /// caller assigns it.
        /// </summary>
        decimal _precoBase;

        /// <summary>
        /// None of the constructors set it; callers assign it afterwards.
        /// </summary>
        public QuabeLor.Business.Produtos.Refeicoes.ProdutoInfoRefeicao ParentProduct { get; set; }

        bool _isTakeaway = false;
        public Product(QuabeLor.Business.Produtos.Produto produto)
        {
            _Produto = produto;
            _isTakeaway = false;
        }

        public Product(QuabeLor.Business.Produtos.Produto produto, bool isTakeaway)
        {
            _Produto = produto;
            _isTakeaway = isTakeaway;
        }

        /// <summary>
        /// A null page entry leaves both posProduto and _Produto null. Texto is then empty, Preco
        /// is 0 and the image is the default.
        /// </summary>
        public Product(QuabeLor.Business.SIGE3.POS.Paginas.POSPaginaProduto paginaproduto)
        {
            posProduto = paginaproduto;
            if (paginaproduto != null) _Produto = paginaproduto.Produto;
            _isTakeaway = false;
        }

        public bool IsTakeaway {
            get { return _isTakeaway; }
        }

        public QuabeLor.Business.SIGE3.POS.Paginas.POSPaginaProduto PosProduto
        {
            get { return posProduto; }
        }

        public QuabeLor.Business.Produtos.Produto Produto
        {
            get { return _Produto; }
        }

        public System.Drawing.Bitmap Imagem
        {
            get
            {
                // With no product, the default image is used. A product without an image also gets
                // the default, except when BotaoBackColor is on; then the null image is returned
                // and the button shows only its colour.
                if (posProduto == null && Produto == null) return Properties.Resources.POSBotaoDefault;
                else if (Produto == null) return Properties.Resources.POSBotaoDefault;
                else if (Produto.ImagemBmp == null && !MioApplication.SIGE.POS.Params.BotaoBackColor) return Properties.Resources.POSBotaoDefault;
                else return Produto.ImagemBmp;
            }
        }

        public System.Drawing.Color BackColor
        {
            get
            {
                // Green is the fallback colour when there is no product.
                if (Produto == null) return System.Drawing.Color.Green;
                return Produto.Color;
            }
        }

        public string Texto
        {
            get
            {
                if (Produto == null) return "";
                return Produto.Descricao;
            }
        }

        public QuabeLor.Business.Produtos.PrecoProduto PrecoProduto
        {
            get { return GetOutroPrecoProduto(); }
        }

        /// <summary>
        /// Prices by current account, session user (null without a session) and user class ID (0
        /// without a session or class). Produto must be non-null, because it is dereferenced
        /// directly.
        /// </summary>
        public QuabeLor.Business.Produtos.PrecoProduto GetOutroPrecoProduto()
        {
            QuabeLor.Business.Produtos.PrecoProduto val;
            val = Produto.GetPrecoProduto(frmMain.Conta, frmMain.Session != null ? frmMain.Session.Utilizador : null,(frmMain.Session != null && frmMain.Session.UtilizadorClasse != null ? frmMain.Session.UtilizadorClasse.ID : 0));
            return val;
        }

        public decimal Preco
        {
            get { return GetPreco(); }
        }

        /// <summary>
        /// Guards against a null product before PrecoProduto runs, returning 0 instead of throwing.
        /// </summary>
        decimal GetPreco()
        {
            if (Produto == null) return 0;
            return PrecoProduto.ValorComIva;
        }

        public string PrecoAsStr
        {
            get { return GetPrecoAsStr(); }
        }

        /// <summary>
        /// A zero price is shown blank unless SessionTotal2 is set: price 0 gives "" normally, but
        /// MioConv.ToStr(0) under SessionTotal2.
        /// </summary>
        string GetPrecoAsStr()
        {
            decimal preco = GetPreco();
            if (preco == 0 && !frmMain.SessionTotal2) return "";
            else return MioConv.ToStr(preco);
        }

        public decimal Preco2
        {
            get { return GetPreco2(); }
        }

        /// <summary>
        /// Repeats the same price lookup as GetOutroPrecoProduto but reads Valor2 instead of
        /// ValorComIva.
        /// </summary>
        decimal GetPreco2()
        {
            if (Produto == null) return 0;
            return Produto.GetPrecoProduto(frmMain.Conta, frmMain.Session != null ? frmMain.Session.Utilizador : null, (frmMain.Session != null && frmMain.Session.UtilizadorClasse != null ? frmMain.Session.UtilizadorClasse.ID : 0)).Valor2;
        }

        public string Preco2AsStr
        {
            get { return GetPreco2AsStr(); }
        }

        /// <summary>
        /// Unlike PrecoAsStr, a zero second price is always blank, whatever the session mode.
        /// </summary>
        string GetPreco2AsStr()
        {
            decimal preco = GetPreco2();
            if (preco == 0) return "";
            else return MioConv.ToStr(preco);
        }

        public QuabeLor.Business.Produtos.ProdutoVendaResult CanBuy(double quant)
        {
            if (Produto == null) return ProdutoVendaResult.ProdutoNull();
            return Produto.GetBusiness().CanSell(frmMain.Utilizador, frmMain.Conta, quant, frmMain.Session);
        }

        /// <summary>
        /// The minimum-stock check runs only when the cached sale check passes, and its result then
        /// replaces the first one. A failed first check is returned unchanged.
        /// </summary>
        public QuabeLor.Business.Produtos.ProdutoVendaResult CanBuyCached(double quant)
        {
            if (Produto == null) return ProdutoVendaResult.ProdutoNull();
            ProdutoVendaResult result;
            result = Produto.GetBusiness().CanSellCached(frmMain.Utilizador, frmMain.Conta, quant, frmMain.Session);
            if (result.IsOk()) result = Produto.GetBusiness().IsStockMinimo(quant, frmMain.Session);
            return result;
        }

        public bool Bloqueado
        {
            get { return GetBloqueado(); }
        }

        public bool Indiponivel
        {
            get { return GetIndisponivel(); }
        }

        public decimal PrecoBase
        {
            get
            {
                return this._precoBase;
            }

            set
            {
                this._precoBase = value;
            }
        }

       public string PrecoBaseAsString
        {
            get
            {
                // Uses plain decimal ToString with the current culture, not MioConv like the other
                // price strings.
                return this.PrecoBase.ToString();
            }
        }

        public bool Esgotado
        {
            get
            {
                if (Produto == null) return false;
                return Produto.IsEsgotado();
            }
        }

        /// <summary>
        /// A missing product counts as not blocked; otherwise the product is blocked when
        /// PodeVender is false.
        /// </summary>
        bool GetBloqueado()
        {
            if (Produto == null) return false;
            return !Produto.PodeVender;
        }

        /// <summary>
        /// Unavailability applies only under SessionTotal2. Outside that mode, or without a
        /// product, the result is false.
        /// </summary>
        bool GetIndisponivel()
        {
            if (Produto == null) return false;
            if (!frmMain.SessionTotal2) return false;
            return !Produto.Sub_Active;
        }

        /// <summary>
        /// Compares exactly against both EAN and EAN2. A null code matches a product whose EAN or
        /// EAN2 is null.
        /// </summary>
        internal bool IsSameEAN(string code)
        {
            if (Produto == null) return false;
            return Produto.EAN == code || Produto.EAN2 == code;
        }

        /// <summary>
        /// Has no null-product guard, unlike Preco, and repeats the price lookup on every call.
        /// </summary>
        public decimal GetPrecoProduto()
        {
            return Produto.GetPrecoProduto(frmMain.Conta, frmMain.Session != null ? frmMain.Session.Utilizador : null, (frmMain.Session != null && frmMain.Session.UtilizadorClasse != null ? frmMain.Session.UtilizadorClasse.ID : 0)).ValorComIva;
        }
       

        
    }

    /// <summary>
    /// Both lookups scan in list order and return the first match, or null when nothing matches.
    /// </summary>
    class ProductList : List<Product>
    {
        internal Product SelectByBarCode(string code)
        {
            foreach (Product p in this) if (p.IsSameEAN(code)) return p;
            return null;
        }

        internal Product SelectByProdutoID(long id) 
        {
            // Entries without a product are skipped rather than dereferenced.
            foreach (Product p in this) if (p.Produto != null && p.Produto.ProdutoID == id) return p;
            return null;
        }
    }

}
