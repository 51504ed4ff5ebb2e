using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;
using QuabeLor.SIGE.POS.Documentos;
using QuabeLor.Business.Documentos.Stocks;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
	class frmQuantidade : frmBase
	{
		POSPanel panel;
		POSPanel panelNum;
		POSPanel panelDisplay;
		POSPanel pDisplay;
		Label labelDisplay;
		string total;
		bool _bfirst;
		int botSize = 75;
		int botMargin = 5;
		Bitmap botBack = Resources.POSButtonLightBlue;
		Color botTextColor = Color.Black;
		
		public frmQuantidade() : base(MioResources.Alterar_quantidade)
		{
			total = "0"; 
			_bfirst = true;
		}

		void botChar(char ch)
		{		
			if (total.Length > 5) return;
			if ((ch >= '0') && (ch <= '9'))	{
				if ((MioConv.ToDouble(total) == 0) && _bfirst) total = ((byte)ch - 48).ToString();
				else total += ((byte)ch - 48).ToString();
				_bfirst = false;
			}
			else {  
				if (total.IndexOf(',') == -1) total += ch.ToString();
			}	
			ShowTotal();
		}

		void botClear()
		{
			total = "0";
			_bfirst = true;
			ShowTotal();
		}

		void botCancel()
		{
			total = "0";
			_bfirst = true;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		void botOk()
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		void ShowTotal()
		{
			labelDisplay.Text = total;
		}


		protected override void InitDesktop()
		{
			panel = new POSPanel();
			InitPanelNum();
			InitPanelDisplay();
			panelDisplay.Left = panelNum.Width + botMargin;
			panel.Width = panelDisplay.Right;
			panel.Height = panelNum.Height;
			panelDesktop.Controls.Add(panel);
		}

		protected override void ResizeDesktop()
		{
			panel.Left = (panelDesktop.Width - panel.Width) / 2;
			panel.Top = (panelDesktop.Height - panel.Height) / 2;
			ShowTotal();
		}

		void InitPanelNum()
		{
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
            Addbot(panelNum, 0, 3, "", null);
			Addbot(panelNum, 1, 3, "0", new TagBot2('0'));

            if (frmMain.Mode != SIGE.POS.Modos.Gestor)
                Addbot(panelNum, 2, 3, ",", new TagBot2(','));

			panel.Controls.Add(panelNum);
		}

		void InitPanelDisplay()
		{
			panelDisplay = new POSPanel();
			Addbot(panelDisplay, 0, 1, MioResources.Apagar, Resources.IconClear, new TagBot2(TagBot2.Results.Clear));
			Addbot(panelDisplay, 1, 1, MioResources.Cancel, Resources.IconCancel, new TagBot2(TagBot2.Results.Cancel));
			Addbot(panelDisplay, 0, 2, 2, MioResources.Ok, Resources.IconOk, new TagBot2(TagBot2.Results.Ok));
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
			labelDisplay.Font = new Font("Arial", 30, FontStyle.Bold);
			labelDisplay.ForeColor = Color.Black;
			labelDisplay.TextAlign = ContentAlignment.MiddleRight;
			pDisplay.Controls.Add(labelDisplay);
		}

		void Addbot(POSPanel panel, int x, int y, string texto, TagBot2 tag)
		{
			Button bot = new Button();
			bot.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
			bot.Size = new Size(botSize, botSize);
			if (texto.Length > 2) bot.Font = new Font("Arial", 14, FontStyle.Bold);
			else bot.Font = new Font("Arial", 25, FontStyle.Bold);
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

		void Addbot(POSPanel panel, int x, int y, string texto, Icon icon, TagBot2 tag)
		{
			Addbot(panel, x, y, 1, texto, icon, tag);
		}

		void Addbot(POSPanel panel, int x, int y, int xx, string texto, Icon icon, TagBot2 tag)
		{
			MioBotao bot = new MioBotao();
			bot.Formato = MioBotao.Formatos.ICONLEFT;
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
		}

		void bot_Click(object sender, EventArgs e)
		{
			Button bot = (Button)sender;
			TagBot2 tag = (TagBot2)bot.Tag;
			switch (tag.Result) {
				case TagBot2.Results.Char: botChar(tag.Ch); break;
				case TagBot2.Results.Clear: botClear(); break;
				case TagBot2.Results.Cancel: botCancel(); break;
				case TagBot2.Results.Ok: botOk(); break;
			}
		}

		protected override void AddBots()
		{
		}

		internal static double Run()
		{
			return Run(0);
		}

		internal static double Run(double quantidade)
		{
			bool bActive = frmMain.Active;
			frmMain.Active = false;
			frmQuantidade f = new frmQuantidade();
			f.total = MioConv.ToStr(quantidade);
			f.ShowDialog();
			frmMain.Active = bActive;
			double i = MioConv.ToDouble(f.total);
			f.Close();
			f.Dispose();
			return i;
		}
	}

	class TagBot2
	{
		public enum Results { Char, Clear, Cancel, Ok }
		Results result;
		char ch;

		public TagBot2(Results result) 
		{ 
			this.result = result; 
		}
		
		public TagBot2(char ch) : this(Results.Char) 
		{ 
			this.ch = ch; 
		}
		
		public Results Result { get { return result; } }
		public char Ch { get { return ch; } }
	}
}
