/*
 * Lays out a fixed grid of square buttons, one per restaurant table, and pages through the table
 * list when it does not fit. The buttons are created once, on the first UpdateBots call. Later
 * refreshes and scrolls reuse them, changing each button's text, image, click handler and tag.
 * Each button's RestauranteBotTag keeps its grid cell and the table it shows. On a full grid, the
 * top-right and bottom-right cells become scroll-up and scroll-down buttons. A click on a table
 * button is passed to the owning PageRestaurante.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business.VendasSuspensas;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante
{
    class PanelRestaurante: POSPanel
    {
        PageRestaurante parent;
        RestauranteBotList products;

        /// <summary>
        /// Grid buttons in row-major order, so an index maps to a cell: index botsPerX-1 is the
        /// top-right cell and the last index is the bottom-right one.
        /// </summary>
        List<Button> bots;

        /// <summary>
        /// Handlers are kept in fields so ChangeClicks can unsubscribe them before attaching
        /// another, leaving each button with one click handler.
        /// </summary>
        EventHandler ProductClickHandler;
        EventHandler ScroolDownHandler;
        EventHandler ScroolUpHandler;

        int botSize;
        int botsPerX;
        int botsPerY;

        public PanelRestaurante(PageRestaurante parent, int botsPerX, int botsPerY)
        {
            this.parent = parent; SetBotsPerXY(botsPerX, botsPerY);
            this.bots = new List<Button>();
            
            InitPanel();
        }
        #region Métodos Públicos
        private void InitPanel()
        {
            this.Left = 0;
            this.Top = 0;
            // Starting size only; ResizePanel and CreateBots later take the size from the parent.
            this.Width = 684;
            this.Height = 768;

            this.ProductClickHandler = new EventHandler(ProductClick);
            this.ScroolDownHandler = new EventHandler(ScrollDown);
            this.ScroolUpHandler = new EventHandler(ScrollUp);
            
            parent.Controls.Add(this);
        }

        float r = SystemInformation.VirtualScreen.Width / SystemInformation.VirtualScreen.Height;
        internal void ResizePanel()
        {
            this.Left = 0;
            this.Top = 0;
            if (this.parent == null)
                return;
            // Takes the parent's full size, then recomputes button size and positions from the new
            // bounds.
            this.Width = parent.Width;
            this.Height = parent.Height;
            ResizeBots();
        }

        /// <summary>
        /// Hidden while the buttons are rewritten so the grid is not redrawn button by button.
        /// </summary>
        public void RefreshProducts(RestauranteBotList list)
        {
            this.SuspendLayout();
            this.Visible = false;
            this.products = list;
            UpdateBots();
            ScrollToPage(0);
            this.Visible = true;
            this.ResumeLayout();
        }
        #endregion
        #region Métodos Privados

        private void ResizeBots()
        {
            if (bots == null)
                return;
            CalculateBotSize();
            foreach (var bot in bots)
            {
                // The tag's grid cell, not the list position, decides where the button goes.
                var tag = (RestauranteBotTag)bot.Tag;
                bot.Left = tag.x * (botSize + botMarginX);
                bot.Top = tag.y * (botSize + botMarginY);
                bot.Height = botSize;
                bot.Width = botSize;
                bot.Font = new System.Drawing.Font(bot.Font.FontFamily, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.TamanhoFonte);
            }
        }

        private void SetBotsPerXY(int x, int y)
        {
            // Clamping keeps at least 3 cells per axis, so the margin properties never divide by
            // zero (botsPerX - 1 and botsPerY - 1 are at least 2).
            if (x < 3)
                x = 3;
            if (x > 14)
                x = 14;

            if (y < 3)
                y = 3;
            if (y > 12)
                y = 12;

            this.botsPerX = x;
            this.botsPerY = y;
        }

        /// <summary>
        /// Current scroll page and total page count, used by ScrollUp and ScrollDown to stay in
        /// range.
        /// </summary>
        int scrollPage = 0;
        int pageCount = 0;

        private void CalculateBotSize()
        {
            // Reserves 2 pixels between cells and keeps buttons square by taking the smaller fit.
            // Example: 684 by 768 with a 7 by 6 grid gives (684-12)/7 = 96 and (768-10)/6 =
            // 126.33, so botSize is 96.
            decimal w = (decimal)(Width - ((this.botsPerX - 1) * 2)) / (decimal)this.botsPerX;
            decimal h = (decimal)(Height - ((this.botsPerY - 1) * 2)) / (decimal)this.botsPerY;
            decimal s = Math.Min(w, h);
            botSize = (int)s;
        }

        /// <summary>
        /// Leftover space spread over the gaps, in integer pixels. With the sizes above, the X
        /// margin is (684-672)/6 = 2 and the Y margin is (768-576)/5 = 38.
        /// </summary>
        private int botMarginX
        {
            get { return (Width - (botSize * this.botsPerX)) / (this.botsPerX - 1); }
        }

        private int botMarginY
        {
            get { return (Height - (botSize * this.botsPerY)) / (this.botsPerY - 1); }
        }

        private int botsPerPage
        {
            get { return this.botsPerX * this.botsPerY; }
        }

        /// <summary>
        /// True only when the tables exceed the grid's cell count, which is when two cells are
        /// given up to scroll buttons.
        /// </summary>
        private bool needScroll(int countBots)
        {
            return countBots > (this.botsPerX * this.botsPerY);
        }

        /// <summary>
        /// Builds a single page of botsPerX by botsPerY buttons. The panel height is set from the
        /// parent first, because CalculateBotSize reads Height.
        /// </summary>
        private void CreateBots()
        {
            Height = this.parent.Height;

            var index = 0;
            var page = 0;
            CalculateBotSize();
            for (var j = 0; j < this.botsPerY; j++)
            {
                for (var i = 0; i < this.botsPerX; i++)
                {
                    Button bot;
                    // On a full grid, the top-right cell scrolls up and the bottom-right cell
                    // scrolls down. Other cells take tables in list order, and the cells left over
                    // get empty buttons.
                    if (needScroll(products.Count) && i == this.botsPerX - 1 && j == 0)
                        bot = CreateBotScrollUp(i, j + page * this.botsPerY);
                    else if (needScroll(products.Count) && i == this.botsPerX - 1 && j == this.botsPerY - 1)
                        bot = CreateBotScrollDown(i, j + page * this.botsPerY);
                    else if (index >= products.Count)
                        bot = CreateBotNull(i, j + page * this.botsPerY);
                    else
                    {
                        bot = CreateBotRestaurante(i, j + page * this.botsPerY, products[index]);
                        index++;
                    }

                    bots.Add(bot);
                    Controls.Add(bot);
                    bot.Left = i * (botMarginX + botSize);
                    bot.Top = (j * (botMarginY + botSize)) + (page * Height);
                    bot.Width = botSize;
                    bot.Height = botSize;
                    bot.Visible = true;
                }
            }
            page++;
            // With page at 1, the panel height ends up equal to the parent's height.
            Height = page * pageHeigth();
            pageCount = page;
        }

        private void UpdateBots()
        {
            UpdateBots(0);
        }

        /// <summary>
        /// Shows the slice of tables for the given scroll page. It walks the list from that page's
        /// first table and fills buttons by index.
        /// </summary>
        private void UpdateBots(int ScroolN)
        {
            Visible = false;
            
            Button bot;
            var index = 0;
            scrollPage = ScroolN;
            if (Controls.Count == 0)
            {
                CreateBots();
                // Counts pages of table cells. Example: 50 tables on a 7 by 6 grid leaves 40 table
                // cells per page, so 50/40+1 gives 2 pages.
                pageCount = products.Count / ProductsBotsPerPage() + 1;
            }
            for (var i = (scrollPage * ProductsBotsPerPage()); i < products.Count; i++)
            {
                var prod = products[i];
                bot = bots[index];
                bot.Enabled = false;
                // Before a table is placed, the two scroll cells are skipped and set up instead.
                // UpdateBotRestaurante runs first because it resets the image and click handler,
                // which are then replaced with the scroll ones.
                if (needScroll(products.Count))
                {
                    if (index == this.botsPerX - 1)
                    {
                        UpdateBotRestaurante(bot.Left, bot.Top, bot, null);
                        bot.BackgroundImage = Properties.Resources.POSScrollUp90;
                        bot.BackgroundImageLayout = ImageLayout.Stretch;
                        bot.Enabled = true;
                        ChangeClicks(bot, this.ScroolUpHandler);
                        index++;
                    }
                    else if (index == this.botsPerX * this.botsPerY - 1)
                    {
                        UpdateBotRestaurante(bot.Left, bot.Top, bot, null);
                        bot.BackgroundImage = Properties.Resources.POSScrollDown90;
                        bot.BackgroundImageLayout = ImageLayout.Stretch;
                        bot.Enabled = true;
                        ChangeClicks(bot, this.ScroolDownHandler);
                        index++;
                    }
                }
                // The last cell has been used, so the rest of the list belongs to later pages.
                if (index >= bots.Count )
                {
                    pageCount = products.Count / ProductsBotsPerPage() + 1;
                    UpdateEmptyButtons(index);
                    Visible = true;
                    return;
                }
                bot = bots[index];
                UpdateBotRestaurante(bot.Left, bot.Top, bot, prod);
                bot.Visible = true;
                index++;
            }
            UpdateEmptyButtons(index);
            Visible = true;
        }

        /// <summary>
        /// Clears every button from Index onward to an empty cell and enables it. On a full grid
        /// the two scroll cells are left as they are.
        /// </summary>
        private void UpdateEmptyButtons(int Index)
        {
            if (bots.Count >= Index)
            {
                Button bot;
                for (var i = Index; i < bots.Count; i++)
                {
                    bot = bots[i];
                    if (needScroll(products.Count))
                    {
                        if (i == this.botsPerX - 1 || i == this.botsPerX * this.botsPerY - 1)
                        { }
                        else
                        {
                            UpdateBotRestaurante(bot.Left, bot.Top, bot, null);
                        }
                    }
                    else
                    {
                        UpdateBotRestaurante(bot.Left, bot.Top, bot, null);
                    }
                    bot.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Delegates that wrap the same method on the same instance are equal. Removing the field
        /// handlers therefore also detaches the handler that UpdateBotRestaurante adds with a new
        /// EventHandler.
        /// </summary>
        private void ChangeClicks(Button bot, EventHandler Handler)
        {
            bot.Click -= this.ProductClickHandler;
            bot.Click -= this.ScroolUpHandler;
            bot.Click -= this.ScroolDownHandler;
            bot.Click += Handler;
        }

        /// <summary>
        /// Cells left for tables on one page: the full grid, less two when scroll buttons are
        /// needed.
        /// </summary>
        private int ProductsBotsPerPage()
        {
            return botsPerPage - (needScroll(products.Count) ? 2 : 0);
        }

        private Button CreateBotScrollUp(int x, int y)
        {
            var bot = CreateBotBase();
            bot.BackgroundImage = Properties.Resources.POSScrollUp90;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Click += this.ScroolUpHandler;
            bot.Tag = new RestauranteBotTag(x, y);
            return bot;
        }

        private Button CreateBotScrollDown(int x, int y)
        {
            var bot = CreateBotBase();
            bot.BackgroundImage = Properties.Resources.POSScrollDown90;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Tag = new RestauranteBotTag(x, y);
            bot.Click += this.ScroolDownHandler;
            return bot;
        }

        private Button CreateBotNull(int x, int y)
        {
            var bot = CreateBotBase();
            bot.Tag = new RestauranteBotTag(x, y);
            bot.Click += this.ProductClickHandler;
            return bot;
        }

        private Button CreateBotRestaurante(int x, int y, RestauranteBot prod)
        {
            var bot = CreateBotBase();
            // The caption is the sigla followed by the table number, for example "M" and 12 give
            // "M12".
            bot.Text = prod.Sigla + prod.Numero.ToString() ;
            bot.Click += this.ProductClickHandler;
            bot.Tag = new RestauranteBotTag(x, y, prod);
            bot.Font = new System.Drawing.Font(bot.Font.FontFamily, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.TamanhoFonte);
            BotUpdateState(bot);
            return bot;
        }

        /// <summary>
        /// Reassigns an existing button to a table, or to an empty cell when prod is null. The tag
        /// is rebuilt with the same grid cell and the new table. The x and y arguments are not
        /// read.
        /// </summary>
        private Button UpdateBotRestaurante(int x, int y, Button bot, RestauranteBot prod)
        {
            bot.Text = prod == null ? "" : prod.Sigla + prod.Numero.ToString();
            RestauranteBotTag tag = (RestauranteBotTag)bot.Tag;
            bot.Tag = new RestauranteBotTag(tag.x, tag.y, prod);
            bot.ForeColor = System.Drawing.Color.White;
            // Sets a fixed 26-point font, replacing the configured size that ResizeBots and
            // CreateBotRestaurante apply.
            bot.Font = new Font(bot.Font.FontFamily, 26f);
            ChangeClicks(bot, new EventHandler(ProductClick));
            if (prod != null)
            {
                bot.BackgroundImage = prod.GetBackImage();
                bot.BackgroundImageLayout = ImageLayout.Stretch;
            }
            else
            {
                bot.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtons;
                bot.BackgroundImageLayout = ImageLayout.Stretch;
            }
            BotUpdateState(bot);
            return bot;
        }

        private Button CreateBotBase()
        {
            var bot = new Button();
            bot.Width = botSize;
            bot.Height = botSize;
            
            return bot;
        }

        /// <summary>
        /// Enables a button only when its tag holds a table. Buttons without a table keep their
        /// current enabled state.
        /// </summary>
        private void BotUpdateState(Button bot)
        {
            if (bot == null)
                return;
            RestauranteBotTag t = (RestauranteBotTag)bot.Tag;
            RestauranteBot p = t.RestauranteBot;
            if (p == null)
                return;
            bot.Enabled = true;
        }
        #endregion
        #region Métodos PageUpDown
        private int pageHeigth()
        {
            return parent.Height;
        }

        /// <summary>
        /// Stops at the first page; otherwise moves back one page and refills the buttons.
        /// </summary>
        private void ScrollUp(object sender, EventArgs e)
        {
            if (scrollPage == 0)
                return;
            scrollPage--;
            UpdateBots(scrollPage);
        }

        /// <summary>
        /// Stops at the last counted page; otherwise moves forward one page.
        /// </summary>
        private void ScrollDown(object sender, EventArgs e)
        {
            if (scrollPage >= pageCount - 1)
                return;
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
        #endregion
        private void ProductClick(object sender, EventArgs e)
        {
            var bot = (Button)sender;
            var prodTag = (RestauranteBotTag)bot.Tag;
            // Empty cells and scroll cells carry no table, so clicks on them do nothing here.
            if (prodTag.RestauranteBot == null)
                return;

            parent.SelectedProduct(prodTag.RestauranteBot);
        }

        /// <summary>
        /// Re-enables every button that currently shows a table.
        /// </summary>
        internal void RefreshBots()
        {
            for (var i = 0; i < bots.Count; i++)
            {
                BotUpdateState(bots[i]);
            }
        }
    }

    public class RestauranteBotList : List<RestauranteBot>
    {
        public RestauranteBotList()
            : base()
        {
        }
    }

    /// <summary>
    /// Holds a button's grid column and row and the table shown. It is replaced, not changed, when
    /// a button is given a new table.
    /// </summary>
    class RestauranteBotTag
    {
        int _x;
        int _y;
        RestauranteBot _vs;

        public RestauranteBotTag(int x, int y)
        {
            this._x = x;
            this._y = y;
            this._vs = null;
        }

        public RestauranteBotTag(int x, int y, RestauranteBot vs)
        {
            this._x = x;
            this._y = y;
            this._vs = vs;
        }

        public int x
        {
            get { return this._x; }
        }

        public int y
        {
            get { return this._y; }
        }

        public RestauranteBot RestauranteBot
        {
            get { return this._vs; }
        }
    }

    /// <summary>
    /// A restaurant table: its number, sigla, room id and, optionally, a suspended sale attached to
    /// it.
    /// </summary>
    public class RestauranteBot
    {
        string _sigla;
        int _Numero;
        long _Salaid;

        public RestauranteBot(int numero, string sigla, long salaid)
        {
            _Numero = numero;
            _sigla = sigla;
            _Salaid = salaid;
        }

        public int Numero
        {
            get
            {
                return _Numero;
            }
        }

        public string Sigla
        {
            get
            {
                return _sigla;
            }
        }

        public long Salaid
        {
            get
            {
                return _Salaid;
            }
        }

        public VendaSuspensa VendaSuspensa { get; set; }

        /// <summary>
        /// Tables with a suspended sale attached get a different background from free tables.
        /// </summary>
        internal System.Drawing.Image GetBackImage()
        {
            if (this.VendaSuspensa != null)
                return QuabeLor.SIGE3.POS.App.Properties.Resources.POSDiasFimSemana;
            return QuabeLor.SIGE3.POS.App.Properties.Resources.POSBotaoDefault;
        }

        /// <summary>
        /// Returns the attached suspended sale, or builds a new one in the Suspensa state for this
        /// table, room and the current time. The new sale is not stored on the VendaSuspensa
        /// property, so each call builds a fresh object until one is assigned.
        /// </summary>
        internal VendaSuspensa GetVendaSuspensa()
        {
            if (this.VendaSuspensa != null)
                return VendaSuspensa;
            else
            {
                VendaSuspensa vs = new VendaSuspensa(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                vs.Estado = VendaSuspensaEstados.Suspensa;
                vs.NumeroMesa = Numero;
                vs.DataHora = QuabeLor.Sige3.Business.Sige3AppBase.Now;
                vs.refRestauranteSala = (int)_Salaid;
                return vs;
            }
        }
    }
}
