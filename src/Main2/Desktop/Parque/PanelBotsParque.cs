/*
 * Shared button grid for both parking pages: it creates ParqueBotTag tags and redraws each button
 * from its product and a sale check. RefreshBot binds a button to the item for the current page
 * and asks PodeVender for a ProdutoVendaResult, which it stores on the tag. A refused result
 * disables the button and shows its message. Monthly passes are refused if already in the
 * session's cart or if PosParquePre.CanSell says no. Post-paid products pass and show their month
 * as extra text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Interfaces;
using QuabeLor.Sige3.Pos;


using System.Windows.Forms;
using System.Drawing;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class PanelBotsParque : PanelBotsBase
    {
        internal PanelBotsParque(IPageBase parent, List<object> list, int nbotsX, int nbotsY, Orientations orientation)
            : base(parent, list, nbotsX, nbotsY, orientation)
        {
        }

        /// <summary>
        /// Returning ParqueBotTag is what lets RefreshBot and the subclasses' NewList cast tags to
        /// ParqueBotTag.
        /// </summary>
        public override IBotTag NewBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            return new ParqueBotTag(x, y, index, tipo);
        }

        public override void RefreshBot(MioBotaoPOS bot)
        {

            string mensagem = "";
            string text = "";
            string preco = "";
            string preco2 = "";
            Color color = Color.White;
            Color disableColor = Color.FromArgb(51, 0, 153);
            bool enabled = true;


            // The tag is cleared first so that a button past the end of the list stays empty.
            IBotTag tag = (IBotTag)(bot.Tag);
            ((IBotTag)tag).Tag = null;

            // Each page holds bots.Count - 2 items. For example, with 14 buttons on page 1, Index
            // 3 takes item 1 * 12 + 3 = 15. A negative Index is never bound.
            if (list1 != null && list1.Count > 0 && tag.Index > -1)
                if (page * (bots.Count - 2) + tag.Index < list1.Count)
                    ((IBotTag)tag).Tag = list1[page * (bots.Count - 2) + tag.Index];
           


            SetImage(bot);

            text = GetText((IBotTag)tag);
            preco = GetPreco((IBotTag)tag);
            preco2 = GetPreco2((IBotTag)tag);

            ProdutoVendaResult rvr = PodeVender((ParqueBotTag)tag);
            ((ParqueBotTag)tag).rvr = rvr;
            if (rvr != null && rvr.IsNOk())
            {
                ProdutoVendaResult.Results res = rvr.Result;
                switch (res)
                {
                    // When the product is already in the cart, the price is hidden and the message
                    // is shown, with the default colours kept.
                    case ProdutoVendaResult.Results.CarrinhoExiste:
                        preco = "";
                        mensagem = rvr.GetErrorMsg();
                        break;



                    // Any other refusal hides the price and uses salmon and black colours.
                    default:
                        disableColor = Color.Black;
                        preco = "";
                        color = Color.Salmon;
                        mensagem = rvr.GetErrorMsg();
                        break;
                }

                enabled = false;
            }            
            else if (rvr!=null && rvr.Result == ProdutoVendaResult.Results.Ok__Mensagem)
            {
                    // Ok__Mensagem means the sale is allowed with a note, such as a post-paid
                    // product's month, appended to the caption.
                    text += " " + rvr.GetErrorMsg();
            }
            else if(bot.Mensagem!="")
            {
                mensagem = "";
            }


            ((MioBotaoPOS)bot).Mensagem = mensagem;
            bot.Text = text;
            ((MioBotaoPOS)bot).Preco = preco;
            ((MioBotaoPOS)bot).Preco2 = preco2;
            ((MioBotaoPOS)bot).PrecoColor = color;
            ((MioBotaoPOS)bot).DisableColor = disableColor;
            ((MioBotaoPOS)bot).Enabled = enabled;
        }

        /// <summary>
        /// A null tag or an empty button counts as sellable. For other product types the method
        /// returns null, which leaves the button enabled with no message.
        /// </summary>
        private ProdutoVendaResult PodeVender(ParqueBotTag tag)
        {
            if (tag == null) return ProdutoVendaResult.Ok();
            if (((IBotTag)tag).Tag == null) return ProdutoVendaResult.Ok();

            Produto p = (Produto)((IBotTag)tag).Tag;
            if (p.Tipo == ProdutoTipos.IPARQUE__MENSALIDADE)
            {
                if (frmMain.Session != null)
                    if (frmMain.Session.ProdutoExists(p)) return ProdutoVendaResult.ErrorMessage(ParqueVendaResult.Carrinho().ErrorMsg);



                ParqueVendaResult r = PosParquePre.CanSell(frmMain.Utilizador, p);
                if (r.Result == ParqueVendaResult.Results.Ok)
                    return ProdutoVendaResult.Ok();
                return ProdutoVendaResult.ErrorMessage(r.ErrorMsg);
            }
            

            if (p.Tipo == ProdutoTipos.IPARQUE__POSPAGO)
            {
                return ProdutoVendaResult.OkMensagem(MioConv.MonthToStr(p.MesPosPago.Month));
            }


            
            return null;
        }
        
    }    
}
