/*
 * Shows a point-of-sale page with two parts: the menus scheduled for the current date and meal
 * period on the left, and the components of the selected menu on the right as toggle buttons
 * grouped by type. A one-minute timer watches for a new period, stores it in
 * frmMain._refeitorioPeriodo and reloads the menu list. PanelEmentas reloads the list through
 * GetMenus, reselects the previous menu by ID, and on each repaint calls RefreshProdutos, which
 * hands PanelProdutos a new MenuAgenda built from the selected one. PanelProdutos keeps at most
 * one selected component per type and enables its add button only when every required type has a
 * choice. On add it passes the menu to frmMain.ProductSelected and reloads itself with a new copy;
 * PanelMenusBots fills the menu buttons and disables those that fail the sale or stock check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Menus;
using QuabeLor.Forms.Common;
using QuabeLor.Business.Produtos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Business;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    /// <summary>
    /// Full-size page laid over the Desktop; it owns both sub-panels and the period timer, and
    /// stays hidden until Open.
    /// </summary>
    class PageMenus : POSPanel, IPageBase
    {
        /// <summary>
        /// Loaded once at construction and sorted by HoraInicio, so the timer's Find returns the
        /// earliest-starting period that matches.
        /// </summary>
        ProdPeriodoList Periodos;

        Timer timerCheckPeriodo;
        Desktop parent;
        /// <summary>
        /// Cache behind the list property; null means the next read queries again, and GetMenus
        /// sets it back to null to force that.
        /// </summary>
        MenuAgendaList _list = null;
        PanelEmentas panelEmentas;
        PanelProdutos panelProdutos;
        /// <summary>
        /// ID of the period the timer last switched to, 0 until the first switch; the timer skips
        /// it so that it does not reload every minute while the same period lasts.
        /// </summary>
        long AutoSelectedPeriodo = 0;

        public PageMenus(Desktop parent)
        {
            Periodos = ProdPeriodoList.GetAll();
            Periodos.Sort("HoraInicio");
            this.parent = parent;
            InitPanel();
            timerCheckPeriodo = new Timer();
            timerCheckPeriodo.Tick += new EventHandler(timerCheckPeriodo_Tick);
            // 60000 ms, so the page notices the start of a new period within one minute.
            timerCheckPeriodo.Interval = 60000;
            timerCheckPeriodo.Start();
        }

        void timerCheckPeriodo_Tick(object sender, EventArgs e)
        {
            // With periods starting at 12:00 and 19:00, the 12:01 tick picks the lunch period, and
            // later ticks skip it because its ID equals AutoSelectedPeriodo, until 19:00 matches
            // the dinner period.
            Periodo periodo = Periodos.Find(p => p.IsInPeriodo(MioApplication.Now) && p.ID != AutoSelectedPeriodo);
            if (periodo != null)
            {
                AutoSelectedPeriodo = periodo.ID;
                // The shared period must be set before RefreshPage, because GetMenus reloads the
                // list with frmMain._refeitorioPeriodo.
                frmMain._refeitorioPeriodo = periodo;
                RefreshPage(null);
                // The component flows are redrawn separately, and their cached lists are dropped,
                // so any component choices are cleared.
                panelProdutos.RefreshFlows();
            }
        }

        /// <summary>
        /// Lazily queries the menus for the current date and the shared period the first time it is
        /// read after _list was cleared.
        /// </summary>
        MenuAgendaList list
        {
            get
            {
                if (_list == null)
                {
                    _list = MenuAgendaList.GetByDataPeriodo(Sige3AppBase.Now, frmMain._refeitorioPeriodo);
                }
                return _list;
            }
        }

        public void Open()
        {
            base.Visible = true;
        }

        public void Close()
        {
            base.Visible = false;
        }

        /// <summary>
        /// Returns null while the menu panel is not yet created or has nothing selected.
        /// </summary>
        public MenuAgenda GetEmenta()
        {
            if (panelEmentas == null)
                return null;
            else
                return panelEmentas.GetSelected();
        }

        internal List<object> GetMenus()
        {
            // Dropping the cache makes the list getter query again, so a changed period or date
            // shows up.
            _list = null;
            return list.AsGeneric;
        }

        internal void RefreshPage(QuabeLor.SIGE3.POS.App.ProductPages.Page page)
        {
            // Returns quietly before the menu panel exists.
            if (panelEmentas == null)
                return;
            // Resetting the scroll index first makes the reloaded list show from its first page.
            panelEmentas.Reset();
            panelEmentas.Refresh();
        }

        /// <summary>
        /// The order matters: the page sizes itself and joins the parent before PanelEmentas is
        /// built, whose constructor reads parent.list, and before PanelProdutos, which adds itself
        /// to this page's Controls.
        /// </summary>
        private void InitPanel()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = parent.Width;
            this.Height = parent.Height;
            this.Visible = false;
            parent.Controls.Add(this);
            panelEmentas = new PanelEmentas(this);
            panelProdutos = new PanelProdutos(this);
        }

        /// <summary>
        /// Only the menu panel is resized here; PanelProdutos takes its size in its own Refresh.
        /// </summary>
        internal void ResizePanel()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = parent.Width;
            this.Height = parent.Height;
            panelEmentas.Resize();
        }

        internal Point GetPanelPeriodosLocation()
        {
            return new Point(0 , 0);
        }

        internal Point GetPanelProdutosLocation()
        {
            // Places the products panel 10 pixels to the right of the menu panel.
            return new Point(panelEmentas.MioPanel.Right + 10, 0);
        }

        /// <summary>
        /// A single column of six button slots; RefreshPanel and RefreshScroll refill slots 1 to 4
        /// with menus, four per page.
        /// </summary>
        internal class PanelEmentas : PanelMenusBots
        {
            /// <summary>
            /// Passing list.AsGeneric to the base triggers the lazy load with the current period.
            /// </summary>
            internal PanelEmentas(PageMenus parent) : base(parent, parent.list.AsGeneric, 1, 6, Orientations.Vertical)
            {
                maximizeY = true;
                panel.Titulo = MioResources.Menu;
            }

            protected override Point GetPanelLocation()
            {
                return parent.GetPanelPeriodosLocation();
            }

            protected override string GetText(IBotTag tag)
            {
                // Empty slots get empty text.
                if (tag == null || tag.Tag == null)
                    return "";
                return ((MenuAgenda)tag.Tag).MenuNome;
            }

            internal override void Resize()
            {
                base.Resize();
                panel.Visible = true;
            }

            #region Scroll
            /// <summary>
            /// Current page of four menus; slot pos shows item pos + ScrolIndex * 4, counted from
            /// 1.
            /// </summary>
            private int ScrolIndex = 0;
            #endregion


            #region Métodos Internos

            /// <summary>
            /// The ID is read before list1 is replaced so that the same menu can be selected again;
            /// if it is gone, Select falls back to the first enabled menu.
            /// </summary>
            internal void Refresh()
            {
                long id = GetSelectedId();
                selected = null;
                
                list1 = parent.GetMenus();

                Select(id);

                RefreshPanel();
            }

            /// <summary>
            /// Walks the buttons in order: a matching ID always wins, and otherwise the first
            /// enabled menu becomes the fallback. With enabled menus 7 and 9 and id 9, 7 is taken
            /// first and then replaced by 9; with id 0, 7 stays. Disabled buttons are never chosen.
            /// </summary>
            private void Select(long id)
            {
                foreach (MioBotaoPOS botao in bots)
                {
                    if (botao.Tag != null)
                    {
                        MenuBotTag bot = (MenuBotTag)botao.Tag;
                        if (bot.Tag != null && bot.Tag is MenuAgenda && botao.Enabled)
                        {
                            if (((MenuAgenda)bot.Tag).ID == id)
                                selected = bot;
                            else if (selected == null)
                                selected = bot;
                        }
                    }
                }

            }

            /// <summary>
            /// Every repaint also pushes the selection to the products panel, so clicking a menu
            /// reloads its components.
            /// </summary>
            internal override void RefreshPanel()
            {

                for (int pos = 1; pos <= 4; pos++)
                {
                    MioBotaoPOS bot = bots[pos];
                    // With ScrolIndex 2, slots 1 to 4 show items 9 to 12, counted from 1.
                    RefreshBot(bot, pos + ScrolIndex * 4);
                    bot.Visible = true;
                }

                parent.RefreshProdutos(GetSelected());
            }

            private long GetSelectedId()
            {
                // 0 stands for no selection.
                if (GetSelected() == null)
                    return 0;

                return GetSelected().ID;

            }

            internal MenuAgenda GetSelected()
            {
                if (selected == null)
                    return null;
                else if (selected.Tag == null)
                    return null;
                return (MenuAgenda)selected.Tag;
            }

            protected override void OnClick(IBotTag tag)
            {
                // Any click restarts the inactivity timeout first.
                parent.parent.main.TimeOutRestart();
                if (tag.Tipo == IBotTag.Tipos.ScrollDown)
                {
                    // Moves on only if a further page exists. With 9 menus: 4 < 9 goes to page 1,
                    // 8 < 9 goes to page 2, and then 12 < 9 stops; page 2 shows item 9 and three
                    // empty, disabled slots.
                    if ((ScrolIndex + 1) * 4 < list1.Count)
                        ScrolIndex++;
                    else
                        return;
                    RefreshScroll();
                }
                else if (tag.Tipo == IBotTag.Tipos.ScrollUp)
                {
                    // Page 0 is the floor.
                    if (ScrolIndex >= 1)
                        ScrolIndex--;
                    else
                        return;
                    RefreshScroll();
                }
                else
                {
                    // Scroll clicks only repaint the menu slots; a menu click goes through
                    // RefreshPanel and so also reloads the components.
                    selected = tag as MenuBotTag;
                    RefreshPanel();
                }
            }
            #endregion

            internal void Reset()
            {
                ScrolIndex = 0;
            }

            /// <summary>
            /// Select stores a button's own tag in selected, and RefreshBot overwrites that tag's
            /// Tag. Without this copy, the selected menu would silently become whatever menu
            /// scrolls into that slot.
            /// </summary>
            private void RefreshScroll()
            {
                if (selected != null)
                {
                    IBotTag copia = NewBotTag(0, 0, 0, selected.Tipo);
                    copia.Tag = selected.Tag;
                    selected = copia;
                }
                for (int pos = 1; pos <= 4; pos++)
                {
                    MioBotaoPOS bot = bots[pos];
                    RefreshBot(bot, pos + ScrolIndex * 4);
                    bot.Visible = true;
                }
            }
        }

        /// <summary>Empties a flow of component buttons, releasing each button and the font it owns.</summary>
        internal static void LimparBotoes(FlowLayoutPanel fp)
        {
            // Goes backwards because disposing a WinForms control removes it from its parent's
            // Controls, which would shift later indices in a forward loop.
            for (int c = fp.Controls.Count - 1; c >= 0; c--)
            {
                Control old = fp.Controls[c];
                // The font is read before Dispose. Only component buttons get their own Font in
                // RefreshBotoes; the more button, tagged with a type, keeps an inherited font that
                // must not be disposed.
                Font oldFont = old.Tag is MenuAgendaComponente ? old.Font : null;
                old.Dispose();
                if (oldFont != null)
                    oldFont.Dispose();
            }
            fp.Controls.Clear();
        }

        /// <summary>
        /// Holds five flows, one for each MenuComponenteTipos value from 1 to 5, where the flow
        /// index is the type minus 1; each flow's Tag holds the int offset of its first visible
        /// component.
        /// </summary>
        internal class PanelProdutos : POSPanel
        {
            MioBotao bok;
            PageMenus _parent;
            MenuAgenda _ma;

            /// <summary>
            /// Cached component lists, one per type, left null until RefreshBotoes loads them from
            /// _ma; RefreshFlows sets them back to null.
            /// </summary>
            MenuAgendaComponenteList listap;
            MenuAgendaComponenteList listas;
            MenuAgendaComponenteList listab;
            MenuAgendaComponenteList listaso;
            MenuAgendaComponenteList listao;

            List<FlowLayoutPanel> ListaFlow;

            /// <summary>
            /// How many 70-pixel buttons plus a 10-pixel gap fit across the panel.
            /// </summary>
            int maxbotoes = 0;

            /// <summary>
            /// InitFlows runs before the panel is resized, so the flows are first placed with the
            /// panel's initial Left and Width.
            /// </summary>
            internal PanelProdutos(PageMenus parent)
            {
                this.Titulo = MioResources.Componentes;
                parent.Controls.Add(this);
                _parent = parent;

                //Criar FlowLayoutPanels e Labels
                InitFlows();

                //Criar Botão OK
                bok = new MioBotao();
                bok.Text = MioResources.Adicionar;
                bok.Height = 50;
                bok.Width = 100;
                bok.TextAlign = ContentAlignment.MiddleCenter;
                bok.Icone = Properties.Resources.icon_esgotado;
                bok.Click += new EventHandler(bok_Click);
                this.Controls.Add(bok);
            }

            private void bok_Click(object sender, EventArgs e)
            {
                // Hands over the current menu together with its component selections, then reloads
                // the panel from a fresh copy so the next order starts from a new object.
                _parent.SelectedMenu(_ma);
                Refresh(PageMenus.GetNewByMenu(_ma.Clone()));

            }

            internal void Refresh(MenuAgenda ma)
            {
                // A null menu is ignored, so the previous menu stays on screen.
                if (ma == null)
                    return;
                this._ma = ma;
                this.Height = _parent.Height;
                // The panel fills whatever width the menu panel leaves and starts at its right
                // edge.
                this.Width = _parent.Width - _parent.GetLarguraEmenta();
                this.Top = 0;
                this.Left = _parent.GetLarguraEmenta();
                this.Titulo = MioResources.Componentes + " " + ma.MenuNome;
                RefreshFlows();
            }

            public void RefreshFlows()
            {
                bok.Top = this.Height - 65;
                bok.Left = this.Width - 100;

                // Adding is offered only while a session exists.
                bok.Visible = frmMain.Session != null;
                // A width of 600 gives 600 / 80 = 7 buttons per flow.
                maxbotoes = this.Width / (70 + 10);


                // Clearing the caches makes RefreshBotoes reload each list from _ma and clear its
                // selections, so this drops any choices made so far.
                listap = null;
                listas = null;
                listab = null;
                listaso = null;
                listao = null;
                for (int pos = 0; pos < ListaFlow.Count; pos++)
                {
                    ListaFlow[pos].Left = 6;
                    ListaFlow[pos].Width = this.Width - 12;
                    // Flow 0 gets type 1, which matches the tipo - 1 indexing used in b_Click.
                    RefreshBotoes(ListaFlow[pos], (MenuComponenteTipos)pos + 1);
                }
            }

            /// <summary>
            /// Clears the selection flag on the whole cached list of the type, including components
            /// on other pages of the flow; an unloaded list is skipped.
            /// </summary>
            private void ClearByTipo(MenuComponenteTipos tipo)
            {
                switch (tipo)
                {
                    case MenuComponenteTipos.Prato:
                        if (listap != null)
                        {
                            listap.ClearSelected();
                        }
                        break;
                    case MenuComponenteTipos.Sopa:
                        if (listas != null)
                        {
                            listas.ClearSelected();
                        }
                        break;
                    case MenuComponenteTipos.Bebida:
                        if (listab != null)
                        {
                            listab.ClearSelected();
                        }
                        break;
                    case MenuComponenteTipos.Sobremesa:
                        if (listaso != null)
                        {
                            listaso.ClearSelected();
                        }
                        break;
                    case MenuComponenteTipos.PO:
                        if (listao != null)
                        {
                            listao.ClearSelected();
                        }
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Rebuilds one flow for the current offset. If the remaining items do not fit, one
            /// slot is kept for a more button, which advances the offset by maxbotoes - 1.
            /// </summary>
            private void RefreshBotoes(FlowLayoutPanel fp, MenuComponenteTipos tipo)
            {
                //Limpa o flow
                LimparBotoes(fp);

                if (_ma == null)
                    return;

                MenuAgendaComponenteList list;

                //Escolhe a lista que vai buscar
                switch (tipo)
                {
                    case MenuComponenteTipos.Prato:
                        if (listap == null)
                        {
                            listap = _ma.Pratos;

                            listap.ClearSelected();
                        }
                        list = listap;
                        break;
                    case MenuComponenteTipos.Sopa:
                        if (listas == null)
                        {
                            listas = _ma.Sopas;
                            listas.ClearSelected();
                        }
                        list = listas;
                        break;
                    case MenuComponenteTipos.Bebida:
                        if (listab == null)
                        {
                            listab = _ma.Bebidas;
                            listab.ClearSelected();
                        }
                        list = listab;
                        break;
                    case MenuComponenteTipos.Sobremesa:
                        if (listaso == null)
                        {
                            listaso = _ma.Sobremesas;
                            listaso.ClearSelected();
                        }
                        list = listaso;
                        break;
                    case MenuComponenteTipos.PO:
                        if (listao == null)
                        {
                            listao = _ma.Outros;
                            listao.ClearSelected();
                        }
                        list = listao;
                        break;
                    default:
                        return;
                }
                // Past the end the offset wraps back to 0, so the more button cycles through the
                // pages.
                int count = (int)fp.Tag;

                if (count >= list.Count)
                {
                    count = 0;
                    fp.Tag = 0;
                }

                int max = list.Count;
                // With maxbotoes 7 and 10 items: offset 0 shows items 0 to 5, offset 6 shows 6 to
                // 9, and offset 12 wraps. With 13 items, offset 6 has exactly 7 left but shows
                // only 6 to 11, leaving room for more. With exactly 7 items at offset 0, all 7 fit
                // and there is no more button.
                if (max - count > maxbotoes || (max - count == maxbotoes && count != 0))
                    max = count + maxbotoes - 1;

                for (int pos = count; pos < max; pos++)
                {
                    MioBotao b = new MioBotao();
                    b.Text = list[pos].ProdutoNome;
                    b.Top = 5;
                    b.Left = 5;
                    b.Font = new Font("Arial", (float)9);
                    b.ForeColor = Color.White;
                    b.TextAlign = ContentAlignment.MiddleCenter;
                    if (!list[pos].Seleccionado)
                        b.BackgroundImage = Properties.Resources.POSBotaoDefault;
                    else
                        b.BackgroundImage = Properties.Resources.POSButtonRed;
                    b.BackgroundImageLayout = ImageLayout.Stretch;
                    b.Height = 70;
                    b.Width = 70;
                    b.Tag = list[pos];
                    b.Click += new EventHandler(b_Click);
                    fp.Controls.Add(b);
                }

                // The more button appears whenever the list is longer than maxbotoes. Its Tag
                // holds the type instead of a component, which is how b_Click tells the two apart.
                if (list.Count > maxbotoes)
                {
                    MioBotao b = new MioBotao();
                    b.Text = "";
                    b.Top = 5;
                    b.Left = 5;
                    b.TextAlign = ContentAlignment.MiddleCenter;
                    b.BackgroundImage = Properties.Resources.POS_;
                    b.BackgroundImageLayout = ImageLayout.Stretch;
                    b.Height = 70;
                    b.Width = 70;
                    b.Tag = tipo;
                    b.Click += new EventHandler(b_Click);
                    fp.Controls.Add(b);
                }

                // Lists of later types are still null during RefreshFlows and are skipped, so only
                // the call for the last flow checks all five.
                RefreshBotOK();
            }

            /// <summary>
            /// A required type blocks the add button only when its list is loaded and not empty;
            /// the first unmet required type disables the button.
            /// </summary>
            private void RefreshBotOK()
            {
                //VerifiCar se algum obrigatorio tem algo seleccionado
                if (_ma != null && 
                    _ma.Menu != null && 
                    _ma.Menu.PObrigatorio && 
                    listap != null && 
                    listap.Count > 0)
                {
                    if (!listap.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                }

                if (_ma != null &&
                    _ma.Menu != null &&
                    _ma.Menu.BObrigatorio &&
                    listab != null &&
                    listab.Count > 0)
                {
                    if (!listab.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                }

                if (_ma != null &&
                    _ma.Menu != null &&
                    _ma.Menu.SObrigatorio &&
                    listas != null &&
                    listas.Count > 0)
                {
                    if (!listas.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                }

                if (_ma != null &&
                    _ma.Menu != null && 
                    _ma.Menu.OObrigatorio &&
                    listao != null &&
                    listao.Count > 0)
                {
                    if (!listao.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                }

                if (_ma != null &&
                    _ma.Menu != null &&
                    _ma.Menu.SobObrigatorio &&
                    listaso != null &&
                    listaso.Count > 0)
                {
                    if (!listaso.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                }

                bok.Enabled = true;
            }

            /// <summary>
            /// Clicking a selected component deselects it. Otherwise the click keeps one choice per
            /// type: it unmarks the visible buttons of that flow, clears the whole list through
            /// ClearByTipo, and then marks this one.
            /// </summary>
            private void b_Click(object sender, EventArgs e)
            {
                MioBotao b = (MioBotao)sender;
                if (b.Tag is MenuAgendaComponente)
                {
                    if (((MenuAgendaComponente)b.Tag).Seleccionado)
                    {
                        ((MenuAgendaComponente)b.Tag).Seleccionado = false;
                        b.BackgroundImage = Properties.Resources.POSBotaoDefault;
                    }
                    else
                    {
                        MenuAgendaComponente mac = (MenuAgendaComponente)b.Tag;
                        //Desseleccionar Seleccionados
                        for (int pos = 0; pos < ListaFlow[mac.TipoAsInt - 1].Controls.Count; pos++)
                        {
                            MioBotao bTemp = (MioBotao)ListaFlow[mac.TipoAsInt - 1].Controls[pos];
                            if (bTemp.Tag is MenuAgendaComponente)
                            {
                                ((MenuAgendaComponente)bTemp.Tag).Seleccionado = false;
                                bTemp.BackgroundImage = Properties.Resources.POSBotaoDefault;
                                bTemp.Refresh();
                            }
                        }

                        ClearByTipo(mac.Tipo);
                        mac.Seleccionado = true;
                        b.BackgroundImage = Properties.Resources.POSButtonRed;
                    }
                    //Ver se esta Ok para ir comer
                    RefreshBotOK();
                    
                }
                else if (b.Tag is MenuComponenteTipos)
                {
                    MenuComponenteTipos tipo = (MenuComponenteTipos)b.Tag;
                    // Moves forward by maxbotoes - 1, the number of components shown beside the
                    // more button on a full page; RefreshBotoes wraps the offset back to 0 past
                    // the end.
                    ListaFlow[(int)tipo - 1].Tag = (int)ListaFlow[(int)tipo - 1].Tag + maxbotoes - 1;
                    RefreshBotoes(ListaFlow[(int)tipo - 1], tipo);
                }
                // The more button was disposed by LimparBotoes inside RefreshBotoes, so it must
                // not be refreshed.
                if (!b.IsDisposed)
                    b.Refresh();
            }

            /// <summary>
            /// Builds five label-and-flow rows 100 pixels apart: labels at y 1, 101, and so on,
            /// named after the type, with each flow 80 pixels tall at 15 below its row start. Every
            /// flow starts with offset 0.
            /// </summary>
            private void InitFlows()
            {
                ListaFlow = new List<FlowLayoutPanel>();

                for (int pos = 1; pos < 6; pos++)
                {
                    MioLabel l = new MioLabel();
                    l.Text = ((MenuComponenteTipos)pos).ToString();
                    l.AutoSize = true;
                    l.Location = new Point(this.Left, 1 + ((pos - 1) * 100));
                    this.Controls.Add(l);
                    FlowLayoutPanel fp = new FlowLayoutPanel();
                    fp.Location = new Point(this.Left, 15 + ((pos - 1) * 100));
                    fp.Height = 80;
                    fp.Width = this.Width;
                    fp.BorderStyle = BorderStyle.Fixed3D;
                    fp.Tag = 0;
                    this.Controls.Add(fp);
                    ListaFlow.Add(fp);
                }

            }
        }

        /// IPageBase Members

        int IPageBase.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }
        int IPageBase.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        /// <summary>
        /// Repaints by recomputing the page size and the menu panel layout.
        /// </summary>
        internal void RefreshPanel()
        {
            this.ResizePanel();
        }

        internal void RefreshProdutos(MenuAgenda ma)
        {
            // panelProdutos is created after panelEmentas in InitPanel, so calls that arrive
            // before that are ignored.
            if (panelProdutos == null)
                return;
            panelProdutos.Refresh(GetNewByMenu(ma));
        }

        /// <summary>
        /// Builds a new MenuAgenda on the same database that copies only the ID, the four
        /// references and Data; it returns null for a null menu.
        /// </summary>
        internal static MenuAgenda GetNewByMenu(MenuAgenda m)
        {
            if (m == null)
                return null;
            MenuAgenda ma = new MenuAgenda(m.Database);
            ma.ID = m.ID;
            ma.refMenu = m.refMenu;
            ma.refMenuAgenda = m.refMenuAgenda;
            ma.refRegra = m.refRegra;
            ma.refPeriodo = m.refPeriodo;
            ma.Data = m.Data;
            return ma;
        }

        internal int GetLarguraEmenta()
        {
            // Returns 0 before the menu panel exists, which lets the products panel take the full
            // width.
            if (panelEmentas != null)
                return panelEmentas.MioPanel.Width;
            else
                return 0;
        }

        internal void SelectedMenu(MenuAgenda _ma)
        {
            frmMain.ProductSelected(_ma);
        }
    }

    /// <summary>
    /// Button panel for MenuAgenda items; it retypes parent and selected and adds the sale and
    /// stock check that enables each button.
    /// </summary>
    internal class PanelMenusBots : PanelBotsBase
    {
        internal PanelMenusBots(PageMenus parent, List<object> list, int nbotsX, int nbotsY, 
            Orientations orientation) :

            base(parent, list, nbotsX, nbotsY, orientation)
        {

        }

        protected new PageMenus parent
        {
            get
            {
                // The constructor accepts only a PageMenus, so this cast holds.
                return (PageMenus)base.parent;
            }
        }

        protected new IBotTag selected
        {
            get
            {
                return base.selected;
            }
            set
            {
                base.selected = value;
            }
        }

        /// <summary>
        /// Finds the item by page: index page * (bots.Count - 2) + tag.Index. With six buttons that
        /// is 4 per page, so page 1 and index 2 give item 6. An empty slot stays enabled here,
        /// because PodeVender returns null for it.
        /// </summary>
        public override void RefreshBot(MioBotaoPOS bot)
        {
            bot.SuspendLayout();
            string text = "";
            bool enable = true;
            IBotTag tag = (IBotTag)bot.Tag;
            // Cleared first so that slots past the end of the list show no item.
            tag.Tag = null;
            if (list1 != null && list1.Count > 0 && tag.Index > -1)
                if ((page * (bots.Count - 2)) + tag.Index < list1.Count)
                    tag.Tag = list1[(page * (bots.Count - 2)) + tag.Index];
            
            this.SetImage(bot);
            text = this.GetText(tag);

            // Apenas se for produtoTag
            ProdutoVendaResult res = this.PodeVender((MenuBotTag)tag);
            enable = true;
            bot.OnlyText = true;
            bot.Text = text;

            if (res != null && !res.IsOk())
            {
                enable = false;
            }
            bot.Enabled = enable;
            bot.ResumeLayout(false);
        }

        /// <summary>
        /// Returns null, meaning no restriction, for scroll buttons, empty slots or tags that do
        /// not hold a menu.
        /// </summary>
        private ProdutoVendaResult PodeVender(MenuBotTag tag)
        {
            //Se não for prod tag é pq está no scroll
            if (tag == null)
                return null;
            if (tag.Tag == null)
                return null;
            if (!(tag.Tag is MenuAgenda))
                return null;

            MenuAgenda prod = (MenuAgenda)tag.Tag;
            ProdutoVendaResult res = this.CanSell(prod);
            return res;
        }

        /// <summary>
        /// The sale check runs for the current user, account and session with quantity 1, and the
        /// minimum stock check runs only if the sale check passes; the first failing result is
        /// returned.
        /// </summary>
        private ProdutoVendaResult CanSell(MenuAgenda prod)
        {
            //VALIDAR se pode vender este produto

            if (prod == null ||
                prod.Menu == null)
                return ProdutoVendaResult.ProdutoNull();

            // A menu that has no Menu yields the ProdutoNull result.
            ProdutoVendaResult res = prod.Menu.Produto.GetBusiness().CanSellCached(frmMain.Utilizador, frmMain.Conta, 1, frmMain.Session);

            // Validar o stock.
            if (res.IsOk())
                res = prod.Menu.Produto.GetBusiness().IsStockMinimo(1, frmMain.Session);

            return res;
        }

        /// <summary>
        /// StartIndex counts from 1: with 9 menus, index 9 shows list1[8] and index 10 leaves the
        /// slot empty. Unlike the paged overload, empty slots are disabled.
        /// </summary>
        public void RefreshBot(MioBotaoPOS bot, int StartIndex)
        {
            //Ir buscar o tag
            IBotTag tag = (IBotTag)bot.Tag;
            if (StartIndex > list1.Count)
                tag.Tag = null;
            else
                tag.Tag = list1[StartIndex - 1];

            //Texto de tag
            
            bot.OnlyText = true;
            bot.SuspendLayout();
            
            this.SetImage(bot);
            bot.Text = GetText(tag);

            ProdutoVendaResult res = this.PodeVender((MenuBotTag)tag);
            bool enable = tag.Tag != null;

            bot.OnlyText = true;
            if (res != null && !res.IsOk())
            {
                enable = false;
            }
            bot.Enabled = enable;

            bot.ResumeLayout(false);
        }

        /// <summary>
        /// Always creates MenuBotTag, so the casts to MenuBotTag in RefreshBot and Select hold for
        /// these buttons.
        /// </summary>
        public override IBotTag NewBotTag(int x, int y, int p, IBotTag.Tipos tipos)
        {
            return new MenuBotTag(x, y, p, tipos);
        }
    }
}
