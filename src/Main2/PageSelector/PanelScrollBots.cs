/*
 * Clips the wide button row and moves it a page at a time with a timer-driven slide. Each previous
 * or next request changes activePage at once. The timer then steps the row's Left toward minus
 * activePage times the viewport width, stopping at that target or at the row's start or end.
 */
using System;
using QuabeLor.SIGE3.POS.App.ProductPages;
using System.Windows.Forms;
using QuabeLor.Forms.Containers;
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.PageSelector
{
    class PanelScrollBots:POSPanel
    {
        PanelScroll parent;
        PanelBots panelBots;
        Timer scrollTimer;
        int scrollDirection = 0;
        int scrollSteps = 10;
        int activePage = 0;

        public PanelScrollBots(PanelScroll parent)
        {
            this.parent = parent;
            this.InitPanel();
        }

        private void InitPanel()
        {
            this.Left = 0;
            this.Top = 0;
            this.Width = this.parent.Width;
            this.Height = this.parent.Height;

            panelBots = new PanelBots(this);

            this.parent.Controls.Add(this);
        }

        
        internal void AddBotao(Page page)
        {
            this.panelBots.AddBotao(page);
        }

        internal void SetScrollState(bool active)
        {
            this.parent.SetScrollState(active);
        }

        internal void PrevPage()
        {
            if (this.activePage == 0)
                return;

            this.activePage--;
            this.ScrollRun(-1);
        }

        internal void NextPage()
        {
            // GetMaxPages bounds the index, so NextPage on the last page does nothing.
            if (this.activePage >= this.panelBots.GetMaxPages())
                return;

            this.activePage++;
            this.ScrollRun(1);
        }

        private void ScrollRun(int direction)
        {
            this.ScrollInit();
            this.scrollDirection = direction;
            this.scrollTimer.Enabled = true;
        }

        /// <summary>
        /// The timer is created once and reused; later calls only re-enable it, and a new direction
        /// replaces the old one mid-slide.
        /// </summary>
        private void ScrollInit()
        {
            if (this.scrollTimer != null)
                return;

            this.scrollTimer = new Timer();
            this.scrollTimer.Interval = 10;
            this.scrollTimer.Tick += new EventHandler(scrollTimer_Tick);
        }

        /// <summary>
        /// Each 10 ms tick moves the row by a tenth of the viewport width. Example: Width 440 and
        /// page 2 give a step of 44 and a target Left of -880.
        /// </summary>
        void scrollTimer_Tick(object sender, EventArgs e)
        {
            if (this.scrollDirection == -1)
            {
                this.panelBots.Left += this.Width / scrollSteps;

                if (this.panelBots.Left >= (-(this.activePage * this.Width)))
                {
                    this.scrollTimer.Enabled = false;
                    this.panelBots.Left = (-(this.activePage * this.Width));
                }
                else if (this.panelBots.Left >= 0)
                {
                    this.scrollTimer.Enabled = false;
                    this.panelBots.Left = 0;
                }
            }
            else
            {
                this.panelBots.Left -= this.Width / scrollSteps;

                if (this.panelBots.Left <= (-(this.activePage * this.Width)))
                {
                    this.scrollTimer.Enabled = false;
                    this.panelBots.Left = (-(this.activePage * this.Width));
                }
                else if (this.panelBots.Width + this.panelBots.Left <= this.Width)
                {
                    this.scrollTimer.Enabled = false;
                    this.panelBots.Left = -this.panelBots.Width + this.Width;
                }
            }
        }

        internal void PageSelected(Page page)
        {
            this.parent.PageSelected(page);
        }

        internal void SelectFirstPage()
        {
            // Each PrevPage call decrements activePage right away, so the loop ends before any
            // animation runs. The slide back to the start then plays on the timer.
            while (this.activePage > 0)
                this.PrevPage();

            this.panelBots.SelectFirstPage();
        }
    }
}
