/*
 * Shows a full-screen keypad dialog where the current user enters an amount and loads it from
 * their account into an external Equitrac account for a chosen sector. Each button carries a
 * TagBot, and one click handler dispatches on its result to the digit, value, mode, clear, cancel
 * or OK actions. Both input modes write the shared `total` field. Num mode rebuilds it from the
 * typed digit strings, and Money mode adds fixed note and coin values. Run shows the dialog
 * modally, updates the customer display from the dialog result and returns `total`.
 */
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.Reports;
using QuabeLor.Strings;
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public class frmCarregamentoEquitrac : frmBase
    {
        #region Vars
        bool WaitForFimVenda = false;
        decimal result;
        /// <summary>
        /// Amount being entered in either mode; Run reads it after the dialog closes, so its last
        /// value is what the caller receives.
        /// </summary>
        decimal total;
        /// <summary>
        /// Integer digits typed in Num mode, with no leading zeros and at most maxDigitos
        /// characters.
        /// </summary>
        string numi;
        /// <summary>
        /// Decimal digits typed in Num mode, never more than two.
        /// </summary>
        string numd;
        /// <summary>
        /// When true, digit keys go to numd instead of numi; the '.' key flips it.
        /// </summary>
        bool numdec;
        enum Modes { Num, Money }
        Modes mode;

        /// <summary>
        /// Caps the number of integer digits in Num mode.
        /// </summary>
        int maxDigitos = CalteviaApplication.SIGE.POS.Params.CarregamentoDigitos;
        int fontSize = CalteviaApplication.SIGE.POS.Params.CarregamentoFontSize;
        /// <summary>
        /// Grid cell size and gap: a button in column x starts at x * (75 + 5), so column 2 starts
        /// at 160.
        /// </summary>
        int botSize = 75;
        int botMargin = 5;
        Bitmap botBack = Resources.POSButtonLightBlue;
        Color botTextColor = Color.Black;

        POSPanel panel;
        POSPanel panelNum;
        POSPanel panelMoney;
        POSPanel panelDisplay;
        POSPanel pDisplay;
        Label labelDisplay;
        Timer timerTpa;
        frmMensagem formMsg = null;
        #endregion

        #region BotActions
        /// <summary>
        /// A second '.' switches back to integer entry without clearing numd. A leading '0' is
        /// dropped, so pressing 0 first leaves numi empty and shows 0. Example: keys 1, 2, '.', 5
        /// give numi "12", numd "5" and total 12.5.
        /// </summary>
        private void botChar(char ch)
        {
            if (ch == '.') numdec = !numdec;
            if (ch >= '0' && ch<='9')
            {
                if (numdec)
                {
                    if (numd.Length < 2) numd += ch;
                }
                else
                {
                    if (numi.Length < maxDigitos)
                        if (ch != '0' || numi.Length > 0)
                            numi += ch;
                }
                ShowTotal();
            }
        }
        /// <summary>
        /// Rejects any press that would bring the total to 1000 or more: with 990 entered, adding
        /// 10 leaves 990.
        /// </summary>
        private void botValue(decimal value)
        {
            if (total + value < 1000) total += value;
            ShowTotal();
        }
        private void botMode()
        {
            if (mode == Modes.Num) SetMode(Modes.Money); else SetMode(Modes.Num);
        }
        /// <summary>
        /// Re-entering the current mode through SetMode zeroes total and the digit buffers.
        /// </summary>
        private void botClear()
        {

            SetMode(mode);
        }

        /// <summary>
        /// Zeroing total makes Run return 0 for a cancel.
        /// </summary>
        private void botCancel()
        {
            total = 0;
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void botOk()
        {
            // If no sector is chosen, the load is skipped and the form closes without an OK
            // result.
            SectorEquitrac sector = frmChooseSectorEquitrac.Run();
            if (sector != null)
            {
                // The amount may not exceed the negated balance: with Saldo -50, 50 passes and 60
                // is refused. With Saldo 0 or positive, any positive total is refused. On refusal
                // the form stays open for another try.
                if (total > -frmMain.Utilizador.Conta.Saldo)
                {
                    frmMensagem.Run("Erro", "Saldo insuficiente", frmMensagem.Tipos.Ok);
                    return;
                }

                // DialogResult is set to OK only when CarregaContaEquitrac succeeds; on an error
                // the total is cleared so Run reports nothing as transferred.
                ActionResult<Documento> res = frmMain.Utilizador.Conta.CarregaContaEquitrac(total,Sige3AppBase.Now,sector);
                if (res.IsOk)
                {
                    DialogResult = DialogResult.OK;
                    frmMain.DocumentoPrint(res.Value);
                }
                else
                {
                    total = 0;
                    Forms.MsgBox.GoPOSError("Erro ao carregar a conta externa:" + res.Message);
                }
            }
            // Reached after success, failure or no sector chosen, but not after the
            // insufficient-balance return.
            frmMain.SessionOk();
            Close();
        }










        #endregion BotActions

        #region utils
        void ShowTotal()
        {
            if (mode == Modes.Num) ShowNum();
            else ShowValue();
        }

        /// <summary>
        /// Builds the integer part by decimal arithmetic, one digit at a time, then divides the
        /// decimal part by 10 once per typed digit: numd "05" gives 5, then 0.05. The result
        /// replaces total.
        /// </summary>
        void ShowNum()
        {
            decimal numIntValue = 0;
            for (int ii = 0; ii < numi.Length; ii++)
                numIntValue = numIntValue * 10 + numi[ii] - '0';
            decimal numDecValue = 0;
            for (int ii = 0; ii < numd.Length; ii++)
                numDecValue = numDecValue * 10 + numd[ii] - '0';
            for (int ii = 0; ii < numd.Length; ii++)
                numDecValue = numDecValue / 10;
            total = numIntValue + numDecValue;
            ShowValue();
        }

        void ShowValue()
        {
            labelDisplay.Text = total.ToStr();
        }

        /// <summary>
        /// Both keypads sit at the same spot inside panel, so only visibility decides which is
        /// shown. Any mode change starts again from zero.
        /// </summary>
        void SetMode(Modes mode)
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

        #endregion

        #region InitDesktop
        public frmCarregamentoEquitrac()
            : base(CalteviaResources.TransferenciaParaContaEquitrac)
        {    
            total = 0;
        }

        /// <summary>
        /// panel must exist before the Init methods run, because each adds its sub-panel to it. The
        /// display column is placed to the right of the numeric pad, and panel's size is taken from
        /// that column's right edge and the pad's height.
        /// </summary>
        protected override void InitDesktop()
        {
            panel = new POSPanel();
            InitPanelNum();
            InitPanelMoney();
            InitPanelDisplay();
            panelDisplay.Left = panelNum.Width + botMargin;
            panel.Width = panelDisplay.Right;
            panel.Height = panelNum.Height;
            panelDesktop.Controls.Add(panel);
            panelMoney.Visible = false;
        }

        /// <summary>
        /// Runs SetMode(Num) on every resize, so resizing discards any amount in progress and shows
        /// the numeric pad.
        /// </summary>
        protected override void ResizeDesktop()
        {
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
            SetMode(Modes.Num);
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
            // Null tag leaves this cell as a disabled spacer, so it never reaches the Tag cast in
            // bot_Click.
            Addbot(panelNum, 0, 3, "", null);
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
            Addbot(panelMoney, 0, 2, "0.50", new TagBot(.5M));
            Addbot(panelMoney, 1, 2, "0.20", new TagBot(.2M));
            Addbot(panelMoney, 2, 2, "0.10", new TagBot(.1M));
            Addbot(panelMoney, 0, 3, "0.05", new TagBot(.05M));
            Addbot(panelMoney, 1, 3, "0.02", new TagBot(.02M));
            Addbot(panelMoney, 2, 3, "0.01", new TagBot(.01M));
            panel.Controls.Add(panelMoney);
        }

        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();
            // Row 0 is left free for the display box added below; OK spans all three columns of
            // row 2.
            Addbot(panelDisplay, 0, 1 , Strings.CalteviaResources.Modo, Resources.IconMoney, new TagBot(ResultsBot.Mode));
            Addbot(panelDisplay, 1, 1, Strings.CalteviaResources.Apagar, Resources.IconClear, new TagBot(ResultsBot.Clear));
            Addbot(panelDisplay, 2, 1, Strings.CalteviaResources.Cancel, Resources.IconCancel, new TagBot(ResultsBot.Cancel));
            Addbot(panelDisplay, 0, 2, 3, Strings.CalteviaResources.Ok, Resources.IconOk, new TagBot(ResultsBot.Ok));
            panel.Controls.Add(panelDisplay);

            pDisplay = new POSPanel();
            pDisplay.Width = panelDisplay.Width;
            pDisplay.Height = botSize;
            pDisplay.BorderStyle = BorderStyle.Fixed3D;
            pDisplay.BackColor = Color.White;
            panelDisplay.Controls.Add(pDisplay);

            labelDisplay = new Label();
            labelDisplay.Left = 10;
            labelDisplay.Width = pDisplay.Width - labelDisplay.Left * 2;
            labelDisplay.Height = pDisplay.Height;
            labelDisplay.Font = new Font("Arial", fontSize, FontStyle.Bold);
            labelDisplay.ForeColor = Color.Black;
            labelDisplay.TextAlign = ContentAlignment.MiddleRight;
            pDisplay.Controls.Add(labelDisplay);
        }
        /// <summary>
        /// Text longer than two characters, such as "0.50", gets the smaller font. The parent panel
        /// grows to enclose each added button.
        /// </summary>
        private void Addbot(POSPanel panel, int x, int y, string texto, TagBot tag)
        {
            Button bot = new Button();
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            bot.Size = new Size(botSize, botSize);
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
            bot.Enabled = tag != null;
            bot.Click += new EventHandler(bot_Click);
            if (panel.Width < bot.Right) panel.Width = bot.Right;
            if (panel.Height < bot.Bottom) panel.Height = bot.Bottom;
            panel.Controls.Add(bot);
        }
        private void Addbot(POSPanel panel, int x, int y, string texto, Icon icon, TagBot tag)
        {
            Addbot(panel, x, y, 1, texto, icon, tag);
        }

        private void Addbot(POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot tag)
        {
            CalteviaBotao bot = new CalteviaBotao();
            bot.Formato = CalteviaBotao.Formatos.Linha;
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            // The width spans xx cells and the gaps between them: xx = 3 gives 3 * 75 + 2 * 5 =
            // 235.
            bot.Size = new Size(botSize*xx+botMargin*(xx-1), botSize);
            bot.ForeColor = botTextColor;
            bot.Text = texto;
            bot.BackgroundImage = botBack;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Tag = tag;
            bot.Enabled = tag != null;
            bot.Click += new EventHandler(bot_Click);
            if (panel.Width < bot.Right) panel.Width = bot.Right;
            if (panel.Height < bot.Bottom) panel.Height = bot.Bottom;
            panel.Controls.Add(bot);
        }
        private void bot_Click(object sender, EventArgs e)
        {
            // Both Button and CalteviaBotao are cast to Button here, so CalteviaBotao must derive
            // from Button.
            Button button = (Button)sender;
            // Only enabled buttons can be clicked, and those always have a non-null TagBot.
            TagBot tag = (TagBot)button.Tag;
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
        #endregion

        /// <summary>
        /// frmMain.Active is switched off while the dialog is shown and restored afterwards. The
        /// display gets Carregamento before the dialog and CarregamentoDone or CarregamentoCancel
        /// after it.
        /// </summary>
        internal static decimal Run()
        {
            bool act = frmMain.Active;
            frmMain.Active = false;
            frmCarregamentoEquitrac frm = new frmCarregamentoEquitrac();
            frm.Padding = new System.Windows.Forms.Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();
            frmMain.Displaystatic.Carregamento();
            DialogResult res = frm.ShowDialog();
            if (res == DialogResult.OK)
                frmMain.Displaystatic.CarregamentoDone(frm.total);
            else
                frmMain.Displaystatic.CarregamentoCancel();
            frmMain.Active = act;
            // total is copied before the form is closed and disposed.
            decimal value = frm.total;
            frm.Close();
            frm.Dispose();
            return value;
        }
    }
}
