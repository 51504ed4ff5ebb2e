/*
 * Bus-specific button grid that creates a BusBotTag for each button. On every refresh it binds a
 * button to its list item, fills its caption and prices, and asks Pos.Bus whether that item can be
 * sold. When it can't, the button is disabled with an error message.
 */
using QuabeLor.Business.Autocarros;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using System.Collections.Generic;
using System.Drawing;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus
{

    class PanelBots : PanelBotsBase
    {

        internal PanelBots(IPageBase parent, List<object> list, int nbotsX, int nbotsY, Orientations orientation)
            : base(parent, list, nbotsX, nbotsY, orientation)
        {

        }
        public override IBotTag NewBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            return new BusBotTag(x, y, index, tipo);
        }
        public override void RefreshBot(MioBotaoPOS bot)
        {
            string mensagem = "";
            string text = "";
            string preco = "";
            string preco2 = "";
            Color precoColor = Color.White;
            Color disableColor = Color.FromArgb(51,0,153);
            bool enabled = true;

            IBotTag tag = (IBotTag)bot.Tag;
            tag.Tag = null;
            // Each page shows bots.Count - 2 items. With 14 buttons, the button at Index 3 on page
            // 2 shows item 2 * 12 + 3 = 27. Past the end of the list the Tag stays null.
            if (list1 != null && list1.Count > 0 && tag.Index > -1)
                if (page * (bots.Count - 2) + tag.Index < list1.Count)
                    tag.Tag = list1[page * (bots.Count - 2) + tag.Index];

            SetImage(bot);

            text = GetText(tag);
            preco = GetPreco(tag);
            preco2 = GetPreco2(tag);

            // verifica pode vender
            BusVendaResult rvr = PodeVender((BusBotTag)tag);
            ((BusBotTag)tag).rvr = rvr;
            // A null result counts as sellable. Blocked passes keep the default colours, while any
            // other failure turns the disable colour black and the price salmon. Both clear the
            // price, show the error and disable the button.
            if (rvr != null && !rvr.IsOk())
            {
                switch (rvr.Result)
                {
                    case BusVendaResult.Results.PassesBloqueados:
                        preco = "";
                        mensagem = rvr.GetErrorMsg();
                        break;
                    default:
                        disableColor = Color.Black;
                        preco = "";
                        precoColor = Color.Salmon;
                        mensagem = rvr.GetErrorMsg();
                        break;
                }
                enabled = false;
            }
            else if (bot.Mensagem != "")
            {
                mensagem = "";
            }

            bot.Mensagem = mensagem;
            bot.Text = text;
            bot.Preco = preco;
            bot.Preco2 = preco2;
            bot.PrecoColor = precoColor;
            bot.DisableColor = disableColor;
            bot.Enabled = enabled;

        }

        /// <summary>
        /// A missing tag or item counts as sellable. Passes go through CanSellBilhete and pass
        /// periods through CanSell with the POS session; other items, such as zones, return null.
        /// </summary>
        private BusVendaResult PodeVender(BusBotTag tag)
        {
            if (tag == null) return BusVendaResult.Ok();
            if (tag.Tag == null) return BusVendaResult.Ok();
            if (tag.Tag is BusPasse) return Pos.Bus.CanSellBilhete(((BusPasse)tag.Tag).Utilizador, (BusPasse)tag.Tag);
            if (tag.Tag is BusPeriodoPasse) return Pos.Bus.CanSell(((BusPeriodoPasse)tag.Tag).Utilizador, (BusPeriodoPasse)tag.Tag,frmMain.Session);
            return null;
        }
    }
}
