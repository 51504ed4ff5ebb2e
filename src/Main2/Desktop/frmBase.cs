/*
 * Builds a page-style form with a desktop area on top and a right-aligned bar of buttons at the
 * bottom, which subclasses fill through InitDesktop, AddBots and ResizeDesktop. On Load, InitPanel
 * creates both regions, sets each bar button's enabled state and then computes the layout, bar
 * first. Each button carries a BotTag: OnClick runs on click, and OnTester decides whether the
 * button is enabled afterwards. A one-second timer, started only by TimeOutOn, closes the form
 * after Params.Timeout ticks in Kiosk mode.
 */
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.FormBases;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Multilanguage;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public class frmBase : frmPageBase
    {
        /// <summary>
        /// Outer container sized to MainSize; panelDesktop and panelBots are both its children.
        /// </summary>
        POSPanel panel;
        /// <summary>
        /// Area above the bar where subclasses place their content; it is protected so they can add
        /// controls and read its final size.
        /// </summary>
        protected POSPanel panelDesktop;       
        /// <summary>
        /// Bottom bar; its height follows the first button plus 20, and it sits flush with the
        /// bottom of panel.
        /// </summary>
        POSPanel panelBots;
        /// <summary>
        /// Inner strip that holds the bar buttons, right-aligned inside panelBots; the NewBotao
        /// overloads without a panel argument add their buttons here.
        /// </summary>
        POSPanel bots;

        /// <summary>
        /// Gap in pixels between neighbouring buttons, so each button takes botSize + 5 pixels
        /// along a row.
        /// </summary>
        const int botMargin = 5;

        public frmBase()
        {
            this.Load += new EventHandler(frmBase_Load);
        }

        /// <summary>
        /// Translates the title before storing it and hands frmMain.PanelDesktop to frmPageBase.
        /// </summary>
        public frmBase(string title)
            : base(QuabeLor.SIGE3.POS.App.Main2.frmMain.PanelDesktop)
        {
            Title = Translator.Translate(title);
            this.Load += new EventHandler(frmBase_Load);            
        }

        private void frmBase_Load(object sender, EventArgs e)
        {
            InitPanel();
        }

        /// <summary>
        /// Registers the form with the application when it is shown; Dispose calls RemoveForm to
        /// undo this.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            QuabeLor.Applications.MioApplicationBase.AddForm(this);
            base.OnShown(e);
            
        }               

        /// <summary>
        /// RemoveForm runs on every Dispose call, whatever the disposing flag is; the timer is
        /// released only on the disposing path, and only if the timerTimeout property ever created
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            
            QuabeLor.Applications.MioApplicationBase.RemoveForm();
            if (disposing && _timerTimeout != null)
            {
                _timerTimeout.Stop();
                _timerTimeout.Dispose();
                _timerTimeout = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Order matters: panel exists before either region is added to it, and ResizePanel comes
        /// last, so the bar already holds its buttons when its height is taken from them.
        /// </summary>
        private void InitPanel()
        {
            panel = new POSPanel();
            AddControl(panel);

            
            InitPanelDesktop();
            InitPanelBots();
            // The testers the desktop ran (a grid's load and selection) found no bar yet.
            RunTesters();
            
            
            ResizePanel();
        }

        /// <summary>
        /// The bar is sized before the desktop because ResizePanelDesktop reads panelBots.Top,
        /// which ResizePanelBots sets. Example: with a 768-pixel-high panel and default 85 x 75
        /// buttons, the bar is 95 high at Top 673, and the desktop's height is 663.
        /// </summary>
        private void ResizePanel()
        {
            panel.Size = MainSize;


            ResizePanelBots();
            ResizePanelDesktop();
        }

        private void InitPanelDesktop()
        {

            panelDesktop = new POSPanel();            

            panel.Controls.Add(panelDesktop);

            InitDesktop();
        }

        private void ResizePanelDesktop()
        {

            // In a simplified kiosk session the desktop takes frmMain.MainWidth; otherwise it
            // takes panel width minus 20, which with Left 10 leaves a 10-pixel margin on each
            // side.
            if (Business.MioApplication.SIGE.POS.Params.KioskModoSimplificado && frmMain.SessionMode == PosSession.Modes.Simplified)
                panelDesktop.Width = frmMain.MainWidth;
            else
                panelDesktop.Width = panel.Width - 20;


            // A Top of 10 plus this height ends the desktop exactly at the bar's top edge.
            panelDesktop.Height = panelBots.Top - 10;

            panelDesktop.Location = new Point(10, 10);

            // Subclass layout runs after panelDesktop has its final size, so ResizeDesktop
            // overrides can size their children from it.
            ResizeDesktop();

            

        }

        protected virtual void InitDesktop()
        {

        }

        protected virtual void ResizeDesktop()
        {
            
        }

        private void InitPanelBots()
        {
            panelBots = new POSPanel();
            
            // This starting height stays only while the bar has no buttons; otherwise ResizeBots
            // replaces it.
            panelBots.Height = 95;
            panel.Controls.Add(panelBots);


            InitBots();


        }

        private void ResizePanelBots()
        {
            if (Business.MioApplication.SIGE.POS.Params.KioskModoSimplificado && frmMain.SessionMode == PosSession.Modes.Simplified)
                panelBots.Width = frmMain.MainWidth;
            else
                panelBots.Width = panel.Width;
            
            panelBots.Left = 0;


            // ResizeBots needs the bar's width to right-align the strip and may change the bar's
            // height, so Top is computed only after it.
            ResizeBots();

            panelBots.Top = panel.Height - panelBots.Height;
        }


        private void InitBots()
        {
            bots = new POSPanel();

            // A Top of 10, together with a bar height of button height + 20, leaves 10 pixels
            // above and below the buttons.
            bots.Top = 10;

            bots.BringToFront();

            AddBots();            

            // Runs after AddBots, so the subclass's buttons are translated, and before the strip
            // joins panelBots.
            Forms.FormBases.FormsTranslator.TranslateControls(bots);

            panelBots.Controls.Add(bots);

            bots.BringToFront();
       
            
        }


        protected virtual void AddBots()
        {

        }


        private void ResizeBots()
        {


            // Right-aligns the strip with a 20-pixel margin; for example, a 1024-wide bar and a
            // 265-wide strip give Left 739.
            bots.Left = panelBots.Width - bots.Width - 20;

            // Only the first button's height is read, so bar buttons are expected to share it;
            // with no buttons, the strip and the bar keep their heights.
            if (bots.Controls.Count > 0)
            {
                bots.Height = bots.Controls[0].Height;
                panelBots.Height = bots.Controls[0].Height + 20;
            }

        }

        protected MioBotao NewBotao(string texto, System.Drawing.Icon icon, BotTag tag)
        {

            return NewBotao(texto, icon, tag, "", 85);
        }

        protected MioBotao NewBotao(string texto, System.Drawing.Icon icon, BotTag tag, string SecID, int botSize = 85)
        {

            // The slot index is the number of buttons already in the strip, so buttons appear left
            // to right in the order they are added.
            int x = bots.Controls.Count;


            MioBotao mb = new MioBotao();
            // An empty SecID leaves CommandKey unset.
            if (SecID != "")
                mb.CommandKey = SecID;

            mb.Formato = MioBotao.Formatos.Imagem;
                       

            (mb.BackgroundImage) = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;

            mb.BackgroundImageLayout = ImageLayout.Stretch;


            // Bar buttons are 10 pixels shorter than they are wide, for example 85 x 75.
            mb.Size = new System.Drawing.Size(botSize, botSize - 10);

            // Example: the third button (x = 2) at size 85 gets Left 2 * 90 = 180 and Right 265.
            mb.Location = new Point(x * (botSize + botMargin), 0);

            mb.Icone = icon;
            mb.Text = texto;


            mb.Tag = tag;
            mb.Click += new EventHandler(bot_Click);


            bots.Controls.Add(mb);

            // The strip only grows, out to the furthest button's right edge, so ResizeBots can
            // right-align it by its width.
            if (bots.Width < mb.Right)
                bots.Width = mb.Right;
            



            return mb;
        }

        protected MioBotao NewBotao(POSPanel panel, int x, int y, string texto, System.Drawing.Icon icon, BotTag tag)
        {
            return NewBotao(panel, x, y, texto, icon, tag, "", 85);
        }

        /// <summary>
        /// Places a square button at column x and row y of the given panel, unlike the bar
        /// overload, which derives the slot itself and makes buttons shorter.
        /// </summary>
        protected MioBotao NewBotao(POSPanel panel, int x, int y, string texto, System.Drawing.Icon icon, BotTag tag, string SecID, int botSize = 85)
        {
            MioBotao mb = new MioBotao();

            if (SecID != "")
                mb.CommandKey = SecID;

            mb.Formato = MioBotao.Formatos.Imagem;

            (mb.BackgroundImage) = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;

            mb.BackgroundImageLayout = ImageLayout.Stretch;

            mb.Size = new System.Drawing.Size(botSize, botSize);

            // Each cell is botSize + 5 pixels; with a size of 85, cell (1, 2) sits at (90, 180).
            mb.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));

            mb.Icone = icon;

            

            mb.Text = texto;


            mb.Tag = tag;
            mb.Click += new EventHandler(bot_Click);


            panel.Controls.Add(mb);

            // The panel grows to cover the button's right and bottom edges and never shrinks, so
            // callers can center it by its resulting size.
            if (panel.Width < mb.Right)
                panel.Width = mb.Right;

            if (panel.Height < mb.Bottom)
                panel.Height = mb.Bottom;

            return mb;
        }

        private void bot_Click(object sender, EventArgs e)
        {
            MioBotao mb = (MioBotao)sender;

            // The button is disabled before OnClick runs and stays disabled while it runs; if Tag
            // is null or is not exactly a BotTag, the method returns and leaves the button
            // disabled.
            mb.Enabled = false;

            if (mb.Tag == null)
                return;

            if (mb.Tag.GetType() != typeof(BotTag))
                return;


            BotTag tag = (BotTag)mb.Tag;

            if (tag.OnClick != null)
                tag.OnClick();

            // After the action, OnTester decides the new enabled state; a button without a tester
            // is re-enabled.
            if (tag.OnTester != null)
                mb.Enabled = tag.OnTester();
            else
                mb.Enabled = true;
        }








        protected void RunTesters()
        {

            RunTesters(this.bots);
        }

        /// <summary>
        /// A null panel is ignored. Every control in the panel must be a MioBotao whose Tag is null
        /// or a BotTag, or the casts throw; buttons without a tester keep their current state.
        /// </summary>
        protected void RunTesters(POSPanel panel)
        {

            if (panel == null)
                return;


            for (int i = 0; i < panel.Controls.Count; i++)
            {

                MioBotao bot = (MioBotao)panel.Controls[i];

                if (bot.Tag != null)
                {

                    BotTag tag = (BotTag)bot.Tag;
                    if (tag.OnTester != null)
                        bot.Enabled = tag.OnTester();
                }
            }

              
        }

        #region Timeout
        //Timeout
        System.Windows.Forms.Timer _timerTimeout;


        /// <summary>
        /// The timer is created on first access with a one-second interval, so calling TimeOutOff
        /// first still creates a timer, left disabled.
        /// </summary>
        private System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null)
                    return _timerTimeout;

                _timerTimeout = new System.Windows.Forms.Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += new EventHandler(_timeout_Tick);
                return _timerTimeout;
            }
        }

        /// <summary>
        /// Seconds counted since the last TimeOutOn or TimeOutRestart.
        /// </summary>
        int timeout = 0;

        void _timeout_Tick(object sender, EventArgs e)
        {
            // Outside Kiosk mode, ticks do nothing, so the count never advances and the form never
            // closes by timeout.
            if (frmMain.Mode != QuabeLor.SIGE.POS.Modos.Kiosk)
                return;

            timeout++;

            // The form closes on the tick where the count reaches Params.Timeout, so a value of 30
            // closes it on the 30th second; a value of 1 or less closes it on the first tick.
            if (timeout < QuabeLor.Business.MioApplication.SIGE.POS.Params.Timeout)
                return;

            TimeOutOff();
            this.Close();
        }

        public void TimeOutOn()
        {
            // The count is reset before the timer is enabled, so each call starts a full period.
            timeout = 0;
            timerTimeout.Enabled = true;
        }
        public void TimeOutOff()
        {
            timerTimeout.Enabled = false;
        }
        /// <summary>
        /// Must invocke when flick sensor 
        /// </summary>
        public void TimeOutRestart()
        {
            // Only the count is reset; the timer's enabled state is unchanged.
            timeout = 0;
        }

        #endregion
    }
}
