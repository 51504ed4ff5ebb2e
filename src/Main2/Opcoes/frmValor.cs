/*
 * A touch keypad dialog that collects a decimal value and returns it through the static Run. Run
 * clears frmMain.Active, seeds total with a starting value and shows the form modally. InitDesktop
 * builds a digit grid and a side panel with Clear, Cancel and OK buttons above a display label.
 * Every button's Click goes to bot_Click, which dispatches on the button's TagBot2. After each key
 * the label text is reparsed into total, and Run returns that total once the dialog closes, then
 * restores the flag.
 */
using QuabeLor.Strings;
using QuabeLor.SIGE.POS;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
	class frmValor : frmBase {
		/// <summary>
		/// Edge length and gap in pixels: grid column x starts at x*(75+5), so column 2 starts at
		/// 160.
		/// </summary>
		private int botSize=75, botMargin=5;
		private Components.POSPanel panel, panelNum, panelDisplay, pDisplay;
		private Label labelDisplay;
		/// <summary>
		/// Cancel resets this to 0, so a cancelled dialog returns 0.
		/// </summary>
		private double total;
		private Bitmap botBack = Properties.Resources.POSButtonLightBlue;
		private Color botTextColor = Color.Black;

		public frmValor() : base(MioResources.Introduzir_valor) { total = 0d; }
		public frmValor(string titulo) : base(titulo) { total = 0d; }

		void botChar(char ch) {
			// The limit is checked before appending, so a value of 99999 can still take one more
			// digit and become 999999.
			if (total > 99999) return;
			labelDisplay.Text += ch.ToString();
			// When the text does not parse, TryParse sets total to 0 while the label keeps the
			// text.
			double.TryParse(labelDisplay.Text, out total);
		}
		void botClear() {
			total = 0d;
			labelDisplay.Text = "";
		}
		void botCancel() {
			total = 0d;
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}
		/// <summary>
		/// If no key was pressed, total is still the starting value that Run gave it, because the
		/// label starts empty.
		/// </summary>
		void botOk() {
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		protected override void InitDesktop() {
			panel = new Components.POSPanel();
			InitPanelNum();
			InitPanelDisplay();
			// The display panel goes right of the keypad. The outer panel is as wide as both, but
			// only as tall as the keypad.
			panelDisplay.Left = panelNum.Width + botMargin;
			panel.Width = panelDisplay.Right;
			panel.Height = panelNum.Height;
			panelDesktop.Controls.Add(panel);
		}
		protected override void ResizeDesktop() {
			// Centres the combined panel in the desktop area each time it is resized.
			panel.Left = (panelDesktop.Width-panel.Width)/2;
			panel.Top = (panelDesktop.Height-panel.Height)/2;
		}

		private void InitPanelNum() {
			panelNum = new Components.POSPanel();

			Addbot(panelNum, 0, 0, "1", new TagBot2('1'));
			Addbot(panelNum, 1, 0, "2", new TagBot2('2'));
			Addbot(panelNum, 2, 0, "3", new TagBot2('3'));
			Addbot(panelNum, 0, 1, "4", new TagBot2('4'));
			Addbot(panelNum, 1, 1, "5", new TagBot2('5'));
			Addbot(panelNum, 2, 1, "6", new TagBot2('6'));
			Addbot(panelNum, 0, 2, "7", new TagBot2('7'));
			Addbot(panelNum, 1, 2, "8", new TagBot2('8'));
			Addbot(panelNum, 2, 2, "9", new TagBot2('9'));

			// A null tag disables this button, leaving a blank cell at the bottom left.
			Addbot(panelNum, 0, 3, "", (TagBot2)null);
			Addbot(panelNum, 1, 3, "0", new TagBot2('0'));
			// In SemPreco mode there is no comma key, so only whole numbers can be typed.
			if (frmMain.Mode != Modos.SemPreco) Addbot(panelNum, 2, 3, ",", new TagBot2(','));

			panel.Controls.Add(panelNum);
		}
		private void InitPanelDisplay() {
			panelDisplay = new Components.POSPanel();
			// Row 0 is left empty for the display strip. OK spans two columns, so it is 75*2+5 =
			// 155 wide.
			Addbot(panelDisplay, 0, 1, MioResources.Apagar, Properties.Resources.IconEliminarProduto, new TagBot2(TagBot2.Results.Clear));
			Addbot(panelDisplay, 1, 1, MioResources.Cancel, Properties.Resources.IconCancel, new TagBot2(TagBot2.Results.Cancel));
			Addbot(panelDisplay, 0, 2, 2, MioResources.Ok, Properties.Resources.IconOk, new TagBot2(TagBot2.Results.Ok));
			panel.Controls.Add(panelDisplay);

			pDisplay=new Components.POSPanel();
			// Runs after the buttons have sized panelDisplay, so the display is as wide as the two
			// button columns (155).
			pDisplay.Width = panelDisplay.Width;
			pDisplay.Height = botSize;
			pDisplay.BorderStyle = BorderStyle.Fixed3D;
			pDisplay.BackColor = Color.White;
			panelDisplay.Controls.Add(pDisplay);

			labelDisplay = new Label();
			labelDisplay.Left = 10;
			// Insets the label by 10 px on each side of the display box.
			labelDisplay.Width = pDisplay.Width-labelDisplay.Left*2;
			labelDisplay.Height = pDisplay.Height;
			labelDisplay.Font = new Font("Arial", 22, FontStyle.Bold);
			labelDisplay.ForeColor = Color.Black;
			labelDisplay.TextAlign = ContentAlignment.MiddleRight;
			pDisplay.Controls.Add(labelDisplay);
		}

		/// <summary>
		/// Places a plain button by grid cell, gives labels longer than two characters a smaller
		/// font, and grows the panel to fit, so each panel's size comes only from its buttons.
		/// </summary>
		private void Addbot(Components.POSPanel panel, int x, int y, string texto, TagBot2 tag) {
			Button button = new Button();
			button.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
			button.Size = new Size(botSize, botSize);
			if (texto.Length > 2)
				button.Font = new Font("Arial", 15, FontStyle.Bold);
			else
				button.Font = new Font("Arial", 25, FontStyle.Bold);
			button.TextAlign = ContentAlignment.MiddleCenter;
			button.ForeColor = botTextColor;
			button.Text = texto;
			button.BackgroundImage = botBack;
			button.BackgroundImageLayout = ImageLayout.Stretch;
			button.Tag = tag;
			// Only buttons with a tag are enabled, so bot_Click never gets a null tag.
			button.Enabled = tag != null;
			button.Click += new EventHandler(bot_Click);
			if (panel.Width < button.Right) panel.Width = button.Right;
			if (panel.Height < button.Bottom) panel.Height = button.Bottom;
			panel.Controls.Add(button);
		}
		private void Addbot(Components.POSPanel panel, int x, int y, string texto, Icon icon, TagBot2 tag) {
			Addbot(panel, x, y, 1, texto, icon, tag);
		}
		/// <summary>
		/// xx is the number of columns spanned: width is botSize*xx + botMargin*(xx-1), counting
		/// the gaps between them.
		/// </summary>
		private void Addbot(Components.POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot2 tag) {
			QuabeLor.Forms.Common.MioBotao button=new QuabeLor.Forms.Common.MioBotao();
			button.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.IconTop;
			button.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
			button.Size = new Size(botSize*xx + botMargin*(xx-1), botSize);
			button.ForeColor = botTextColor;
			button.Text = texto;
			button.BackgroundImage = botBack;
			button.BackgroundImageLayout = ImageLayout.Stretch;
			button.Icone = icon;
			button.Tag = tag;
			button.Enabled = tag != null;
			button.Click += new EventHandler(bot_Click);
			if (panel.Width < button.Right) panel.Width = button.Right;
			if (panel.Height < button.Bottom) panel.Height = button.Bottom;
			panel.Controls.Add(button);
		}
		void bot_Click(object sender, EventArgs e) {
			Button button=(Button)sender;
			TagBot2 tag=(TagBot2)button.Tag;

			switch (tag.Result) {
				case TagBot2.Results.Char:
					botChar(tag.Ch);
					break;
				case TagBot2.Results.Clear:
					botClear();
					break;
				case TagBot2.Results.Cancel:
					botCancel();
					break;
				case TagBot2.Results.Ok:
					botOk();
					break;
			}
		}
		protected override void AddBots() {
		}

		internal static double Run() {
			return Run(0);
		}
		internal static double Run(double QuantidadeBase) {
			return Run(QuantidadeBase, MioResources.Introduzir_valor);
		}
		internal static double Run(double QuantidadeBase, string titulo) {
			bool wasActive=frmMain.Active;
			frmMain.Active=false;

			frmValor frmValor = new frmValor(titulo);
			// The starting value is set before the modal loop, so OK with no typing returns it
			// unchanged.
			frmValor.total=QuantidadeBase;
			frmValor.ShowDialog();
			frmMain.Active=wasActive;
			double total=frmValor.total;
			frmValor.Close();
			frmValor.Dispose();
			return total;
		}
	}
}
