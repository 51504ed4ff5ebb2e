/*
 * Lays out one screen of square product buttons in a botsPerX by botsPerY grid and pages through a
 * product list by reusing the same buttons. The first UpdateBots call, reached through
 * RefreshProducts, creates the buttons; later calls reassign products to them starting at the
 * current scroll page. When the list is longer than the grid, the top-right and bottom-right cells
 * become scroll-up and scroll-down buttons, and ChangeClicks swaps each button's click handler.
 * Product clicks go back to the owning page through IPageProductos.SelectedProduct, and
 * RefreshBots re-checks whether each product can be sold.
 */
using QuabeLor.Business;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Hardware;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.Reports;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using QuabeLor.Utils;
using NewHardwareLayer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Products
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    internal class PanelProdutos : POSPanel
    {
        /// <summary>
        /// The owning page: this panel is added to its Controls, and its Width and Height drive the
        /// layout.
        /// </summary>
        IPageProductos parent;
        QuabeLor.SIGE3.POS.App.ProductPages.ProductList products;
        /// <summary>
        /// Buttons are kept in creation order, row by row, at index row * botsPerX + column. Index
        /// botsPerX - 1 is the top-right cell and botsPerX * botsPerY - 1 is the bottom-right cell.
        /// </summary>
        List<CalteviaBotaoPOS> bots;

        /// <summary>
        /// These handlers are created once so ChangeClicks can detach them from a button before
        /// attaching another.
        /// </summary>
        EventHandler ProductClickHandler;
        EventHandler ScroolDownHandler;
        EventHandler ScroolUpHandler;

        int botSize;
        int botsPerX;
        int botsPerY;

        float r = SystemInformation.VirtualScreen.Width/SystemInformation.VirtualScreen.Height;

        /// <summary>
        /// Zero-based index of the product page being shown. ScrollUp and ScrollDown keep it
        /// between 0 and pageCount - 1.
        /// </summary>
        int scrollPage;


        public PanelProdutos(IPageProductos parent, int botsPerX, int botsPerY)
        {
            this.parent = parent;

             SetBotsPerXY(botsPerX, botsPerY);

            bots = new List<CalteviaBotaoPOS>();
            InitPanel();

        }

        /// <summary>
        /// The panel starts at a fixed 684 by 768 size until ResizePanel copies the parent's size.
        /// </summary>
        private void InitPanel()
        {
            Left = 0;
            Top = 0;
            Width = 684;
            Height = 768;
            ProductClickHandler = new System.EventHandler(ProductClick);
            ScroolDownHandler = new System.EventHandler(ScrollDown);
            ScroolUpHandler = new System.EventHandler(ScrollUp);
            parent.Controls.Add(this);
        }

        internal void ResizePanel()
        {
            Left = 0;
            Top = 0;
            if (parent == null) return;
            Width = parent.Width;
            Height = parent.Height;

            ResizeBots();

        }


        public void RefreshProducts(QuabeLor.SIGE3.POS.App.ProductPages.ProductList list)
        {
            // The panel stays hidden while the buttons are updated. UpdateBots(0) always restarts
            // the view at the first page of the new list.
            SuspendLayout();
            Visible = false;
            products = list;
            UpdateBots();
            ScrollToPage(0);
            Visible = true;

            ResumeLayout();
        }


        private void ResizeBots()
        {

            if (bots == null) return;

            CalculateBotSize();

            // Each button keeps its column and row in its ProdutoBotTag, so repositioning needs
            // only the new size and margins.
            foreach (CalteviaBotaoPOS bot in bots)
            {
                ProdutoBotTag tag = (ProdutoBotTag)bot.Tag;
                bot.Left = tag.x * (botSize + botMarginX);
                bot.Top = tag.y * (botSize + botMarginY);
                bot.Height = botSize;
                bot.Width = botSize;
                bot.Font = new System.Drawing.Font(bot.Font.FontFamily, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.TamanhoFonte);
            }

        }
        private void SetBotsPerXY(int x, int y)
        {
            // Clamping keeps at least three cells per axis. This keeps the margin divisors
            // botsPerX - 1 and botsPerY - 1 above zero and leaves the two scroll cells in separate
            // rows.
            if (x < 3) x = 3;
            if (x > 14) x = 14;
            if (y < 3) y = 3;
            if (y > 12) y = 12;
            botsPerX = x;
            botsPerY = y;
        }



        private void CalculateBotSize()
        {
            // Each axis reserves 2 px per gap, and the smaller cell size wins so the squares fit
            // both ways. Example: a width of 684 with 7 columns gives (684 - 12) / 7 = 96, and a
            // height of 768 with 6 rows gives (768 - 10) / 6 ≈ 126.3, so botSize is 96.
            decimal szx = (decimal)(base.Width - ((botsPerX - 1) * 2)) / (decimal)botsPerX;
            decimal szY = (decimal)(base.Height - ((botsPerY - 1) * 2)) / (decimal)botsPerY;
            decimal min = Math.Min(szx, szY);
            
            botSize = (int)(min);
        }

        private int botMarginX
        {
            get
            {
                // Spreads the width left over by the buttons across the gaps. In the example, (684
                // - 672) / 6 = 2.
                return ((base.Width - botSize * botsPerX)) / (botsPerX - 1);

            }
        }

        private int botMarginY
        {
            get
            {
                // The axis that did not set botSize gets wider gaps. In the example, (768 - 576) /
                // 5 = 38 after integer division.
                return ((base.Height - botSize * botsPerY)) / (botsPerY - 1);
            }
        }

        private int botsPerPage
        {
            get
            {
                return botsPerX * botsPerY;
            }
        }

        /// <summary>
        /// A list that exactly fills the grid gets no scroll buttons.
        /// </summary>
        private bool needScroll(int countBots)
        {
            return countBots > botsPerPage;
            
        }

        /// <summary>
        /// Builds one grid of buttons in row-major order. When scrolling is needed, the top-right
        /// and bottom-right cells get scroll buttons, the other cells take products in list order,
        /// and cells past the end of the list get empty buttons. page stays 0, so the panel ends
        /// one parent height tall.
        /// </summary>
        private void CreateBots()
        {
            Height = parent.Height;
            int x = 0;
            int page = 0;
            CalculateBotSize();
            CalteviaBotaoPOS newBot;
            for (int i = 0; i < botsPerY; i++)
            {
                for (int j = 0; j < botsPerX; j++)
                {
                    //sitio de scroll
                    if (needScroll(products.Count) && j == botsPerX - 1 && i == 0)
                        newBot = CreateBotScrollUp(j, i + page * botsPerY);
                    else if (needScroll(products.Count) && j == botsPerX - 1 && i == botsPerY - 1)
                        newBot = CreateBotScrollDown(j, i + page * botsPerY);
                    else if (x >= products.Count) // sem produto 
                        newBot = CreateBotNull(j, i + page * botsPerY);
                    else
                    {
                        newBot = CreateBotProduct(j, i + page * botsPerY, products[x]);
                        x++;
                    }
                    bots.Add(newBot);
                    Controls.Add(newBot);
                    newBot.Left = j * (botMarginX + botSize);
                    newBot.Top = i * (botMarginY + botSize) + page * Height;
                    newBot.Width = botSize;
                    newBot.Height = botSize;
                    newBot.Visible = true;
                }
            }
            page++;
            Height = page * pageHeigth();
            pageCount = page;
        }


        private void UpdateBots()
        {
            UpdateBots(0);
        }

        private void UpdateBots(int ScroolN)
        {
            Visible = false;
            CalteviaBotaoPOS bot;
            int b = 0;
            scrollPage = ScroolN;
            // With no child controls yet, the buttons are built here. The page count is products /
            // product cells + 1. Example: 50 products on a 7 by 6 grid need scrolling, which
            // leaves 40 product cells, so 50 / 40 + 1 = 2 pages.
            if (Controls.Count == 0)
            {
                CreateBots();
                pageCount = (products.Count / ProductsBotsPerPage()) + 1;
                return;
            }
            QuabeLor.SIGE3.POS.App.ProductPages.Product prod;
            // Later calls reuse the buttons: products from scrollPage * product cells onward go
            // into buttons b = 0, 1, 2 and so on until the buttons run out.
            for (int i = scrollPage * ProductsBotsPerPage(); i < products.Count; i++)
            {
                prod = products[i];


                bot = bots[b];
                bot.Enabled = false;
                if (needScroll(products.Count))
                {
                    // At a scroll cell, the button is blanked first and then given the scroll
                    // image, because UpdateBotProduct resets the image. The current product then
                    // moves on to the next button.
                    if (b == botsPerX - 1) //sitio de scroll
                    {
                        UpdateBotProduct(bot.Left, bot.Top, bot, null);
                        bot.Image = Resources.POSScrollUp90;;
                        bot.Enabled = true;
                        ChangeClicks(bot, ScroolUpHandler);
                        b++;
                    }
                    else if (b == botsPerX * botsPerY - 1) //sitio de scroll
                    {
                        UpdateBotProduct(bot.Left, bot.Top, bot, null);
                        bot.Image = Resources.POSScrollDown90;;
                        bot.Enabled = true;
                        ChangeClicks(bot, ScroolDownHandler);
                        b++;
                    }
                }
                // Every button is filled, and the remaining products belong to later pages.
                if (b >= bots.Count)
                {
                    pageCount = (products.Count / ProductsBotsPerPage()) + 1;
                    UpdateEmptyButtons(b);
                    Visible = true;
                    return;
                }

                bot = bots[b];

                UpdateBotProduct(bot.Left, bot.Top, bot, prod);
                bot.Visible = true;
                b++;

            }
            // Fewer products than buttons remained, so the buttons from b onward are cleared.
            UpdateEmptyButtons(b);
            Visible = true;
        }

        /// <summary>
        /// Clears each button from Index to the end, skipping the two scroll cells when scrolling,
        /// and enables every one of them.
        /// </summary>
        private void UpdateEmptyButtons(int Index)
        {
            if (bots.Count >= Index)
            {
                CalteviaBotaoPOS bot;
                for (int j = Index; j < bots.Count; j++)
                {
                    bot = bots[j];
                    if (needScroll(products.Count))
                    {
                        if (j != botsPerX - 1 && j != botsPerX * botsPerY - 1)
                        {
                            UpdateBotProduct(bot.Left, bot.Top, bot, null);

                        }
                    }
                    else
                    {
                        UpdateBotProduct(bot.Left, bot.Top, bot, null);
                    }
                    bot.Enabled = true;
                }
            }
        }

        private void ChangeClicks(CalteviaBotaoPOS bot, System.EventHandler Handler)
        {
            // Removing a handler that is not attached does nothing, so a reused button ends up
            // with only the given handler.
            bot.Click -= ProductClickHandler;
            bot.Click -= ScroolUpHandler;
            bot.Click -= ScroolDownHandler;
            bot.Click += Handler;

        }

        private int ProductsBotsPerPage()
        {
            // Two cells are reserved for scroll buttons when scrolling, so a 7 by 6 grid offers 40
            // product cells instead of 42.
            return botsPerPage - (needScroll(products.Count) ? 2 : 0);
        }

        private CalteviaBotaoPOS CreateBotScrollUp(int x, int y)
        {
            CalteviaBotaoPOS bot = CreateBotBase();
            
            bot.Image = QuabeLor.SIGE3.POS.App.Properties.Resources.POSScrollUp90;
            bot.Click += ScroolUpHandler;
            bot.Tag = new ProdutoBotTag(x, y);
            return bot;
        }

        private CalteviaBotaoPOS CreateBotScrollDown(int x, int y)
        {
            CalteviaBotaoPOS bot = CreateBotBase();
            bot.Image = QuabeLor.SIGE3.POS.App.Properties.Resources.POSScrollDown90;
            bot.Tag = new ProdutoBotTag(x, y);
            bot.Click += ScroolDownHandler;
            return bot;
        }

        private CalteviaBotaoPOS CreateBotNull(int x, int y)
        {
            CalteviaBotaoPOS bot = CreateBotBase();

            bot.Tag = new ProdutoBotTag(x, y);
            bot.Click += ProductClickHandler;
            return bot;
        }

        private CalteviaBotaoPOS CreateBotProduct(int x, int y, QuabeLor.SIGE3.POS.App.ProductPages.Product prod)
        {
            CalteviaBotaoPOS bot = CreateBotBase();
            bot.Text = prod.Texto;
            bot.Click += ProductClickHandler;
            bot.Tag = new ProdutoBotTag(x, y, prod);
            bot.Image = GetImage(prod);
            bot.BackColor = prod.BackColor;

            bot.Font = new System.Drawing.Font(bot.Font.FontFamily, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.TamanhoFonte);

            BotUpdateState(bot);
            return bot;
        }

        private CalteviaBotaoPOS UpdateBotProduct(int x, int y, CalteviaBotaoPOS bot, QuabeLor.SIGE3.POS.App.ProductPages.Product prod)
        {

            // Before a product is shown, its base price is replaced by the POS item's starting
            // price when the two differ.
            if (prod != null && prod.PosProduto != null && prod.Produto.PrecoBase != prod.PosProduto.Precoinicial)
            {
                prod.Produto.PrecoBase = prod.PosProduto.Precoinicial;
            }

            bot.Text = prod == null ? "" : prod.Texto;
            if (prod == null)
            {
                bot.Preco = "";
                bot.Preco2 = "";
            }
            ProdutoBotTag tag = (ProdutoBotTag)bot.Tag;
            // A new tag keeps the cell's grid position and points to the new product, or to null
            // for an empty cell.
            bot.Tag = new ProdutoBotTag(tag.x, tag.y, prod);
            bot.Image = GetImage(prod);
            bot.Font = new System.Drawing.Font(bot.Font.FontFamily, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.TamanhoFonte);

            // Resets the click to ProductClick. Callers that need a scroll button switch the
            // handler afterwards.
            ChangeClicks(bot, ProductClick);

            if (prod != null && prod.PosProduto != null)
            {
                bot.BackColor = prod.BackColor;
            }
            else
            {
                bot.BackColor = Color.Black;
                bot.Imagem_erro = null;
                bot.Preco = "";
                bot.Preco2 = "";
            }


            BotUpdateState(bot);
            return bot;
        }

        private int pageCount = 0;

        private Bitmap GetImage(QuabeLor.SIGE3.POS.App.ProductPages.Product prod)
        {

            // Empty cells get a new bitmap copied from GetPintas on each call.
            if (prod == null) return new Bitmap(CalteviaBotaoPOS.GetPintas());
            return prod.Imagem;
        }

        private CalteviaBotaoPOS CreateBotBase()
        {
            CalteviaBotaoPOS bot = new CalteviaBotaoPOS();
            bot.Width = botSize;
            bot.Height = botSize;
            return bot;
        }

        private void BotUpdateState(CalteviaBotaoPOS bot)
        {
            if (bot == null) return;
            ProdutoBotTag tag = (ProdutoBotTag)bot.Tag;
            QuabeLor.SIGE3.POS.App.ProductPages.Product prod = tag.Prod;
            if (prod == null) return;
            // Asks frmMain whether one unit of the product can be sold, and the tag applies the
            // result to the button.
            QuabeLor.Business.Produtos.ProdutoVendaResult res = frmMain.ProductCanBuy(1, prod);
            tag.SetCanBuy(bot, res);
        }

        private int pageHeigth()
        {
            return parent.Height;
        }
        private void ScrollUp(object sender, System.EventArgs e)
        {
            // Scrolling stops at the first page and redraws the buttons for the new page.
            if (scrollPage == 0) return;
            scrollPage--;
            UpdateBots(scrollPage);
        }

        private void ScrollDown(object sender, System.EventArgs e)
        {
            // Scrolling stops at the last page.
            if (scrollPage >= pageCount - 1) return;
            scrollPage++;
            UpdateBots(scrollPage);
        }

        private void ScrollToPage()
        {
            ScrollToPage(scrollPage);
        }

        private void ScrollToPage(int i)
        {
        }

        private void ProductClick(object sender, System.EventArgs e)
        {
            CalteviaBotaoPOS bot = (CalteviaBotaoPOS)sender;
            ProdutoBotTag tag = (ProdutoBotTag)bot.Tag;
            // Empty cells carry no product, so their clicks are ignored.
            if (tag.Prod == null ) return;
            // Composite products cannot be picked while the session is in terminal mode. The user
            // gets an info message and nothing is forwarded.
            if (((QuabeLor.Business.Produtos.tblProduto)tag.Prod.Produto).IsComposto && frmMain.Session != null && frmMain.Session.Mode == PosSession.Modes.Terminal)
            {
                MsgBox.ShowInfo(CalteviaResources.NaoPodeAdicionarStockDeCompostos);
            }
            else
             parent.SelectedProduct(tag.Prod);

        }

        /// <summary>
        /// Re-evaluates only the sale state of each button without reassigning products.
        /// </summary>
        internal void RefreshBots()
        {
            for (int i = 0; i < bots.Count; i++)
            {
                BotUpdateState(bots[i]);
            }
            return;
        }
    }
}
