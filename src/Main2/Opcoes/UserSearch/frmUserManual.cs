/*
 * Builds a full-screen manual-entry dialog for identifying a user without reading a card. An
 * on-screen keypad, or the physical keys, builds a digit string in num, and a row of radio buttons
 * (Cartao, Processo, NIF, Senha) chooses how that string is read. The two search buttons open
 * other dialogs, store the chosen user in _ut and close the form as OK. After ShowDialog returns
 * OK, the static Run first asks GetUtilizador for a user and passes its ID to the card readers.
 * Otherwise it takes a card string from GetCartao and passes it on as a card read (Senha) or a
 * manual read. num, rb and _ut are the state these helpers read after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    internal class frmUserManual:frmBase
    {
        /// <summary>
        /// Holds the characters entered so far. It is normally digits, but after a NIF keyboard
        /// entry it can hold any text.
        /// </summary>
        private String num;
        private POSPanel panel;
        private POSPanel panelNum;
        private POSPanel panelDisplay;
        private POSPanel pDisplay;
        private Label labelDisplay;
        /// <summary>
        /// Takes focus after every key press and every display update.
        /// </summary>
        private Control _botOk;
        /// <summary>
        /// Holds the interpretation buttons in the order Cartao, Processo, NIF, Senha; every helper
        /// acts on the first checked one.
        /// </summary>
        private List<CalteviaRadioButton> rb;
        private POSPanel panelbBPesquisa;
        /// <summary>
        /// Holds the user set by a search dialog or found by GetUtilizador. Once set, GetUtilizador
        /// returns it without looking at num.
        /// </summary>
        private Business.Utilizadores.Utilizador _ut;

        /// <summary>
        /// Keypad cells are botSize pixels square and spaced botSize + botMargin apart, so column x
        /// starts at x * 80 pixels.
        /// </summary>
        private int botSize = 75;
        private int botMargin = 5;
        private Bitmap botBack = POS.App.Properties.Resources.POSButtonLightBlue;
        private Color botTextColor = Color.Black;

        public frmUserManual()
            : base(Strings.CalteviaResources.EntradaManual)
        {
            num = "";
            this.KeyPreview = true;
            this.KeyUp += new KeyEventHandler(frmUserManual_KeyUp);
        }

        /// <summary>
        /// KeyPreview, set in the constructor, lets the form see keys before the focused control
        /// does. Any key not listed here is left unhandled.
        /// </summary>
        void frmUserManual_KeyUp(object sender, KeyEventArgs e)
        {
            _botOk.Focus();  
            //Botao OK
            e.Handled = true;
            // Top-row codes 48 to 57 are already '0' to '9'. Numeric keypad codes 96 to 105 minus
            // 48 give the same characters, so 101 becomes 53, which is '5'.
            if (e.KeyValue >= 48 && e.KeyValue <= 57) botChar((char)e.KeyValue);                    //Numeros
            else if (e.KeyValue >= 96 && e.KeyValue <= 105) botChar((char)(e.KeyValue - 48));
            else if (e.KeyValue == 80) botPesquisa();                                               //Pesquisa
            else if (e.KeyValue == 78) botPesquisa();                                               //Pesquisa
            else if (e.KeyValue == 27) botCancel();                                                 //ESC
            else if (e.KeyValue == 13) botOk();                                                     //Enter
            else if (e.KeyValue == 46) botClear();                                                  //Delete
            else if (e.KeyValue == 8){ if (num.Length > 0) num = num.Substring(0,num.Length - 1); ShowNum();} //Back
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Adds a digit only while num is empty or still parses as Int64, and only while
        /// CheckTextLen leaves room. Text from the NIF keyboard that is not numeric, or a number
        /// past Int64.MaxValue, stops any more digits being added.
        /// </summary>
        private void botChar(char ch)
        {
            Int64 result = 0;
            if (!(String.IsNullOrEmpty(num) || Int64.TryParse(num, out result)) || result > Int64.MaxValue)
                return;

            // With Cartao checked and CartaoMaxDigitos at 8, a num of length 7 takes an eighth
            // digit, then 8 < 8 fails and more digits are ignored.
            if (!CheckTextLen(num))
                return;

            if ((ch >= '0' && ch <= '9'))
            {
                num += ch.ToString();
                ShowNum();
            }
        }

        /// <summary>
        /// Returns whether num can take one more character under the first checked mode. Cartao and
        /// Processo use the limits from application parameters, NIF allows up to 9 characters, and
        /// Senha or no selection has no limit.
        /// </summary>
        private bool CheckTextLen(String texto)
        {
            for (int i = 0; i < rb.Count; i++)
            {
                if (rb[i].Checked)
                {
                    switch (((TagBot)rb[i].Tag).Result)
                    {
                        case ResultsBot.Cartao:
                            return texto.Length < Business.CalteviaApplication.SIGE.Params.CartaoMaxDigitos;
                        case ResultsBot.Processo:
                            return texto.Length < Business.CalteviaApplication.SIGE.Params.ProcessoMaxDigitos;
                        case ResultsBot.NIF:
                            return texto.Length < 9;
                        default:
                            return true;
                    }
                }
            }

            return true;
        }

        private void botClear()
        {
            num = "";
            ShowNum();
        }

        /// <summary>
        /// A null result or a result that is not OK leaves the form open. An OK result stores its
        /// user, which may be null, and closes the form as OK; with a null user, Run falls back to
        /// reading num.
        /// </summary>
        private void botPesquisa()
        {
            UserSearchResult res = frmUserSearch.Run();
            
            if (res == null)
                return;
            
            if (res.IsOk)
            {
                _ut = res.Utilizador;
                if (_ut != null)
                    Business.Logs.LogPos.Add("Entrada por pesquisa lista: " + _ut.ProcessoAsStr + " - " + _ut.NomeCompleto);

                botOk();
            }
        }

        /// <summary>
        /// Works like botPesquisa but with the name search dialog and its own log text.
        /// </summary>
        private void botPesquisaNome()
        {
            UserSearchResult res = frmSearchByName.Run();

            if (res == null)
                return;

            if (res.IsOk)
            {
                _ut = res.Utilizador;
                if (_ut != null)
                    Business.Logs.LogPos.Add("Entrada por pesquisa de nome: " + _ut.ProcessoAsStr + " - " + _ut.NomeCompleto);

                botOk();
            }
        }

        private void botCancel()
        {
            // num is cleared, and Run reads the entry only after an OK result anyway.
            num = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void botOk()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ShowNum()
        {
            labelDisplay.Text = num;
            // Focus returns to the OK button, so the button that was just clicked does not keep
            // it.
            _botOk.Focus();
        }

        /// <summary>
        /// panel must exist before InitPanelNum and InitPanelDisplay, because both add their panels
        /// to it. The display column sits one margin to the right of the keypad, and panel is sized
        /// to cover both.
        /// </summary>
        protected override void InitDesktop()
        {
            panel = new POSPanel();

            InitPanelNum();
            InitPanelDisplay();
            
            panelDisplay.Left = panelNum.Width + botMargin;

            panel.Width = panelDisplay.Right;
            panel.Height = panelNum.Height;

            panelDesktop.Controls.Add(panel);

            Top = 10;
            Left = 10;
            
            // The mode row is a child of panelDesktop, not of panel, so it is placed by hand
            // directly above panel here and in ResizeDesktop.
            panelbBPesquisa.Top = panel.Top - panelbBPesquisa.Height;
            panelbBPesquisa.Left = panel.Left;
        }

        protected override void ResizeDesktop()
        {
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            // Centres panel together with the mode row as one block, then moves panel down by the
            // row's height. With a 600 px desktop, a 315 px keypad and a 75 px row, panel.Top is
            // (600 - 390) / 2 + 75 = 180 and the row's top is 105.
            panel.Top = (panelDesktop.Height - (panel.Height + panelbBPesquisa.Height)) / 2 + panelbBPesquisa.Height;

            panelbBPesquisa.Top = panel.Top - panelbBPesquisa.Height;
            panelbBPesquisa.Left = panel.Left;
        }

        /// <summary>
        /// Lays out a 3 by 4 keypad of digits 1 to 9, then 0 and Apagar. The bottom-left cell has a
        /// null tag, so it stays blank and disabled.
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
            Addbot(panelNum, 2, 3, Strings.CalteviaResources.Apagar, POS.App.Properties.Resources.IconClear, new TagBot(ResultsBot.Clear));

            panel.Controls.Add(panelNum);
        }

        /// <summary>
        /// Row 0 of panelDisplay is left free for the pDisplay box at its top. Row 1 holds
        /// Pesquisar, Nome and Cancel, and row 2 holds OK spanning three cells.
        /// </summary>
        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();

            //Row 1 - Pesquisa/Cancel
            Addbot(panelDisplay, 0, 1, 1, Strings.CalteviaResources.Pesquisar, POS.App.Properties.Resources.icon_utilizadores_pesquisa, new TagBot(ResultsBot.Pesquisa));
            Addbot(panelDisplay, 1, 1, 1, Strings.CalteviaResources.Nome, POS.App.Properties.Resources.icon_utilizadores_pesquisa, new TagBot(ResultsBot.PesquisaNome));
            Addbot(panelDisplay, 2, 1, Strings.CalteviaResources.Cancel, POS.App.Properties.Resources.IconCancel, new TagBot(ResultsBot.Cancel));

            //Row 2 - Ok
            _botOk = Addbot(panelDisplay, 0, 2, 3, Strings.CalteviaResources.Ok, POS.App.Properties.Resources.IconOk, new TagBot(ResultsBot.Ok));
            panel.Controls.Add(panelDisplay);

            //Row 3 - Display
            pDisplay = new POSPanel();
            // At this point panelDisplay is three cells wide (3 * 75 + 2 * 5 = 235), so the
            // display box lines up with the buttons below it.
            pDisplay.Width = panelDisplay.Width;
            pDisplay.Height = botSize;
            pDisplay.BorderStyle = BorderStyle.Fixed3D;
            pDisplay.BackColor = Color.White;
            panelDisplay.Controls.Add(pDisplay);

            labelDisplay = new Label();
            // The label is inset 10 pixels on each side and right-aligned, so digits grow from the
            // right.
            labelDisplay.Left = 10;
            labelDisplay.Width = pDisplay.Width - labelDisplay.Left * 2;
            labelDisplay.Height = pDisplay.Height;
            labelDisplay.Font = new Font("Arial", 20, FontStyle.Bold);
            labelDisplay.ForeColor = Color.Black;
            labelDisplay.TextAlign = ContentAlignment.MiddleRight;
            pDisplay.Controls.Add(labelDisplay);

            //Panel Pesquisa Cartao-processo-NIF
            panelbBPesquisa = new POSPanel();
            panelDesktop.Controls.Add(panelbBPesquisa);

            // rb must exist before AddCheckbot adds to it. Checking Cartao fires CheckedChanged
            // and gives it the gold background as the default mode.
            rb = new List<CalteviaRadioButton>();
            CalteviaRadioButton rbCartao = AddCheckbot(panelbBPesquisa, 0, 0, 1, Strings.CalteviaResources.Cartao, Resources.Properties.Resources.CartaoRF, new TagBot(ResultsBot.Cartao));
            rbCartao.Checked = true;
            AddCheckbot(panelbBPesquisa, 1, 0, 1, Strings.CalteviaResources.Processo, Resources.Properties.Resources.funcionario, new TagBot(ResultsBot.Processo));
            AddCheckbot(panelbBPesquisa, 2, 0, 1, Strings.CalteviaResources.NIF, Resources.Properties.Resources.Edit, new TagBot(ResultsBot.NIF));
            AddCheckbot(panelbBPesquisa, 3, 0, 1, Strings.CalteviaResources.Senha, POS.App.Properties.Resources.senha, new TagBot(ResultsBot.Senha));
        }

        /// <summary>
        /// Creates a mode radio button in cell (x, y) spanning xx cells, with width xx * botSize +
        /// (xx - 1) * botMargin. It grows the panel to fit and adds the button to rb.
        /// </summary>
        private CalteviaRadioButton AddCheckbot(POSPanel panel, int x, int y, int xx, String texto, Icon icon, TagBot tag)
        {
            CalteviaRadioButton botCheck = new Forms.Common.CalteviaRadioButton();
            botCheck.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            botCheck.Size = new Size(botSize * xx + botMargin * (xx - 1), botSize);
            botCheck.ForeColor = botTextColor;
            botCheck.Text = texto;
            botCheck.BackgroundImage = botBack;
            botCheck.BackgroundImageLayout = ImageLayout.Stretch;
            botCheck.Image = icon.ToBitmap();
            botCheck.CheckedChanged += new EventHandler(bot_CheckedChanged);
            // The NIF on-screen keyboard is attached only when the ValidaNIF parameter is off.
            if (!Business.CalteviaApplication.SIGE.Params.Contabilidade.ValidaNIF) botCheck.CheckedChanged += new EventHandler(bot_Keyboard);          
            botCheck.TextAlign = ContentAlignment.BottomCenter;
            botCheck.TextImageRelation = TextImageRelation.ImageAboveText;
            botCheck.Tag = tag;
            botCheck.Appearance = Appearance.Button;

            botCheck.Enabled = tag != null;

            if (panel.Width < botCheck.Right) panel.Width = botCheck.Right;
            if (panel.Height < botCheck.Bottom) panel.Height = botCheck.Bottom;

            panel.Controls.Add(botCheck);
            rb.Add(botCheck);

            return botCheck;
        }

        private void bot_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both checking and unchecking, so only checked buttons show the gold
            // background.
            if (((CalteviaRadioButton)sender).Checked) ((CalteviaRadioButton)sender).BackgroundImage = App.Properties.Resources.POSButtonGold75;
            else ((CalteviaRadioButton)sender).BackgroundImage = botBack;
        }

        /// <summary>
        /// Runs only when NIF becomes checked. An OK result from the keyboard replaces num with the
        /// typed text, which may contain non-digits.
        /// </summary>
        private void bot_Keyboard(object sender, EventArgs e)
        {
            if (((CalteviaRadioButton)sender).Checked && ((TagBot)((CalteviaRadioButton)sender).Tag).Result == ResultsBot.NIF)
            {
                QuabeLor.Forms.NewForms.ToutchInterface.Keyboard frmKB = new QuabeLor.Forms.NewForms.ToutchInterface.Keyboard("Introduzir NIF");
                DialogResult KBResult = QuabeLor.Forms.NewForms.Dialog.ShowControl(frmKB, this.BackColor);
                if (KBResult == DialogResult.OK)
                {
                    num = frmKB.ValorStr;
                    ShowNum();
                }
            }
        }

        /// <summary>
        /// Plain keypad button: text longer than 2 characters gets a 15 pt font, shorter text 25
        /// pt. A null tag disables the button so bot_Click never sees it.
        /// </summary>
        private Button Addbot(POSPanel panel, int x, int y, String texto, TagBot tag)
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

            return bot;
        }

        private CalteviaBotao Addbot(POSPanel panel, int x, int y, String texto, Icon icon, TagBot tag)
        {
            return Addbot(panel, x, y, 1, texto, icon, tag);
        }

        /// <summary>
        /// Icon button spanning xx cells. Its width uses the same formula as AddCheckbot, so three
        /// cells are 235 pixels.
        /// </summary>
        private CalteviaBotao Addbot(POSPanel panel, int x, int y, int xx, String texto, Icon icon, TagBot tag)
        {
            CalteviaBotao bot = new CalteviaBotao();
            bot.Formato = CalteviaBotao.Formatos.Simple;
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            bot.Size = new Size(botSize * xx + botMargin * (xx - 1), botSize);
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

            return bot;
        }

        /// <summary>
        /// Dispatches a button on its TagBot.Result. Mode radio buttons are not wired here, and
        /// results without a case do nothing.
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
                case ResultsBot.Clear:
                    botClear();
                    break;
                case ResultsBot.Pesquisa:
                    botPesquisa();
                    break;
                 case ResultsBot.PesquisaNome:
                    botPesquisaNome();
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
        /// Nothing is added through AddBots; all of the form's controls come from InitDesktop.
        /// </summary>
        protected override void AddBots()
        {

        }      

        #region static

        /// <summary>
        /// Opens the dialog over the main desktop area with frmMain.Active switched off. After an
        /// OK result it sends either a found user or a card string to the card readers.
        /// </summary>
        internal static void Run()
        {
            bool active = frmMain.Active;
            frmMain.Active = false;

            frmUserManual frm = new frmUserManual();
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();

            // The main display's manual-entry mode stays on for the whole dialog and is cleared
            // whatever the dialog result.
            frmMain.Displaystatic.EntradaManual();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A user from a search dialog or from a Processo or NIF lookup takes priority;
                // GetCartao is used only when no user was found.
                Business.Utilizadores.Utilizador ut = frm.GetUtilizador();
                if (ut != null)
                    Applications.CalteviaApplicationBase.Hardware.CardReaders.ReadUserID(ut.ID.ToString());
                else
                {
                    String cartao = frm.GetCartao();

                    if (!String.IsNullOrEmpty(cartao))
                    {
                        // Senha text is passed on as a printed card read from a card-reader
                        // peripheral built here. Every other string goes through ReadManual.
                        if (frm.IsSenha())
                            Applications.CalteviaApplicationBase.Hardware.CardReaders.CardReaded(new Applications.Hard.Periferico(false, QuabeLor.Hardware.HardwareTipos.CardReader, 0, QuabeLor.Types.Enums2.AccessTypes.Open, ""), new QuabeLor.Hardware.Card(cartao, QuabeLor.Hardware.LeituraInformacaoTipos.Impressa));
                        else
                            Applications.CalteviaApplicationBase.Hardware.CardReaders.ReadManual(cartao, false);
                    }
                }
            }

            frmMain.Displaystatic.EntradaManualClear();

            frm.Close();
            frm.Dispose();

            frmMain.Active = active;
        }
        #endregion

        #region Métodos auxiliares
        /// <summary>
        /// Returns true only when num is non-empty and the first checked mode is Senha.
        /// </summary>
        private bool IsSenha()
        {
            if (String.IsNullOrEmpty(num)) return false;

            for (int i = 0; i < rb.Count; i++)
            {
                if (rb[i].Checked)
                {
                    switch (((TagBot)rb[i].Tag).Result)
                    {
                        case ResultsBot.Senha:
                            return true;
                        default:
                            return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves a user from _ut or from num under the checked mode. Cartao and Senha return
        /// null, so Run falls back to GetCartao.
        /// </summary>
        private Business.Utilizadores.Utilizador GetUtilizador ()
        {
            if (_ut != null) return _ut;
            if (String.IsNullOrEmpty(num)) return null;

            for (int i = 0; i < rb.Count; i++)
            {
                if (rb[i].Checked)
                {
                    switch (((TagBot)rb[i].Tag).Result)
                    {
                        case ResultsBot.Processo:
                            // A num that is not numeric, which can only happen after a NIF
                            // keyboard entry, resolves to no user.
                            Int64 processo;
                            if (!Int64.TryParse(num, out processo)) return null;
                            Business.Utilizadores.UtilizadorList lstProc = Business.Utilizadores.UtilizadorList.GetListaByProcesso(processo);
                            // When more than one user shares the process number,
                            // frmChooseTipoUtilizador picks one; when none match, _ut stays as it
                            // was (null here), so null is returned.
                            if (lstProc.Count > 1)
                            {
                                _ut = frmChooseTipoUtilizador.Run(lstProc); 
                            }
                            else if (lstProc.Count == 1)
                            {
                                _ut = lstProc[0];
                            }
                            if (_ut == null) return null;
                            Business.Logs.LogPos.Add("Entrada por número processo: " + _ut.ProcessoAsStr + " - " + _ut.NomeCompleto);
                            return _ut;
                        case ResultsBot.NIF:
                            _ut = Business.Utilizadores.Utilizador.GetByNIF(num);
                            if (_ut != null)
                                Business.Logs.LogPos.Add("Entrada por NIF: " + _ut.ProcessoAsStr + " - " + _ut.NomeCompleto);
                            return _ut;
                        case ResultsBot.Senha:
                            return null;
                        default:
                            return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the string Run sends to the readers. Cartao gives num as typed, Processo gives
        /// the matching user's card number, and NIF, Senha and any other mode give num unchanged.
        /// </summary>
        private String GetCartao()
        {
            Business.Utilizadores.Utilizador ut = null;
            if (String.IsNullOrEmpty(num)) return "";

            for (int i = 0; i < rb.Count; i++)
            {
                if (rb[i].Checked)
                {
                    switch (((TagBot)rb[i].Tag).Result)
                    {
                        case ResultsBot.Cartao:
                            Business.Logs.LogPos.Add("Entrada por número de artão: " + num);
                            return num;
                        case ResultsBot.Processo:
                            Int64 processo;
                            if (!Int64.TryParse(num, out processo)) return "";
                            // In Run this is reached only when GetUtilizador found no user, so the
                            // same lookup runs again.
                            Business.Utilizadores.UtilizadorList lstProc = Business.Utilizadores.UtilizadorList.GetListaByProcesso(processo);
                            if (lstProc.Count > 1)
                            {
                                ut = frmChooseTipoUtilizador.Run(lstProc); 
                            }
                            else if (lstProc.Count == 1)
                            {
                                ut = lstProc[0];
                            }
                            if (ut == null) return "";
                            Business.Logs.LogPos.Add("Entrada por número de processo: " + ut.ProcessoAsStr + " - " + ut.NomeCompleto);
                            return ut.CardNumberAsStr;
                        default:
                            Business.Logs.LogPos.Add("Entrada por outro: " + num);
                            return num;
                    }
                }
            }

            return "";
        }
        #endregion Métodos auxiliares
    }
}
