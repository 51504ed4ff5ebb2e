/*
 * A modal keypad dialog that builds a decimal amount below 1000 and hands it back through Run when
 * the dialog ends with OK. The amount is built in one of two modes: typing digits (at most three
 * integer and two decimal digits) or adding fixed money denominations. InitDesktop builds a digit
 * keypad, a denomination keypad and a display with command buttons, all on one centred panel.
 * Every button raises bot_Click, which dispatches on the button's TagBot. The fields total, numi,
 * numd and numdec are shared entry state that SetMode resets, so SetMode must run before the first
 * digit is typed, because numi and numd start null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business;
using QuabeLor.SIGE3.POS;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmCarregamentoMBOld : frmBase
    {
        // formulário modal
        // posicionado no centro do ecrâ
        // com os tamanhos do botões especificados abaixo

        int botSize = 75;
        int botMargin = 5;

        private Bitmap botBack = Resources.POSButtonLightBlue;
        private Color botTextColor = Color.Black;

        /// <summary>
        /// Amount shown and returned; in Num mode it is recomputed from numi and numd, in Money
        /// mode it accumulates denominations.
        /// </summary>
        private decimal total;
        /// <summary>
        /// Integer digits typed so far, at most three, never starting with '0'.
        /// </summary>
        private string numi;
        /// <summary>
        /// Decimal digits typed so far, at most two.
        /// </summary>
        private string numd;
        /// <summary>
        /// When true, typed digits go into numd; the '.' key flips it.
        /// </summary>
        private bool numdec;

        enum Modes
        {
            Num,
            Money
        }

        /// <summary>
        /// Selects which keypad is visible and how total is built.
        /// </summary>
        private Modes mode;

        private POSPanel panel;
        private POSPanel panelNum;
        private POSPanel panelMoney;
        private POSPanel panelDisplay;

        private POSPanel pDisplay;
        private Label labelDisplay;

        private Label labelMessage;

        public frmCarregamentoMBOld()
            : base(MioResources.Carregamento)
        {
            total = 0;
        }

        #region BOTÕES NUM

        /// <summary>
        /// Because '.' toggles rather than sets, pressing it twice returns to the integer part
        /// while keeping any decimals already typed. The display refreshes only for digit keys,
        /// since '.' alone does not change total.
        /// </summary>
        private void botChar(char ch)
        {
            if (ch == '.')
                numdec = !numdec;
            if ((ch >= '0') && (ch <= '9'))
            {
                if (numdec)
                {
                    if (numd.Length < 2)
                        numd += ch;
                }
                else
                {
                    // A '0' is accepted only after another digit, so 0.50 is typed as ".50", with
                    // the empty integer part counting as zero.
                    if (numi.Length < 3)
                        if ((ch != '0') || (numi.Length > 0))
                            numi += ch;
                }
                ShowTotal();
            }
        }

        #endregion

        #region BOTÕES MONEY

        /// <summary>
        /// Adds a denomination only if the result stays under 1000: at 990, adding 10 is refused,
        /// while adding 5 gives 995.
        /// </summary>
        private void botValue(decimal value)
        {
            if ((total + value) < 1000)
                total += value;
            ShowTotal();
        }

        #endregion

        #region BOTÕES COMUNS

        /// <summary>
        /// Switching mode goes through SetMode, which zeroes total, so the amount entered so far is
        /// discarded.
        /// </summary>
        private void botMode()
        {
            if (mode == Modes.Num)
                SetMode(Modes.Money);
            else
                SetMode(Modes.Num);
        }

        /// <summary>
        /// Re-entering the current mode clears all entry state and the display.
        /// </summary>
        private void botClear()
        {
            SetMode(mode);
        }

        /// <summary>
        /// Zeroing total before closing with Cancel means Run returns 0 either way.
        /// </summary>
        private void botCancel()
        {
            total = 0;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void botOk()
        {         
        }

        /// <summary>
        /// Sets the dialog result from the flag and closes; Run reads total only for OK.
        /// </summary>
        private void s_OnResultadoMultibanco(bool Ok)
        {            
            if (Ok)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
            this.Close();
        }

        private delegate void SetMessage(string Message);
        
        /// <summary>
        /// Can be called from a thread other than the UI thread. In that case Invoke re-runs this
        /// method on the label's thread, and any exception is shown in a message box instead of
        /// propagating.
        /// </summary>
        private void s_OnShowMessage(string message)
        {
            try
            {
                if (this.labelMessage.InvokeRequired)
                {
                    labelMessage.Invoke(new SetMessage(s_OnShowMessage), new object[] { message });
                }
                else
                {
                    this.labelMessage.Text = message;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }        
        #endregion

        private void ShowTotal()
        {
            if (mode == Modes.Num)
                ShowNum();
            else
                ShowValue();
        }

        /// <summary>
        /// Converts each digit character by subtracting 48, the code of '0'. Example: numi "12" and
        /// numd "5" give i = 12 and d = 5 / 10 = 0.5, so total = 12.5.
        /// </summary>
        private void ShowNum()
        {
            decimal i = 0;
            for (int x = 0; x < numi.Length; x++)
                i = i * 10 + (byte)numi[x] - 48;

            decimal d = 0;
            for (int x = 0; x < numd.Length; x++)
                d = d * 10 + (byte)numd[x] - 48;
            // Divides once per decimal digit so position counts: numd "05" gives 5 / 100 = 0.05.
            for (int x = 0; x < numd.Length; x++)
                d /= 10;

            total = i + d;
            ShowValue();
        }

        private void ShowValue()
        {
            labelDisplay.Text = MioConv.ToStr(total);

        }

        /// <summary>
        /// Resets total, both digit strings and the decimal flag before showing the matching
        /// keypad, so a mode change always starts from zero.
        /// </summary>
        private void SetMode(Modes mode)
        {
            this.mode = mode;
            total = 0;
            numi = "";
            numd = "";
            numdec = false;

            panelNum.Visible = (mode == Modes.Num);
            panelMoney.Visible = (mode == Modes.Money);

            ShowTotal();
        }

        /// <summary>
        /// The parent panel must exist first, because each InitPanel method adds to it. panelNum
        /// must be built before panelDisplay is positioned, since its width sets the display's left
        /// edge. Both keypads sit at the same origin and overlap, relying on visibility to show
        /// one.
        /// </summary>
        protected override void InitDesktop()
        {
            panel = new POSPanel();
            InitPanelNum();
            InitPanelMoney();
            InitPanelDisplay();

            panelDisplay.Left = panelNum.Width + botMargin;

            panel.Width = panelDisplay.Right;
            // The height comes from the digit keypad: 4 rows give 3 * 80 + 75 = 315 pixels.
            panel.Height = panelNum.Height;
            panelDesktop.Controls.Add(panel);

            panelMoney.Visible = false;
        }

        /// <summary>
        /// Centres the panel in the desktop area. Calling SetMode(Num) here means every resize
        /// returns to digit entry with a zero amount. The message label is then realigned to the
        /// new desktop size.
        /// </summary>
        protected override void ResizeDesktop()
        {
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
            SetMode(Modes.Num);

            SetMessagePosition(this.labelMessage);
        }

        /// <summary>
        /// 3-by-4 phone-style layout; cell (0, 3) gets a null tag, so Addbot makes it a blank
        /// disabled button.
        /// </summary>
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
            Addbot(panelNum, 0, 3, "", (TagBot)null);
            Addbot(panelNum, 1, 3, "0", new TagBot('0'));
            Addbot(panelNum, 2, 3, ".", new TagBot('.'));
            panel.Controls.Add(panelNum);
        }

        /// <summary>
        /// Denominations are decimal literals so repeated additions such as 0.10 stay exact.
        /// </summary>
        private void InitPanelMoney()
        {
            panelMoney = new POSPanel();
            Addbot(panelMoney, 0, 0, "50", new TagBot(50));
            Addbot(panelMoney, 1, 0, "20", new TagBot(20));
            Addbot(panelMoney, 2, 0, "10", new TagBot(10));
            Addbot(panelMoney, 0, 1, "5", new TagBot(5));
            Addbot(panelMoney, 1, 1, "2", new TagBot(2));
            Addbot(panelMoney, 2, 1, "1", new TagBot(1));
            Addbot(panelMoney, 0, 2, "0.50", new TagBot(0.50M));
            Addbot(panelMoney, 1, 2, "0.20", new TagBot(0.20M));
            Addbot(panelMoney, 2, 2, "0.10", new TagBot(0.10M));
            Addbot(panelMoney, 0, 3, "0.05", new TagBot(0.05M));
            Addbot(panelMoney, 1, 3, "0.02", new TagBot(0.02M));
            Addbot(panelMoney, 2, 3, "0.01", new TagBot(0.01M));
            panel.Controls.Add(panelMoney);
        }

        /// <summary>
        /// Row 0 is left free for the value display; the three command buttons fill row 1, and OK
        /// spans all three columns of row 2.
        /// </summary>
        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();

            Addbot(panelDisplay, 0, 1, MioResources.Modo, Resources.IconMoney, new TagBot(ResultsBot.Mode));
            Addbot(panelDisplay, 1, 1, MioResources.Apagar, Resources.IconClear, new TagBot(ResultsBot.Clear));
            Addbot(panelDisplay, 2, 1, MioResources.Cancel, Resources.IconCancel, new TagBot(ResultsBot.Cancel));

            // With xx = 3 the OK button is 3 * 75 + 2 * 5 = 235 pixels wide, matching the panel
            // width.
            Addbot(panelDisplay, 0, 2, 3, MioResources.Ok, Resources.IconOk, new TagBot(ResultsBot.Ok));

            panel.Controls.Add(panelDisplay);

            pDisplay = new POSPanel();
            // Read after the buttons are added, since Addbot grows the panel width to fit them.
            pDisplay.Width = panelDisplay.Width;
            pDisplay.Height = botSize;
            pDisplay.BorderStyle = BorderStyle.Fixed3D;
            pDisplay.BackColor = Color.White;
            panelDisplay.Controls.Add(pDisplay);

            labelDisplay = new Label();
            labelDisplay.Left = 10;
            // Leaves a 10-pixel inset on both sides of the display.
            labelDisplay.Width = pDisplay.Width - (labelDisplay.Left * 2);
            labelDisplay.Height = pDisplay.Height;
            labelDisplay.Font = new Font("Arial", 30, FontStyle.Bold);
            labelDisplay.ForeColor = Color.Black;
            labelDisplay.TextAlign = ContentAlignment.MiddleRight;
            pDisplay.Controls.Add(labelDisplay);


            labelMessage = new Label();
            labelMessage.Font = new Font("Arial", 15, FontStyle.Bold);
            labelMessage.ForeColor = Color.Black;
            labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            labelMessage.Text = string.Empty;

            // The message label goes on the desktop area rather than the centred panel, so it
            // spans the full width along the bottom.
            panelDesktop.Controls.Add(labelMessage);

            SetMessagePosition(labelMessage);


        }

        void SetMessagePosition(Label labelMessage)
        {
            labelMessage.Left = 10;
            labelMessage.Top = panelDesktop.Height - 50;
            labelMessage.Width = panelDesktop.Width - 20;
            labelMessage.Height = 70;
        }

        /// <summary>
        /// Text longer than two characters, such as "0.50", gets a smaller font to fit the button.
        /// A null tag disables the button. The panel grows to enclose each new button.
        /// </summary>
        private void Addbot(POSPanel panel, int x, int y, string texto, TagBot tag)
        {
            Button b = new Button();
            b.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            b.Size = new Size(botSize, botSize);
            if (texto.Length > 2)
                b.Font = new Font("Arial", 15, FontStyle.Bold);
            else
                b.Font = new Font("Arial", 25, FontStyle.Bold);
            b.TextAlign = ContentAlignment.MiddleCenter;
            b.ForeColor = botTextColor;
            b.Text = texto;
            b.BackgroundImage = botBack;
            b.BackgroundImageLayout = ImageLayout.Stretch;
            b.Tag = tag;
            b.Enabled = tag != null;
            b.Click += new EventHandler(bot_Click);
            if (panel.Width < b.Right)
                panel.Width = b.Right;

            if (panel.Height < b.Bottom)
                panel.Height = b.Bottom;
            panel.Controls.Add(b);

        }

        private void Addbot(POSPanel panel, int x, int y, string texto, Icon icon, TagBot tag)
        {
            Addbot(panel, x, y, 1, texto, icon, tag);
        }

        /// <summary>
        /// xx is the number of columns spanned. The width xx * 75 + (xx - 1) * 5 also covers the
        /// margins between them.
        /// </summary>
        private void Addbot(POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot tag)
        {
            MioBotao b = new MioBotao();
            b.Formato = MioBotao.Formatos.Normal;
            b.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            b.Size = new Size(botSize * xx + (botMargin * (xx - 1)), botSize);
            b.ForeColor = botTextColor;
            b.Text = texto;
            b.BackgroundImage = botBack;
            b.BackgroundImageLayout = ImageLayout.Stretch;
            b.Icone = icon;
            b.Tag = tag;
            b.Enabled = tag != null;
            b.Click += new EventHandler(bot_Click);
            if (panel.Width < b.Right)
                panel.Width = b.Right;

            if (panel.Height < b.Bottom)
                panel.Height = b.Bottom;
            panel.Controls.Add(b);

        }

        /// <summary>
        /// Each tag carries the kind of action plus either a character for digit keys or a decimal
        /// for denomination keys.
        /// </summary>
        private void bot_Click(object sender, EventArgs e)
        {
            Button sbot = (Button)sender;
            TagBot tag = (TagBot)sbot.Tag;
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
                case ResultsBot.Ok:
                    botOk();
                    break;
            }
        }

        protected override void AddBots()
        {         
        }

        /// <summary>
        /// Marks the main form inactive while the dialog is open and restores the previous state
        /// afterwards. Returns the amount only for an OK result, otherwise 0.
        /// </summary>
        internal static decimal Run()
        {
            bool bactive = frmMain.Active;
            frmMain.Active = false;
            frmCarregamentoMBOld form = new frmCarregamentoMBOld();
            DialogResult res = form.ShowDialog();
            frmMain.Active = bactive;
            if (res == DialogResult.OK)
                return form.total;
            else
                return 0;
        }

    }
}
