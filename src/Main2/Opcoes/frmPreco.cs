/*
 * Shows a numeric keypad dialog for entering a price or amount and returns the result as a
 * decimal. The value is kept in three parts: total holds the whole units, while decimalValue and
 * decimalCount hold the digits typed after the point. Valor combines these parts, and every
 * keypress redraws the display from it. Each Run overload preloads the current value, splitting it
 * into whole units and cents. The product overload stores the new price only on OK; the decimal
 * overload returns the entered value on OK and the original value otherwise.
 */
using System;
using System.Windows.Forms;

using QuabeLor.Strings;
using System.Drawing;

using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Sige3.Pos;

using QuabeLor.Forms.Common;


namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
  class frmPreco: frmBase {
    public frmPreco() : base(MioResources.Alterar_preco) {
      total = 0;
    }

    /// <summary>
    /// decimalCount counts digits typed after the point, up to two; decimalPart switches digit
    /// entry from whole units to decimals.
    /// </summary>
    int decimalCount = 0;
    bool decimalPart = false;
    int decimalValue = 0;

    public decimal Valor {
      get {
        // A single typed decimal digit is read as tenths, so typing "5" after the point shows 0.50,
        // and a second "0" keeps it at 0.50.
        return total + (decimal)(decimalCount == 1 ? decimalValue * 10 : decimalValue) / 100;
      }
    }

    void botChar(char ch) {
      // Input stops once the whole part passes 99999; from 99999 one more digit is still accepted,
      // giving 999999.
      if(total > 99999) return;
      if(ch >= '0' && ch <= '9') {
        if(!decimalPart) {
          // A digit is appended to the whole part, and subtracting 48 turns the character code
          // into its digit value, so '7' adds 7 after shifting total by ten.
          total = total * 10 + (byte)ch - 48;
        }
        else {
          if(decimalCount == 2) return;
          decimalCount++;
          // Example: ".", "5", "7" gives decimalCount 2 and decimalValue 57, so Valor shows 0.57;
          // a third digit is ignored.
          decimalValue = decimalValue * 10 + (byte)ch - 48;
          if(decimalValue > 99) decimalValue = 99;
        }
        ShowTotal();
      }
      else {
        if(ch == '.') {
          // Pressing the point discards any cents preloaded by Run, so entry after the point
          // starts from zero.
          decimalValue = 0;
          decimalCount = 0;
          decimalPart = true;
        }
      }
    }

    /// <summary>
    /// Resets every part, including decimal mode, so the next digits go to the whole part again.
    /// </summary>
    void botClear() {
      this.total = 0;
      decimalValue = 0;
      decimalCount = 0;
      decimalPart = false;
      ShowTotal();
    }

    void botCancel() {
      this.total = 0;
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    void botOk() {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    void ShowTotal() {
      this.labelDisplay.Text = MioConv.ToStr(Valor);
    }

    protected override void InitDesktop() {
      panel = new POSPanel();

      InitPanelNum();
      InitPanelDisplay();

      // The display column sits to the right of the keypad, separated by one margin, and the outer
      // panel is sized to cover both.
      panelDisplay.Left = panelNum.Width + botMargin;

      panel.Width = panelDisplay.Right;
      panel.Height = panelNum.Height;

      this.panelDesktop.Controls.Add(panel);
    }

    protected override void ResizeDesktop() {
      panel.Left = (panelDesktop.Width - panel.Width) / 2;
      panel.Top = (panelDesktop.Height - panel.Height) / 2;
      // Redraws the display so a preloaded value shows as soon as the form is laid out.
      ShowTotal();
    }

    POSPanel panel;

    int botSize = 75;
    int botMargin = 5;

    Color botTextColor = Color.Black;
    Bitmap botBack = Resources.POSButtonLightBlue;

    Panel panelNum;
    void InitPanelNum() {
      panelNum = new POSPanel();

      Addbot(panelNum, 0, 0, "1", new TagBot2('1'));
      Addbot(panelNum, 1, 0, "2", new TagBot2('2'));
      Addbot(panelNum, 2, 0, "3", new TagBot2('3'));

      Addbot(panelNum, 0, 1, "4", new TagBot2('4'));
      Addbot(panelNum, 1, 1, "5", new TagBot2('5'));
      Addbot(panelNum, 2, 1, "6", new TagBot2('6'));

      Addbot(panelNum, 0, 2, "7", new TagBot2('7'));
      Addbot(panelNum, 1, 2, "8", new TagBot2('8'));
      Addbot(panelNum, 2, 2, "9", new TagBot2('9'));

      Addbot(panelNum, 0, 3, ".", new TagBot2('.'));
      Addbot(panelNum, 1, 3, "0", new TagBot2('0'));
      // A null tag leaves this button disabled, so the last keypad cell is a blank key.
      Addbot(panelNum, 2, 3, "", null);

      this.panel.Controls.Add(panelNum);
    }

    Panel panelDisplay, pDisplay;
    Label labelDisplay;
    void InitPanelDisplay() {
      panelDisplay = new POSPanel();

      Addbot(panelDisplay, 0, 1, MioResources.Apagar, Resources.IconClear, new TagBot2(TagBot2.Results.Clear));
      Addbot(panelDisplay, 1, 1, 2, MioResources.Cancel, Resources.IconCancel, new TagBot2(TagBot2.Results.Cancel));
      Addbot(panelDisplay, 0, 2, 3, MioResources.Ok, Resources.IconOk, new TagBot2(TagBot2.Results.Ok));
      
      this.panel.Controls.Add(panelDisplay);

      // Added without a location, so it fills row 0 of the display column, above the buttons that
      // start at row 1; its width follows the column after the buttons have widened it.
      pDisplay = new POSPanel();
      pDisplay.Width = panelDisplay.Width;
      pDisplay.Height = this.botSize;
      pDisplay.BorderStyle = BorderStyle.Fixed3D;
      pDisplay.BackColor = Color.White;
      panelDisplay.Controls.Add(pDisplay);

      labelDisplay = new Label();
      labelDisplay.Left = 10;
      labelDisplay.Width = pDisplay.Width - labelDisplay.Left * 2;
      labelDisplay.Height = pDisplay.Height;
      labelDisplay.Font = new Font("Arial", 30, FontStyle.Bold);
      labelDisplay.ForeColor = Color.Black;
      labelDisplay.TextAlign = ContentAlignment.MiddleRight;
      this.pDisplay.Controls.Add(labelDisplay);
    }

    /// <summary>
    /// Places a text button on a grid of 75-pixel cells with 5-pixel gaps, for example column 2 at
    /// left 160, and grows the panel to fit it.
    /// </summary>
    void Addbot(Panel panel, int x, int y, string texto, TagBot2 tag) {
      Button bot = new Button();
      bot.Location = new Point(x * (this.botSize + this.botMargin), y * (this.botSize + this.botMargin));
      bot.Size = new Size(botSize, botSize);
      // Labels longer than two characters get a smaller font so they fit the square button.
      if(texto.Length > 2) bot.Font = new Font("Arial", 15, FontStyle.Bold);
      else bot.Font = new Font("Arial", 25, FontStyle.Bold);
      bot.TextAlign = ContentAlignment.MiddleCenter;
      bot.ForeColor = this.botTextColor;
      bot.Text = texto;
      bot.BackgroundImage = this.botBack;
      bot.BackgroundImageLayout = ImageLayout.Stretch;
      bot.Tag = tag;
      bot.Enabled = tag != null;
      bot.Click += new EventHandler(bot_Click);

      if(panel.Width < bot.Right) panel.Width =  bot.Right;
      if(panel.Height < bot.Bottom) panel.Height = bot.Bottom;

      panel.Controls.Add(bot);
    }

    void Addbot(Panel panel, int x, int y, string texto, Icon icon, TagBot2 tag) {
      Addbot(panel, x, y, 1, texto, icon, tag);
    }

    void Addbot(Panel panel, int x, int y, int xx, string texto, Icon icon, TagBot2 tag) {
      MioBotao bot = new MioBotao();
      bot.Formato = MioBotao.Formatos.Icone;
      bot.Location = new Point(x * (this.botSize + this.botMargin), y * (this.botSize + this.botMargin));
      // A button spanning xx cells also covers the gaps between them; with xx = 3 it is 235 pixels
      // wide, as wide as three cells.
      bot.Size = new Size(botSize * xx + this.botMargin * (xx -1), botSize);
      bot.ForeColor = this.botTextColor;
      bot.Text = texto;
      bot.BackgroundImage = this.botBack;
      bot.BackgroundImageLayout = ImageLayout.Stretch;
      bot.Icone = icon;
      bot.Tag = tag;
      bot.Enabled = tag != null;
      bot.Click += new EventHandler(bot_Click);

      if(panel.Width < bot.Right) panel.Width = bot.Right;
      if(panel.Height < bot.Bottom) panel.Height = bot.Bottom;

      panel.Controls.Add(bot);
    }

    void bot_Click(object sender, EventArgs e) {
      Button button = (Button)sender;
      TagBot2 tagBot = (TagBot2)button.Tag;
      // Character tags feed botChar; the other results map to clear, cancel and OK.
      switch(tagBot.Result) {
        case TagBot2.Results.Char:
          botChar(tagBot.Ch);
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

    decimal total;

    static public decimal Run(PosSessionProdutc product, bool refresh = true) {
      bool Active = frmMain.Active;
      frmMain.Active = false;
      frmPreco fPreco = new frmPreco();
      // The price is split into whole units and truncated cents: 12.459 gives total 12 and
      // decimalValue 45, which Valor shows as 12.45 because decimalCount is 0.
      fPreco.total = Math.Floor(product.GetPrecoProduto(frmMain.Session != null && frmMain.Session.UtilizadorClasse != null ? frmMain.Session.UtilizadorClasse.ID : 0).Valor);
      fPreco.decimalValue = (int)((product.GetPrecoProduto(frmMain.Session != null && frmMain.Session.UtilizadorClasse != null ? frmMain.Session.UtilizadorClasse.ID : 0).Valor - fPreco.total) * 100);

      DialogResult result = fPreco.ShowDialog();
      // The product's price changes only when the dialog ends with OK.
      if(result == DialogResult.OK) product.SetPreco(fPreco.Valor);

      if(refresh) frmMain.RefreshPanels2();

      frmMain.Active = Active;
      // Valor reads only fields, so it can still be read after the dialog closes.
      decimal ret = fPreco.Valor;
      fPreco.Close();
      fPreco.Dispose();
      return ret;
    }

    /// <summary>
    /// Unlike the product overload, this one leaves frmMain.Active as it is.
    /// </summary>
    static public decimal Run(decimal valor) {
      frmPreco fPreco = new frmPreco();
      fPreco.total = Math.Floor(valor);
      fPreco.decimalValue = (int)((valor - fPreco.total) * 100);

      DialogResult result = fPreco.ShowDialog();

      if(result == DialogResult.OK) {
        fPreco.Close();
        fPreco.Dispose();
        // Valor is computed from fields, so reading it after Dispose still gives the entered
        // amount.
        return fPreco.Valor;
      }
      else {
        fPreco.Close();
        fPreco.Dispose();
        return valor;
      }
    }
  }
}
