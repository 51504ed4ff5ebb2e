/*
 * A cash-close dialog where the operator records the cash counted in the till. Each row has a
 * label, a text box and a button that opens a numeric entry dialog for that box. The text box Tag
 * holds either a coin or note value or the name of one of three amount categories (MB, Cheques,
 * Senhas). On confirm, GetListaValor turns the non-empty boxes into a FechoCaixaNumerarioList and
 * checks it against the till balance. Run shows the dialog modally and returns that list only on
 * OK, otherwise null.
 */
using QuabeLor.Business;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
	internal class frmFechoCaixaIdentificar : frmBase
	{
		private POSPanel panel;

		/// <summary>
		/// Every text box created by AddTextBox, in creation order. botApagar and GetListaValor
		/// walk this list.
		/// </summary>
		private List<MioTextBox> _ListaValores;

		private List<MioTextBox> ListaValores
		{
			get
			{
				if (this._ListaValores == null)
				{
					this._ListaValores = new List<MioTextBox>();
				}
				return this._ListaValores;
			}
		}

		public frmFechoCaixaIdentificar() : base(MioResources.Fecho_de_caixa + " - " + MioResources.Identificar_moedas_e_notas)
		{
		}

		private void AddLabel(string nome, int pos, int coluna)
		{
			MioLabel mioLabel = new MioLabel();
			mioLabel.Text = nome;
			// Rows are 45 pixels apart and columns 280 pixels apart. In column 0 the label sits at
			// 10, the text box at 120 and the button at 240. In column 1 they sit at 290, 400 and
			// 520.
			mioLabel.Top = pos * 45;
			mioLabel.Font = new Font("Arial", 14f);
			mioLabel.Left = 10 + coluna * 280;
			mioLabel.Width = 100;
			mioLabel.Height = 25;
			mioLabel.TextAlign = ContentAlignment.MiddleRight;
			this.panel.Controls.Add(mioLabel);
		}

		private void AddButtonKey(MioTextBox tb, int pos, int coluna)
		{
			MioBotao mioBotao = new MioBotao();
			mioBotao.Top = pos * 45;
			mioBotao.Left = 240 + coluna * 280;
			mioBotao.Width = 35;
			mioBotao.Height = 25;
			mioBotao.Icone = Resources.IconAlterarQuantidade;
			mioBotao.Click += new EventHandler(this.mb_Click);
			// The Tag links the button to its text box, so mb_Click knows which box to fill.
			mioBotao.Tag = tb;
			this.panel.Controls.Add(mioBotao);
		}

		private void tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			MioTextBox mioTextBox = (MioTextBox)sender;
			// The (object) casts make these reference comparisons between the Tag stored by
			// InitPanel and the resource strings. Amount categories allow digits, backspace and a
			// comma for decimals. Coin and note boxes allow only digits and backspace, because
			// they hold a whole count.
			if (mioTextBox.Tag == (object)MioResources.MB || mioTextBox.Tag == (object)MioResources.Cheques || mioTextBox.Tag == (object)MioResources.Senhas)
			{
				if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == ',')
				{
					return;
				}
				// Setting KeyChar to '\0' drops the keystroke.
				e.KeyChar = '\0';
				return;
			}
			else
			{
				if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b')
				{
					return;
				}
				e.KeyChar = '\0';
				return;
			}
		}

		private void mb_Click(object sender, EventArgs e)
		{
			MioBotao mioBotao = (MioBotao)sender;
			MioTextBox mioTextBox = (MioTextBox)mioBotao.Tag;
			if (mioTextBox.Tag == (object)MioResources.MB || mioTextBox.Tag == (object)MioResources.Cheques || mioTextBox.Tag == (object)MioResources.Senhas)
			{
				// Amount categories get a decimal value from frmValor. Coin and note boxes get a
				// quantity from frmQuantidade, cast to int.
				mioTextBox.Text = frmValor.Run().ToStr();
				return;
			}
			mioTextBox.Text = ((int)frmQuantidade.Run()).ToStr();
		}

		private MioTextBox AddTextBox(int pos, int coluna, string valor)
		{
			MioTextBox mioTextBox = new MioTextBox();
			mioTextBox.Top = pos * 45;
			mioTextBox.Font = new Font("Arial", 11f);
			mioTextBox.Left = 120 + coluna * 280;
			mioTextBox.Width = 110;
			// For coins and notes the Tag is the unit value as text, such as "0,50". GetListaValor
			// passes it as the value, with the box text as the quantity.
			mioTextBox.Tag = valor;
			mioTextBox.KeyPress += new KeyPressEventHandler(this.tb_KeyPress);
			this.panel.Controls.Add(mioTextBox);
			this.ListaValores.Add(mioTextBox);
			return mioTextBox;
		}

		protected override void InitDesktop()
		{
			// The 650x400 panel is centred inside panelDesktop by ResizeDesktop.
			this.panel = new POSPanel();
			this.panel.Width = 650;
			this.panel.Height = 400;
			this.InitPanel();
			this.panelDesktop.Controls.Add(this.panel);
		}

		private void InitPanel()
		{
			int num = 0;
			int num2 = 0;
			// Column 0 holds the coins from 0,01 to 2 plus Senhas, in nine rows with tops 0 to
			// 360. Column 1 holds the notes from 5 to 500 plus Cheques and MB.
			this.AddLabel("0,01" + MioResources.SimboloMoeda, num, num2);
			MioTextBox tb = this.AddTextBox(num, num2, "0,01");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("0,02" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "0,02");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("0,05" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "0,05");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("0,10" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "0,10");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("0,20" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "0,20");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("0,50" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "0,50");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("1" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "1");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("2" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "2");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel(MioResources.Senhas, num, num2);
			tb = this.AddTextBox(num, num2, MioResources.Senhas);
			this.AddButtonKey(tb, num, num2);
			// Resets to the top row before filling the second column.
			num = 0;
			num2 = 1;
			this.AddLabel("5" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "5");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("10" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "10");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("20" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "20");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("50" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "50");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("100" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "100");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("200" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "200");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel("500" + MioResources.SimboloMoeda, num, num2);
			tb = this.AddTextBox(num, num2, "500");
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel(MioResources.Cheques, num, num2);
			tb = this.AddTextBox(num, num2, MioResources.Cheques);
			this.AddButtonKey(tb, num, num2);
			num++;
			this.AddLabel(MioResources.MB, num, num2);
			tb = this.AddTextBox(num, num2, MioResources.MB);
			this.AddButtonKey(tb, num, num2);
		}

		protected override void ResizeDesktop()
		{
			// Centres the panel. For example, a desktop 1024 wide gives Left = (1024 - 650) / 2 =
			// 187.
			this.panel.Left = (this.panelDesktop.Width - this.panel.Width) / 2;
			this.panel.Top = (this.panelDesktop.Height - this.panel.Height) / 2;
		}

		protected override void AddBots()
		{
			this.NewBotao(MioResources.Apagar, Resources.IconClear, new BotTag(this.botApagar, null));
			this.NewBotao(MioResources.Cancel, Resources.IconCancel, new BotTag(this.botCancelar, null));
			this.NewBotao(MioResources.Confirmar, Resources.IconOk, new BotTag(this.botSeguir, null));
		}

		private void botApagar()
		{
			// Blank boxes are skipped by GetListaValor, so clearing them removes those entries
			// from the result.
			for (int i = 0; i < this.ListaValores.Count; i++)
			{
				this.ListaValores[i].Text = "";
			}
		}

		private void botCancelar()
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void botSeguir()
		{
			// The count is only checked against the balance when a Caixa exists; without one,
			// Confirm closes at once. A mismatch shows a message and increments
			// frmMain.NumeroTentativas, which this form never resets. Starting from 0, the first
			// two mismatches keep the dialog open. The third brings the counter to 3 and closes
			// with OK despite the difference.
			if (MioApplication.SIGE.Params.Caixa != null && MioApplication.SIGE.Params.Caixa.Saldo != this.GetListaValor().GetValor())
			{
				frmMensagem.Run(MioResources.Fecho_de_caixa, MioResources.Valor_identificado_diferente_do_valor_em_caixa);
				frmMain.NumeroTentativas++;
				if (frmMain.NumeroTentativas < 3)
				{
					return;
				}
			}
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		internal static FechoCaixaNumerarioList Run()
		{
			FechoCaixaNumerarioList result = null;
			// Active is cleared while the modal dialog is open and restored to its earlier value
			// afterwards.
			bool active = frmMain.Active;
			frmMain.Active = false;
			frmFechoCaixaIdentificar frmFechoCaixaIdentificar = new frmFechoCaixaIdentificar();
			if (frmFechoCaixaIdentificar.ShowDialog() == DialogResult.OK)
			{
				// The list is rebuilt from the text boxes after the dialog closes, so it reflects
				// what was on screen at confirmation.
				result = frmFechoCaixaIdentificar.GetListaValor();
			}
			// The main panels are refreshed whether the dialog ended in OK or Cancel.
			frmMain.RefreshPanels2();
			frmMain.Active = active;
			frmFechoCaixaIdentificar.Close();
			frmFechoCaixaIdentificar.Dispose();
			return result;
		}

		private FechoCaixaNumerarioList GetListaValor()
		{
			FechoCaixaNumerario fechoCaixaNumerario = null;
			FechoCaixaNumerarioList result = new FechoCaixaNumerarioList(Sige3AppBase.Database);
			for (int i = 0; i < this.ListaValores.Count; i++)
			{
				// Empty boxes produce no record.
				if (!string.IsNullOrEmpty(this.ListaValores[i].Text))
				{
					fechoCaixaNumerario = new FechoCaixaNumerario(Sige3AppBase.Database);
					// Amount fields store the typed text as the value with quantity "1".
					if ((string)this.ListaValores[i].Tag == MioResources.MB)
					{
						fechoCaixaNumerario.InsertMoney(this.ListaValores[i].Text, "1", FechoCaixaNumerarioTipos.Multibanco);
					}
					else if ((string)this.ListaValores[i].Tag == MioResources.Cheques)
					{
						fechoCaixaNumerario.InsertMoney(this.ListaValores[i].Text, "1", FechoCaixaNumerarioTipos.Cheque);
					}
					else if ((string)this.ListaValores[i].Tag == MioResources.Senhas)
					{
						fechoCaixaNumerario.InsertMoney(this.ListaValores[i].Text, "1", FechoCaixaNumerarioTipos.Senha);
					}
					else
					{
						// Coins and notes pass the Tag as the value and the text as the quantity.
						// For example, 4 coins of 0,50 give InsertMoney("0,50", "4", Moeda).
						fechoCaixaNumerario.InsertMoney((string)this.ListaValores[i].Tag, this.ListaValores[i].Text, FechoCaixaNumerarioTipos.Moeda);
					}
					result.Add(fechoCaixaNumerario);
				}
			}
			return result;
		}
	}
}
