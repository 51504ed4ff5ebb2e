/*
 * Shows a numeric keypad dialog, sized to the main desktop, that collects up to three four-digit
 * entries: the original PIN, the new PIN and its confirmation. Each time Ok accepts a complete
 * entry, pinIndex moves to the next one. Every keypad button carries a TagPin, and bot_Click
 * routes it to AddChar, ClearPin, botCancel or botOk. Each visible change goes through ShowPin,
 * which also restarts the inactivity count kept by a one-second timer; that timer cancels the
 * dialog after the configured timeout, but only in Gestor mode. In POS mode the current user's
 * stored PIN is prefilled as the original, the confirmation step is skipped and the digits show in
 * clear. The static Run shows the dialog, checks the entries and saves the new PIN hashed with the
 * user's salt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Strings;
using QuabeLor.Utils;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
	internal class frmPinChange : frmBase {
		POSPanel panelPin;
		POSPanel panelDisplay;
		Label labelPin;
		Label labelMsg;
		/// <summary>
		/// Index 0 holds the original PIN, 1 the new one and 2 its confirmation; pinIndex selects
		/// which of them the keypad edits.
		/// </summary>
		string[] pin = new string[3];
		int pinIndex = 0;
		/// <summary>
		/// Keypad cell size and gap in pixels, so a cell at grid (x, y) sits at (x*80, y*80).
		/// </summary>
		int botSize = 75;
		int botMargin = 5;
		/// <summary>
		/// Seconds since the last keypad activity, counted by _timeout_Tick and reset by ShowPin.
		/// </summary>
		int timeout = 0;
		Timer _timerTimeout;

		public frmPinChange()
			: base(MioResources.AlterarPIN)
		{
			this.pin  = new string[3];
			this.pin[0] = "";
			this.pin[1] = "";
			this.pin[2] = "";
			this.pinIndex = 0;
			// In POS mode the logged-in user's PIN stands in for the original entry, so typing
			// starts at the new PIN.
			if ((frmMain.Mode == SIGE.POS.Modos.POS) && (frmMain.Utilizador != null)) {
				this.pin[0] = frmMain.Utilizador.Pin;
				this.pinIndex = 1;
			}
			Shown += frmPinChange_Shown;
			FormClosing += frmPinChange_FormClosing;
		}

		void frmPinChange_Shown(object sender, EventArgs e)
		{
			TimeOutOn();
		}

		void frmPinChange_FormClosing(object sender, FormClosingEventArgs e)
		{
			TimeOutOff();
		}

		void AddChar(char ch)
		{
			// Caps every entry at four characters; because botOk rejects anything shorter, each
			// accepted entry is exactly four.
			if (pin[pinIndex].Length == 4) return;
			pin[pinIndex] += ch.ToString();
			ShowPin();
		}

		void ClearPin()
		{
			pin[pinIndex] = "";
			ShowPin();
		}

		void botCancel()
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		void botOk()
		{
			if (pin[pinIndex].Length < 4) return;
			// Index 2 is normally the last step; POS mode starts at 1, so accepting the new PIN
			// there closes the dialog with no confirmation.
			if ((pinIndex == 2) || ((frmMain.Mode == SIGE.POS.Modos.POS) && (pinIndex == 1))) {
				DialogResult = DialogResult.OK;
				Close();
			}
			else {
				pinIndex++;
				ShowMsg();
				ShowPin();
			}
		}

		void ShowMsg()
		{
			switch (pinIndex) {
				case 0: labelMsg.Text = MioResources.IntroduzaPINOriginal; break;
				case 1: labelMsg.Text = MioResources.IntroduzaNovoPIN; break;
				case 2:	labelMsg.Text = MioResources.ReintroduzaNovoPIN; break;
			}
		}

		void ShowPin()
		{
			// Typing, clearing and advancing all pass through here, so each of them resets the
			// inactivity count.
			TimeOutRestart();
			// POS mode shows the digits themselves; other modes show one asterisk per digit, so
			// three digits display as "* * *".
			if (frmMain.Mode == SIGE.POS.Modos.POS)
				labelPin.Text = pin[pinIndex];
			else
				switch (pin[pinIndex].Length) {
					case 0: labelPin.Text = ""; break;
					case 1: labelPin.Text = "*"; break;
					case 2: labelPin.Text = "* *"; break;
					case 3: labelPin.Text = "* * *"; break;
					case 4: labelPin.Text = "* * * *"; break;
				}
		}

		protected override void InitDesktop()
		{
			panelPin = new POSPanel();
			AddBot(0, 0, "1", new TagPin('1'));
			AddBot(1, 0, "2", new TagPin('2'));
			AddBot(2, 0, "3", new TagPin('3'));
			AddBot(0, 1, "4", new TagPin('4'));
			AddBot(1, 1, "5", new TagPin('5'));
			AddBot(2, 1, "6", new TagPin('6'));
			AddBot(0, 2, "7", new TagPin('7'));
			AddBot(1, 2, "8", new TagPin('8'));
			AddBot(2, 2, "9", new TagPin('9'));
			// Blank cells get a null tag and, having empty text, are disabled, so bot_Click never
			// receives a null tag from them.
			AddBot(0, 3, "", null);
			AddBot(1, 3, "0", new TagPin('0'));
			AddBot(2, 3, "", null);
			// The action buttons sit in row 2, columns 3 to 5, under the display, which covers the
			// same three columns in row 1.
			AddBot(3, 2, MioResources.Apagar, Resources.iconApagarPIN, new TagPin(TagPin.Results.Clear));
			AddBot(4, 2, MioResources.Cancel, Resources.IconCancel, new TagPin(TagPin.Results.Cancel));
			AddBot(5, 2, 1, MioResources.Ok, Resources.IconOk, new TagPin(TagPin.Results.Ok));
			InitDisplay();
			panelDesktop.Controls.Add(panelPin);
		}

		protected override void ResizeDesktop()
		{
			panelPin.Left = (panelDesktop.Width - panelPin.Width) / 2;
			panelPin.Top = (panelDesktop.Height - panelPin.Height) / 2;
			ShowMsg();
		}

		void InitDisplay()
		{
			panelDisplay = new POSPanel();
			// Placed at column 3, row 1: x = 3*80 = 240 and y = 80, with a width of 235 pixels to
			// cover three cells and the two gaps between them.
			panelDisplay.Location = new Point(3 * (botSize + botMargin), botMargin + botSize);
			panelDisplay.Size = new Size(botSize * 3 + botMargin * 2, botSize);
			panelDisplay.BorderStyle = BorderStyle.Fixed3D;
			panelDisplay.BackColor = Color.White;
			
			labelPin = new Label();
			labelPin.Width = panelDisplay.Width;
			labelPin.Height = panelDisplay.Height * 2 / 3;
			labelPin.TextAlign = ContentAlignment.MiddleCenter;
			labelPin.Font = new Font("Arial", 30, FontStyle.Bold);
			labelPin.ForeColor = Color.Black;
			labelPin.BackColor = Color.Transparent;
			
			labelPin.Left = 0;
			// Bottom-aligns the label so it fills the lower two thirds of the display.
			labelPin.Top = (panelDisplay.Height - labelPin.Height);
			panelDisplay.Controls.Add(labelPin);
			
			labelMsg = new Label();
			labelMsg.AutoSize = false;
			// The prompt set by ShowMsg fills row 0, above the display.
			labelMsg.Location = new Point(3 * (botSize + botMargin), 0);
			labelMsg.Width = panelDisplay.Width;
			labelMsg.Height = panelDisplay.Height;
			labelMsg.TextAlign = ContentAlignment.MiddleCenter;
			labelMsg.Font = new Font("Arial", 12, FontStyle.Bold);
			labelMsg.Text = "";

			panelPin.Controls.Add(panelDisplay);
			panelPin.Controls.Add(labelMsg);
		}

		Button AddBot(int x, int y, string texto, TagPin tag)
		{
			Button bot = new Button();
			bot.Size = new Size(botSize, botSize);
			bot.Location = new Point(x * (botSize + botMargin), y * (botMargin + botSize));
			bot.BackgroundImage = Resources.POSButtonLightBlue;
			bot.BackgroundImageLayout = ImageLayout.Stretch;
			bot.ForeColor = Color.Black;
			bot.Font = new Font("Arial", 15, FontStyle.Bold);
			bot.TextAlign = ContentAlignment.MiddleCenter;
			bot.Text = texto;
			bot.Enabled = texto.Length > 0;
            bot.Tag = tag;
			bot.Click += bot_Click;
			panelPin.Controls.Add(bot);
			// panelPin grows to fit each added button, so its final size is the keypad's bounding
			// box, which ResizeDesktop centers.
			if (panelPin.Width < bot.Right) panelPin.Width = bot.Right;
			if (panelPin.Height < bot.Bottom) panelPin.Height = bot.Bottom;
			return bot;
		}

		MioBotao AddBot(int x, int y, string texto, System.Drawing.Icon icon, TagPin tag)
		{
			return AddBot(x, y, 1, texto, icon, tag);
		}

		MioBotao AddBot(int x, int y, int xx, string texto, System.Drawing.Icon icon, TagPin tag)
		{
			MioBotao bot = new MioBotao();
			bot.Formato = MioBotao.Formatos.ICONLEFT;
			// xx is the span in cells: xx = 2 gives 75*2 + 5 = 155 pixels, including the gap
			// between the two cells.
			bot.Size = new Size(botSize * xx + botMargin * (xx - 1), botSize);
			bot.Location = new Point(x * (botSize + botMargin), y * (botMargin + botSize));			
			bot.BackgroundImage = Resources.POSButtonLightBlue;
			bot.BackgroundImageLayout = ImageLayout.Stretch;
			bot.ForeColor = Color.Black;
			bot.Text = texto;
			bot.Enabled = texto.Length > 0;
			bot.Icone = icon;
			bot.Tag = tag;
			bot.Click += new EventHandler(bot_Click);	
			panelPin.Controls.Add(bot);
			if (panelPin.Width < bot.Right) panelPin.Width = bot.Right;
			if (panelPin.Height < bot.Bottom) panelPin.Height = bot.Bottom;
			return bot;
		}

		void bot_Click(object sender, EventArgs e)
		{
			// The plain keypad Buttons and the MioBotao action buttons share this handler, and
			// each of them carries a TagPin.
			Button bot = (Button)sender;
			TagPin tag = (TagPin)bot.Tag;
			switch (tag.Result) {
				case TagPin.Results.Char: AddChar(tag.Ch); break;
				case TagPin.Results.Clear: ClearPin(); break;
				case TagPin.Results.Cancel: botCancel(); break;
				case TagPin.Results.Ok: botOk(); break;
			}
		}

		
		protected override void AddBots()
		{
		}
		
		/// <summary>
		/// Created on first use with a 1000 ms interval, so timeout counts whole seconds.
		/// </summary>
		Timer timerTimeout
		{
			get
			{
				if (_timerTimeout != null) return _timerTimeout;
				_timerTimeout = new System.Windows.Forms.Timer();
				_timerTimeout.Interval = 1000;
				_timerTimeout.Tick += new EventHandler(_timeout_Tick);
				return _timerTimeout;
			}
		}

		void _timeout_Tick(object sender, EventArgs e)
		{
			// Only Gestor mode times out; in the other modes each tick returns at once.
			if (frmMain.Mode != SIGE.POS.Modos.Gestor) return;
			timeout++;
			// When the count reaches MioApplication.SIGE.POS.Params.Timeout, the timer stops and
			// the dialog closes as cancelled.
			if (timeout < MioApplication.SIGE.POS.Params.Timeout) return;
			TimeOutOff();
			botCancel();
		}

		void TimeOutOn()
		{
			timeout = 0;
			timerTimeout.Enabled = true;
		}

		void TimeOutOff()
		{
			timerTimeout.Enabled = false;
		}

		void TimeOutRestart()
		{
			timeout = 0;
		}

		new public static void Run(Utilizador ut)
		{
			// Deactivates the main form while the dialog is open and restores its previous state
			// afterwards.
			bool bActive = frmMain.Active;
			frmMain.Active = false;
			frmPinChange f = new frmPinChange();
			f.Padding = new Padding(10);
			f.Location = frmMain.fmain.GetDesktopLocation();
			f.Size = frmMain.fmain.GetDesktopSize();
			if (f.ShowDialog() == DialogResult.OK) {
				// The original entry is accepted if it equals the stored PIN as it is or after
				// hashing with the user's salt, and the new PIN must match its confirmation. In
				// POS mode pin[2] is never filled, so the mode test lets the change through
				// regardless of those checks.
				if (((ut.Pin == f.pin[0]) || (ut.Pin == Validacao.CalculateSha256(f.pin[0], ut.Salt))) && (f.pin[1] == f.pin[2]) || (frmMain.Mode == SIGE.POS.Modos.POS)) {
					// A user without a salt gets one from Validacao.GenerateSalt before the new
					// PIN is hashed with it.
					if (string.IsNullOrEmpty(ut.Salt))
						ut.Salt = Validacao.GenerateSalt();
					ut.Pin = Validacao.CalculateSha256(f.pin[1], ut.Salt);
					ut.Update();
					frmMensagem.Run(MioResources.Aviso, MioResources.Pin_alterado);
				} else {
					frmMensagem.Run(MioResources.Erro, MioResources.OSeuPINNaoFoiAlterado);
				}
			}
			f.Close();
			f.Dispose();
			frmMain.Active = bActive;
		}
	}

}
