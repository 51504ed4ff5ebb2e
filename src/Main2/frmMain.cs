/*
 * Builds and drives the point-of-sale main window. The constructor wires barcode, card and resize
 * events. OnLoad opens the devices configured for this computer and picks the current meal period.
 * The Shown handler runs Init once, lays the form out, connects card readers and cash drawers,
 * opens the till when required and refreshes panels. The static fmain reference and static fields
 * such as Tpa let other code reach this single form, barcode reads are routed by the configured
 * barcode mode, and FormClosing decides by mode, session and shutdown options whether the window
 * closes or the application restarts.
 */
using BusinessLayer;
using QuabeLor.Applications;
using QuabeLor.Applications.Hard.CashDrawers;
using QuabeLor.Applications.Hard.Displays;
using QuabeLor.Business;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.CentroCustos;
using QuabeLor.Business.Config;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Hardware;
using QuabeLor.Business.Hardware.Perifericos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Senhas;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.TPARecips;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Containers;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Hardware;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.Hardware.Ethernets.CashlogyConnector;
using QuabeLor.Hardware.TPAIngenico;
using QuabeLor.Print.Status;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.CodigoBarras;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Consumo;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS;
using QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas;
using QuabeLor.SIGE3.POS.App.Main2.Kiosk;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Main2.PageSelector;
using QuabeLor.SIGE3.POS.App.Main2.RightSide;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using QuabeLor.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
namespace QuabeLor.SIGE3.POS.App.Main2
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Started in the constructor. Its QR event is detached while a code is being handled and
		/// attached again afterwards.
		/// </summary>
		public global::BusinessLayer.BarcodeAcessos _barCodeAcessos;

		private static Mutex SessionMutex;

		private Utilizador uu;

		/// <summary>
		/// Assigned in OnLoad only when hardware of this kind is configured for the computer. The
		/// status timer reads Connected and Initialized from it on every cycle.
		/// </summary>
		public static CashlogyConnectorClient2 cashlogyConnectorClient { get; private set; }

		public static CashDroClient cashDroClient
		{
			get;
			set;
		}

		public const bool UseNetwork = false;

		public const bool UseDisplay = false;

		/// <summary>
		/// Payment terminal shared through the form. OnLoad assigns it from the TPA configuration.
		/// If the second terminal lookup also finds hardware, that block replaces both this value
		/// and timerTPA.
		/// </summary>
		public static ITPA Tpa
		{
			get;
			set;
		}

		public static QuabeLor.SIGE3.POS.App.ProductPages.Page _pageselected;

		private static Cartao _cartao
		{
			get;
			set;
		}

		public IKiosk kiosk
		{
			get;
			set;
		}

		private bool DoNotPrint = false;

		private PosDisplay2 _display = null;

		/// <summary>
		/// Guards Init so the panels and kiosk are built once, although Init is reached from Shown
		/// and from every Resize.
		/// </summary>
		private bool _inicialized = false;

		private CashlogyStatusPanel CashlogyStatus;

		private System.Timers.Timer CashlogyStatusTimer;

		private DateTime dataUltimaAbertura = new DateTime(1800, 1, 1);

		/// <summary>
		/// Starts as a value far in the past, so the first tick after today's closing time sees no
		/// earlier close.
		/// </summary>
		private DateTime dataUltimoFecho = new DateTime(1800, 1, 1);

		private Desktop.Desktop desktop;

		private PanelRightSide panelRightSide;

		private PageSelector.PageSelector pageSelector;

		public QuabeLor.SIGE.POS.Modos posMode = QuabeLor.SIGE.POS.Modos.Contextual;

		private bool Restarting = false;

		private int timeout = 0;

		private System.Windows.Forms.Timer timerTPA;

		private CLabel labelentidade;

		private bool UserNewActive;

		/// <summary>
		/// Set at the start of the constructor. Static members such as Displaystatic reach the form
		/// instance through it.
		/// </summary>
		public static frmMain fmain;

		private static Utilizador utilizador;

		private static List<EntidadeConta> _contasentidades;

		private static UtilizadorConta _conta;

		private AgendasList _ListaAgendaVD;

		private System.Windows.Forms.Timer _timerVendaDirecta;

		private System.Windows.Forms.Timer _timerTimeout;

		private static PosSession _session;

		private static CentroCustoList _CentroCustos;

		private static long _armazemdefault;

		public static Periodo _refeitorioPeriodo;

		private static TakeawayPostos _TakeawayPostos;

		private MioTableLayoutPanel tlayout;

		private CalteviaPanel pDetalhes;

		private CalteviaPanel pdesktop;

		private bool _stop = false;

		private IContainer components = null;

		public static QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmCarregamentoAutomatico FCarregamentoauto
		{
			get;
			set;
		}

		/// <summary>
		/// TopMost is set here and cleared in the Shown handler, so the window starts in front. The
		/// status panel is created only when this computer has the matching hardware, and
		/// frmMain_Resize repeats that lookup before placing it. Raw reader buffers and
		/// access-listener codes both end in BarCode_OnBarCodeRead, while card responses go to
		/// lercartao.
		/// </summary>
		public frmMain(QuabeLor.SIGE.POS.Modos mode)
		{
			base.TopMost = true;
			base.SetStyle (ControlStyles.SupportsTransparentBackColor, true);
			frmMain.fmain = this;
			_inicialized = false;
			InitializeComponent();
			labelentidade = new CLabel();
			labelentidade.Text = "";
			labelentidade.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular);
			Controls.Add(labelentidade);
			if (PostoHardwareList.GetCashLogy(QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer) != null)
			{
				this.CashlogyStatus = new CashlogyStatusPanel();
				this.CashlogyStatus.BringToFront();
				base.Controls.Add(this.CashlogyStatus);
			}
			base.ShowInTaskbar = true;
			base.Text = MioResources.POS;
			base.ShowIcon = true;
			base.Icon = Properties.Resources.POSIcon;
			this.DoubleBuffered = true;
			this.posMode = mode;
			base.Shown += new EventHandler(frmMain_Shown);
			base.FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
			Resize += new EventHandler(frmMain_Resize);
			MioApplication.BarCode.OnBarCodeRead += new QuabeLor.Business.Hardware.Perifericos.BarCodeReader._OnBarCodeRead(BarCode_OnBarCodeReadBuffer);
			_barCodeAcessos = global::BusinessLayer.BarcodeAcessos.Start(new Action<QuabeLor.Applications.ConnectCardResponse>(lercartao));
			_barCodeAcessos.OnQRCodeRead += BarCode_OnBarCodeRead;

		}

		/// <summary>
		/// Calls the handler directly when the control is already on its own thread or is disposed.
		/// Otherwise it marshals the call with a blocking Invoke.
		/// </summary>
		private static void SafeInvoke(Control control, InvokeHandler handler)
		{
			if (control.IsDisposed || !control.InvokeRequired)
			{
				handler();
				return;
			}
			control.Invoke(handler);
		}

		/// <summary>
		/// The kiosk type depends on Unicard or simplified kiosk mode. Direct-sale checking starts
		/// only when KIOSKVD is on and direct-sale agendas exist; otherwise the kiosk's direct-sale
		/// button is switched off.
		/// </summary>
		public void Init()
		{
			if (this._inicialized)
			{
				return;
			}
			this.GerirLogs();
			// Set before the panels are built, so any call that reaches Init again during
			// construction returns at once.
			this._inicialized = true;
			this.panelRightSide = new PanelRightSide(this, this.pDetalhes);
			this.pageSelector = new PageSelector.PageSelector(this);
			this.desktop = new Desktop.Desktop(this);
			if (Sige3AppBase.Instance.IsUnicard || MioApplication.SIGE.POS.Params.KioskModoSimplificado)
			{
				this.kiosk = new KioskUnicard.KioskUnicard(this);
			}
			else
			{
				this.kiosk = new Kiosk.Kiosk(this);
			}
			this.AplicarStatusTpa();
			if (MioApplication.SIGE.POS.Params.KIOSKVD && this.ListaAgendaVD.Count > 0)
			{
				this.CheckVendaDirecta();
				this.timerVendaDirecta.Enabled = true;
			}
			else if (this.kiosk != null)
			{
				this.kiosk.StatusBotaoVD = false;
			}
			this.CheckStatusImpressora();
		}

		/// <summary>
		/// Deletes each named file in the executable folder that was last written more than a month
		/// ago. For example, a file written 40 days ago is removed and one written 20 days ago is
		/// kept. The patterns have no wildcards, so each matches one exact name, and any IO error
		/// is swallowed so startup goes on.
		/// </summary>
		private void GerirLogs()
		{
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
				FileInfo[] files = directoryInfo.GetFiles("WH_NOTAS");
				for (int i = 0; i < files.Length; i++)
				{
					FileInfo fileInfo = files[i];
					if (File.GetLastWriteTime(fileInfo.FullName) < DateTime.Now.AddMonths(-1))
					{
						File.Delete(fileInfo.FullName);
					}
				}
				files = directoryInfo.GetFiles("WH_Moedas");
				for (int j = 0; j < files.Length; j++)
				{
					FileInfo fileInfo2 = files[j];
					if (File.GetLastWriteTime(fileInfo2.FullName) < DateTime.Now.AddMonths(-1))
					{
						File.Delete(fileInfo2.FullName);
					}
				}
				files = directoryInfo.GetFiles("carregamento.log");
				for (int k = 0; k < files.Length; k++)
				{
					FileInfo fileInfo3 = files[k];
					if (File.GetLastWriteTime(fileInfo3.FullName) < DateTime.Now.AddMonths(-1))
					{
						File.Delete(fileInfo3.FullName);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs once a minute on the UI thread. The timer is off while the terminal is queried and
		/// is switched back on in finally, so even a failing tick keeps the schedule going.
		/// </summary>
		private void timerTPA_Tick(object sender, EventArgs e)
		{
			try
			{
				timerTPA.Enabled = false;
				// t is today's date plus the configured closing hour and minute; a 22:00 setting
				// gives 22:00 today. The open/close runs at most once per day: after t, when the
				// last recorded close is earlier than t and no user session is open.
				DateTime t = DateTime.Now.Date.AddHours(MioApplication.SIGE.POS.Params.HoraFechoDoTPA.Hour).AddMinutes(MioApplication.SIGE.POS.Params.HoraFechoDoTPA.Minute);
				if (Sige3AppBase.Now > t && dataUltimoFecho < t && (Session == null || Session.Utilizador == null))
				{
					MioApplicationBase.Log("ExecuteOpenClose");
					Tpa.ExecuteOpenClose();
					dataUltimoFecho = Sige3AppBase.Now;
				}
				// The period state is refreshed on every tick, whether or not a close ran, so the
				// status follows the terminal.
				if (Tpa.PeriodIsOpen)
				{
					StatusTpa = TpaStatus.OK;
				}
				else
				{ 
					MioApplicationBase.Log("PeriodIsOpen");
					StatusTpa = TpaStatus.NOTOK;
				}
			}
			catch (Exception ex)
			{
				MioApplicationBase.Log(ex);
			}
			finally
			{
				timerTPA.Enabled = true;
			}
		}


		/// <summary>
		/// Each device is set up only when PostoHardwareList returns configuration for this
		/// computer. The connector is initialised on its own thread so a slow connection does not
		/// hold up loading. Its status timer is one-shot and is restarted by its own Elapsed
		/// handler.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			PostoHardware cashLogy = PostoHardwareList.GetCashLogy(Sige3AppBase.Info.Computer);
			if (cashLogy != null)
			{
				this.CashlogyStatusTimer = new System.Timers.Timer();
				this.CashlogyStatusTimer.Interval = 1000.0;
				this.CashlogyStatusTimer.Elapsed += new ElapsedEventHandler(this.CashlogyStatusTimer_Elapsed);
				this.CashlogyStatusTimer.AutoReset = false;
				this.CashlogyStatusTimer.Enabled = true;
				frmMain.cashlogyConnectorClient = new CashlogyConnectorClient2("127.0.0.1", 8092);
				Thread thread = new Thread(new ParameterizedThreadStart(this.InitializeCashlogyConnector));
				thread.Start(frmMain.cashlogyConnectorClient);
			}
			PostoHardware cashDro = PostoHardwareList.GetCashDro(Sige3AppBase.Info.Computer);
			if (cashDro != null)
			{
				// The client is built from the hardware's extra settings, cast to
				// corPostoHardwareExtra, plus the computer ID and the operator's Processo.
				frmMain.cashDroClient = new CashDroClient(((corPostoHardwareExtra)cashDro.PostoHardwareExtra).IP,
					((corPostoHardwareExtra)cashDro.PostoHardwareExtra).UserVendas, ((corPostoHardwareExtra)cashDro.PostoHardwareExtra).PasswordVendas,
					Sige3AppBase.Info.Computer.ID, ((tblUtilizador)Sige3AppBase.Info.Operator.Utilizador).Processo);
			}
			PostoHardware tPA = PostoHardwareList.GetTPA(Sige3AppBase.Info.Computer);
			if (tPA != null)
			{
				// Both terminal blocks below use the same timerTPA field and the same tick
				// handler.
				this.timerTPA = new System.Windows.Forms.Timer();
				this.timerTPA.Interval = 60000;
				this.timerTPA.Tick += new EventHandler(this.timerTPA_Tick);
				frmMain.Tpa = new QuabeLor.Hardware.TPA(QuabeLor.Business.MioApplication.SIGE.POS.Params.TicketLarguraReduzida);
				frmMain.Tpa.ComPort = tPA.Porta;
				frmMain.Tpa.Error += new Sub<String>(this.Tpa_Error);
				frmMain.Tpa.PrinterName = MioApplication.SIGE.POS.Params.PrinterDefaultName;
				frmMain.Tpa.SaveMerchantRecip += new Sub<String>(this.Tpa_SaveMerchantRecip);
				Result result = frmMain.Tpa.Open();
				// A "HostDeclined" message still counts as an open terminal. Any other failure is
				// logged, shown and marks the status not OK, on the UI thread through Invoke.
				if (result.Ok || result.Message == "HostDeclined")
				{
					StatusTpa = TpaStatus.OK;
				}
				else
				{
					Invoke(new Sub(() =>
					{
						MioApplicationBase.Log("Erro ao abrir modulo de TPA:" + result.Message);
						MsgBox.GoPOSError("Erro ao abrir modulo de TPA:" + result.Message);
						StatusTpa = TpaStatus.NOTOK;
					}));
				}
				this.timerTPA.Start();
			}
			// The offline flag is copied into the application before the base OnLoad runs.
			Sige3AppBase.FuncionaOffline = MioApplication.SIGE.POS.Params.FuncionamentoOffline;
			PostoHardware tpAIngenico = PostoHardwareList.GetTPAIngenico(Sige3AppBase.Info.Computer);
			if (tpAIngenico != null)
			{
				this.timerTPA = new System.Windows.Forms.Timer();
				this.timerTPA.Interval = 60000;
				this.timerTPA.Tick += new EventHandler(this.timerTPA_Tick);
				frmMain.Tpa = new TPA_Ingenico(tpAIngenico.Porta);
				Result result = frmMain.Tpa.Open();
				if (result.Ok || result.Message == "HostDeclined")
				{
					StatusTpa = TpaStatus.OK;
				}
				else
				{
					Invoke(new Sub(() =>
					{
						MioApplicationBase.Log("Erro ao abrir modulo de TPA:" + result.Message);
						MsgBox.GoPOSError("Erro ao abrir modulo de TPA:" + result.Message);
						StatusTpa = TpaStatus.NOTOK;
					}));
				}
				this.timerTPA.Start();
			}
			base.OnLoad(e);
			ProdPeriodoList all = ProdPeriodoList.GetAll();
			// The meal period is the first entry whose IsInPeriodo accepts the current time, or
			// null when none does.
			frmMain._refeitorioPeriodo = all.Find(delegate (Periodo p)
			{
				return p.IsInPeriodo(MioApplication.Now);
			});
		}

		/// <summary>
		/// Thread entry point. Any argument that is not a CashlogyConnectorClient2 is ignored.
		/// </summary>
		private void InitializeCashlogyConnector(object obj)
		{
			CashlogyConnectorClient2 cashlogyConnectorClient = obj as CashlogyConnectorClient2;
			if (cashlogyConnectorClient == null)
			{
				return;
			}
			cashlogyConnectorClient.Initialize();
		}

		/// <summary>
		/// A System.Timers timer raises this on a pool thread, so both panel updates go through
		/// SafeInvoke. AutoReset is off, so each cycle is the 1 s interval plus the 3 s sleep:
		/// about one status update every 4 seconds.
		/// </summary>
		private void CashlogyStatusTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			this.CashlogyStatusTimer.Enabled = false;
			frmMain.SafeInvoke(this.CashlogyStatus, () => this.CashlogyStatus.StatusUpdate(frmMain.cashlogyConnectorClient.Connected, frmMain.cashlogyConnectorClient.Initialized));
			Thread.Sleep(3000);
			frmMain.SafeInvoke(this.CashlogyStatus, () => this.CashlogyStatus.RefreshPanel());
			this.CashlogyStatusTimer.Enabled = true;
		}

		/// <summary>
		/// Inserts the terminal's merchant receipt text. The record is linked to the terminal
		/// hardware, the session user and the operator where each exists; missing ones are left
		/// unset.
		/// </summary>
		private void Tpa_SaveMerchantRecip(String msg)
		{
			TPARecip tPARecip = new TPARecip(Sige3AppBase.Database);
			PostoHardware tPA = PostoHardwareList.GetTPA(Sige3AppBase.Info.Computer);
			if (tPA != null)
			{
				((tblTPARecip)tPARecip).refPostoHardware = tPA.ID;
			}
			if (Session != null && frmMain.Session.Utilizador != null)
			{
				((tblTPARecip)tPARecip).refUtilizador = frmMain.Session.Utilizador.ID;
			}
			if (Sige3AppBase.Info.Operator != null)
			{
				((tblTPARecip)tPARecip).refOperador = Sige3AppBase.Info.Operator.ID;
			}
			((tblTPARecip)tPARecip).Data = Sige3AppBase.Now;
			((tblTPARecip)tPARecip).Recip = msg;
			tPARecip.Insert();
		}

		/// <summary>
		/// The terminal raises this event, so the log, message box and status change are run on the
		/// UI thread through Invoke.
		/// </summary>
		private void Tpa_Error(String msg)
		{
			Invoke(new Sub(() =>
			{
				MioApplicationBase.Log("TPA:" + msg);
				MsgBox.GoPOSError("TPA:" + msg);
				StatusTpa = TpaStatus.NOTOK;
			}));
		}

		/// <summary>
		/// The display is created and opened on first access and reused afterwards.
		/// </summary>
		public PosDisplay2 Display
		{
			get
			{
				if (_display == null)
				{
					_display = new PosDisplay2(QuabeLor.Applications.MioApplicationBase.Hardware.Displays);
					_display.Open();
				}
				return _display;
			}
		}
		/// <summary>
		/// Needs fmain, which the constructor sets.
		/// </summary>
		public static PosDisplay2 Displaystatic
		{
			get
			{
				return frmMain.fmain.Display;
			}
		}

		public static ShutdownOptions ShutdownOptions
		{
			get
			{
				return frmMain._ShutdownOptions;
			}
			set
			{
				frmMain._ShutdownOptions = value;
			}
		}

		/// <summary>
		/// The raw buffer is turned into a code by MioConv.GetCBFromBuffer and then handled like a
		/// code from the access listener.
		/// </summary>
		private void BarCode_OnBarCodeReadBuffer(String buffer)
		{
			var codigo = MioConv.GetCBFromBuffer(buffer);
			BarCode_OnBarCodeRead(codigo);
		}

		private void BarCode_OnBarCodeRead(String codigo)
		{
			try
			{
				// The handler stays detached during the whole handling and is reattached in
				// finally, also after the early returns. This keeps the access listener from
				// starting a second handling while this one's dialogs are open.
				_barCodeAcessos.OnQRCodeRead -= BarCode_OnBarCodeRead;
				MioApplicationBase.Log("BarCode_OnBarCodeRead:" + codigo);
				// Codes are acted on only in Consulta mode and only when not empty.
				if (QuabeLor.SIGE.POS.Modos.Consulta != Mode)
					return;
				if (string.IsNullOrEmpty(codigo))
					return;
				if (MioApplication.SIGE.POS.Params.FuncionamentoCodigoBarras == FuncionamentoCodigoBarras.ConsumoCB)
				{
					MioApplicationBase.Log("BarCode_OnBarCodeRead functionamento consumo");
					int tipo = 0;
					// The last digit of the code gives its type. A code whose last character is
					// not a digit is a delivery number between D letters (the staged delivery).
					if (!int.TryParse(codigo.Substring(codigo.Length - 1, 1), out tipo))
					{
						QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmEntregaParcial.Run(codigo);
						return;
					}
					MioApplicationBase.Log("BarCode_OnBarCodeRead tipo: consumo");
					// Only type 5 is decoded and opened as a consumption. For example, a code
					// ending in 5 goes to frmConsumo, while one ending in 3 goes on to the
					// delivery screens.
					if (tipo == 5)
					{
						var info = MioConv.DecodeCB(codigo, tipo);
						QuabeLor.SIGE3.POS.App.Main2.Consumo.frmConsumo.Run(info);
						return;
					}
					// CodigoDeBarrasEntregaTotal picks the full delivery screen, which always ends
					// handling. The partial screen ends handling only when Run returns true;
					// otherwise the code goes on to the product lookup.
					if (MioApplication.SIGE.POS.Params.CodigoDeBarrasEntregaTotal)
					{
						frmEntregaIncrementalTotal.Show(codigo);
						return;
					}
					else
					{
						if (frmEntregaIncrementalParcial.Run(codigo))
						{
							return;
						}
					}
				}
				else if (MioApplication.SIGE.POS.Params.FuncionamentoCodigoBarras == FuncionamentoCodigoBarras.ConsumoCBValorParcial)
				{
					int tipo = 0;
					// In value-partial mode a code that does not end in a digit is dropped. A true
					// result from the value-partial screen ends handling; otherwise the code falls
					// through to the later checks.
					if (!int.TryParse(codigo.Substring(codigo.Length - 1, 1), out tipo))
						return;
					if (frmEntregaIncrementalValorParcial.Run(codigo))
					{						
						return;
					}	
				}

				if (MioApplication.SIGE.POS.Params.FuncionamentoCodigoBarras == FuncionamentoCodigoBarras.ConsumoSenha)
				{
					// A custom ticket is tried first. Finding one always ends handling, and its
					// error is shown only when Utilizada returns false.
					if (MioApplication.Params.ConsumoSenhasCustom)
					{
						var senhacustom = frmEntregaSenhas.RunCustom(codigo);
						if (senhacustom != null)
						{
							if (!senhacustom.Utilizada())
							{
								MsgBox.GoPOS(MsgTipo.Info, senhacustom.ErrorMsg(), MsgBots.Ok);
							}
							return;
						}
					}
					
					// A standard ticket needs no open session. With SenhaRefeicaoSemEscolha set,
					// it is marked issued and saved. Otherwise a meal-by-ticket session opens, and
					// the code still goes on to the product lookup.
					var senha = frmEntregaSenhas.Run(codigo);
					if (senha != null)
					{
						if (Session != null)
						{
							MsgBox.GoPOS(MsgTipo.Erro, MioResources.É_necessario_fechar_a_sessao, MsgBots.Ok);
							return;
						}
						if (MioApplication.SIGE.POS.Params.SenhaRefeicaoSemEscolha)
						{
							senha.Estado = SenhaEstados.Emitida;
							if (!senha.Update())
							{
								MsgBox.GoPOS(MsgTipo.Info, senha.ErrorMsg(), MsgBots.Ok);
							}
							return;
						}
						SessionOpen(PosSession.Modes.RefeicaoPorSenha, senha);
					}
				}
				// Every code that reaches this point is also tried as a product. With no session
				// it shows the product's details, and an offline session sells it directly.
				// Otherwise it is sold only outside price-check mode and only when one unit can be
				// bought.
				Product product = this.pageSelector.SelectByBarCode(codigo);
				if (product != null)
				{
					if (Session == null)
					{
						frmProdutoCB.Run(product.Produto);
					}
					else if (Session.Mode == PosSession.Modes.Offline)
					{
						ProductSelected(product);
					}
					else if (MioApplication.SIGE.POS.Params.FuncionamentoCodigoBarras != FuncionamentoCodigoBarras.SoConsultaPreco && product.CanBuy(1.0).IsOk())
					{
						ProductSelected(product);
					}
				}
			}
			catch (Exception ex)
			{
				MioApplicationBase.Log("BarCode_OnBarCodeRead: " + ex.Message, EventLogEntryType.Error);
			}
			finally
			{
				_barCodeAcessos.OnQRCodeRead += BarCode_OnBarCodeRead;
			}


		}

		/// <summary>
		/// Init runs first, so the panels exist before they are laid out. The entity label is
		/// pinned to the bottom-left corner and the status panel to the top-right corner, 10 pixels
		/// in.
		/// </summary>
		private void frmMain_Resize(object sender, EventArgs e)
		{
			Init();
			RefreshUtilizador();
			RefreshPanels2();
			if (this.kiosk != null)
			{
				this.kiosk.ResizePanel();
			}
			if (this.panelRightSide != null)
			{
				this.panelRightSide.ResizePanel();
			}
			if (this.pageSelector != null)
			{
				this.pageSelector.ResizePanel();
			}
			if (this.desktop != null)
			{
				this.desktop.ResizePanel();
			}
			this.labelentidade.Top = this.Height - this.labelentidade.Height;
			this.labelentidade.Left = 10;
			// Repeats the constructor's hardware lookup, because CashlogyStatus exists only when
			// that lookup found hardware.
			if (PostoHardwareList.GetCashLogy(QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer) != null)
			{
				this.CashlogyStatus.Top = 10;
				this.CashlogyStatus.Left = this.Width - this.CashlogyStatus.Width - 10;
				this.CashlogyStatus.BringToFront();
			}
		}

		/// <summary>
		/// The first product page is selected except in Refeitorio mode. The till opens
		/// automatically in Contextual mode or when AbrirCaixaAutomaticamente is set, but only when
		/// a Caixa is configured and not already open. Loads are processed only in Contextual mode,
		/// and the entity name is shown only when there is more than one entity.
		/// </summary>
		private void frmMain_Shown(object sender, EventArgs e)
		{
			TopMost = false;
			this.Init();
			// Without a window manager the maximised form is never resized: the first layout is made here.
			this.frmMain_Resize(this, EventArgs.Empty);
			StatusPrinter.OnTampaFechada += new StatusPrinter._OnTampaFechada(Impressora_OnTampaFechada);
			Sige3AppBase.Instance.CardReadersConnect(new Sige3AppBase.EventCardReaded(lercartao));
			MioApplicationBase.Hardware.CashDrawers.Connect(new QuabeLor.Applications.Hard.CashDrawers.EventConnect(this.Drconected));
			frmMain._armazemdefault = Sige3AppBase.Info.Computer.refArmazem;
			if (Mode != QuabeLor.SIGE.POS.Modos.Refeitorio)
			{
				frmMain.ProductPageSelectFirst();
			}
			this.SetSize();
			if (Mode == QuabeLor.SIGE.POS.Modos.Contextual || MioApplication.SIGE.Params.AbrirCaixaAutomaticamente)
			{
				if (MioApplication.SIGE.Params.Caixa != null && !MioApplication.SIGE.Params.Caixa.IsInCaixaAberta())
				{
					FechoCaixaResult fechoCaixaResult = FechoCaixa.ExecutaAbertura(true, MioApplication.SIGE.Params.Caixa, Sige3AppBase.Now, Sige3AppBase.Info.Operator, MioApplication.SIGE.Params.Caixa.Saldo);
				}
			}
			if (Mode == QuabeLor.SIGE.POS.Modos.Contextual)
			{
				Sige3AppBase.ProcessarCarregamentos();
			}
			InitTakeawayPrinter();
			frmMain.ActualizarStock();
			frmMain.RefreshPanels();
			this.desktop.ClearSelection();
			if (Sige3AppBase.Entidades.Count > 1)
			{
				fmain.SetNomeEntidade(Sige3AppBase.Database.EntidadeActual.Nome);
			}
		}

		/// <summary>
		/// Sets the static _lastdocprint flag when the printer reports its lid closed.
		/// </summary>
		private void Impressora_OnTampaFechada()
		{
			frmMain._lastdocprint = true;
		}

		/// <summary>
		/// The takeaway printer is started only on a takeaway POS. StopTakeawayPrinter applies the
		/// same check when the form closes.
		/// </summary>
		private void InitTakeawayPrinter()
		{
			if (!frmMain.IsPosTakeaway())
			{
				return;
			}
			TakeawayPrinter.Start();
		}

		private void StopTakeawayPrinter()
		{
			if (!frmMain.IsPosTakeaway())
			{
				return;
			}
			TakeawayPrinter.Stop();
		}

		/// <summary>
		/// A fixed size is applied only when both the configured height and width are non-zero. For
		/// example, 768 by 1024 switches to a normal window at the configured position, while a
		/// zero in either keeps the current window state.
		/// </summary>
		private void SetSize()
		{
			if (MioApplication.SIGE.POS.Params.POSFormHeight != 0 && MioApplication.SIGE.POS.Params.POSFormWidth != 0)
			{
				base.WindowState = FormWindowState.Normal;
				base.Height = MioApplication.SIGE.POS.Params.POSFormHeight;
				base.Width = MioApplication.SIGE.POS.Params.POSFormWidth;
				base.Top = MioApplication.SIGE.POS.Params.POSStartUPPositionY;
				base.Left = MioApplication.SIGE.POS.Params.POSStartUPPositionX;
			}
		}

		/// <summary>
		/// A forced close always goes ahead. In Consulta and Refeitorio modes, closing needs
		/// SairTest to pass and no open session. In the other modes it needs an open session whose
		/// user is an operator. With no shutdown option chosen, CloseApp is asked for one, and
		/// closing is cancelled if the option stays none.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (MioApplicationBase.ForceClosing)
			{
				e.Cancel = false;
			}
			else
			{
				if (this.Restarting)
				{
					return;
				}
				if (frmMain.fmain.posMode == QuabeLor.SIGE.POS.Modos.Consulta || frmMain.fmain.posMode == QuabeLor.SIGE.POS.Modos.Refeitorio)
				{
					if (!this.SairTest())
					{
						e.Cancel = true;
						return;
					}
					if (frmMain._session != null)
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					if (frmMain._session == null)
					{
						e.Cancel = true;
						return;
					}
					if (!frmMain.UtilizadorIsOperador())
					{
						e.Cancel = true;
						return;
					}
				}
				if (frmMain.ShutdownOptions == ShutdownOptions.none)
				{
					frmMain.fmain.CloseApp();
					if (frmMain.ShutdownOptions == ShutdownOptions.none)
					{
						e.Cancel = true;
						return;
					}
				}
				if (frmMain.ShutdownOptions == ShutdownOptions.Restart)
				{
					// Set before Application.Restart closes the forms again, so that second
					// closing pass returns straight away without the checks.
					Restarting = true;
					MioApplicationBase.Hardware.CashDrawers.Disconnect(new QuabeLor.Applications.Hard.CashDrawers.EventConnect(this.Drconected));
					Application.Restart();
				}
				this.StopTakeawayPrinter();
			}
		}

		private void Drconected(object sender)
		{
		}

		/// <summary>
		/// Scans the open forms from the most recent one backwards and returns true once it finds a
		/// visible frmMain, even if other visible forms were passed first. With no open forms it
		/// returns false.
		/// </summary>
		private bool ActiveFormIsMain()
		{
			if (Application.OpenForms.Count == 0)
			{
				return false;
			}
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
			{
				Object obj = Application.OpenForms[i];
				if (obj is Form && ((Form) obj).Visible)
				{
					if (obj.GetType() == typeof (frmMain))
					{
						return true;
					}
				}
			}
			return false;
		}

	}
}
