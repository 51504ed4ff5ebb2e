using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Business;
using System.Drawing.Drawing2D;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.User {
	public class frmChooseConta : Form {
		private Utilizador ut;
		private UtilizadorConta conta=null;
		private int botSize=100;
		private int botMargin=3;

		#region class constructors

		/// <summary>
		/// Width is overwritten once InitPanelMain sizes the form to the main panel; position is
		/// set by hand because the two-argument constructor centres the form itself.
		/// </summary>
		public frmChooseConta() {
			InitializeComponent();
			this.Width=0;/*temporario, apenas inicializar os spanels*/
			FormBorderStyle=FormBorderStyle.None;
			this.BackColor=Color.Gainsboro;
			StartPosition=FormStartPosition.Manual;
		}
		/// <summary>
		/// Centring has to come after InitPanelMain, because it uses the form's final Width and
		/// Height; for example, a main width of 1024 and a form width of 449 give Left =
		/// (1024-449)/2 = 287.
		/// </summary>
		public frmChooseConta(Utilizador ut)
			: this()
		{
			this.ut=ut;
			InitPanelMain();

			this.Left=(frmMain.MainWidth-this.Width)/2;
			this.Top=(frmMain.MainHeigth-this.Height)/2;

			QuabeLor.Forms.FormBases.FormsTranslator.TranslateControls(this);
		}
		#endregion

		#region init main panel
		private QuabeLor.SIGE3.POS.App.Components.POSPanel panelMain;
		private QuabeLor.Forms.Common.MioLabel footer;
		private QuabeLor.SIGE3.POS.App.Components.POSPanel panelFooter;
		private QuabeLor.SIGE3.POS.App.Components.POSPanel panelTitle;
		private QuabeLor.Forms.Common.MioLabel title;
		private QuabeLor.SIGE3.POS.App.Components.POSPanel panelContas;
		private QuabeLor.SIGE3.POS.App.Components.POSPanel contas;

		/// <summary>
		/// Order matters here: the account row is built first so its width is known, and
		/// panelMain.Width is set before InitTitle, which sizes the title and footer as
		/// panelMain.Width-20. Positioning panelFooter requires ut to be non-null, since InitTitle
		/// creates the footer only in that case.
		/// </summary>
		private void InitPanelMain() {
			panelMain=new Components.POSPanel();
			InitPanelContas();
			panelMain.Width=panelContas.Width+20;
			InitTitle();
			panelContas.Top=panelTitle.Top+panelTitle.Height+10;
			panelFooter.Top=panelContas.Top+panelContas.Height+5;
			// With the title panel at Top 10 and Height 60, panelContas.Top is 80; with a
			// panelContas height of 120 the footer sits at 205, and the main height is
			// 80+120+60+15 = 275.
			panelMain.Height= panelContas.Top+panelContas.Height+ panelFooter.Height+15;//os valores para conseguir extrinsecamente um espaçamento de 5 chega neste caso  , só faltam mais 5 do footer
			panelMain.drawBorderLine=true;
			panelMain.Location=new Point(0, 0);
			this.Width=panelMain.Width;
			this.Height=panelMain.Height;
			this.Controls.Add(panelMain);
		}
		/// <summary>
		/// Builds the dark title strip and, when a user is given, a footer of the same shape
		/// showing the user's name; both panels are placed at (10,10) here and moved down later by
		/// InitPanelMain.
		/// </summary>
		private void InitTitle() {
			panelTitle=new Components.POSPanel();
			panelTitle.BackColorIn=Color.FromArgb(50, 50, 50);
			panelTitle.Width= panelMain.Width-20;
			title=new Forms.Common.MioLabel();
			title.AutoSize=false;
			title.BackColor=Color.Transparent;
			title.Location=new Point(10, 10);
			title.Width=panelTitle.Width-20;
			title.Height=40;
			title.TextAlign=ContentAlignment.MiddleCenter;
			title.Font=new Font("Arial", 13, FontStyle.Bold);
			title.ForeColor=Color.FromArgb(220, 220, 220);
			title.Text=Strings.MioResources.EscolherConta;
			panelTitle.Controls.Add(title);
			panelTitle.Location=new Point(10, 10);
			panelTitle.Height=title.Height+20;
			panelTitle.drawBorderLine=true;
			panelMain.Controls.Add(panelTitle);
			if (ut!=null) {
				panelFooter=new Components.POSPanel();
				panelFooter.Width=panelMain.Width-20;
				footer=new Forms.Common.MioLabel();
				footer.AutoSize=false;
				footer.BackColor=Color.Transparent;
				footer.Location=new Point(10, 10);
				footer.Width=panelTitle.Width-20;
				footer.Height=40;
				footer.TextAlign=ContentAlignment.MiddleCenter;
				footer.Font=new Font("Arial", 13, FontStyle.Bold);
				footer.ForeColor=Color.FromArgb(40, 40, 40);
				footer.Text=ut.Nome;
				panelFooter.Controls.Add(footer);
				panelFooter.Location=new Point(10, 10);
				panelFooter.Height=title.Height+20;
				panelFooter.drawBorderLine=true;
				panelMain.Controls.Add(panelFooter);
			}
		}
		/// <summary>
		/// Lays the buttons out left to right in one row, one per account returned by GetContas
		/// plus a trailing cancel button in every mode except Entregas. For example, three accounts
		/// plus cancel give button lefts of 0, 103, 206 and 309, a row width of 409, a panelContas
		/// width of 429 and a form width of 449.
		/// </summary>
		private void InitPanelContas() {
			contas=new Components.POSPanel();

			int x=0;
			Business.Utilizadores.Contas.UtilizadorContaList contasUl=GetContas(ut);
			for (int i=0; i<contasUl.Count; i++) {
				NewBot(ref x, contasUl[i]);
			}
			if (frmMain.Mode!=QuabeLor.SIGE.POS.Modos.Entregas) NewBot(ref x, null);/*cancel*/

			/* e depois os componentes do painel acompanham: */
			contas.Height=botSize;
			contas.Left=10;
			contas.Top=10;

			panelContas=new Components.POSPanel();
			panelContas.Location=new Point(10, 10);
			panelContas.Width=contas.Width+20;
			panelContas.Height=contas.Height+20;
			panelContas.drawBorderLine=true;
			panelContas.Controls.Add(contas);
			panelMain.Controls.Add(panelContas);

		}
		/// <summary>
		/// Creates one square button at slot x and advances x. A null account makes the cancel
		/// button: its Tag stays null, which is how bot_Click tells cancel apart from a choice. The
		/// row width only grows, up to the right edge of the last button.
		/// </summary>
		private void NewBot(ref int x, UtilizadorConta conta) {
			MioBotaoPOS bot=new MioBotaoPOS();
			bot.Size=new Size(botSize, botSize);
			bot.Image=Properties.Resources.POSButtonGold75;
			bot.Imagem_erro=GetIcon(conta).ToBitmap();
			bot.Text=GetTexto(conta);
			bot.Preco=GetSaldo(conta);//mostra o valor na conta, para facilitar os cálculos.
			bot.Left=x*(botSize+botMargin);
			bot.Top=0;
			bot.Tag=conta;
			// A prepaid account's button is clickable only while its balance is zero or below;
			// every other type stays enabled.
			if (conta!=null&&conta.Tipo==ContaTipos.PrePagamento) bot.Enabled=conta.Saldo<=0m;
			bot.Click+=new EventHandler(bot_Click);
			if (contas.Width<bot.Left+bot.Width) contas.Width=bot.Left+bot.Width;
			contas.Controls.Add(bot);
			x++;
		}
		/// <summary>
		/// A null account maps to the cancel icon, and any type not listed, such as Normal,
		/// AutoConsumo or Suplementos, gets the normal icon.
		/// </summary>
		private Icon GetIcon(UtilizadorConta conta) {
			if (conta==null) return QuabeLor.SIGE3.POS.App.Properties.Resources.ContaChoose_Cancel;
			switch (conta.Tipo) {
				case ContaTipos.Apoio: return Properties.Resources.ContaChoose_Apoio;
				case ContaTipos.PrePagamento: return Properties.Resources.ContaChoose_Subsidiada;
				case ContaTipos.Passe: return QuabeLor.Resources.Properties.Resources.Bus;
				case ContaTipos.LivrosEscolares: return Properties.Resources.ContaChoose_Livros;
				case ContaTipos.ContratoVerbas: return Properties.Resources.ContaChoose_SMS;
				default: return Properties.Resources.ContaChoose_Normal;
			}
		}
		/// <summary>
		/// Only three types get a fixed resource label; all other types show the account's own type
		/// text.
		/// </summary>
		private string GetTexto(UtilizadorConta conta) {
			if (conta==null) return Strings.MioResources.Cancel;
			switch (conta.Tipo) {
				case ContaTipos.Apoio: return Strings.MioResources.ArtigoApoio;
				case ContaTipos.AutoConsumo: return Strings.MioResources.AutoConsumo;
				case ContaTipos.Suplementos: return Strings.MioResources.Suplementos;
				default: return conta.TipoAsStr;
			}	
		}
		/// <summary>
		/// The cancel button has no balance, so it shows an empty price.
		/// </summary>
		private string GetSaldo(UtilizadorConta conta){
			if (conta==null) return "";
			return conta.SaldoAsStr;	
		}
		/// <summary>
		/// Because of the cast, bot can only be null if sender is null. The chosen account is kept
		/// in the conta field so Run can read it after ShowDialog returns.
		/// </summary>
		private void bot_Click(object sender, EventArgs e) {
			MioBotaoPOS bot=(MioBotaoPOS)sender;
			if (bot == null) return;
			if (bot.Tag==null) {
				DialogResult=DialogResult.Cancel;
				Close();/*cancel*/
				return;
			}
			this.DialogResult=DialogResult.OK;
			conta=(UtilizadorConta)bot.Tag;
			this.Close();
		}

		#endregion
		#region static

		/// <summary>
		/// Returns the account to charge, or null for no user, no usable account, cancel or
		/// timeout. Because &amp;&amp; binds tighter than ||, the dialog is skipped when exactly
		/// one account is valid, or when in Entregas mode with the simplified kiosk option on; in
		/// those cases the first valid account is taken directly.
		/// </summary>
		public static UtilizadorConta Run(Utilizador ut) {
			if (ut == null) return null;
			Business.Utilizadores.Contas.UtilizadorContaList contas=GetContas(ut);
            int count = ContasCountValidas(contas);
			if (count==1||frmMain.Mode==QuabeLor.SIGE.POS.Modos.Entregas&& Business.MioApplication.SIGE.POS.Params.KioskModoSimplificado) //so havia uma conta ou estava em modo entrega, obriga a sair logo
				return FirstContaValida(contas);
			else if(count==0&&ut.Conta==null){
				frmMensagem.Run(Strings.MioResources.Erro, Strings.MioResources.Este_utilizador_nao_tem_conta_corrente_activa);
				return null;
			}
			else {
				// The main form is deactivated and both timeouts are started for as long as the
				// dialog is open, and each exit path restores them. A timeout Close on a modal
				// dialog with no result set comes back as Cancel, so it also returns null.
				frmMain.Active=false;
				frmChooseConta f=new frmChooseConta(ut);
				UtilizadorConta conta;
				frmMain.fmain.TimeOutOn();
				f.TimeOutOn();
				frmMain.Displaystatic.ChooseAccount(ut);//envia o boneco para o visor
				DialogResult res=f.ShowDialog();
				frmMain.Displaystatic.ChooseAccountClose();
				if (res==DialogResult.Cancel) {
					frmMain.Active=true;
					frmMain.fmain.TimeOutOff();
					f.TimeOutOff();
					return null;
				}
				else {
					frmMain.Active=true;
					frmMain.fmain.TimeOutOff();
					f.TimeOutOff();
					conta=f.conta;
					f.Close();
					f.Dispose();
					return conta;
				}
			}
		}
		/// <summary>
		/// Copies only the accounts that pass IsContaValida into a new list tied to the application
		/// database; ContasCountValidas and FirstContaValida then filter that list again.
		/// </summary>
		private static Business.Utilizadores.Contas.UtilizadorContaList GetContas(Utilizador ut) {
			Business.Utilizadores.Contas.UtilizadorContaList list=new Business.Utilizadores.Contas.UtilizadorContaList(Sige3AppBase.Database);
			list.AddRange(ut.ContaList.FindAll(p => IsContaValida(p)));
			return list;
		}
        /// <summary>
        /// Rebuilds the excluded-type list from the POS parameters on every call. In Entregas mode,
        /// schoolbook, prepaid and pass accounts with a zero balance are dropped, as are support
        /// accounts whose user has no support items. The account must then be one of the nine
        /// listed types and not in the excluded list.
        /// </summary>
        private static bool IsContaValida(UtilizadorConta conta)
        {
            System.Collections.Generic.List<ContaTipos> TiposContasInvalidasList = new System.Collections.Generic.List<ContaTipos>();
            for (int a = 0; a < Business.MioApplication.SIGE.POS.Params.TiposContasInvalidas.Count; a++)
                TiposContasInvalidasList.Add((ContaTipos)Business.MioApplication.SIGE.POS.Params.TiposContasInvalidas[a]);
            if (frmMain.Mode == QuabeLor.SIGE.POS.Modos.Entregas)
            {
                if ((conta.Tipo == ContaTipos.LivrosEscolares || conta.Tipo == ContaTipos.PrePagamento || conta.Tipo == ContaTipos.Passe) && conta.Saldo == 0)
                    return false;
                if (conta.Tipo == ContaTipos.Apoio && conta.Utilizador.GetArtigosApoio().GetUtilizadorArtigosApoioListByUtilizador().Count == 0)
                    return false;
            }
            return (conta == null || conta.Tipo == ContaTipos.Normal || conta.Tipo == ContaTipos.PrePagamento || conta.Tipo == ContaTipos.Passe
                                    || conta.Tipo == ContaTipos.LivrosEscolares || conta.Tipo == ContaTipos.ContratoVerbas
                                     || conta.Tipo == ContaTipos.Apoio || conta.Tipo == ContaTipos.AutoConsumo || conta.Tipo == ContaTipos.Suplementos)
                   && TiposContasInvalidasList.IndexOf(conta.Tipo) == -1;
        }
		private static int ContasCountValidas(Business.Utilizadores.Contas.UtilizadorContaList list) {
			if (list==null) return 0;
			int ret=0;
			foreach (UtilizadorConta conta in list) if (IsContaValida(conta)) ret++;
			return ret;
		}
		private static UtilizadorConta FirstContaValida(Business.Utilizadores.Contas.UtilizadorContaList list) {
			if (list==null) return null;
			foreach (UtilizadorConta conta in list) {
				if (IsContaValida(conta)) {
					return conta;
				}
			}
			return null; 	
		}
		#endregion
		#region TimeOut
		private Timer _timerTimeout;
		/// <summary>
		/// The timer is created on first use, with a one-second tick, so each tick stands for one
		/// second of the countdown.
		/// </summary>
		private Timer timerTimeout {
			get {
				if (_timerTimeout!=null) return _timerTimeout;
				_timerTimeout=new Timer();
				_timerTimeout.Interval=1000;
				_timerTimeout.Tick+=new EventHandler(_timeout_Tick);
				return _timerTimeout;
			}
		}
		private int timeout=0;
		/// <summary>
		/// Counts seconds only in Entregas mode; with Params.Timeout at 30, the form closes on the
		/// 30th tick after TimeOutOn.
		/// </summary>
		private void _timeout_Tick(object sender, EventArgs e) {
			if (frmMain.Mode!=QuabeLor.SIGE.POS.Modos.Entregas) return;
			timeout++;; if (timeout<Business.MioApplication.SIGE.POS.Params.Timeout) return;
			TimeOutOff();
			Close();
		}
        /// <summary>
        /// Resets the counter before enabling, so each dialog session starts a full countdown.
        /// </summary>
        private void TimeOutOn() { timeout = 0; timerTimeout.Enabled = true; }
        
        private void TimeOutOff() { timerTimeout.Enabled = false; }
		
		/// <summary>
		/// Resets the elapsed count without changing whether the timer is running.
		/// </summary>
		private void TimeOutRestart() { timeout = 0; }
		
		#endregion

		#region codigo gerado com a criaçao do formulario do windows forms

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components!=null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container();
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.Text="frmChooseConta";
		}

		#endregion

		#endregion

	}
}
