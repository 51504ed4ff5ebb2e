/*
 * Shows a modal attendance screen where the operator identifies a user by card or by typing a card
 * number on an on-screen keypad or the keyboard, then records an entry or exit. The card readers
 * are connected while the form is shown, and lercartao keeps an accepted user in _selecteduser;
 * typed digits build up num, which is echoed in labelDisplay. The Entrada and Saída footer buttons
 * try a manual read of num when no card user is held, then call UtilizadorAcesso.RegisterAcesso
 * and close. InitDesktop must run before any digit is shown, since ShowNum writes to labelDisplay.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.ControloAcessos.Results;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Resources;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using QuabeLor.Types.Enums2;
using MioBotao = QuabeLor.Forms.Common.MioBotao;

#endregion

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Assiduidade
{
    internal class frmRegistaAssiduidade : frmBase
    {
        private POSPanel panel;
        private POSPanel panelNum;
        private POSPanel panelDisplay;
        private POSPanel pDisplay;
        private Label labelDisplay;

        /// <summary>
        /// Grid pitch is botSize plus botMargin, 80 pixels, so cell (x, y) starts at (x*80, y*80);
        /// column 2 starts at 160.
        /// </summary>
        private int botSize = 75;
        private int botMargin = 5;
        /// <summary>
        /// This single bitmap is the background of every button built by Addbot.
        /// </summary>
        private Bitmap botBack = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
        private Color botTextColor = Color.Black;
        /// <summary>
        /// Set only by lercartao after a card read passes every check; a rejected read leaves any
        /// earlier value in place.
        /// </summary>
        private QuabeLor.Business.Utilizadores.Utilizador _selecteduser = null;
        /// <summary>
        /// Digits typed so far, at most nine (see botChar); passed as the card code to the manual
        /// read.
        /// </summary>
        private string num;

        public frmRegistaAssiduidade()
            : base(MioResources.Registo_de_assiduidade)
        {
            num = "";
            // KeyPreview lets the form's KeyUp handler see keys even while a button has focus, so
            // the physical keyboard drives the keypad.
            KeyPreview = true;
            this.KeyUp += frmRegistaAssiduidade_KeyUp;
            // Reader subscription starts on Shown and is released on FormClosing, so lercartao is
            // attached only while this dialog is open.
            Shown += frmRegistaAssiduidade_Shown;
            FormClosing += frmRegistaAssiduidade_FormClosing;
        }

        void frmRegistaAssiduidade_FormClosing(object sender, FormClosingEventArgs e)
        {
            Sige3AppBase.Instance.CardReadersDisConnect(lercartao);
        }

        void frmRegistaAssiduidade_Shown(object sender, EventArgs e)
        {
            Sige3AppBase.Instance.CardReadersConnect(lercartao);
        }

        /// <summary>
        /// Card reader callback: checks run in order and the first failing one shows a message. A
        /// blocked card reports its Estado, a response without a user is invalid, and a card with
        /// ValidadeActiva whose DataValidade compared with Sige3AppBase.Now by MioCompare.Dates
        /// gives a positive value is reported expired. A null response, or one with neither card
        /// nor user, is ignored silently.
        /// </summary>
        private void lercartao(ConnectCardResponse resp)
        {
            if (resp == null) return;
            if (resp.Cartao == null && resp.Utilizador == null) return;
            if (resp.Cartao != null && resp.Cartao.IsActivo == false)
                MsgBox.Go(MsgTipo.Informacao, MioResources.CartaoBloquear + resp.Cartao.Estado, MsgBots.Ok);
            else if (resp.Utilizador == null)
                MsgBox.GoPOS(MsgTipo.Informacao, MioResources.UtilizadorInvalido, MsgBots.Ok);
            else if (resp.Cartao != null && resp.Cartao.ValidadeActiva == true && MioCompare.Dates(resp.Cartao.DataValidade, Sige3AppBase.Now) > 0)
                MsgBox.GoPOS(MsgTipo.Informacao, MioResources.CartaoComValidadeExpirada, MsgBots.Ok);
            else
                _selecteduser = resp.Utilizador;
        }

        /// <summary>
        /// Maps keys to the keypad actions. Top-row digits have codes 48–57, equal to the chars
        /// '0'–'9'; numeric-pad digits are 96–105, so NumPad7 is 103 and 103 - 48 = 55 = '7'. P and
        /// N both open the search, and any other key is left unhandled.
        /// </summary>
        void frmRegistaAssiduidade_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            if (e.KeyValue >= 48 && e.KeyValue <= 57) botChar((char)e.KeyValue);
            else if (e.KeyValue >= 96 && e.KeyValue <= 105) botChar((char)(e.KeyValue - 48));
            else if (e.KeyValue == (int)Keys.P) botPesquisa();         // P
            else if (e.KeyValue == (int)Keys.N) botPesquisa();         // N
            else if (e.KeyValue == (int)Keys.Escape) botCancel();
            else if (e.KeyValue == (int)Keys.Return) botOk();
            else if (e.KeyValue == (int)Keys.Delete) botClear();
            else if (e.KeyValue == (int)Keys.Back)
            {
                // Backspace drops the last digit; on an empty num it only refreshes the display.
                if (num.Length > 0) num = num.Substring(0, num.Length - 1);
                ShowNum();
            }
            else e.Handled = false;
        }
        private void botChar(Char ch)
        {
            // Checked before appending, so a length of 8 still takes one more digit and a ninth
            // digit is the last; non-digit chars are ignored.
            if (num.Length > 8) return;
            if (ch >= '0' && ch <= '9')
            {
                num += ch;
                ShowNum();
            }
        }
        private void botClear()
        {
            num = "";
            ShowNum();
        }
        private void botPesquisa()
        {
            // A null or non-OK result leaves num unchanged. On success only the user's card number
            // is copied into num, not the user, so Entrada/Saída still resolve the user through
            // the manual read.
            UserSearchResult result = frmUserSearch.Run();
            if (result == null) return;
            if (result.IsOk)
            {
                num = result.Utilizador.CardNumberAsStr;
                ShowNum();
            }
        }
        private void botCancel()
        {
            // Clears the typed digits before closing with Cancel.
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
        }

        /// <summary>
        /// Keypad and display column size themselves from their buttons and are then placed side by
        /// side. The keypad is at least 235×315, the display column starts at 240, and with a
        /// 235-wide display the outer panel is 475 wide and as tall as the keypad.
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
        }
        protected override void ResizeDesktop()
        {
            // Integer division centres the panel; a panel larger than the desktop area gets a
            // negative offset.
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
        }
        private void InitPanelNum()
        {
            panelNum = new POSPanel();
            // Phone-style 3×4 grid: rows 1-2-3, 4-5-6, 7-8-9, then a blank cell, 0 and Clear.
            Addbot(panelNum, 0, 0, "1", new TagBot('1'));
            Addbot(panelNum, 1, 0, "2", new TagBot('2'));
            Addbot(panelNum, 2, 0, "3", new TagBot('3'));
            Addbot(panelNum, 0, 1, "4", new TagBot('4'));
            Addbot(panelNum, 1, 1, "5", new TagBot('5'));
            Addbot(panelNum, 2, 1, "6", new TagBot('6'));
            Addbot(panelNum, 0, 2, "7", new TagBot('7'));
            Addbot(panelNum, 1, 2, "8", new TagBot('8'));
            Addbot(panelNum, 2, 2, "9", new TagBot('9'));
            // Null tag makes this a disabled spacer, since Addbot enables a button only when it
            // has a tag.
            Addbot(panelNum, 0, 3, "", null);
            Addbot(panelNum, 1, 3, "0", new TagBot('0'));
            Addbot(panelNum, 2, 3, MioResources.Apagar, QuabeLor.SIGE3.POS.App.Properties.Resources.IconClear, new TagBot(ResultsBot.Clear));

            panel.Controls.Add(panelNum);
        }
        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();
            // Row 0 is left free for the number display; Pesquisar spans columns 0–1 of row 1 and
            // Cancel sits in column 2.
            Addbot(panelDisplay, 0, 1, 2, MioResources.Pesquisar, QuabeLor.SIGE3.POS.App.Properties.Resources.icon_utilizadores_pesquisa, new TagBot(ResultsBot.Pesquisa));
            Addbot(panelDisplay, 2, 1, MioResources.Cancel, QuabeLor.SIGE3.POS.App.Properties.Resources.IconCancel, new TagBot(ResultsBot.Cancel));
            panel.Controls.Add(panelDisplay);

            // Built after the buttons so panelDisplay.Width already covers them; the display
            // matches that width and one button height.
            pDisplay = new POSPanel();
            pDisplay.Width = panelDisplay.Width;
            pDisplay.Height = botSize;
            pDisplay.BorderStyle = BorderStyle.Fixed3D;
            pDisplay.BackColor = System.Drawing.Color.White;
            panelDisplay.Controls.Add(pDisplay);

            labelDisplay = new Label();
            labelDisplay.Left = 10;
            // Leaves 10 pixels on each side of the right-aligned text; a 235-wide display gives a
            // 215-wide label.
            labelDisplay.Width = pDisplay.Width - labelDisplay.Left * 2;
            labelDisplay.Height = pDisplay.Height;
            labelDisplay.Font = new Font("Arial", 28, FontStyle.Bold);
            labelDisplay.ForeColor = Color.Black;
            labelDisplay.TextAlign = ContentAlignment.MiddleRight;
            pDisplay.Controls.Add(labelDisplay);
        }
        /// <summary>
        /// Texts longer than two characters get a 15-point font, single digits 25 points. The panel
        /// grows to fit the button but never shrinks.
        /// </summary>
        private Button Addbot(POSPanel panel, int x, int y, string texto, TagBot tag)
        {
            Button bot = new Button();
            bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            bot.Size = new Size(botSize, botSize);
            if (texto.Length > 2) bot.Font = new Font("Arial", 15, FontStyle.Bold);
            else bot.Font = new Font("Arial", 25, FontStyle.Bold);
            bot.TextAlign = ContentAlignment.MiddleCenter;
            bot.ForeColor = botTextColor;
            bot.Text = texto;
            bot.BackgroundImage = botBack;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Tag = tag;
            bot.Enabled = tag != null;
            bot.Click += bot_Click;
            if (panel.Width < bot.Right) panel.Width = bot.Right;
            if (panel.Height < bot.Bottom) panel.Height = bot.Bottom;
            panel.Controls.Add(bot);
            return bot;
        }
        private MioBotao Addbot(POSPanel panel, int x, int y, string texto, Icon icon, TagBot tag)
        {
            return Addbot(panel, x, y, 1, texto, icon, tag);
        }
        /// <summary>
        /// xx is the number of cells spanned; the width covers those cells plus the gaps between
        /// them, e.g. xx = 2 gives 75*2 + 5*1 = 155.
        /// </summary>
        private MioBotao Addbot(POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot tag)
        {
            QuabeLor.Forms.Common.MioBotao bot = new QuabeLor.Forms.Common.MioBotao();
            bot.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Imagem_Texto;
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
            if (panel.Width < bot.Right) panel.Width = bot.Right;
            if (panel.Height < bot.Bottom) panel.Height = bot.Bottom;
            panel.Controls.Add(bot);
            return bot;
        }

        /// <summary>
        /// Shared click handler for both Addbot overloads, dispatching on the TagBot in Tag;
        /// results without a case do nothing.
        /// </summary>
        void bot_Click(object sender, EventArgs e)
        {
            Button bot = (Button)sender;
            TagBot tagbot = (TagBot)bot.Tag;
            switch (tagbot.Result)
            {
                case ResultsBot.Char: botChar(tagbot.Ch); break;
                case ResultsBot.Clear: botClear(); break; 
                case ResultsBot.Pesquisa: botPesquisa(); break;
                case ResultsBot.Cancel: botCancel(); break; 
                case ResultsBot.Ok: botOk(); break;
            }
        }

        protected override void AddBots()
        {
            // Footer buttons carry BotTag actions and are not wired to bot_Click, which only
            // Addbot attaches.
            NewBotao(MioResources.Saida, QuabeLor.Resources.Resources.GetIcon("SemAcessoOut"), new BotTag(botSair, null));
            NewBotao(MioResources.Entrada, QuabeLor.Resources.Resources.GetIcon("ComAcessoIn"), new BotTag(botEntrar, null));
            NewBotao(MioResources.Cancel, QuabeLor.SIGE3.POS.App.Properties.Resources.IconCancel, new BotTag(botCancelar, null));
        }

        /// <summary>
        /// When no card user is held a manual read of num is requested; since only lercartao sets
        /// _selecteduser, the second check passes only if that read reaches it before returning.
        /// Registration uses RegistaAssiduidadePonto, then shows success and closes without setting
        /// DialogResult.
        /// </summary>
        private void botSair()
        {
            string cod=num;
            if (_selecteduser == null)
            {
                MioApplicationBase.Hardware.CardReaders.ReadManual(cod,false);
            }

            if (_selecteduser == null)
                MsgBox.GoPOS(MsgTipo.Informacao, MioResources.ENecessarioEscolherUtilizador, MsgBots.Ok);
            else
            {
                AccessResults results = new AccessResults(AccessResults.Results.AccessWithCard);
                AcessoPonto ponto = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
                UtilizadorAcesso.RegisterAcesso(_selecteduser, AccessTypes.AssiduidadeOut
                                , Sige3AppBase.Now, Sige3AppBase.Now, ponto.refAcessoLocal, false, results, MioResources.Registo_de_assiduidade
                                , "", 0, ponto, true);
                MsgBox.GoPOS(MsgTipo.Informacao, MioResources.Registo_efetuado_com_sucesso, MsgBots.Ok);
                Close();
            }
        }
        /// <summary>
        /// Same flow as botSair, recording AccessTypes.AssiduidadeIn.
        /// </summary>
        private void botEntrar()
        {
            string cod = num;
            if (_selecteduser == null)
            {
                MioApplicationBase.Hardware.CardReaders.ReadManual(cod, false);
            }
            if (_selecteduser == null)
                MsgBox.GoPOS(MsgTipo.Informacao, MioResources.ENecessarioEscolherUtilizador, MsgBots.Ok);
            else
            {
                AccessResults results = new AccessResults(AccessResults.Results.AccessWithCard);
                AcessoPonto ponto = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
                UtilizadorAcesso.RegisterAcesso(_selecteduser, AccessTypes.AssiduidadeIn
                                , Sige3AppBase.Now, Sige3AppBase.Now, ponto.refAcessoLocal, false, results, "Registo de assiduidade"
                                , "", 0, ponto, true);
                MsgBox.GoPOS(MsgTipo.Informacao, MioResources.Registo_efetuado_com_sucesso, MsgBots.Ok);
                Close();
            }
        }
        private void botCancelar()
        {
            Close();
        }

        internal static void Run()
        {
            // frmMain.Active is cleared while the dialog is open and its earlier value restored
            // after disposal.
            bool saveActive = frmMain.Active;
            frmMain.Active = false;
            frmRegistaAssiduidade frm = new frmRegistaAssiduidade();
            frm.ShowDialog();
            frm.Dispose();
            frmMain.Active = saveActive;
        }
    }
}
