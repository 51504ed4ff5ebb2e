/*
 * Builds the page bar at the bottom of the POS desktop. It has an animated title strip that shows
 * the selected page's name, and a horizontally scrolling row of square buttons, one per product
 * page, restaurant room, takeaway page or special page (meals, menus, bus, parking). InitPanel
 * only creates the controls and their fixed sizes, and RefreshBots fills the button strip;
 * positions come from ResizePanel, so it must run after construction and after each refresh. A
 * click is routed through each button's BotTag: page buttons go to SelectPage, which starts the
 * name animation and hands the page to frmMain.ProductPageSelected. Arrow buttons change scrollX0,
 * and a timer then slides the strip to match. The lookup and show/hide helpers all walk
 * bots.Controls and read each button's tag, so they depend on RefreshBots having put only tagged
 * page buttons there.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using QuabeLor.Strings;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE.POS;
using QuabeLor.Business.SIGE3.POS.Paginas;
using QuabeLor.Business.Restaurantes;

using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.SIGE3.POS.App.Components;
using MioApp = QuabeLor.Business.MioApplication;
using MioAppSIGE = QuabeLor.Business.MioApplication.SIGE;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    /// <summary>
    /// Bottom bar panel. It holds the title strip (panelName/panelLabel/labelName) and the page
    /// area (panelPages, then panelPagesScroll with two arrows and the clipping window panelbots
    /// around the sliding strip bots).
    /// </summary>
    internal class PageSelector : POSPanel
    {
        /// <summary>
        /// Owning form; used here only to reach the desktop panel. Mode, session, user and active
        /// state are read through frmMain's static members.
        /// </summary>
        frmMain main;

        QuabeLor.Forms.Containers.MioPanel _p;

        /// <summary>
        /// Drives the title swap animation. It is created on first use in NameScroll with a 10 ms
        /// interval and switches itself off when the label is back at the top.
        /// </summary>
        System.Windows.Forms.Timer timerNameScroll;

        /// <summary>
        /// número de passos do scroll de transição da nova página
        /// </summary>
        int nameScrollSteps = 5;

        /// <summary>
        /// novo nome da página
        /// </summary>
        string newName;

        /// <summary>
        /// indica se o nome deve aparecer pela “porta de cima”
        /// </summary>
        private bool nameScrollUp;

        /// <summary>
        /// número de passos do scroll das páginas
        /// </summary>
        int scrollSteps = 10;

        /// <summary>
        /// tamanho de cada botão
        /// </summary>
        int botSize = 75;

        /// <summary>
        /// margem entre botões
        /// </summary>
        int botMargin = 5;

        /// <summary>
        /// indica se existe mais do que uma página
        /// </summary>
        private Boolean scrollActive;

        /// <summary>
        /// posição do scroll de transição de página
        /// </summary>
        private int scrollX0;

        /// <summary>
        /// Drives the page strip slide. It is created on first use in ScrollRun with a 20 ms
        /// interval and switches itself off once bots.Left reaches the target for scrollX0.
        /// </summary>
        System.Windows.Forms.Timer timerScroll;

        /// <summary>
        /// Lista de páginas do Ponto de Venda
        /// </summary>
        QuabeLor.Business.SIGE3.POS.Paginas.POSPaginaList pages;

        /// <summary>
        /// contador de botões
        /// </summary>
        int botCount;

        /// <summary>
        /// Set only when RefeicoesComponentes was on during the last RefreshBots, and read by
        /// GetMenuEmentas and SelectPaginaInicial. RefreshBots never sets it back to null.
        /// </summary>
        MioBotaoPOS BotaoMenuEmentas;

        /// <summary>
        /// botão de refeições
        /// </summary>
        MioBotaoPOS BotaoRefeicoes;
        /// <summary>
        /// Set only when BusShow was on during RefreshBots; SelectPaginaInicial reads its tag for
        /// the -2 start page.
        /// </summary>
        MioBotaoPOS BotaoBus;
        /// <summary>
        /// Set only when parking is shown and used; SelectPaginaInicial uses it for the -4 start
        /// page.
        /// </summary>
        MioBotaoPOS BotaoParquepre;
        /// <summary>
        /// Set only when parking is shown and used; SelectPaginaInicial uses it for the -3 start
        /// page.
        /// </summary>
        MioBotaoPOS BotaoParquepos;
        MioBotaoPOS BotaoMenuConsumo;

        /// <summary>
        /// Sizes the bar from the main form's constants, adds it to the desktop panel and builds
        /// every child control and page button through InitPanel.
        /// </summary>
        public PageSelector(frmMain main)
        {
            this.main = main;
            // Full main width minus a margin on each side, e.g. 1024 - 2*10 = 1004 if Margin were
            // 10.
            Width = frmMain.MainWidth - frmMain.Margin * 2;
            InitPanel();
        }

        /// <summary>
        /// Re-evaluates enabled state: the arrows follow frmMain.Active, and each page button
        /// follows its own test callback and frmMain.Active.
        /// </summary>
        internal void RunTester()
        {
            TestPanelPagesScroll();
            TestBots();
        }

        #region painel

        /// <summary>
        /// Fixed 135 px height, sitting just above the status bar. The name strip is built before
        /// the page area, and the page area's construction ends in RefreshBots, so the buttons
        /// exist once this returns.
        /// </summary>
        private void InitPanel()
        {
            Height = 135;
            Left = frmMain.Margin;
            // Stacks the bar above the status bar with one margin gap, e.g. 768 - 30 - 10 - 135 =
            // 593 for a 768 high form with a 30 px status bar and 10 px margin.
            Top = frmMain.MainHeigth - frmMain.StatusBarHeigth - frmMain.Margin - Height;

            // The bar adds itself to the desktop panel, so callers only construct it.
            main.GetPanelDesktop().Controls.Add(this);

            InitPanelName();
            InitPanelPages();
        }

        /// <summary>
        /// Re-lays out everything for the current desktop width. Unlike InitPanel, Top here does
        /// not subtract frmMain.Margin, so after a resize the bar sits Margin pixels lower.
        /// </summary>
        internal void ResizePanel()
        {
            Width = main.GetPanelDesktop().Width - 20;
            Height = 135;
            Left = frmMain.Margin;
            Top = frmMain.MainHeigth - frmMain.StatusBarHeigth - Height;

            // Name strip first, then the page area; each Resize step cascades to its children.
            ResizePanelName();
            ResizePanelPages();
        }

        #region nome das páginas

        /// <summary>
        /// Full-width strip that clips panelLabel, so the label disappears while it slides down
        /// during a name change.
        /// </summary>
        POSPanel panelName;
        /// <summary>
        /// Holds the title background image; its size is fixed to that image.
        /// </summary>
        POSPanel panelLabel;

        /// <summary>
        /// Creates the strip and its label panel; sizes and positions are left to ResizePanelName.
        /// </summary>
        private void InitPanelName()
        {
            panelName = new POSPanel();
            Controls.Add(panelName);

            InitPanelLabel();
        }

        private void ResizePanelName()
        {
            panelName.Left = 0;
            panelName.Top = 0;
            panelName.Width = Width;
            // Strip height matches the label panel, which is the background image height, so only
            // the resting position of the label is visible.
            panelName.Height = panelLabel.Height;

            ResizePanelLabel();
        }

        private void InitPanelLabel()
        {
            // Size is taken from the background image so the image is shown unscaled.
            panelLabel = new POSPanel();
            panelLabel.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSPageTitleBG;
            panelLabel.Height = QuabeLor.SIGE3.POS.App.Properties.Resources.POSPageTitleBG.Height;
            panelLabel.Width = QuabeLor.SIGE3.POS.App.Properties.Resources.POSPageTitleBG.Width;
            panelName.Controls.Add(panelLabel);

            InitLabelName();
        }

        private void ResizePanelLabel()
        {
            // Centres the title image horizontally, e.g. (1000 - 400) / 2 = 300.
            panelLabel.Left = (panelName.Width - panelLabel.Width) / 2;
            panelLabel.Top = 0;

            ResizeLabelName();
        }

        /// <summary>
        /// Prefixes the page name with the selected cost centre's description, e.g. "Bar" and
        /// "Bebidas" give "Bar-Bebidas". The text is only stored in newName here; the label changes
        /// halfway through the animation.
        /// </summary>
        private void SetName(string nome)
        {
            if (frmMain.CentroCustoSelected != null)
                newName = frmMain.CentroCustoSelected.Descricao + "-" + nome;
            else
                newName = nome;

            NameScroll();
        }

        /// <summary>
        /// faz um scroll de transição da nova página
        /// </summary>
        private void NameScroll()
        {
            // Created once, so the Tick handler is attached only once however many times a name is
            // set.
            if (timerNameScroll == null)
            {
                timerNameScroll = new System.Windows.Forms.Timer();
                timerNameScroll.Interval = 10;
                timerNameScroll.Tick += new EventHandler(timerNameScroll_Tick);
            }
            // Always restarts in the downward phase, so a new name set during an animation
            // continues down from the current position before swapping text.
            nameScrollUp = false;
            timerNameScroll.Enabled = true;
        }

        /// <summary>
        /// Two phases moving by Height / nameScrollSteps per tick. With a 50 px label the step is
        /// 10: Top goes 10, 20, ..., 60, and past 50 the text is swapped while hidden. Then it
        /// climbs back 50, 40, ..., 0 and the timer stops.
        /// </summary>
        private void timerNameScroll_Tick(object sender, EventArgs e)
        {
            if (!nameScrollUp)
            {
                panelLabel.Top += panelLabel.Height / nameScrollSteps;
                // Strictly greater, so the swap only happens once the label is entirely below the
                // clipping strip.
                if (panelLabel.Top > panelLabel.Height)
                {
                    labelName.Text = newName;
                    nameScrollUp = true;
                }
            }
            else
            {
                panelLabel.Top -= panelLabel.Height / nameScrollSteps;
                if (panelLabel.Top <= 0)
                {
                    // Clamps to 0 because the step need not divide the distance exactly and the
                    // last step can overshoot above the strip.
                    panelLabel.Top = 0;
                    timerNameScroll.Enabled = false;
                }
            }
        }

        Label labelName;

        /// <summary>
        /// inicializa o label do nome da página
        /// </summary>
        private void InitLabelName()
        {
            // Size is not set here; ResizeLabelName fits it inside panelLabel after layout.
            labelName = new Label();
            labelName.Font = new Font("Arial", 15, FontStyle.Bold);
            labelName.ForeColor = Color.White;
            labelName.BackColor = System.Drawing.Color.Transparent;
            labelName.AutoSize = false;
            labelName.TextAlign = ContentAlignment.MiddleLeft;
            panelLabel.Controls.Add(labelName);
        }
        /// <summary>
        /// reposiciona o label do nome da página
        /// </summary>
        private void ResizeLabelName()
        {
            // Fixed 60 px inset on both sides and 10 px from the top, e.g. a 400 px image gives a
            // 280 px wide label.
            labelName.Left = 60;
            labelName.Top = 10;
            labelName.Width = panelLabel.Width - labelName.Left * 2;
            labelName.Height = panelLabel.Height - labelName.Top;
        }
        #endregion

        #region selecção das páginas

        /// <summary>
        /// Area below the title strip, holding the arrows and the sliding page buttons.
        /// </summary>
        POSPanel panelPages;

        /// <summary>
        /// Creates the page area with a border and builds the scroll row, which in turn builds the
        /// buttons.
        /// </summary>
        private void InitPanelPages()
        {
            panelPages = new POSPanel();
            panelPages.drawBorderLine = true;
            Controls.Add(panelPages);

            InitPanelPagesScroll();
        }

        private void ResizePanelPages()
        {
            panelPages.Left = 0;
            // Starts right below the title strip; the image height is the same value used for
            // panelLabel and panelName.
            panelPages.Top = QuabeLor.SIGE3.POS.App.Properties.Resources.POSPageTitleBG.Height;
            panelPages.Width = Width;
            // Takes the rest of the 135 px bar below the title image.
            panelPages.Height = Height - panelPages.Top;

            ResizePanelPagesScroll();
        }

        #region scrollPanel

        /// <summary>
        /// One button-high row: previous arrow at the left, the panelbots window in the middle,
        /// next arrow at the right.
        /// </summary>
        POSPanel panelPagesScroll;
        MioBotaoPOS botPagePrev;
        MioBotaoPOS botPageNext;

        /// <summary>
        /// Resets the scroll index. The arrows are made with the NewBot overload that passes slot
        /// 99, so they are neither counted in botCount nor auto-positioned, and they live in this
        /// row rather than in the bots strip.
        /// </summary>
        private void InitPanelPagesScroll()
        {
            scrollX0 = 0;

            panelPagesScroll = new POSPanel();
            panelPagesScroll.Height = botSize;

            // Arrows must exist before InitPanelBots because ResizePanelPagesScroll positions
            // them; their tags make bot_Click call ScrollLeft and ScrollRight.
            botPagePrev = NewBot(panelPagesScroll, QuabeLor.SIGE3.POS.App.Properties.Resources.POSScrollLeft75, new BotTag(BotTag.Tipos.Prev));
            botPageNext = NewBot(panelPagesScroll, QuabeLor.SIGE3.POS.App.Properties.Resources.POSScrollRight75, new BotTag(BotTag.Tipos.Next));

            panelPages.Controls.Add(panelPagesScroll);

            InitPanelBots();
        }

        private void ResizePanelPagesScroll()
        {
            // 10 px inset on each side within the page area, vertically centred.
            panelPagesScroll.Left = 10;
            panelPagesScroll.Top = (panelPages.Height - panelPagesScroll.Height) / 2;
            panelPagesScroll.Width = panelPages.Width - 20;

            botPagePrev.Location = new Point(0, 0);
            // Right-aligns the next arrow against the row's right edge.
            botPageNext.Location = new Point(panelPagesScroll.Width - botPageNext.Width, 0);

            // ResizePanelBots computes scrollActive, so arrow visibility is only set after it.
            ResizePanelBots();

            botPageNext.Visible = scrollActive;
            botPagePrev.Visible = scrollActive;
        }

        /// <summary>
        /// Teste de disponibilidade das páginas
        /// </summary>
        private void TestPanelPagesScroll()
        {
            // Arrows are only usable while the main form is active.
            botPagePrev.Enabled = frmMain.Active;
            botPageNext.Enabled = frmMain.Active;
        }

        /// <summary>
        /// Inicia o scroll das páginas para a esquerda
        /// </summary>
        private void ScrollLeft()
        {
            // scrollX0 counts buttons, not pixels. Moving left goes back one full window of
            // buttons and clamps at 0, e.g. with 4 per window, 6 becomes 2 and 3 becomes 0.
            scrollX0 -= GetBotsPerPage();
            if (scrollX0 < 0) scrollX0 = 0;
            ScrollRun();
        }

        /// <summary>
        /// Inicia o scroll das páginas para a direita
        /// </summary>
        private void ScrollRight()
        {
            // Moves forward one window and clamps so the last window is full, e.g. 10 buttons with
            // 4 per window go 0, 4, then 6. When every button fits, ScrollX0Max is negative, but
            // the arrows are hidden in that case.
            scrollX0 += GetBotsPerPage();
            if (scrollX0 > ScrollX0Max()) scrollX0 = ScrollX0Max();
            ScrollRun();
        }

        /// <summary>
        /// devolve o máximo X0
        /// </summary>
        /// <returns></returns>
        private int ScrollX0Max()
        {
            // Index of the first button in the last full window, e.g. 10 - 4 = 6.
            return botCount - GetBotsPerPage();
        }

        /// <summary>
        /// inicia o scroll rapidinho
        /// </summary>
        private void ScrollRun()
        {
            // Created once, so a single Tick handler is attached.
            if (timerScroll == null)
            {
                timerScroll = new System.Windows.Forms.Timer();
                timerScroll.Interval = 20;
                timerScroll.Tick += new EventHandler(timerScroll_Tick);
            }
            // Enabling a running timer keeps it going; each tick recomputes the target from
            // scrollX0, so a click during a slide just retargets it.
            timerScroll.Enabled = true;
        }

        private void timerScroll_Tick(object sender, EventArgs e)
        {
            // Target Left of the strip in pixels: the scroll index times the button pitch,
            // negated. For example, 6 * (75 + 5) = 480 gives -480.
            int x1 = -(scrollX0 * (botSize + botMargin));
            // Fixed step of one tenth of the visible window width, so a full window slide takes
            // about scrollSteps ticks, e.g. 795 / 10 = 79 px.
            int fator = panelbots.Width / scrollSteps;

            // se tem de andar para a esquerda
            if (bots.Left > x1)
            {
                // Steps left and clamps to the target so the slide never overshoots.
                bots.Left -= fator;
                if (bots.Left < x1)
                    bots.Left = x1;
            }
            else
            {
                // Also runs when already at the target; the step is then undone by the clamp
                // below, leaving no net movement.
                bots.Left += fator;
                if (bots.Left > x1)
                    bots.Left = x1;
            }

            // Clamping makes exact equality reachable, so the timer stops on the tick that lands
            // on the target.
            timerScroll.Enabled = (bots.Left != x1);
        }

        #region pages

        /// <summary>
        /// Clipping window showing a whole number of buttons between the arrows.
        /// </summary>
        POSPanel panelbots;
        /// <summary>
        /// Strip holding every page button at fixed slots; scrolling moves its Left inside
        /// panelbots.
        /// </summary>
        POSPanel bots;

        /// <summary>
        /// bots is created by the first RefreshBots call, so it can only be added to the window
        /// after that call.
        /// </summary>
        private void InitPanelBots()
        {
            panelbots = new POSPanel();
            panelbots.Top = 0;
            panelbots.Height = botSize;
            panelPagesScroll.Controls.Add(panelbots);

            RefreshBots();
            panelbots.Controls.Add(bots);
        }

        private void ResizePanelBots()
        {
            // Space between the arrows is the row width minus an arrow plus margin on each side,
            // e.g. 980 - 2*80 = 820 gives 820 / 80 = 10 buttons.
            int cabem = GetBotsPerPage(panelPagesScroll.Width - (botMargin + botSize) * 2);
            // n buttons with gaps only between them: 10 * 75 + 5 * 9 = 795.
            panelbots.Width = cabem * botSize + botMargin * (cabem - 1);

            // Scrolling is needed when the strip is wider than the window. The strip is at least
            // as wide as the last button's right edge, because NewBot only ever widens it.
            scrollActive = (panelbots.Width < bots.Width - botMargin);
            // Without scrolling, the window shrinks to the strip so the row can be centred.
            if (!scrollActive) panelbots.Width = bots.Width;

            // Centres the window between the arrows.
            panelbots.Left = (panelPagesScroll.Width - panelbots.Width) / 2;

            // Puts the strip back at Left 0; scrollX0 is not changed here, so the next arrow click
            // works from the index it already had.
            ResizeBots();
        }

        /// <summary>
        /// recalcula os botões
        /// </summary>
        private void RefreshBots()
        {
            // On a refresh, only the button controls are removed and the same panel is reused. The
            // restaurant room buttons are built again each time, in the first slots.
            botCount = 0;
            // Walks backwards because RemoveAt shifts later indices. The exact type test removes
            // only MioBotaoPOS controls. bots.Width is not reduced, so the strip keeps its
            // previous width.
            if (bots != null)
            {
                for (int b = bots.Controls.Count - 1; b >= 0; b--)
                    if (bots.Controls[b].GetType().Equals(typeof(MioBotaoPOS)))
                        bots.Controls.RemoveAt(b);
            }
            else
                bots = new POSPanel();
            // In restaurant mode the rooms take the first slots, which makes a room the first page
            // for GetFirstPage and GetRestauranteDefault.
            if (frmMain.Mode == Modos.Restaurante)
            {
                // Rooms configured for this computer; each button gets the room's text, image and
                // colour and uses BotTester as its enable test.
                RestauranteSalaList salas = RestauranteSalaList.GetByPosto(Sige3AppBase.Database, Sige3AppBase.Info.Computer);

                for (int i = 0; i < salas.Count; i++)
                    NewBot(bots,
                        salas[i].TextoBotao,
                        salas[i].ImagemBmp,
                        new BotTag(new Page(salas[i]), BotTester),
                     salas[i].Color
                        );

                bots.Height = botSize;
            }

            // Product pages configured for this computer, kept in the pages field.
            pages = POSPaginaList.SelectByPosto(Sige3AppBase.Database, Sige3AppBase.Info.Computer);

            // With several entities in one database, pages belonging to other entities are
            // dropped.
            if (MioAppSIGE.Sistema.Params.MultiEntidadeEmBaseDadosUnica && Sige3AppBase.Database.EntidadeActual != null)
                pages.RemoveAll(p => p.refEntidade != Sige3AppBase.Database.EntidadeActual.ID);

            // Narrows the list by passing the list's Filter method a predicate matching the
            // selected cost centre.
            if (frmMain.CentroCustoSelected != null)
                pages.Filter(p => p.refCentroCusto == frmMain.CentroCustoSelected.ID);

            // The three takeaway buttons come after any rooms and before the configured pages;
            // they use the default green background.
            if (frmMain.IsPosTakeaway())
            {
                NewBot(bots,
                (MioResources.Agenda),
                  QuabeLor.SIGE3.POS.App.Properties.Resources.Take_Away,
                  new BotTag(new Page(Page.Tipos.takeawayagenda), BotTester));
                NewBot(bots,
                (MioResources.Bebidas),
                  QuabeLor.SIGE3.POS.App.Properties.Resources.Bebidas,
                  new BotTag(new Page(Page.Tipos.takeawaybebidas), BotTester));
                NewBot(bots,
                (MioResources.Acompanha),
                  QuabeLor.SIGE3.POS.App.Properties.Resources.Complementos,
                  new BotTag(new Page(Page.Tipos.takeawayacompanhamentos), BotTester));

            }
            // Configured pages follow in list order, each with its own colour.
            for (int i = 0; i < pages.Count; i++)
                NewBot(bots,
                  pages[i].TextoBotao,
                  pages[i].ImagemBmp,
                  new BotTag(new Page(pages[i]), BotTester),
                  pages[i].Color
                );

            // Special buttons always come last, in this order: meals, menus, bus, prepaid parking,
            // postpaid parking. Each is added only when its parameter allows.
            AddBotRefeicoes();
            AddMenuEmentas();
            AddBotBus();
            AddBotParquePre();
            AddBotParquePos();

            // Strip height equals one button; width has already grown to the last button's right
            // edge.
            bots.Height = botSize;
        }

        private void AddBotRefeicoes()
        {
            // Meals are checked per cost centre, with 0 used when none is selected.
            if (MioAppSIGE.POS.Params.MostarRefeicoes(frmMain.CentroCustoSelected == null ? 0 : frmMain.CentroCustoSelected.ID))
            {
                // With several entities in one database, the meals button also needs a meals
                // entity configured; otherwise the parameter check above is enough.
                if (MioAppSIGE.Sistema.Params.MultiEntidadeEmBaseDadosUnica && MioAppSIGE.Sistema.Params.EntidadeRefeicoes != null)
                {
                    BotaoRefeicoes = NewBot(bots,
                        (MioResources.Refeicoes),
                        QuabeLor.SIGE3.POS.App.Properties.Resources.POSRefeicoes,
                        new BotTag(new Page(Page.Tipos.refeicoes), BotTester));
                }
                else if (!MioAppSIGE.Sistema.Params.MultiEntidadeEmBaseDadosUnica)
                {
                    BotaoRefeicoes = NewBot(bots,
                        (MioResources.Refeicoes),
                        QuabeLor.SIGE3.POS.App.Properties.Resources.POSRefeicoes,
                        new BotTag(new Page(Page.Tipos.refeicoes), BotTester));
                }
            }
        }

        private void AddMenuEmentas()
        {
            // Shown only when meal components are enabled; the field keeps the button for
            // GetMenuEmentas.
            if (MioAppSIGE.POS.Params.RefeicoesComponentes)
                BotaoMenuEmentas = NewBot(bots, ((MioResources.Menus)), QuabeLor.SIGE3.POS.App.Properties.Resources.Menu2, new BotTag(new Page(Page.Tipos.MenuEmentas), BotTester));
        }

        private void AddBotBus()
        {
            if (MioAppSIGE.POS.Params.BusShow)
                BotaoBus = NewBot(bots, ((MioResources.Autocarros)), QuabeLor.SIGE3.POS.App.Properties.Resources.POSBusButton4, new BotTag(new Page(Page.Tipos.bus), BotTester));
        }

        private void AddBotParquePre()
        {
            // Prepaid and postpaid parking share the same condition, so both appear or neither
            // does.
            if (MioAppSIGE.POS.Params.POSParqueShow && MioApp.Params.UsaParque)
                BotaoParquepre = NewBot(bots, ((MioResources.Parque)) + " - " + ((MioResources.PrePago)), QuabeLor.SIGE3.POS.App.Properties.Resources.btn_pre_pago, new BotTag(new Page(Page.Tipos.parquepre), BotTester));
        }

        private void AddBotParquePos()
        {
            if (MioAppSIGE.POS.Params.POSParqueShow && MioApp.Params.UsaParque)
                BotaoParquepos = NewBot(bots, ((MioResources.Parque)) + " - " + ((MioResources.PosPago)), QuabeLor.SIGE3.POS.App.Properties.Resources.btn_pos_pago, new BotTag(new Page(Page.Tipos.parquepos), BotTester));
        }

        /// <summary>
        /// ressincroniza os botões
        /// </summary>
        private void ResizeBots()
        {
            // Only the position is reset; the strip's width stays as RefreshBots left it.
            bots.Left = 0;
            bots.Top = 0;
        }

        /// <summary>
        /// Testa a disponibilidade dos botões, forçando-os a refresh indirectamente 
        /// </summary>
        private void TestBots()
        {
            // en is only reassigned when a button has a test callback, so a button without one
            // takes the previous button's result, and false for the first. Every control is cast
            // to MioBotaoPOS, so the strip must hold nothing else.
            bool en = false;
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                MioBotaoPOS bot = (MioBotaoPOS)bots.Controls[i];

                if (bot.Tag != null)
                {
                    BotTag tag = (BotTag)bot.Tag;

                    if (tag.OnTest != null)
                        en = tag.OnTest(tag);
                }

                // A button is enabled only when its test passes and the main form is active.
                bot.Enabled = en && frmMain.Active;
            }
        }

        private int GetBotsPerPage()
        {
            // Adds one margin because n buttons span n*80 - 5 px, e.g. (795 + 5) / 80 = 10.
            return GetBotsPerPage(panelbots.Width + botMargin);
        }

        private int GetBotsPerPage(int width)
        {
            // Integer division, so a partial button does not count, e.g. 819 / 80 = 8.
            return width / (botSize + botMargin);
        }

        private MioBotaoPOS NewBot(POSPanel panel, Bitmap back, BotTag tag)
        {
            // Slot 99 is the marker for not placing the button and not counting it; the arrow
            // buttons use it.
            return NewBot(99, panel, "", back, tag, Color.Green);
        }

        private MioBotaoPOS NewBot(POSPanel panel, string texto, Bitmap back, BotTag tag)
        {
            // Slot -1 means the next free slot, botCount.
            return NewBot(-1, panel, texto, back, tag, Color.Green);
        }

        private MioBotaoPOS NewBot(POSPanel panel, string texto, Bitmap back, BotTag tag, System.Drawing.Color corfundo)
        {
            return NewBot(-1, panel, texto, back, tag, corfundo);
        }

        private MioBotaoPOS NewBot(int x, POSPanel panel, string texto, Bitmap back, BotTag tag)
        {
            return NewBot(x, panel, texto, back, tag, Color.Green);
        }

        /// <summary>
        /// Creates a square button, places it by slot when x is below 99, and wires its tag and
        /// click handler. Slot s is placed at Left s*(botSize + botMargin).
        /// </summary>
        private MioBotaoPOS NewBot(int x, POSPanel panel, string texto, Bitmap back, BotTag tag, System.Drawing.Color corfundo)
        {
            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Size = new Size(botSize, botSize);
            // Without an image, the colour is used only when BotaoBackColor is set; otherwise
            // corfundo is ignored.
            if (back == null)
            {
                if (MioAppSIGE.POS.Params.BotaoBackColor)
                {
                    bot.Image = null;
                    bot.BackColor = corfundo;
                }
            }
            else
            {
                bot.Image = back;
            }
            bot.Text = texto;
            // Any x below 99 places the button; -1 becomes botCount, and an explicit slot still
            // increments botCount.
            if (x < 99)
            {
                if (x == -1) x = botCount;
                // Slot 3 gives Left 3 * 80 = 240.
                bot.Left = x * (botSize + botMargin);
                // Grows the container so the new button fits, which is how bots.Width tracks the
                // last button's right edge.
                if (panel.Width < bot.Right) panel.Width = bot.Right;
                botCount++;
            }
            bot.Tag = tag;
            // All buttons share one handler, which dispatches on the tag.
            bot.Click += new EventHandler(bot_Click);
            panel.Controls.Add(bot);
            return bot;
        }

        /// <summary>
        /// clique em um botão
        /// </summary>
        private void bot_Click(object sender, EventArgs e)
        {
            // Buttons without a tag do nothing. Page tags select, and Prev and Next scroll by one
            // window.
            MioBotaoPOS bot = (MioBotaoPOS)sender;
            if (bot.Tag == null) return;

            BotTag tag = (BotTag)bot.Tag;

            switch (tag.Tipo)
            {
                case BotTag.Tipos.Page:
                    SelectPage(tag.Page);
                    break;
                case BotTag.Tipos.Prev:
                    ScrollLeft();
                    break;
                case BotTag.Tipos.Next:
                    ScrollRight();
                    break;
            }
        }

        /// <summary>
        /// Enable test stored in page tags. Meals, bus, both parking pages and menus defer to
        /// frmMain's CanShow checks; tags without a page, restaurant rooms and all other pages are
        /// always enabled.
        /// </summary>
        private bool BotTester(object sender)
        {
            BotTag info = (BotTag)sender;

            if (info.Page == null) return true;
            else if (info.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes) return frmMain.CanShowRefeicoes();
            else if (info.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.bus) return frmMain.CanShowBus();
            else if (info.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepre) return frmMain.CanShowParque();
            else if (info.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepos) return frmMain.CanShowParque();
            else if (info.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.MenuEmentas) return frmMain.CanShowMenuEmentas();
            else if (info.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.Restaurante) return true;
            else return true;
        }

        #endregion

        #endregion
        #endregion

        #endregion
        /// <summary>
        /// selecciona uma página
        /// </summary>
        public void SelectPage(QuabeLor.SIGE3.POS.App.ProductPages.Page page)
        {
            // Null is ignored, e.g. when GetFirstPage finds no buttons.
            if (page == null)
                return;

            // The title animation starts before the checks below, so the name changes even when
            // they return without selecting the page.
            SetName(page.Nome);

            if (MioAppSIGE.Params.Integracoes.IntegracaoSIGAActiva)
            {
                // With the SIGA integration active, a user whose SIGA profile cannot book meals
                // gets an error instead of the meals page.
                if (frmMain.Utilizador != null && frmMain.Utilizador.SIGA != null && !frmMain.Utilizador.SIGA.PodeMarcarRefeicoes && page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes)
                {
                    MsgBox.ShowError(((MioResources.UtilizadorNaoPodeComprarRefeicões)));
                    return;
                }

                if (page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes)
                {
                    // With SIGA active, the meals page needs an open session; without one, nothing
                    // further happens.
                    if (frmMain.Session == null)
                        return;

                    // When RefeicoesSIGA.Open returns true the selection stops here and the page
                    // is not passed to the main form.
                    if (RefeicoesSIGA.Open(frmMain.Utilizador))
                        return;
                }
            }
            // Hands the page to the main form, which shows its products.
            frmMain.ProductPageSelected(page);
        }

        /// <summary>
        /// Selects whatever page the first button in the strip holds; nothing happens if the strip
        /// is empty.
        /// </summary>
        internal void SelectFirstPage()
        {
            SelectPage(GetFirstPage());
        }
        /// <summary>
        /// selecciona a página em que se deve começar quando é para esteja em primeiro plano por defeito
        /// </summary>
        /// <returns>true caso tenha sido activo o botão da página a activar por defeito</returns>
        internal bool SelectPaginaInicial(Page currentPage = null, bool defaultIsFirst = false)
        {
            // Returns true only when it selected a page. A current meals page that the SIGA user
            // cannot book reports an error and returns false; a current restaurant page is kept
            // and also returns false.
            if (MioAppSIGE.Params.Integracoes.IntegracaoSIGAActiva && frmMain.Utilizador != null && frmMain.Utilizador.SIGA != null && !frmMain.Utilizador.SIGA.PodeMarcarRefeicoes && currentPage != null && currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes)
            {
                MsgBox.ShowError(((MioResources.UtilizadorNaoPodeComprarRefeicões)));
                return false;
            }
            else if (currentPage != null && currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.Restaurante)
                return false;

            // A positive start page ID is used only if that page is configured for this computer.
            if (MioAppSIGE.POS.Params.PaginaInicial != null && MioAppSIGE.POS.Params.PaginaInicial.ID > 0)
            {
                POSPaginaList list = POSPaginaList.SelectByPosto(Sige3AppBase.Database, Sige3AppBase.Info.Computer);

                foreach (POSPagina t in list)
                {
                    if (t.ID == MioAppSIGE.POS.Params.PaginaInicial.ID)
                    {
                        // Goes through the POSPagina overload, which looks for a matching button.
                        // It returns true even if no button matches, e.g. when the page was
                        // removed by the entity or cost-centre filters.
                        SelectPage(MioAppSIGE.POS.Params.PaginaInicial);
                        return true;
                    }
                }
            }

            // Non-positive start IDs choose special buttons: -1 meals, -2 bus, -3 postpaid
            // parking, -4 prepaid parking, -5 menus.
            if (MioAppSIGE.POS.Params.PaginaInicial != null)
            {
                // Meals are chosen whenever there is no session and the meals button exists,
                // whatever the configured ID. They are also chosen for ID -1 when meals are shown
                // for the current cost centre.
                if ((frmMain.Session == null && BotaoRefeicoes != null)
                    || (MioAppSIGE.POS.Params.PaginaInicial.ID == -1 && MioAppSIGE.POS.Params.MostarRefeicoes(frmMain.CentroCustoSelected == null ? 0 : frmMain.CentroCustoSelected.ID)
                    && BotaoRefeicoes != null))
                {
                    SelectPage((BotaoRefeicoes.Tag as BotTag).Page);
                    return true;
                }
                else if (MioAppSIGE.POS.Params.PaginaInicial.ID == -2 && MioAppSIGE.POS.Params.BusShow)
                {
                    // Checks BusShow rather than the field, relying on RefreshBots having created
                    // BotaoBus under the same parameter.
                    SelectPage((BotaoBus.Tag as BotTag).Page);
                    return true;
                }
                else if (MioAppSIGE.POS.Params.PaginaInicial.ID == -3 && MioAppSIGE.POS.Params.POSParqueShow && BotaoParquepos != null)
                {
                    // Needs the postpaid parking button to exist as well as the parameter.
                    SelectPage((BotaoParquepos.Tag as BotTag).Page);
                    return true;
                }
                else if (MioAppSIGE.POS.Params.PaginaInicial.ID == -4 && MioAppSIGE.POS.Params.POSParqueShow && BotaoParquepre != null)
                {
                    // Needs the prepaid parking button to exist as well as the parameter.
                    SelectPage((BotaoParquepre.Tag as BotTag).Page);
                    return true;
                }
                else if (MioAppSIGE.POS.Params.PaginaInicial.ID == -5 && MioAppSIGE.POS.Params.RefeicoesComponentes)
                {
                    // Checks RefeicoesComponentes, the same parameter AddMenuEmentas uses to
                    // create BotaoMenuEmentas.
                    SelectPage((BotaoMenuEmentas.Tag as BotTag).Page);
                    return true;
                }

            }
            else
            {
                // With no start page configured, falls back to the first page when forced, when
                // there is no current page, or when the current page's feature is now switched
                // off.
                if (defaultIsFirst ||
                    currentPage == null || (
                           (currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes
                    && !MioAppSIGE.POS.Params.MostarRefeicoes(frmMain.CentroCustoSelected == null ? 0 : frmMain.CentroCustoSelected.ID))
                || (currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.bus && !MioAppSIGE.POS.Params.BusShow)
                || (currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepos && !MioAppSIGE.POS.Params.POSParqueShow)
                || (currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepre && !MioAppSIGE.POS.Params.POSParqueShow)
                || (currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.MenuEmentas && !MioAppSIGE.POS.Params.RefeicoesComponentes)
                    || currentPage.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.Restaurante
                    )
                    )
                {
                    SelectFirstPage();
                    return true;
                }
            }

            // Reached when a configured start page found no usable button, or when the current
            // page remains valid.
            return false;
        }

        private Page GetFirstPage()
        {
            // No strip or no buttons gives null, which SelectPage ignores.
            if (bots == null) return null;
            if (bots.Controls.Count == 0) return null;

            // Controls keep insertion order, so this is the first room in restaurant mode,
            // otherwise the first takeaway or configured page.
            BotTag tag = (BotTag)bots.Controls[0].Tag;

            return tag.Page;
        }

        #region utils
        /// <summary>
        /// selecciona o produto correspondente ao código de barras dado
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        internal Product SelectByBarCode(string code)
        {
            // Searches each page's products in button order and returns the first match, or null.
            // Every control must carry a tag with a page; the arrows are in panelPagesScroll, not
            // in bots.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                BotTag tag = (BotTag)bots.Controls[i].Tag;
                Product product = tag.Page.GetProducts().SelectByBarCode(code);
                if (product != null) return product;
            }
            return null;
        }

        internal Product SelectByProdutoID(long id)
        {
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                BotTag tag = (BotTag)bots.Controls[i].Tag;
                // Same search by product ID; the first page in button order that has the product
                // wins.
                Product product = tag.Page.GetProducts().SelectByProdutoID(id);
                if (product != null) return product;
            }
            return null;
        }

        /// <summary>
        /// escondre visualmente o botao das refeicoes
        /// </summary>
        internal void HideRefeicoes()
        {
            // Hides the first meals button only; its tag is still there, so ShowRefeicoes can
            // restore it.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes)
                    {
                        bots.Controls[i].Visible = false;
                        break;
                    }
                }
            }
        }

        internal void HideParque()
        {
            // Hides both parking buttons, so unlike the single-button helpers it does not stop at
            // the first match.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && (tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepos || tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepre))
                    {
                        bots.Controls[i].Visible = false;
                    }
                }
            }
        }

        internal void HideBus()
        {
            // Hides the first bus page button.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.bus)
                    {
                        bots.Controls[i].Visible = false;
                        break;
                    }
                }
            }
        }

        internal void ShowBus()
        {
            // Makes the first bus page button visible again.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.bus)
                    {
                        bots.Controls[i].Visible = true;
                        break;
                    }
                }
            }
        }

        internal void HideMenuEmentas()
        {
            // Hides the first menus button.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.MenuEmentas)
                    {
                        bots.Controls[i].Visible = false;
                        break;
                    }
                }
            }
        }

        internal void ShowMenuEmentas()
        {
            // Makes the first menus button visible again.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.MenuEmentas)
                    {
                        bots.Controls[i].Visible = true;
                        break;
                    }
                }
            }
        }

        internal void ShowParque()
        {
            // Shows both parking buttons; it scans the whole strip.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && (tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepos || tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.parquepre))
                        bots.Controls[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// Mostra visualmente o botao das refeições 
        /// </summary>
        internal void ShowRefeicoes()
        {
            // Makes the first meals button visible again.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes)
                    {
                        bots.Controls[i].Visible = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// mostra os botões das páginas que não sejam de refeições nem de restaurante
        /// </summary>
        internal void ShowProdutos()
        {
            // Only ever sets buttons visible, never hides. Besides plain product pages it also
            // shows bus, parking, menus and takeaway buttons.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                // mostrar os pontos de venda que nao sejam refeiçao e não sejam restaurante!!
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo != QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes && tag.Page.Tipo != QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.Restaurante)
                    {
                        bots.Controls[i].Visible = true;
                    }
                }
            }
        }

        internal void ShowBotoes()
        {
            // Shows every page button.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    bots.Controls[i].Visible = true;
                }
            }
        }

        internal void HideBotoes()
        {
            // Hides every page button.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    bots.Controls[i].Visible = false;
                }
            }
        }

        internal void HideProdutos()
        {
            // Default is false: product pages hidden and takeaway pages shown.
            HideProdutos(false);
        }

        internal void HideProdutos(bool takeaway)
        {
            // Product pages become visible only when takeaway is true, and the three takeaway
            // pages only when it is false. Any other button keeps its current visibility.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.produtos)
                    {
                        bots.Controls[i].Visible = takeaway;
                    }
                    else if (tag.Tipo == BotTag.Tipos.Page && (tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.takeawayacompanhamentos
                        || tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.takeawayagenda || tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.takeawaybebidas
                        ))
                    {
                        bots.Controls[i].Visible = !takeaway;
                    }
                }
            }
        }

        internal void SelectPage(QuabeLor.Business.SIGE3.POS.Paginas.POSPagina pOSPagina)
        {
            // Finds the first page button whose page wraps a POSPagina with the same ID and
            // selects it. A null argument or no match does nothing.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i] is MioBotaoPOS)
                {
                    var bot = ((bots.Controls[i] as MioBotaoPOS).Tag as BotTag);
                    if (bot != null
                        && bot.Tipo == BotTag.Tipos.Page && bot.Page != null)
                        if (pOSPagina != null && bot.Page.PosPagina != null && pOSPagina.ID == bot.Page.PosPagina.ID)
                        {
                            SelectPage(bot.Page);
                            return;
                        }
                }
            }
        }
        internal void SelectPage(QuabeLor.Business.Restaurantes.RestauranteSala sala)
        {
            // Finds the first page button whose page's room has the same ID as the given room and
            // selects it.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i] is MioBotaoPOS)
                {
                    var bot = ((bots.Controls[i] as MioBotaoPOS).Tag as BotTag);
                    if (bot != null
                        && bot.Tipo == BotTag.Tipos.Page && bot.Page != null)
                        if (sala.ID == bot.Page.Sala.ID)
                        {
                            SelectPage(bot.Page);
                            return;
                        }
                }
            }
        }
        #endregion

        internal void RefreshPages()
        {
            // Rebuilds the buttons only; layout and arrow visibility need a following ResizePanel.
            RefreshBots();
        }

        internal bool ActualizarStock()
        {
            // True when any product on a plain product page has CachedStock different from Stock.
            // The loop keeps reading the remaining products after a difference is found, without
            // changing the result.
            bool stock = false;
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.produtos)
                    {
                        ProductList list = tag.Page.GetProducts();
                        foreach (Product product in list)
                        {
                            if (product.Produto != null)
                            {
                                var cached = product.Produto.CachedStock;
                                var actual = product.Produto.Stock;

                                if (!stock)
                                { stock = cached != actual; }
                            }
                        }
                    }
                }
            }
            return stock;
        }

        internal void ShowRestaurante()
        {
            // Shows every restaurant room button.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.Restaurante)
                    {
                        bots.Controls[i].Visible = true;
                    }
                }
            }
        }

        internal QuabeLor.SIGE3.POS.App.ProductPages.Page GetRestauranteDefault()
        {
            // Returns the first restaurant room page in button order, or null when there are none.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.Restaurante)
                    {
                        return tag.Page;
                    }
                }
            }
            return null;
        }

        internal void HideByCAE(string cae)
        {
            // Every page button becomes visible only if its page's CAE equals the given code
            // exactly, so a null or unmatched code hides them all.
            for (int i = 0; i < bots.Controls.Count; i++)
            {
                if (bots.Controls[i].GetType().Equals(typeof(MioBotaoPOS)))
                {
                    BotTag tag = (BotTag)(bots.Controls[i] as MioBotaoPOS).Tag;
                    if (tag.Tipo == BotTag.Tipos.Page && tag.Page != null)
                    {
                        bots.Controls[i].Visible = tag.Page.CAE == cae;
                    }
                }
            }
        }

        internal Page GetMenuEmentas()
        {
            // Null when the menus button was never created or has no tag.
            if (BotaoMenuEmentas != null && BotaoMenuEmentas.Tag != null)
                return (BotaoMenuEmentas.Tag as BotTag).Page;

            return null;
        }

        internal void SelectRefeicoes()
        {
            // Expects the meals button to exist; it selects the page held in its tag.
            SelectPage((BotaoRefeicoes.Tag as BotTag).Page);
        }
    }
}
