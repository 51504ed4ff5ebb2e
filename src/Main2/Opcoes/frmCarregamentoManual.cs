/*
 * Modal point-of-sale form for entering a top-up amount, either by typing digits on a keypad or by
 * adding up note and coin buttons. Every button carries a TagBot, and bot_Click sends each press
 * to a handler that changes the shared total and refreshes the display label. Run shows the form
 * and reports the outcome through frmMain.Displaystatic. RunTPA also sends the amount to the
 * payment terminal through frmMain.Tpa.Venda. It then pumps the message loop until the FimVenda
 * callback or the 30-second timer clears WaitForFimVenda, and it adds a MoneySession event when
 * the result is non-zero. ResizeDesktop relies on the controls that InitDesktop builds.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using QuabeLor.SIGE3.POS.App.Components;
    using QuabeLor.SIGE3.POS.App.Main2;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Hardware;
    using QuabeLor;
    using QuabeLor.Business.Hardware.Money;
    using QuabeLor.Forms.Common;
    using QuabeLor.Strings;
    using QuabeLor.Applications;

    internal class frmCarregamentoManual : frmBase
    {
        /// <summary>
        /// Largest number of integer digits accepted in keypad mode.
        /// </summary>
        private int maxDigitos = QuabeLor.Business.MioApplication.SIGE.POS.Params.CarregamentoDigitos;
        /// <summary>
        /// Point size of the amount display font.
        /// </summary>
        int fontSize = QuabeLor.Business.MioApplication.SIGE.POS.Params.CarregamentoFontSize;
        /// <summary>
        /// Button side and gap in pixels; grid cell (x, y) starts at x*80, y*80, so column 2 starts
        /// at 160.
        /// </summary>
        private int botSize = 75;
        private int botMargin = 5;
        private Bitmap botBack = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
        private Color botTextColor = Color.Black;
        /// <summary>
        /// Amount returned by RunTPA; it is set to zero when the terminal fails, throws or times
        /// out.
        /// </summary>
        private decimal result;
        /// <summary>
        /// Amount entered so far, shared by both modes and returned by Run.
        /// </summary>
        private decimal total;
        /// <summary>
        /// Integer and decimal digit strings typed in keypad mode; ShowNum turns them into total.
        /// </summary>
        private string numi;
        private string numd;
        /// <summary>
        /// True after an odd number of '.' presses, so digits go to the decimal part.
        /// </summary>
        private bool numdec;
        private frmCarregamentoManual.Modes mode;
        private POSPanel panel;
        private POSPanel panelNum;
        private POSPanel panelMoney;
        private POSPanel panelDisplay;
        private POSPanel pDisplay;
        private Label labelDisplay;
        private Label labelInfo;
        private MioBotao _botok;
        private System.Windows.Forms.Timer timerTpa;
        /// <summary>
        /// Set while RunTPA waits for the terminal; the callback, the catch block or the timer
        /// clears it to end the wait loop.
        /// </summary>
        bool WaitForFimVenda = false;
        /// <summary>
        /// The "processing" message window, closed by the timer tick or by RunTPA's cleanup.
        /// </summary>
        frmMensagem formMsg = null;
        /// <summary>
        /// Turns on the minimum-amount rule in CheckCarregamentoMinimo.
        /// </summary>
        private bool _IsTPA = false;

        public frmCarregamentoManual() : base(QuabeLor.Strings.MioResources.Carregamento)
        {
            byte total = 0;
            this.total = total;

            // The 30-second timer is only started from the RunTPA wait loop, and it stops itself
            // on its first tick.
            timerTpa = new System.Windows.Forms.Timer();
            timerTpa.Interval = 30000;
            timerTpa.Tick += timerTpa_Tick;
        }

        /// <summary>
        /// Timeout path for a terminal sale that has not answered yet.
        /// </summary>
        private void timerTpa_Tick(object sender, EventArgs e)
        {
            QuabeLor.Applications.MioApplicationBase.Log("RunTPA,timerTpa_Tick WaitForFimVenda="+ WaitForFimVenda.ToString(), System.Diagnostics.EventLogEntryType.Warning);
            timerTpa.Stop();
            // Only acts if no answer has come in the meantime: it shows the error, logs a cancel
            // event, and zeroes the amounts so RunTPA returns 0.
            if (WaitForFimVenda)
            {
                frmMensagem.Run("Erro", "O terminal de pagamento não responde", frmMensagem.Tipos.Ok, 3000);
                if (frmMain.Session != null && frmMain.Session.MoneySession != null)
                    MoneySession.AddEvent(frmMain.Session.MoneySession.ID, "Carregamento cancelado");
                else if(frmMain.Session==null)
                    MioApplicationBase.Log("Session null carregamento TPA", System.Diagnostics.EventLogEntryType.Error);
                else if (frmMain.Session.MoneySession == null)
                    MioApplicationBase.Log("MoneySession null carregamento TPA", System.Diagnostics.EventLogEntryType.Error);

                total = 0;
                result = 0;
                // Clearing the flag ends the RunTPA wait loop.
                WaitForFimVenda = false;
            }
            if (formMsg != null)
                formMsg.Close();
            if (timerTpa != null)
                timerTpa.Stop();
            else
                MioApplicationBase.Log("Timer null carregamento TPA", System.Diagnostics.EventLogEntryType.Error);
        }


        /// <summary>
        /// Stops and releases the timer whenever the form closes; the catch ignores any error so
        /// closing always continues.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                if (timerTpa != null)
                    timerTpa.Stop();
                timerTpa.Dispose();
            }
            catch { }
            base.OnClosing(e);
        }

        /// <summary>
        /// Keypad input: '.' switches between the integer and decimal parts, and a second '.'
        /// switches back.
        /// </summary>
        private void botChar(char ch)
        {
            if (ch == '.')
                numdec = !numdec;
            if ((ch >= '0') && (ch <= '9'))
            {
                // The decimal part keeps at most two digits and ignores any further ones.
                if (numdec)
                {
                    if (numd.Length < 2)
                        this.numd = this.numd + ch.ToString();
                }
                else
                {
                    // The integer part is capped at maxDigitos and ignores leading zeros; with
                    // numi empty, '0' is dropped.
                    if (this.numi.Length < maxDigitos)
                        if ((ch != '0') || (this.numi.Length > 0))
                            this.numi = this.numi + ch.ToString();
                }
                // Only digits refresh the display; a lone '.' changes where the next digit goes
                // but leaves the shown amount as it is.
                this.ShowTotal();
            }
        }

        /// <summary>
        /// Money-button input: a value is added only while the sum stays below 1000, so 980 + 50 is
        /// ignored and 980 stays.
        /// </summary>
        private void botValue(decimal value)
        {
            if (total + value < 1000)
                total += value;
            CheckCarregamentoMinimo(total);
            ShowTotal();
        }

        private void botMode()
        {
            if (mode == frmCarregamentoManual.Modes.Num)
                SetMode(frmCarregamentoManual.Modes.Money);
            else
                SetMode(frmCarregamentoManual.Modes.Num);
        }

        /// <summary>
        /// Calling SetMode with the current mode resets the amount and the digit strings without
        /// switching panels.
        /// </summary>
        private void botClear()
        {
            SetMode(mode);
        }

        /// <summary>
        /// Zeroing total makes Run and RunTPA return 0 after a cancel.
        /// </summary>
        private void botCancel()
        {
            total = 0;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void botOk()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ShowTotal()
        {
            if (mode == Modes.Num)
                ShowNum();
            else
                ShowValue();
        }

        /// <summary>
        /// Rebuilds total from the digit strings one digit at a time. Example: numi "12" and numd
        /// "05" give i = 12 and d = 5; dividing by 10 once per decimal digit gives 0.05, so total
        /// is 12.05 and "05" stays different from "5".
        /// </summary>
        private void ShowNum()
        {
            decimal i = 0;
            for (int ii = 0; ii < numi.Length; ii++)
                i = i * 10 + ((byte)numi[ii] - '0');
            decimal d = 0;
            for (int ii = 0; ii < numd.Length; ii++)
                d = d * 10 + ((byte)numd[ii] - '0');
            for (int ii = 0; ii < numd.Length; ii++)
                d /= 10;
            total = i + d;
            CheckCarregamentoMinimo(total);
            ShowValue();
        }

        /// <summary>
        /// Shows total as text through MioConv.ToStr.
        /// </summary>
        private void ShowValue()
        {
            labelDisplay.Text = MioConv.ToStr(total);
        }

        /// <summary>
        /// Switches mode, clears every input and shows only the matching button panel, so switching
        /// modes loses the current amount.
        /// </summary>
        private void SetMode(frmCarregamentoManual.Modes mode)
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

        /// <summary>
        /// The keypad and money panels both sit at the top left of the container and only one is
        /// shown; the display panel goes to their right, and the container is sized to reach its
        /// right edge.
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
        /// Centres the container and puts the info label at its bottom right. Because it calls
        /// SetMode(Num), any resize clears the entry and returns to keypad mode.
        /// </summary>
        protected override void ResizeDesktop()
        {
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
            labelInfo.Top = panel.Height - 30;
            labelInfo.Left = panel.Width - labelInfo.Width;
            SetMode(Modes.Num);
        }

        /// <summary>
        /// A 3x4 keypad; the bottom-left cell has a null tag, so Addbot disables it and it can
        /// never reach bot_Click.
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
            Addbot(panelNum, 0, 3, "", null);
            Addbot(panelNum, 1, 3, "0", new TagBot('0'));
            Addbot(panelNum, 2, 3, ".", new TagBot('.'));
            panel.Controls.Add(panelNum);
        }

        /// <summary>
        /// Denomination buttons that add their value to total through botValue.
        /// </summary>
        private void InitPanelMoney()
        {
            panelMoney = new POSPanel();
            Addbot(panelMoney, 0, 0, "50", new TagBot(50M));
            Addbot(panelMoney, 1, 0, "20", new TagBot(20));
            Addbot(panelMoney, 2, 0, "10", new TagBot(10));
            Addbot(panelMoney, 0, 1, "5", new TagBot(5));
            Addbot(panelMoney, 1, 1, "2", new TagBot(2));
            Addbot(panelMoney, 2, 1, "1", new TagBot((decimal)1));
            Addbot(panelMoney, 0, 2, "0.50", new TagBot(0.5M));
            Addbot(panelMoney, 1, 2, "0.20", new TagBot(0.2M));
            Addbot(panelMoney, 2, 2, "0.10", new TagBot(0.1M));
            Addbot(panelMoney, 0, 3, "0.05", new TagBot(0.05M));
            Addbot(panelMoney, 1, 3, "0.02", new TagBot(0.02M));
            Addbot(panelMoney, 2, 3, "0.01", new TagBot(0.01M));
            panel.Controls.Add(panelMoney);
        }

        /// <summary>
        /// Row 0 is kept for the amount display, row 1 holds Mode, Clear and Cancel, and row 2
        /// holds OK across three cells (3*75 + 2*5 = 235 px wide).
        /// </summary>
        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();
            Addbot(panelDisplay, 0, 1, QuabeLor.Strings.MioResources.Modo, QuabeLor.SIGE3.POS.App.Properties.Resources.IconMoney, new TagBot(ResultsBot.Mode));
            Addbot(panelDisplay, 1, 1, QuabeLor.Strings.MioResources.Apagar, QuabeLor.SIGE3.POS.App.Properties.Resources.IconClear, new TagBot(ResultsBot.Clear));
            Addbot(panelDisplay, 2, 1, QuabeLor.Strings.MioResources.Cancel, QuabeLor.SIGE3.POS.App.Properties.Resources.IconCancel, new TagBot(ResultsBot.Cancel));
            _botok = Addbot(panelDisplay, 0, 2, 3, QuabeLor.Strings.MioResources.Ok, QuabeLor.SIGE3.POS.App.Properties.Resources.IconOk, new TagBot(ResultsBot.Ok));
            panel.Controls.Add(panelDisplay);
            // Made after the buttons, because panelDisplay only reaches its full width once Addbot
            // has grown it.
            pDisplay = new POSPanel();
            pDisplay.Width = panelDisplay.Width;
            pDisplay.Height = botSize;
            pDisplay.BorderStyle = BorderStyle.Fixed3D;
            pDisplay.BackColor = Color.White;
            panelDisplay.Controls.Add(pDisplay);
            labelDisplay = new Label();
            labelDisplay.Left = 10;
            // Leaves a 10-pixel inset on both sides.
            labelDisplay.Width = pDisplay.Width - labelDisplay.Left * 2;
            labelDisplay.Height = pDisplay.Height;
            labelDisplay.Font = new Font("Arial", (float)fontSize, FontStyle.Bold);
            labelDisplay.ForeColor = Color.Black;
            labelDisplay.TextAlign = ContentAlignment.MiddleRight;
            pDisplay.Controls.Add(labelDisplay);


            labelInfo = new Label();
            // The minimum is shown only when it is positive.
            if (QuabeLor.Business.MioApplication.SIGE.POS.Params.CarregamentoMinimoTPA > 0)
                labelInfo.Text = QuabeLor.Strings.MioResources.CarregamentoMinimo + ": " + MioConv.ToStr(QuabeLor.Business.MioApplication.SIGE.POS.Params.CarregamentoMinimoTPA);
            else
                labelInfo.Text = "";
            labelInfo.Height = 30;
            labelInfo.AutoSize = true;
            labelInfo.Font = new Font("Arial", 11f, FontStyle.Regular);
            labelInfo.ForeColor = Color.Black;
            labelInfo.TextAlign = ContentAlignment.MiddleRight;
            panel.Controls.Add(labelInfo);


        }

        /// <summary>
        /// Plain text button; the panel grows to hold each one, so a panel's size comes from the
        /// buttons added to it.
        /// </summary>
        private void Addbot(POSPanel panel, int x, int y, string texto, TagBot tag)
        {
            Button bot = new Button();
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            bot.Size = new Size(botSize, botSize);
            // Texts longer than two characters, such as "0.50", get a smaller font so they fit.
            if (texto.Length > 2)
                bot.Font = new Font("Arial", 15f, FontStyle.Bold);
            else
                bot.Font = new Font("Arial", 25f, FontStyle.Bold);
            bot.TextAlign = ContentAlignment.MiddleCenter;
            bot.ForeColor = botTextColor;
            bot.Text = texto;
            bot.BackgroundImage = botBack;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Tag = tag;
            bot.Enabled = tag != null;
            bot.Click += bot_Click;
            if (panel.Width < bot.Right)
                panel.Width = bot.Right;
            if (panel.Height < bot.Bottom)
                panel.Height = bot.Bottom;
            panel.Controls.Add(bot);
        }

        /// <summary>
        /// Icon button one cell wide.
        /// </summary>
        private MioBotao Addbot(POSPanel panel, int x, int y, string texto, Icon icon, TagBot tag)
        {
            return Addbot(panel, x, y, 1, texto, icon, tag);
        }

        /// <summary>
        /// Icon button xx cells wide, with the gaps between the cells included in its width.
        /// </summary>
        private MioBotao Addbot(POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot tag)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Icon;
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            bot.Size = new Size(botSize * xx + botMargin * (xx - 1), botSize);
            bot.ForeColor = botTextColor;
            bot.Text = texto;
            bot.BackgroundImage = botBack;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Tag = tag;
            bot.Enabled = tag != null;
            bot.Click += bot_Click;
            if (panel.Width < bot.Right)
                panel.Width = bot.Right;
            if (panel.Height < bot.Bottom)
                panel.Height = bot.Bottom;
            panel.Controls.Add(bot);
            return bot;
        }

        /// <summary>
        /// Sends each press to its handler by the TagBot result kind; any other kind does nothing.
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
                case ResultsBot.Ok:
                    botOk();
                    break;
            }
        }

        /// <summary>
        /// Left empty; every button on this form lives in the panels built by InitDesktop.
        /// </summary>
        protected override void AddBots()
        {
        }

        /// <summary>
        /// Shows the entry form modally with frmMain inactive. frmMain's active state is restored
        /// only when refresh is true. Returns the entered total, which is 0 after a cancel.
        /// </summary>
        internal static decimal Run(bool refresh)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmCarregamentoManual form = new frmCarregamentoManual();
            form.Padding = new Padding(10);
            form.Location = frmMain.fmain.GetDesktopLocation();
            form.Size = frmMain.fmain.GetDesktopSize();
            frmMain.Displaystatic.Carregamento();
            form._IsTPA = false;
            DialogResult dialog = form.ShowDialog();
            if (dialog == DialogResult.OK)
                frmMain.Displaystatic.CarregamentoDone(form.total);
            else
                frmMain.Displaystatic.CarregamentoCancel();
            if (refresh)
                frmMain.Active = active;
            return form.total;
        }

        /// <summary>
        /// Like Run, but after the dialog it charges the amount on the payment terminal and blocks
        /// until the sale ends or times out; returns the charged amount, or 0 on cancel or failure.
        /// </summary>
        internal static decimal RunTPA(bool refresh, QuabeLor.Business.Hardware.Money.MoneySession ms)
        {
            MioApplicationBase.Log("RunTPA", System.Diagnostics.EventLogEntryType.Warning);
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmCarregamentoManual form = new frmCarregamentoManual();
            form.Padding = new Padding(10);
            form.Location = frmMain.fmain.GetDesktopLocation();
            form.Size = frmMain.fmain.GetDesktopSize();
            // Must be set before CheckCarregamentoMinimo, which only applies the minimum in TPA
            // mode.
            form._IsTPA = true;
            form.CheckCarregamentoMinimo(0);
            frmMain.Displaystatic.Carregamento();
            DialogResult dialog = form.ShowDialog();            
            if (dialog == DialogResult.OK)
                frmMain.Displaystatic.CarregamentoDone(form.total);
            else
                frmMain.Displaystatic.CarregamentoCancel();
            if (refresh)
                frmMain.Active = active;


            // From here on result carries the amount, so a failure can zero it without touching
            // total.
            form.result = form.total;

            MioApplicationBase.Log("RunTPA,Total="+ form.result.ToString(), System.Diagnostics.EventLogEntryType.Warning);

            {
                try
                {
                    // The desktop stays disabled during the terminal sale and is turned back on in
                    // the cleanup below.
                    frmMain.PanelDesktop.Enabled = false;
                    // A zero amount, such as after a cancel, skips the terminal completely.
                    if (form.result != 0)
                    {
                        form.WaitForFimVenda = true;
                        // Terminal end-of-sale callback: on failure it shows the message on
                        // frmMain's thread through Invoke and zeroes result; in every case it
                        // clears the wait flag.
                        frmMain.Tpa.FimVenda = (ok, msg) =>
                        {
                            MioApplicationBase.Log("RunTPA,FimVenda Ok=" + ok.ToString() + "Msg=" + msg, System.Diagnostics.EventLogEntryType.Warning);

                            if (!ok)
                            {
                                frmMain.fmain.Invoke(new Sub(() =>
                                {
                                    frmMensagem.Run("Erro", msg, frmMensagem.Tipos.Ok, 3000);
                                    form.result = 0;
                                }));

                                form.result = 0;
                                MioApplicationBase.Log("RunTPA,FimVenda Ok=" + ok.ToString() + " form.result = 0", System.Diagnostics.EventLogEntryType.Warning);
                            }
                            form.WaitForFimVenda = false;
                        };
                        MioApplicationBase.Log("RunTPA,  frmMain.Tpa.Venda(" + form.result.ToString() + ") Start", System.Diagnostics.EventLogEntryType.Warning);
                        // The message opens before Venda so it is showing while the terminal
                        // works.
                        form.formMsg = frmMensagem.Open(MioResources.EmProcessamento, MioResources.ConsulteOEcraDoTPA, false);
                        frmMain.Tpa.Venda(form.result);
                        MioApplicationBase.Log("RunTPA,  frmMain.Tpa.Venda(" + form.result.ToString() + ") End", System.Diagnostics.EventLogEntryType.Warning);
                    }
                }
                catch (System.Exception exc)
                {
                    QuabeLor.Applications.MioApplicationBase.Log("RunTPA, erro"+ exc.ToString(), System.Diagnostics.EventLogEntryType.Warning);
                    frmMensagem.Run("Erro", exc.Message, frmMensagem.Tipos.Ok, 3000);
                    form.result = 0;
                    MoneySession.AddEvent(ms.ID, "Carregamento cancelado");
                    form.WaitForFimVenda = false;
                }
                // DoEvents lets the timer tick and the Invoke-marshalled callback run on this
                // thread while waiting; the 10 ms sleep keeps the CPU from spinning.
                while (form.WaitForFimVenda)
                {
                    form.TimeOutRestart();
                    if (!form.timerTpa.Enabled)
                        form.timerTpa.Start();

                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                MioApplicationBase.Log("RunTPA, WaitForFimVenda End", System.Diagnostics.EventLogEntryType.Warning);
                form.timerTpa.Stop();

                {
                    // A terminal event is recorded only for a non-zero outcome.
                    if (form.result != 0 && frmMain.Tpa != null)
                    {
                        ms.Eventos.Add(ms.ID, frmMain.Tpa.Tipo, 0, form.result);
                    }
                }
            }
            // Cleanup errors are ignored so the result is always returned.
            try
            {
                if (form.formMsg != null)
                    form.formMsg.Close();
                frmMain.PanelDesktop.Enabled = true;
                form.Close();
                form.Dispose();
            }
            catch { }
            MioApplicationBase.Log("RunTPA, return form.result = " + form.result.ToString(), System.Diagnostics.EventLogEntryType.Warning);
            return form.result;
        }

        /// <summary>
        /// Only in TPA mode, and with a positive minimum: OK is disabled while 0 &lt; t &lt;
        /// minimum. With minimum 5, t = 3 disables it, while t = 0 and t = 5 enable it. Outside TPA
        /// mode the OK state never changes here.
        /// </summary>
        private void CheckCarregamentoMinimo(decimal t)
        {
            if (_botok == null)
                return;
            if (_IsTPA)
            {
                if(QuabeLor.Business.MioApplication.SIGE.POS.Params.CarregamentoMinimoTPA > 0 && t > 0 && t< QuabeLor.Business.MioApplication.SIGE.POS.Params.CarregamentoMinimoTPA)
                {
                    _botok.Enabled2 = false;
                    _botok.Enabled = false;
                }else
                {
                    _botok.Enabled2 = true;
                    _botok.Enabled = true;
                }

            }
        }

        /// <summary>
        /// Keypad entry versus summed money buttons.
        /// </summary>
        private enum Modes
        {
            Num = 0,
            Money = 1,
        }
    }
}
