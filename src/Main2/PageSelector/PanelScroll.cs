/*
 * Places the button row between previous and next arrow buttons, inset 10 pixels from its parent
 * on each side. The arrows ask the inner PanelScrollBots for the previous or next page. That inner
 * panel calls SetScrollState as buttons are added, so the arrows appear only when the row
 * overflows. Page selections travel up through here to the parent.
 */
using System;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Forms.Containers;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    class PanelScroll:POSPanel
    {
        int margin = 10;

        PanelMain parent;

        PanelScrollBots panelScrollBots;
        MioBotaoPOS botPrev;
        MioBotaoPOS botNext;

        public PanelScroll(PanelMain parent)
        {
            this.parent = parent;
            this.InitPanel();
        }

        /// <summary>
        /// Size is set before the inner panel is created because PanelScrollBots copies this
        /// panel's width and height.
        /// </summary>
        private void InitPanel()
        {
            this.Left = margin;
            this.Top = margin;
            this.Width = this.parent.Width - (margin * 2);
            this.Height = this.parent.Height - (margin *2);

            panelScrollBots = new PanelScrollBots(this);
            this.InitScrollBots();

            this.parent.Controls.Add(this);
        }

        private void InitScrollBots()
        {
            botPrev = new MioBotaoPOS();
            botPrev.Left = 0;
            botPrev.Top = 0;
            botPrev.Width = 75;
            botPrev.Height = 75;
            botPrev.Image = global::QuabeLor.SIGE3.POS.App.Properties.Resources.POSScrollLeft75;
            botPrev.Click += new EventHandler(botPrev_Click);
            

            botNext = new MioBotaoPOS();
            // Right-aligned using the width already set in InitPanel.
            botNext.Left = this.Width - 75;
            botNext.Top = 0;
            botNext.Width = 75;
            botNext.Height = 75;
            botNext.Image = global::QuabeLor.SIGE3.POS.App.Properties.Resources.POSScrollRight75;
            botNext.Click += new EventHandler(botNext_Click);
            this.Controls.Add(botNext);
            
            this.Controls.Add(botPrev);
        }

        void botNext_Click(object sender, EventArgs e)
        {
            this.panelScrollBots.NextPage();
        }

        void botPrev_Click(object sender, EventArgs e)
        {
            this.panelScrollBots.PrevPage();
        }

        internal void AddBotao(Page page)
        {
            this.panelScrollBots.AddBotao(page);
        }

        /// <summary>
        /// When active, the row starts at 80, clearing the 75-pixel previous button plus a 5-pixel
        /// gap, and is narrowed by the same amount on the right. A 600-wide panel leaves 440 for
        /// the row. When inactive, the arrows hide and the row takes the full width.
        /// </summary>
        internal void SetScrollState(bool active)
        {
            this.botPrev.Visible = active;
            this.botNext.Visible = active;

            if (active)
            {
                this.panelScrollBots.Left = 80;
                this.panelScrollBots.Width = this.Width - (this.panelScrollBots.Left * 2);
            }
            else
            {
                this.panelScrollBots.Left = 0;
                this.panelScrollBots.Width = this.Width;
            }
        }

        internal void PageSelected(Page page)
        {
            this.parent.PageSelected(page);
        }

        internal void SelectFirstPage()
        {
            this.panelScrollBots.SelectFirstPage();
        }
    }
}
