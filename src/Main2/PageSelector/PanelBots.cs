/*
 * Holds one 75-pixel square button per product page in a single row. When there are more pages
 * than fit, the row is wider than its parent, so the parent can slide it sideways one screenful at
 * a time. Each add re-lays out every button and tells the parent whether scrolling is needed.
 * Clicks and first-page selection pass the button's Page up the parent chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Forms.Common;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.ProductPages;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    class PanelBots:POSPanel
    {
        PanelScrollBots parent;
        List<MioBotaoPOS> bots;

        public PanelBots(PanelScrollBots parent)
        {
            this.parent = parent;
            this.bots = new List<MioBotaoPOS>();
            this.InitPanel();
        }

        private void InitPanel()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = 0;
            this.Height = 75;

            this.parent.Controls.Add(this);
        }

        internal void AddBotao(Page page)
        {
            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Tag = page;
            bot.Top = 0;
            bot.Width = 75;
            bot.Height = 75;
            bot.Text = page.Nome;
            bot.Image = page.Imagem;
            bot.BackColor = page.BackColor;
            bot.Click += new EventHandler(BotClick);

            bots.Add(bot);
            this.Controls.Add(bot);

            this.AlignBots();
        }

        void BotClick(object sender, EventArgs e)
        {
            this.PageSelected((Page)((Control)sender).Tag);
        }

        /// <summary>
        /// Scroll state is set first because it resizes the parent, and the margin below must use
        /// the new width. Example: a parent 400 wide with 3 buttons fits 5 per screen and shows 3
        /// per page, so the margin is (400-225)/4 = 43, the lefts are 43, 161 and 279, and the row
        /// is 397 wide.
        /// </summary>
        private void AlignBots()
        {
            this.parent.SetScrollState(bots.Count > GetMaxBots());

            int margem = (this.parent.Width - (GetBotsPerPage() * 75)) / (GetBotsPerPage() + 1);

            for (int x = 0; x < bots.Count; x++)            
                bots[x].Left = (x * (margem + 75)) + margem;


            this.Width = (bots.Count * (margem + 75)) + margem;
        }

        private int GetMaxBots()
        {
            return this.parent.Width / 75;
        }

        private int GetBotsPerPage()
        {
            if (this.GetMaxBots() < bots.Count)
                return this.GetMaxBots();
            else
                return bots.Count;
        }

        /// <summary>
        /// Highest zero-based page index: 12 buttons at 5 per screen give 11/5 = 2.
        /// </summary>
        internal int GetMaxPages()
        {
            return (bots.Count - 1) / this.GetMaxBots();
        }

        internal void PageSelected(Page page)
        {
            this.parent.PageSelected(page);
        }

        internal void SelectFirstPage()
        {
            // With no buttons, null is passed up as the selected page.
            if (bots.Count == 0)
            {
                this.PageSelected(null);
                return;
            }

            this.PageSelected((Page)bots[0].Tag);
        }
    }
}
