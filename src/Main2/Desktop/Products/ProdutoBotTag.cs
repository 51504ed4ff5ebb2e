/*
 * Keeps a product button's grid position and product, and turns a sale-check result into how that
 * POS button looks. The two-argument SetCanBuy restyles the button only when the result's Result
 * value differs from the last one stored, then records the new result. Its price text depends on
 * the session mode and on the current account type, both read from frmMain.
 */
using QuabeLor.Business.Produtos;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Properties;
using System.Drawing;
using QuabeLor.Business;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Products{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    internal class ProdutoBotTag {
        private int _x;
        private int _y;
        private Product _prod;
        /// <summary>
        /// Last sale-check result applied. It is null until first set, and it is compared against
        /// to skip restyling when nothing changed.
        /// </summary>
        private ProdutoVendaResult _canBuy;
        
        
        /// <summary>
        /// Leaves _prod and _canBuy null.
        /// </summary>
        public ProdutoBotTag(int x, int y){
            _x = x;
            _y = y;
        }
        
        public ProdutoBotTag(int x, int y, Product prod){
            _x = x;
            _y = y;
            _prod = prod;
            _canBuy = null;
        }

        public int x {
            get { return _x; }
        }

        public int y {
            get { return _y; }
        }

        public Product Prod {
            get { return _prod; }
        }

        public ProdutoVendaResult CanBuy {
            get { return _canBuy; }
        }

        /// <summary>
        /// Stores the result without touching any button. A later two-argument call with the same
        /// Result value will therefore skip restyling.
        /// </summary>
        public void SetCanBuy(ProdutoVendaResult res){
            _canBuy = res;
        }

        public void SetCanBuy(MioBotaoPOS bot, ProdutoVendaResult res){

            // If either argument is null, the call returns without storing res, so the previous
            // _canBuy is kept.
            if (bot == null || res == null) return;

            // Restyles on the first result or on a change of Result only. For example, two
            // ProdutoSemStock calls in a row restyle once, and the second call only stores the
            // result.
            if (_canBuy == null || (res.Result != _canBuy.Result)){

                switch (res.Result){
                    // Blocked, non-existent, unsellable and sold-out states share one pattern: red
                    // price, empty second price, a status label and a fresh Bitmap copied from an
                    // icon resource.
                    case ProdutoVendaResult.Results.ProdutoBloqueado:
                            bot.PrecoColor = Color.Red;
                            bot.Preco2 = "";
                            bot.Preco = MioResources.Bloqueado;
                            bot.Imagem_erro = new Bitmap(Resources.icon_locked.ToBitmap());
                        break;
                    case ProdutoVendaResult.Results.ProdutoNaoExistente:
                    case ProdutoVendaResult.Results.ProdutoNaoVendaveis:
                            bot.PrecoColor = Color.Red;
                            bot.Preco2 = "";
                            bot.Preco = MioResources.Indisponivel;
                            bot.Imagem_erro = new Bitmap(Resources.icon_indisponivel.ToBitmap());
                        break;
                    case ProdutoVendaResult.Results.ProdutoSemStock:
                        bot.PrecoColor = Color.Red;
                        bot.Preco2 = "";
                        bot.Preco = MioResources.Esgotado;
                        bot.Imagem_erro = new Bitmap(Resources.icon_esgotado.ToBitmap());
                        break;
                    // Minimum stock keeps the normal price display and only adds the stock_min
                    // icon, unlike the default case, which clears the icon.
                    case ProdutoVendaResult.Results.ProdutoStockMinimo: // Imagens para os artigos que têm o stock no mínimo
                        bot.Imagem_erro = new Bitmap(Resources.stock_min.ToBitmap());
                        // In restaurant mode with a POS product, the price shows the stock count
                        // instead. A Stock of 3 becomes "3 uni", and the second price is cleared.
                        if (frmMain.SessionMode == QuabeLor.Sige3.Pos.PosSession.Modes.Restaurante && _prod != null && _prod.PosProduto != null)
                        {
                            bot.Preco = _prod.PosProduto.Stock + " uni";
                            bot.Preco2 = "";
                        }
                        else
                        {
                            bot.Preco = _prod.PrecoAsStr;
                            // For a child account, the second price shows the user's
                            // support-article balance for this product rather than the second
                            // price.
                            if (frmMain.Utilizador != null && frmMain.Conta != null && frmMain.Conta.Tipo == QuabeLor.Business.Utilizadores.Contas.ContaTipos.Crianca)
                            {
                                var saldo = frmMain.Utilizador.GetArtigosApoio().GetSaldo(_prod.Produto);
                                bot.Preco2 = saldo + " uni";
                            }
                            else bot.Preco2 = _prod.Preco2AsStr;
                        }
                        // Resets all three colours to the configured button colour, which undoes
                        // the red set by the error states.
                        bot.PrecoColor = MioApplication.Params.CorBotoesPos;
                        bot.ForeColor = MioApplication.Params.CorBotoesPos;
                        bot.DescricaoColor = MioApplication.Params.CorBotoesPos;
                        break;
                    // Any other result clears the error image and shows the normal price.
                    default:
                        bot.Imagem_erro = null;
                        if (frmMain.SessionMode == QuabeLor.Sige3.Pos.PosSession.Modes.Restaurante && _prod != null && _prod.PosProduto != null)
                        {
                            bot.Preco = _prod.PosProduto.Stock + " uni";
                            bot.Preco2 = "";
                        }
                        else
                        {
                            bot.Preco = _prod.PrecoAsStr;
                            if (frmMain.Utilizador != null && frmMain.Conta != null && frmMain.Conta.Tipo == QuabeLor.Business.Utilizadores.Contas.ContaTipos.Crianca)
                            {
                                var saldo = frmMain.Utilizador.GetArtigosApoio().GetSaldo(_prod.Produto);
                                bot.Preco2 = saldo + " uni";
                            }
                            else bot.Preco2 = _prod.Preco2AsStr;
                        }
                        bot.PrecoColor = MioApplication.Params.CorBotoesPos;
                        bot.ForeColor = MioApplication.Params.CorBotoesPos;
                        bot.DescricaoColor = MioApplication.Params.CorBotoesPos;
                        break;
                }

                // The button stays clickable only when the result reports OK.
                bot.Enabled = res.IsOk();
            }

            // Stored whenever both arguments are non-null, whether or not the button was restyled.
            _canBuy = res;
        }
    }
}
