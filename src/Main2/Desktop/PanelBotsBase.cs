using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.Containers;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    /// <summary>
    /// Grid of nbotsX by nbotsY product buttons on a titled panel of the page (the Bus, Refeições,
    /// Parque and Menus panels). The first button scrolls back and the last forward, so a page
    /// shows bots.Count - 2 items of list1, from page * (bots.Count - 2). A click on an item
    /// selects it (gold border).
    /// </summary>
    public abstract class PanelBotsBase
    {
        public enum Orientations { Vertical, Horizontal }

        protected IPageBase parent;
        protected List<object> list1;
        protected int page;
        protected List<MioBotaoPOS> bots = new List<MioBotaoPOS>();
        protected readonly MioPanel panel = new MioPanel();
        /// <summary>The panel takes all the width (height) of the page from its location.</summary>
        protected bool maximizeX, maximizeY;
        protected readonly int nbotsX, nbotsY;
        protected readonly Orientations orientation;
        private IBotTag _selected;

        protected PanelBotsBase(IPageBase parent, List<object> list, int nbotsX, int nbotsY, Orientations orientation)
        {
            this.parent = parent;
            this.list1 = list ?? new List<object>();
            this.nbotsX = Math.Max(1, nbotsX);
            this.nbotsY = Math.Max(1, nbotsY);
            this.orientation = orientation;
            panel.drawBorderLine = true;
            int n = this.nbotsX * this.nbotsY;
            for (int i = 0; i < n; i++)
            {
                IBotTag.Tipos tipo = i == 0 ? (orientation == Orientations.Vertical ? IBotTag.Tipos.ScrollUp : IBotTag.Tipos.ScrollLeft)
                    : i == n - 1 ? (orientation == Orientations.Vertical ? IBotTag.Tipos.ScrollDown : IBotTag.Tipos.ScrollRight)
                    : IBotTag.Tipos.Null;
                MioBotaoPOS bot = new MioBotaoPOS();
                bot.Tag = NewBotTag(i % this.nbotsX, i / this.nbotsX, tipo == IBotTag.Tipos.Null ? i - 1 : -1, tipo);
                bot.Click += (s, e) => OnClick((IBotTag)((Control)s).Tag);
                bots.Add(bot);
                panel.Controls.Add(bot);
            }
            Control pai = parent as Control;
            if (pai != null)
            {
                pai.Controls.Add(panel);
            }
        }

        /// <summary>The panel that holds the buttons.</summary>
        public MioPanel MioPanel { get { return panel; } }

        /// <summary>The chosen item's tag, or null.</summary>
        protected IBotTag selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                foreach (MioBotaoPOS b in bots)
                {
                    b.Seleccionado = value != null && b.Tag == value;
                }
            }
        }

        public abstract IBotTag NewBotTag(int x, int y, int index, IBotTag.Tipos tipo);

        /// <summary>Font size of the buttons' text.</summary>
        public virtual int GetBotSize()
        {
            return 12;
        }

        /// <summary>Top-left corner of the panel on the page.</summary>
        protected virtual Point GetPanelLocation()
        {
            return new Point(0, 0);
        }

        protected virtual string GetText(IBotTag tag)
        {
            return tag == null ? "" : tag.GetText();
        }

        protected virtual string GetPreco(IBotTag tag)
        {
            return tag == null ? "" : tag.GetPreco();
        }

        protected virtual string GetPreco2(IBotTag tag)
        {
            return "";
        }

        /// <summary>Scroll buttons move the page; an item button with an item selects it.</summary>
        protected virtual void OnClick(IBotTag tag)
        {
            if (tag == null)
            {
                return;
            }
            if (tag.IsScroll)
            {
                bool frente = tag.Tipo == IBotTag.Tipos.ScrollDown || tag.Tipo == IBotTag.Tipos.ScrollRight;
                int novo = frente ? page + 1 : page - 1;
                if (novo >= 0 && (!frente || novo * PorPagina < list1.Count))
                {
                    page = novo;
                    RefreshPanel();
                }
                return;
            }
            if (tag.Tag != null)
            {
                selected = tag;
            }
        }

        private int PorPagina
        {
            get { return Math.Max(1, bots.Count - 2); }
        }

        /// <summary>Empty item buttons get the dotted background, the others none.</summary>
        protected void SetImage(MioBotaoPOS bot)
        {
            IBotTag tag = (IBotTag)bot.Tag;
            bot.BackColor = Color.FromArgb(235, 235, 235);
            bot.Image = null;
            bot.BackgroundImage = tag != null && !tag.IsScroll && tag.Tag == null ? MioBotaoPOS.GetPintas() : null;
        }

        /// <summary>Shows the item of the current page on a button.</summary>
        public virtual void RefreshBot(MioBotaoPOS bot)
        {
            IBotTag tag = (IBotTag)bot.Tag;
            tag.Tag = null;
            if (tag.Index > -1 && page * PorPagina + tag.Index < list1.Count)
            {
                tag.Tag = list1[page * PorPagina + tag.Index];
            }
            SetImage(bot);
            bot.Text = GetText(tag);
            bot.Preco = GetPreco(tag);
            bot.Preco2 = GetPreco2(tag);
            bot.Enabled = tag.Tag != null;
        }

        /// <summary>Refreshes every button; the scroll buttons show arrows, enabled when there is a page that way.</summary>
        internal virtual void RefreshPanel()
        {
            foreach (MioBotaoPOS bot in bots)
            {
                RefreshBot(bot);
                IBotTag tag = (IBotTag)bot.Tag;
                if (tag.IsScroll)
                {
                    bool frente = tag.Tipo == IBotTag.Tipos.ScrollDown || tag.Tipo == IBotTag.Tipos.ScrollRight;
                    bot.Text = orientation == Orientations.Vertical ? (frente ? "▼" : "▲") : (frente ? "►" : "◄");
                    bot.Enabled = frente ? (page + 1) * PorPagina < list1.Count : page > 0;
                }
                bot.Seleccionado = _selected != null && bot.Tag == _selected;
            }
            panel.Invalidate();
        }

        /// <summary>Places the panel and lays the buttons out in its grid.</summary>
        internal virtual void Resize()
        {
            Control pai = parent as Control;
            Point p = GetPanelLocation();
            panel.Location = p;
            int lado = 110;
            if (pai != null)
            {
                panel.Width = maximizeX ? pai.Width - p.X : nbotsX * lado + 10;
                panel.Height = maximizeY ? pai.Height - p.Y : nbotsY * lado + 10 + panel.AlturaTitulo;
            }
            int topo = panel.AlturaTitulo + 5;
            int w = (panel.Width - 10) / nbotsX, h = (panel.Height - topo - 5) / nbotsY;
            Font f = new Font(FontFamily.GenericSansSerif, GetBotSize());
            foreach (MioBotaoPOS bot in bots)
            {
                IBotTag tag = (IBotTag)bot.Tag;
                bot.Bounds = new Rectangle(5 + tag.X * w + 2, topo + tag.Y * h + 2, w - 4, h - 4);
                bot.Font = f;
            }
            panel.Visible = true;
            RefreshPanel();
        }
    }
}
