/*
 * A touch keypad control that builds a money amount and reports it through OnSetTotal. Two 3x4
 * button grids share the same spot and only one is visible at a time. In digit mode, presses
 * assemble up to three integer digits and two decimal digits; in money mode, each press adds a
 * coin or note value to a running sum. A row of command buttons under the grids switches mode,
 * clears the amount, or raises OnSetCancel. Every button carries a TagBot that bot_Click
 * dispatches on, and each change to the amount ends in RaiseSetTotal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Components
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public class PayNumpad : UserControl
    {
        /// <summary>
        /// Amount reported to OnSetTotal. In Num mode it is rebuilt from numi and numd on every
        /// digit press; in Money mode it is summed directly.
        /// </summary>
        private decimal total;
        /// <summary>
        /// numi and numd hold the typed integer and decimal digits. numdec chooses which of the two
        /// receives the next digit.
        /// </summary>
        private string numi;
        private string numd;
        private bool numdec;

        private enum Modes { Num, Money };

        private Modes mode;

        /// <summary>
        /// Buttons sit on an 80-pixel pitch (size plus margin), so column x starts at x * 80.
        /// </summary>
        private int botSize = 75;
        private int botMargin = 5;
        private Bitmap botBack = Resources.POSButtonLightBlue;
        private Color botTextColor = Color.Black;

        public PayNumpad()
        {
            InitializeComponent();

            InitPanels();
        }

        /// <summary>
        /// '.' toggles numdec, so a second press sends digits back to the integer part and keeps
        /// the digits already typed. The integer part takes at most three digits and ignores a
        /// leading zero; the decimal part takes at most two, so the largest amount is 999.99.
        /// </summary>
        private void botChar(char ch)
        {
            if (ch == '.')
                numdec = !numdec;

            if (ch >= '0' && ch <= '9')
            {
                if (numdec)
                {
                    if (numd.Length < 2)
                        numd += ch.ToString();
                }
                else
                {
                    if (numi.Length < 3)
                        if (ch != '0' || numi.Length > 0)

                            numi += ch.ToString();
                }

                // Only digit presses refresh the amount, so pressing '.' alone reports nothing.
                ShowTotal();
            }
        }

        private void botValue(decimal value)
        {
            // A press that would reach 1000 is ignored: at 990, adding 20 is skipped but adding 5
            // gives 995.
            if (total + value < 1000)
                total += value;

            ShowTotal();
        }

        private void botMode()
        {
            if (mode == Modes.Num)
                SetMode(Modes.Money);
            else
                SetMode(Modes.Num);
        }

        private void botClear()
        {
            // Clearing re-enters the current mode, which zeroes every part of the amount and
            // reports 0.
            SetMode(mode);
        }

        private void botCancel()
        {
            RaiseSetCancel();
        }

        /// <summary>
        /// Each callback holds a single handler, so assigning one replaces the previous handler.
        /// Raising it does nothing when none is set.
        /// </summary>
        public delegate void SetCancel();
        private SetCancel onSetCancel;
        public SetCancel OnSetCancel
        {
            get { return onSetCancel; }
            set { onSetCancel = value; }
        }
        private void RaiseSetCancel()
        {
            if (onSetCancel != null)
            {
                onSetCancel();
            }
        }

        public delegate void SetTotal(decimal total);
        private SetTotal onSetTotal;
        public SetTotal OnSetTotal
        {
            get { return onSetTotal; }
            set { onSetTotal = value; }
        }
        private void RaiseSetTotal(decimal total)
        {
            if (onSetTotal != null)
            {
                onSetTotal(total);
            }
        }

        private void ShowTotal()
        {
            if (mode == Modes.Num)
                ShowNum();
            else
                ShowValue();
        }

        /// <summary>
        /// Converts each digit character to its value by subtracting '0', e.g. numi "12" and numd
        /// "5" give i = 12 and d = 5.
        /// </summary>
        private void ShowNum()
        {
            decimal i;
            decimal d;

            i = 0;
            for (int n=0; n<(int)numi.Length; n++)
                i = i * 10 + (byte)numi[n] - '0';

            d = 0;
            for (int n=0; n<(int)numd.Length; n++)
                d = d * 10 + (byte)numd[n] - '0';

            // Shifts d one place per decimal digit typed, so "5" becomes 0.5 and "05" becomes
            // 0.05, and total for the example is 12.5.
            for (int n=0; n<(int)numd.Length; n++)
                d /= 10M;

            total = i + d;

            ShowValue();
        }

        private void ShowValue()
        {
            RaiseSetTotal(total);
        }

        /// <summary>
        /// Resets all amount state and shows only the grid for the chosen mode, so switching modes
        /// discards any entry in progress.
        /// </summary>
        private void SetMode(Modes mode)
        {
            this.mode = mode;

            total = 0;
            numi = "";
            numd = "";
            numdec = false;

            panelNum.Visible = mode == Modes.Num;
            panelMoney.Visible = mode == Modes.Money;

            ShowTotal();
        }

        #region Creation ...

        private POSPanel panel;
        private POSPanel panelNum;
        private POSPanel panelMoney;
        private POSPanel panelDisplay;

        private void InitPanels()
        {
            panel = new POSPanel();
            panel.Dock = DockStyle.Fill;

            InitPanelNum();
            InitPanelMoney();
            InitPanelDisplay();

            // Both grids sit at the same origin, and the command row goes directly under the digit
            // grid.
            panelDisplay.Left = panelNum.Left;
            panelDisplay.Top = panelNum.Top + panelNum.Height;

            panel.Width = panelDisplay.Right;
            panel.Height = panelNum.Height;

            panelMoney.Visible = false;

            // Has to run after both grids exist, because it sets their visibility and reports the
            // initial amount of 0.
            SetMode(Modes.Num);

            Controls.Add(panel);
        }

        private void InitPanelNum()
        {
            panelNum = new POSPanel();

            Addbot(panelNum, 0, 0, "1", new TagBot('1'));
            Addbot(panelNum, 1, 0, "2", new TagBot('2'));
            Addbot(panelNum, 2, 0, "3", new TagBot('3'));
            Addbot(panelNum, 0, 1, "4", new TagBot('4'));
            Addbot(panelNum, 1, 1, "5", new TagBot('5'));
            Addbot(panelNum, 2, 1, "6", new TagBot('6'));
            Addbot(panelNum, 0, 2, "7", new TagBot('7'));
            Addbot(panelNum, 1, 2, "8", new TagBot('8'));
            Addbot(panelNum, 2, 2, "9", new TagBot('9'));
            // A null tag leaves this cell as a disabled, blank button.
            Addbot(panelNum, 0, 3, "", (TagBot)null);
            Addbot(panelNum, 1, 3, "0", new TagBot('0'));
            Addbot(panelNum, 2, 3, ".", new TagBot('.'));

            panel.Controls.Add(panelNum);
        }

        private void InitPanelMoney()
        {
            panelMoney = new POSPanel();

            Addbot(panelMoney, 0, 0, "50", new TagBot(50M));
            Addbot(panelMoney, 1, 0, "20", new TagBot(20M));
            Addbot(panelMoney, 2, 0, "10", new TagBot(10M));
            Addbot(panelMoney, 0, 1, "5", new TagBot(5M));
            Addbot(panelMoney, 1, 1, "2", new TagBot(2M));
            Addbot(panelMoney, 2, 1, "1", new TagBot(1M));
            Addbot(panelMoney, 0, 2, "0.50", new TagBot(0.50M));
            Addbot(panelMoney, 1, 2, "0.20", new TagBot(0.20M));
            Addbot(panelMoney, 2, 2, "0.10", new TagBot(0.10M));
            Addbot(panelMoney, 0, 3, "0.05", new TagBot(0.05M));
            Addbot(panelMoney, 1, 3, "0.02", new TagBot(0.02M));
            Addbot(panelMoney, 2, 3, "0.01", new TagBot(0.01M));

            panel.Controls.Add(panelMoney);
        }

        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();

            Addbot(panelDisplay, 0, 0, MioResources.Modo, Resources.IconMoney, new TagBot(ResultsBot.Mode));
            Addbot(panelDisplay, 1, 0, MioResources.Apagar, Resources.IconClear, new TagBot(ResultsBot.Clear));
            Addbot(panelDisplay, 2, 0, MioResources.Cancel, Resources.IconCancel, new TagBot(ResultsBot.Cancel));

            panel.Controls.Add(panelDisplay);
        }

        private void Addbot(POSPanel panel, int x, int y, string texto, TagBot tag)
        {
            Button bot = new Button();

            // Grid position to pixels, e.g. x = 2 and y = 3 give (160, 240).
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            bot.Size = new Size(botSize, botSize);
            // Labels longer than two characters, such as "0.50", get a smaller font so they fit in
            // the button.
            if (texto.Length > 2)
                bot.Font = new Font("Arial", 15, FontStyle.Bold);
            else
                bot.Font = new Font("Arial", 25, FontStyle.Bold);
            bot.TextAlign = ContentAlignment.MiddleCenter;
            bot.ForeColor = botTextColor;
            bot.Text = texto;
            bot.BackgroundImage = botBack;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Tag = tag;
            bot.Enabled = (tag != null);
            bot.Click += new EventHandler(bot_Click);

            // The panel grows to enclose each button added, so a full 3x4 grid ends up 235 by 315.
            if (panel.Width < bot.Right)
                panel.Width = bot.Right;
            if (panel.Height < bot.Bottom)
                panel.Height = bot.Bottom;

            panel.Controls.Add(bot);
        }

        private void Addbot(POSPanel panel, int x, int y, string texto, Icon icon, TagBot tag)
        {
            Addbot(panel, x, y, 1, texto, icon, tag);
        }

        private void Addbot(POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot tag)
        {
            MioBotao bot = new MioBotao();

            bot.Formato = MioBotao.Formatos.IconeCentrado;

            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            // xx is the number of columns the button spans, including the gaps between them, e.g.
            // xx = 2 gives 2 * 75 + 5 = 155.
            bot.Size = new Size(xx * botSize + (xx - 1) * botMargin, botSize);
            bot.ForeColor = botTextColor;
            bot.Text = texto;
            bot.BackgroundImage = botBack;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Tag = tag;
            bot.Enabled = (tag != null);
            bot.Click += new EventHandler(bot_Click);

            if (panel.Width < bot.Right)
                panel.Width = bot.Right;
            if (panel.Height < bot.Bottom)
                panel.Height = bot.Bottom;

            panel.Controls.Add(bot);
        }

        /// <summary>
        /// Every keypad and command button routes here, and the switch on the tag's Result picks
        /// the handler. Disabled buttons raise no Click, so the null-tagged blank cell never
        /// reaches the cast.
        /// </summary>
        private void bot_Click(object sender, EventArgs e)
        {
            Button bot = (Button)sender;

            TagBot tag = (TagBot)bot.Tag;

            switch (tag.Result)
            {
                case ResultsBot.Char:
                    botChar(tag.Ch);
                    break;
                case ResultsBot.Value:
                    botValue(tag.Value);
                    break;
                case ResultsBot.Mode:
                    botMode();
                    break;
                case ResultsBot.Clear:
                    botClear();
                    break;
                case ResultsBot.Cancel:
                    botCancel();
                    break;
            }
        }

        #endregion ...

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PayNumpad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PayNumpad";
            this.Size = new System.Drawing.Size(244, 400);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
