/*
 * Runs the MB WAY payment screen as a modal form. It collects a phone number and an amount, checks
 * them against the configured minimum and maximum, then passes the request to one of two request
 * dialogs, chosen by the configured API type. The constructor suspends the main form's idle
 * timeout and OnClosed restores it. While the form is open, its own idle timer counts one-second
 * ticks and closes the form after the POS timeout. A separate wait timer animates a "processing"
 * message until a response arrives. The response handlers and GetMessage/IsErro turn service
 * result codes into resource texts.
 */
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Containers;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Resources.Properties;
using QuabeLor.SIGE3.POS.App;
using QuabeLor.SIGE3.POS.App.APICarregamento;
using QuabeLor.Strings;
using QuabeLor.Types;
using QuabeLor.Types.Enums;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2
{
	public class frmPagamentoMBWay : Form, IfrmPagamentoMBWay
	{
		#region [ Propriedades ]

		/// <summary>
		/// Static, so every instance of this form shares it; it guards _stop, timeout and the idle
		/// timer's enabled state so that a tick and TimeOutOn/TimeOutOff do not interleave.
		/// </summary>
		private static object timerlock = new object();

		/// <summary>
		/// The interval comes from MBWayTimeoutTransacao in the constructor; when it ticks it sets
		/// Timeout and closes any open message.
		/// </summary>
		private Timer timerTranTimeout = new Timer();

		/// <summary>
		/// Enabled first: the request dialog closes this form while it is disabled, and Mono's
		/// Form ignores Close on a disabled form.
		/// </summary>
		void IfrmPagamentoMBWay.Close()
		{
			this.Enabled = true;
			this.Close();
		}

		/// <summary>
		/// Forwards to the form's own Enabled, so the request dialog can disable and re-enable this
		/// form through the interface.
		/// </summary>
		bool IfrmPagamentoMBWay.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		/// <summary>
		/// Set by the transaction timer tick and cleared in the OK click before each new request
		/// attempt.
		/// </summary>
		private bool Timeout = false;
		/// <summary>
		/// Closed by the transaction timer tick when it is not null.
		/// </summary>
		private frmMensagem message = null;
		/// <summary>
		/// Number of dots in the waiting animation; _Waittimer_Tick cycles it through 1, 2, 3, 4.
		/// </summary>
		private int conta = 1;
        private WebRequest req;

		private QuabeLor.SIGE3.POS.App.APICarregamento.Service1 clientecarr;

        private QuabeLor.Business.Documentos.TiposDocumentoMBWay tipo;

        private QuabeLor.SIGE3.POS.App.Components.PayNumpad _pnumpad;

		/// <summary>
		/// One-second ticks of the idle timer since the last TimeOutOn or TimeOutRestart; compared
		/// with the POS Timeout parameter.
		/// </summary>
		private int timeout = 0;
		/// <summary>
		/// The amount that is validated and sent with the request; kept in step with tbValor by the
		/// constructor, SetTotal and tbValor_Click.
		/// </summary>
		private decimal tpagamento;
        /// <summary>
        /// Set by TimeOutOff so that a tick which is already queued returns without re-arming the
        /// timer or closing the form.
        /// </summary>
        private bool _stop = false; 

        #endregion

        #region [ Constructor ]

        /// <summary>
        /// Constructor da janela de pagamento MBWay
        /// </summary>
        /// <param name="valor">Valor a pagar</param>
        public frmPagamentoMBWay(decimal valor)
        {
            // The main form's idle timeout is turned off while this dialog is open; OnClosed turns
            // it back on, so the two calls pair on every path.
            frmMain.fmain.TimeOutOff();
            InitializeComponent();
            // Windows Forms timer intervals are in milliseconds, so the configured value is used
            // directly as milliseconds.
            timerTranTimeout.Interval = CalteviaApplication.SIGE.Params.Multibanco.MBWayTimeoutTransacao;
			timerTranTimeout.Tick += timerTranTimeout_Tick;
            this.Resize += frmPagamentoMBWay_Resize;

            pResposta.Visible = false;

            BInfo.Icone = Properties.Resources.IconOk;
            calteviaBtnOK.Icone = Properties.Resources.IconOk;
            bCancelar.Icone = Properties.Resources.IconCancel;

            Content.InnerBackColor = frmMain.fmain.BackColor;
            roundFrame1.InnerBackColor = frmMain.fmain.BackColor;
            this.BackColor = frmMain.fmain.BackColor;
            calteviaLabel1.BackColor = frmMain.fmain.BackColor;

            lTelemovel.Text = CalteviaResources.Telemovel;
            lValor.Text = CalteviaResources.Valor;

            this.tbValor.Text = valor.ToStr();
            tpagamento = valor;

            this.tbTelemovel.Text = "";
            // Pre-fills the phone with the logged-in user's stored MB WAY number, trimmed; with no
            // user the field stays empty.
            if (frmMain.Utilizador != null) this.tbTelemovel.Text = ((tblCustomUtilizador)frmMain.Utilizador.Custom).TelemovelMBWay.Trim();
            
            // Maps the session's payment type to the document type passed to the request dialog;
            // any other value leaves tipo at the enum's default value.
            switch (frmMain.Session.TipoPagamento)
            {
                case QuabeLor.Sige3.Pos.PosSession.EnumTipoPagamento.CANCEL :
                    this.tipo = TiposDocumentoMBWay.CARTAO1;
                    break;
                case QuabeLor.Sige3.Pos.PosSession.EnumTipoPagamento.CASH:
                    this.tipo = TiposDocumentoMBWay.MULTIBANCO;
                    break;
                case QuabeLor.Sige3.Pos.PosSession.EnumTipoPagamento.DOCUMENT:
                    this.tipo = TiposDocumentoMBWay.CARTAO2;
                    break;
            }

            // With MontanteMinimo 5 and MontanteMaximo 100 this reads "Escolha um valor entre 5€ e
            // 100€".
            lMontanteMinMax.Text = "Escolha um valor entre " +
                                                  CalteviaApplication.SIGE.Params.Multibanco.MontanteMinimo.ToString()+"€" +
                                                  " e " +
                                                  CalteviaApplication.SIGE.Params.Multibanco.MontanteMaximo.ToString()+"€";

        }

        protected override void OnClosed(EventArgs e)
        {
            // Runs on every close path (cancel, OK, idle timeout, error), so the main form's
            // timeout is always restored.
            frmMain.fmain.TimeOutOn();
            base.OnClosed(e);
        }

        #endregion

        #region  [ Eventos ]

        private void timerTranTimeout_Tick(object sender, EventArgs e)
        {
            // Records that the transaction time has run out and closes any open message so it does
            // not wait for the user.
            Timeout = true;
            if (message != null)
                message.Close();
        }

        void frmPagamentoMBWay_Resize(object sender, EventArgs e)
        {
            // Keeps the cancel button 10 px from the bottom-right corner of Content; with Content
            // 768x848 and the button 121x60 it lands at Left 637, Top 778.
            bCancelar.Left = this.Content.Width - bCancelar.Width - 10;
            bCancelar.Top = this.Content.Height - bCancelar.Height - 10;
        }

        /// <summary>
        /// Completion handler of the asynchronous recharge call: it stops the waiting animation,
        /// then uses Invoke to run the UI updates on the form's thread.
        /// </summary>
        void clientecarr_AskRechargeCompleted(object sender, AskRechargeCompletedEventArgs e)
        {
            // Set before stopping the timer so that a tick which is already pending returns
            // instead of overwriting the result text with the processing message.
            this.Stopwait = true;
            Waittimer.Enabled = false;

            this.Invoke(new Action(() =>
            {
                BInfo.Visible = true;
                // Re-arms the idle timeout so that the result screen closes itself after the POS
                // timeout.
                TimeOutOn();
                if (e.Cancelled || e.Error != null)
                {
                    lMensagem.Text = CalteviaResources.MBWay_Ocorreu_erro_transacao;
                }
                else
                {
                    if (e.Result.Ok)
                    {
                        lMensagem.Text = CalteviaResources.MBWay_sucesso;
                        // On success the service's Value becomes the TransferenciaID read by
                        // callers.
                        TransferenciaID = e.Result.Value;
                    }
                    else
                    {
                        // On a refusal, Message carries a numeric code: 113 and 122 get specific
                        // texts and every other code gets the generic error.
                        int errorCode = int.Parse(e.Result.Message);
                        switch (errorCode)
                        {
                            case 113: lMensagem.Text = CalteviaResources.MBWay_sem_telefone_ativo;
                                break;
                            case 122: lMensagem.Text = CalteviaResources.MBWay_excedeu_limite_diario;
                                break;
                            default: lMensagem.Text = CalteviaResources.MBWay_Ocorreu_erro_transacao;
                                break;
                        }
                    }
                }
            }));

        }

        /// <summary>
        /// OnResize
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnResize(EventArgs e)
        {
            // Pins the form to the top-left and makes it as wide as the main desktop panel plus 25
            // px, so it covers the program area.
            base.OnResize(e);

            // Todo O programa
            this.Top = 0;
            this.Left = 0;
            this.Width = QuabeLor.SIGE3.POS.App.Main2.frmMain.PanelDesktop.Width + 25;

            if (_pnumpad != null)
            {
                // Centres the numpad horizontally, 10 px above the bottom of pPagamento; with
                // pPagamento 744 wide and a 300-wide numpad, Left is 222.
                _pnumpad.Top = pPagamento.Height - _pnumpad.Height - 10;
                _pnumpad.Left = pPagamento.Width / 2 - _pnumpad.Width / 2;
            }

            // Pagamentos
            pPagamento.Left = this.Width / 2 - pPagamento.Width / 2;
            // pResposta takes pPagamento's origin, so switching their visibility swaps the screens
            // in place.
            pResposta.Left = pPagamento.Left;
            pResposta.Top = pPagamento.Top;

        }

        /// <summary>
        /// Cancelar a pagar
        /// </summary>
        private void SetCancel()
        {
            this.Close();
        }

        /// <summary>
        /// Colocar o novo total
        /// </summary>
        /// <param name="total">Novo total</param>
        private void SetTotal(decimal total)
        {
            // Alterar total
            this.tbValor.Text = total.ToStr();
            // The text and the decimal change together, so validation uses exactly the amount
            // shown.
            tpagamento = total;
        }

        /// <summary>
        /// Get a imagem do modo do pagamento 
        /// </summary>
        /// <param name="tipo">Tipo de modo de pagamento</param>
        private Image GetImage(int tipo)
        {
            // Imagens
            switch ((ModoPagamentoTipos)tipo)
            {
                // Maps a ModoPagamentoTipos value to its logo. MULTIBANCO and MBPHONE share the MB
                // image; CASH1, CASH2 and unlisted values give null.
                case ModoPagamentoTipos.CARTAO1:
                    return QuabeLor.Resources.Properties.Resources.CC_2;
                case ModoPagamentoTipos.MULTIBANCO:
                case ModoPagamentoTipos.MBPHONE:
                    return QuabeLor.Resources.Properties.Resources.MB;
                case ModoPagamentoTipos.MBWay:
                    return Properties.Resources.logo_MBWay;
                case ModoPagamentoTipos.CASH1:
                    break;
                case ModoPagamentoTipos.CASH2:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Creates the form, places it over the main form's desktop area and blocks until the form
        /// closes.
        /// </summary>
        public static void Run(decimal valor)
        {
            frmPagamentoMBWay f = new frmPagamentoMBWay(valor);
            f.Location = frmMain.fmain.GetDesktopLocation();
            f.Size = frmMain.fmain.GetDesktopSize();
            f.ShowDialog();
        }

        #endregion

        #region  [ Eventos ]

        private void tbTelemovel_Click(object sender, EventArgs e)
        {
            // The form is disabled while the integer numpad dialog is up; only OK copies the
            // digits into the box, and the form is re-enabled for either result.
            this.Enabled = false;
            Numpad num = new Numpad(sender, Numpad.NumpadType.Inteiro);
            DialogResult result = Dialog.ShowControl(num, this.BackColor);
            if (result == DialogResult.OK)
                (sender as TextBox).Text = num.ValorStr;
            this.Enabled = true;
        }

        private void tbValor_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            Numpad num = new Numpad(sender);
            // Only OK changes the amount, both as text and in tpagamento; cancelling the numpad
            // leaves both unchanged.
            DialogResult result = Dialog.ShowControl(num, this.BackColor);
            if (result == DialogResult.OK)
            {
                (sender as TextBox).Text = num.ValorStr;
                this.tpagamento = num.Valor;
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Click no botao OK
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">EventArgs</param>
        private void calteviaBtnOK_Click(object sender, EventArgs e)
        {
            // The phone must be exactly 9 characters and start with '9': "912345678" passes, while
            // "212345678" and "91234567" fail. The check looks only at length and the first
            // character.
            if (string.IsNullOrEmpty(this.tbTelemovel.Text) ||
                this.tbTelemovel.Text.Length != 9 ||
                !this.tbTelemovel.Text.StartsWith("9"))
            {
                MsgBox.GoPOS(MsgTipo.Erro,"Tem de inserir um telefone válido.");
                return;
            }

            // From here the request is under way, so the idle timeout is stopped and the Timeout
            // flag is cleared for this attempt.
            TimeOutOff();
            Timeout = false;

            // An amount outside the configured range shows the error and closes the whole form
            // rather than returning to editing; with a minimum of 5, an amount of 4.99 ends the
            // dialog.
            if (tpagamento < (decimal)CalteviaApplication.SIGE.Params.Multibanco.MontanteMinimo)
            {
                MsgBox.GoPOS(MsgTipo.Erro, CalteviaResources.MontanteMinimoInvalido);               
                this.Close();
                return;
            }
            else if (tpagamento > (decimal)CalteviaApplication.SIGE.Params.Multibanco.MontanteMaximo)
            {
                MsgBox.GoPOS(MsgTipo.Erro, "Montante máximo inválido.");
                this.Close();
                return;
            }

            // Stays disabled while the request dialog runs; that dialog re-enables or closes this
            // form through IfrmPagamentoMBWay.
            this.Enabled = false;

            try
            {
                if (CalteviaApplication.SIGE.Params.Multibanco.APIPagamentoTipos == APIPagamentoTipos.SPG)
                {
                    frmPedidoMBWaySPG pedido = new frmPedidoMBWaySPG();
                    pedido.Utilizador = QuabeLor.SIGE3.POS.App.Main2.frmMain.Utilizador;
                    pedido.Total = this.tpagamento;
                    pedido.Tipo = this.tipo;
                    pedido.Telemovel = this.tbTelemovel.Text;
                    pedido.Parent = this;
                    pedido.ShowDialog();
                    // Only the SPG path reads an ID back here; the other dialog leaves
                    // TransferenciaID unchanged.
                    this.TransferenciaID = pedido.documentoAPIID;
                }
                else
                {
                    frmPedidoMBWay pedido = new frmPedidoMBWay();
                    pedido.Utilizador = QuabeLor.SIGE3.POS.App.Main2.frmMain.Utilizador;
                    pedido.Total = this.tpagamento;
                    pedido.Tipo = this.tipo;
                    pedido.Telemovel = this.tbTelemovel.Text;
                    pedido.Parent = this;
                    pedido.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                // On an exception the response panel replaces the input panel with the error text,
                // and an error message box is shown. The form is then re-enabled before closing,
                // as in the interface Close.
                pResposta.Visible = true;
                pPagamento.Visible = false;
                this.Waittimer.Enabled = true;
                lMensagem.Text = ex.Message;                
                frmMensagem.Open(CalteviaResources.Erro, ex.Message, true);
                this.Enabled = true;
                this.Close();               

            }
        }

        private void BInfo_Click(object sender, EventArgs e)
        {
            // BInfo is the OK button of the response panel; the idle timer is stopped before
            // closing.
            this.TimeOutOff();
            this.Close();
        }

        #endregion

        #region [ WAITTIMER - Pedido espera da confirmação ]

        /// <summary>
        /// Stop the waittimer
        /// </summary>
        public bool Stopwait { get; set; }
        /// <summary>
        /// Waittimer
        /// </summary>
        public Timer Waittimer
        {
            get
            {
                // Created lazily on first access as a one-second timer wired to _Waittimer_Tick;
                // later reads return the same instance.
                if (_Waittimer != null)
                    return _Waittimer;
                else
                {
                    _Waittimer = new Timer();
                    _Waittimer.Interval = 1000;
                    _Waittimer.Tick += _Waittimer_Tick;
                    return _Waittimer;
                }
            }
        }
        /// <summary>
        /// temporizador interno
        /// </summary>
        private Timer _Waittimer;
        /// <summary>
        /// Temporizador da espera da resposta
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void _Waittimer_Tick(object sender, EventArgs e)
        {
            // One-shot pattern: the timer is disabled on entry and re-enabled only at the end, so
            // setting Stopwait ends the loop at the next tick.
            Waittimer.Enabled = false;
            if (Stopwait)
                return;
            // "".PadLeft(conta, '.') gives conta dots. Trace: conta 1 shows ".", conta 4 shows
            // "....", then conta resets to 0 and the increment makes it 1 again.
            this.SetMensagem(CalteviaResources.EmProcessamento + "".PadLeft(conta, '.'));
            if (conta >= 4)
                conta = 0;
            conta++;
            Waittimer.Enabled = true;
        }

        private delegate void SetMessage(string Message);

        /// <summary>
        /// When called off the UI thread it re-enters itself through Invoke with the SetMessage
        /// delegate; on the UI thread it sets the label directly.
        /// </summary>
        private void SetMensagem(string mensagem)
        {
            if (lMensagem.InvokeRequired)
            {
                this.lMensagem.Invoke(new SetMessage(SetMensagem), new object[] { mensagem });
            }
            else
            {
                this.lMensagem.Text = mensagem;
            }
        }

        #endregion

        #region [ _timerTimeout - Timeout do Sistema ]

        private System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                // Created lazily on first access as a one-second timer driving the idle timeout.
                if (_timerTimeout != null)
                    return _timerTimeout;
                else
                {
                    _timerTimeout = new Timer();
                    _timerTimeout.Interval = 1000;
                    _timerTimeout.Tick += _timeout_Tick;
                    return _timerTimeout;
                }
            }
        }
        /// <summary>
        /// Timer interno
        /// </summary>
        private Timer _timerTimeout;

        /// <summary>
        /// Timer da seca 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void _timeout_Tick(object sender, EventArgs e)
        {
            // Disabled first and re-armed only while the count is below the POS Timeout; with
            // Timeout 60, ticks 1 to 59 re-arm and tick 60 closes the form after about 60 s. A
            // Timeout of 1 or less closes on the first tick.
            this.timerTimeout.Enabled = false;
            lock (timerlock)
            {
                if (_stop)
                    return;
                timeout++;
                if (timeout < CalteviaApplication.SIGE.POS.Params.Timeout)
                {
                    this.timerTimeout.Enabled = true;
                    return;
                }
            }
            // Reached only when the count reaches the limit; Close is called outside the lock.
            Close();
        }

        /// <summary>
        /// Iniciar o timeout
        /// </summary>
        public void TimeOutOn()
        {
            // Clears _stop and resets the count under the lock, so a tick that follows starts a
            // full period from zero.
            lock (timerlock)
            {
                _stop = false;
                this.timeout = 0;
                this.timerTimeout.Enabled = true;
            }
        }

        /// <summary>
        /// Parar o timeout
        /// </summary>
        public void TimeOutOff()
        {
            lock (timerlock)
            {
                _stop = true;
                this.timerTimeout.Enabled = false;
            }
        }

        internal void TimeOutRestart()
        {
            // Resets only the count, without the lock and without touching _stop or the timer; a
            // stopped timer stays stopped.
            timeout = 0;
        }

        #endregion

        #region [ Definir Pagamento ]

        /// <summary>
        /// Transferencia ID
        /// </summary>
        public long TransferenciaID { get; set; }

        #endregion

        #region  [ Cancelar ]

        /// <summary>
        ///  Cancelar - Click
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">EventArgs</param>
        private void bCancelar_Click(object sender, EventArgs e)
        {
            // Stops the idle timer and closes; OnClosed then restores the main form's timeout.
            TimeOutOff();
            Close();
        }

        /// <summary>
        /// OK
        /// </summary>
        public MioBotao OkBtn { get { return this.BInfo; } set { this.BInfo = (CalteviaBotao)value; } }

        #endregion

        #region  [ Resposta ]

        /// <summary>
        /// Message.
        /// </summary>
        /// <param name="erro">Erro.</param>
        /// <returns>Mensagem.</returns>
        public string GetMessage(string erro)
        {
            // Maps a service result code to its resource text. 005 and 020 share a text, as do 110
            // to 113 and "1005" with "Declined". Unknown codes, and null, get ErroDesconhecido.
            switch (erro)
            {
                case "005":
                case "020":
                    return CalteviaResources.OperacaoFinanceiraRecusadaNaAplicacao;
                case "010":
                    return CalteviaResources.AliasRegeitadoNaAplicacao;
                case "100":
                    return CalteviaResources.ErroInternoDoServico;
                case "101":
                    return CalteviaResources.TimeoudeExecucao;
                case "102":
                    return CalteviaResources.ErroNaValidacaoDoConteudoDaMensagem;
                case "103":
                    return CalteviaResources.POSInvalido;
                case "104":
                    return CalteviaResources.OperacaoRecusadaProblemaComOServicoDoUtilizador;
                case "110":
                case "111":
                case "112":
                case "113":
                    return CalteviaResources.MBWay_sem_telefone_ativo;
                case "120":
                    return CalteviaResources.IdentificacaoDeOperacaoFinanceiraDuplicada;
                case "121":
                    return CalteviaResources.TipoDeOperacaoFinanceiraInvalida;
                case "122":
                    return CalteviaResources.MBWay_excedeu_limite_diario;
                case "123":
                    return CalteviaResources.OperacaoFinanceiraNaoEncontrada;
                case "124":
                    return CalteviaResources.ImpossivelAssociarAlias;
                case "125":
                    return CalteviaResources.OperacaoFinanceiraRecusada;
                case "200":
                    return CalteviaResources.MovimentoCancelado;
                case "1001":
                    return CalteviaResources.SIBSTimeout;
                case "1002":
                    return CalteviaResources.ExedeuOTempoLimiteParaExecutarAOperacao;
                case "1005":
                case "Declined":
                    return CalteviaResources.SIBSVendaCancelado;
                default:
                    return CalteviaResources.ErroDesconhecido;
            }
        }

        /// <summary>
        /// IsErro.
        /// </summary>
        /// <param name="erro">Erro.</param>
        /// <returns>IsErro.</returns>
        public bool IsErro(string erro) 
        {
            // True only for the listed codes. "1001" and "Declined" have texts in GetMessage but
            // return false here, as do null and unknown codes.
            switch (erro)
            {
                case "005":
                case "010":
                case "020":
                case "100":
                case "101":
                case "102":
                case "103":
                case "104":
                case "110":
                case "111":
                case "112":
                case "113":
                case "120":
                case "121":
                case "122":
                case "123":
                case "124":
                case "125":
                case "200":
                case "1002":
                case "1005":
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region [ Designer ]

        /// <summary>
        /// Holds designer components and is disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private RoundFrame Content;
        private RoundFrame roundFrame1;
        private CalteviaLabel calteviaLabel1;
        private CalteviaPanel pPagamento;
        private System.Windows.Forms.Label lInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CalteviaTextBox tbValor;
        private CalteviaLabel lValor;
        private CalteviaTextBox tbTelemovel;
        private CalteviaLabel lTelemovel;
        private CalteviaBotao calteviaBtnOK;
        private CalteviaPanel pResposta;
        private System.Windows.Forms.Label lMensagem;
        private System.Windows.Forms.PictureBox pictureBox2;
        private CalteviaBotao bCancelar;
        /// <summary>
        /// Public OK button of the response panel; it starts hidden and is shown by the recharge
        /// completion handler.
        /// </summary>
        public CalteviaBotao BInfo;
        private System.Windows.Forms.Label lMontanteMinMax;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 72-px header frame is docked on top and Content fills the rest.
        /// pPagamento holds the inputs and also contains pResposta. The click handlers for OK,
        /// amount, phone and cancel are wired here, and the "label1" text of lMontanteMinMax is
        /// replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPagamentoMBWay));
            this.Content = new RoundFrame();
            this.pPagamento = new CalteviaPanel();
            this.pResposta = new CalteviaPanel();
            this.BInfo = new CalteviaBotao();
            this.lMensagem = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.calteviaBtnOK = new CalteviaBotao();
            this.tbValor = new CalteviaTextBox();
            this.lValor = new CalteviaLabel();
            this.tbTelemovel = new CalteviaTextBox();
            this.lTelemovel = new CalteviaLabel();
            this.lInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bCancelar = new CalteviaBotao();
            this.roundFrame1 = new RoundFrame();
            this.calteviaLabel1 = new CalteviaLabel();
            this.lMontanteMinMax = new System.Windows.Forms.Label();
            this.Content.SuspendLayout();
            this.pPagamento.SuspendLayout();
            this.pResposta.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Content
            // 
            this.Content.BackColor = System.Drawing.SystemColors.Control;
            this.Content.BorderTickness = 4F;
            this.Content.Controls.Add(this.pPagamento);
            this.Content.Controls.Add(this.bCancelar);
            this.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Content.InnerBackColor = System.Drawing.SystemColors.Control;
            this.Content.Location = new System.Drawing.Point(0, 72);
            this.Content.Name = "Content";
            this.Content.Size = new System.Drawing.Size(768, 848);
            this.Content.TabIndex = 3;
            this.Content.Text = "roundFrame2";
            // 
            // pPagamento
            // 
            this.pPagamento.BackColor = System.Drawing.Color.Transparent;
            this.pPagamento.Controls.Add(this.pResposta);
            this.pPagamento.Controls.Add(this.calteviaBtnOK);
            this.pPagamento.Controls.Add(this.tbValor);
            this.pPagamento.Controls.Add(this.lValor);
            this.pPagamento.Controls.Add(this.tbTelemovel);
            this.pPagamento.Controls.Add(this.lTelemovel);
            this.pPagamento.Controls.Add(this.lInfo);
            this.pPagamento.Controls.Add(this.pictureBox1);
            this.pPagamento.Controls.Add(this.lMontanteMinMax);
            this.pPagamento.Location = new System.Drawing.Point(12, 6);
            this.pPagamento.Name = "pPagamento";
            this.pPagamento.Size = new System.Drawing.Size(744, 817);
            this.pPagamento.TabIndex = 0;
            // 
            // pResposta
            // 
            this.pResposta.BackColor = System.Drawing.Color.Transparent;
            this.pResposta.Controls.Add(this.BInfo);
            this.pResposta.Controls.Add(this.lMensagem);
            this.pResposta.Controls.Add(this.pictureBox2);
            this.pResposta.Location = new System.Drawing.Point(493, 369);
            this.pResposta.Name = "pResposta";
            this.pResposta.Size = new System.Drawing.Size(696, 510);
            this.pResposta.TabIndex = 9;
            // 
            // BInfo
            // 
            this.BInfo.CheckPermission = false;
            this.BInfo.CommandID = ((long)(0));
            this.BInfo.CommandKey = "";
            this.BInfo.DefaultButton = true;
            this.BInfo.Enabled2 = true;
            this.BInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BInfo.Formato = CalteviaBotao.Formatos.Normal;
            this.BInfo.Hash = "Ok";
            this.BInfo.Icone = null;
            this.BInfo.IconKey = null;
            this.BInfo.Image = null;
            this.BInfo.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BInfo.IsTranslated = false;
            this.BInfo.Location = new System.Drawing.Point(254, 338);
            this.BInfo.Name = "BInfo";
            this.BInfo.ShortcutText = "";
            this.BInfo.ShowShortcut = false;
            this.BInfo.Size = new System.Drawing.Size(160, 60);
            this.BInfo.TabIndex = 8;
            this.BInfo.Text = "OK";
            this.BInfo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BInfo.Tipo = CalteviaBotao.Tipos.Normal;
            this.BInfo.UseVisualStyleBackColor = true;
            this.BInfo.Visible = false;
            // 
            // lMensagem
            // 
            this.lMensagem.BackColor = System.Drawing.Color.Transparent;
            this.lMensagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMensagem.Location = new System.Drawing.Point(37, 168);
            this.lMensagem.Name = "lMensagem";
            this.lMensagem.Size = new System.Drawing.Size(627, 117);
            this.lMensagem.TabIndex = 1;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Properties.Resources.logo_MBWay;
            this.pictureBox2.Location = new System.Drawing.Point(221, 36);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(230, 101);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // calteviaBtnOK
            // 
            this.calteviaBtnOK.CheckPermission = false;
            this.calteviaBtnOK.CommandID = ((long)(0));
            this.calteviaBtnOK.CommandKey = "";
            this.calteviaBtnOK.DefaultButton = true;
            this.calteviaBtnOK.Enabled2 = true;
            this.calteviaBtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calteviaBtnOK.Formato = CalteviaBotao.Formatos.Normal;
            this.calteviaBtnOK.Hash = "Ok";
            this.calteviaBtnOK.Icone = null;
            this.calteviaBtnOK.IconKey = null;
            this.calteviaBtnOK.Image = null;
            this.calteviaBtnOK.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.calteviaBtnOK.IsTranslated = false;
            this.calteviaBtnOK.Location = new System.Drawing.Point(543, 251);
            this.calteviaBtnOK.Name = "calteviaBtnOK";
            this.calteviaBtnOK.ShortcutText = "";
            this.calteviaBtnOK.ShowShortcut = false;
            this.calteviaBtnOK.Size = new System.Drawing.Size(160, 60);
            this.calteviaBtnOK.TabIndex = 8;
            this.calteviaBtnOK.Text = "Solicitar Transação";
            this.calteviaBtnOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.calteviaBtnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.calteviaBtnOK.Tipo = CalteviaBotao.Tipos.Normal;
            this.calteviaBtnOK.UseVisualStyleBackColor = true;
            this.calteviaBtnOK.Click += new System.EventHandler(this.calteviaBtnOK_Click);
            // 
            // tbValor
            // 
            this.tbValor.DataType = CalteviaTextBox.DataTypes.Text;
            this.tbValor.DecimalPlaces = 2;
            this.tbValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbValor.HasSearchDelay = false;
            this.tbValor.HourFormat = "HH:MM";
            this.tbValor.Location = new System.Drawing.Point(369, 266);
            this.tbValor.Name = "tbValor";
            this.tbValor.Size = new System.Drawing.Size(94, 30);
            this.tbValor.TabIndex = 6;
            this.tbValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValor.Click += new System.EventHandler(this.tbValor_Click);
            // 
            // lValor
            // 
            this.lValor.AutoEllipsis = true;
            this.lValor.AutoSize = true;
            this.lValor.DoNotTranslate = false;
            this.lValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lValor.IsTranslated = false;
            this.lValor.Location = new System.Drawing.Point(299, 269);
            this.lValor.Name = "lValor";
            this.lValor.Size = new System.Drawing.Size(64, 25);
            this.lValor.TabIndex = 5;
            this.lValor.Text = "Valor:";
            // 
            // tbTelemovel
            // 
            this.tbTelemovel.DataType = CalteviaTextBox.DataTypes.Text;
            this.tbTelemovel.DecimalPlaces = 2;
            this.tbTelemovel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTelemovel.HasSearchDelay = false;
            this.tbTelemovel.HourFormat = "HH:MM";
            this.tbTelemovel.Location = new System.Drawing.Point(149, 266);
            this.tbTelemovel.Name = "tbTelemovel";
            this.tbTelemovel.Size = new System.Drawing.Size(120, 30);
            this.tbTelemovel.TabIndex = 4;
            this.tbTelemovel.Click += new System.EventHandler(this.tbTelemovel_Click);
            // 
            // lTelemovel
            // 
            this.lTelemovel.AutoEllipsis = true;
            this.lTelemovel.AutoSize = true;
            this.lTelemovel.DoNotTranslate = false;
            this.lTelemovel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTelemovel.IsTranslated = false;
            this.lTelemovel.Location = new System.Drawing.Point(34, 269);
            this.lTelemovel.Name = "lTelemovel";
            this.lTelemovel.Size = new System.Drawing.Size(109, 25);
            this.lTelemovel.TabIndex = 3;
            this.lTelemovel.Text = "Telemóvel:";
            // 
            // lInfo
            // 
            this.lInfo.BackColor = System.Drawing.Color.Transparent;
            this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lInfo.Location = new System.Drawing.Point(36, 176);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(667, 64);
            this.lInfo.TabIndex = 1;
            this.lInfo.Text = resources.GetString("lInfo.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.logo_MBWay;
            this.pictureBox1.Location = new System.Drawing.Point(250, 44);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(230, 101);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // bCancelar
            // 
            this.bCancelar.CheckPermission = false;
            this.bCancelar.CommandID = ((long)(0));
            this.bCancelar.CommandKey = "";
            this.bCancelar.DefaultButton = true;
            this.bCancelar.Enabled2 = true;
            this.bCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCancelar.Formato = CalteviaBotao.Formatos.Normal;
            this.bCancelar.Hash = "Ok";
            this.bCancelar.Icone = null;
            this.bCancelar.IconKey = null;
            this.bCancelar.Image = null;
            this.bCancelar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bCancelar.IsTranslated = false;
            this.bCancelar.Location = new System.Drawing.Point(620, 770);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.ShortcutText = "";
            this.bCancelar.ShowShortcut = false;
            this.bCancelar.Size = new System.Drawing.Size(121, 60);
            this.bCancelar.TabIndex = 11;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bCancelar.Tipo = CalteviaBotao.Tipos.Normal;
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.calteviaLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(768, 72);
            this.roundFrame1.TabIndex = 2;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // calteviaLabel1
            // 
            this.calteviaLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.calteviaLabel1.AutoEllipsis = true;
            this.calteviaLabel1.DoNotTranslate = false;
            this.calteviaLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calteviaLabel1.IsTranslated = false;
            this.calteviaLabel1.Location = new System.Drawing.Point(18, 18);
            this.calteviaLabel1.Name = "calteviaLabel1";
            this.calteviaLabel1.Size = new System.Drawing.Size(730, 31);
            this.calteviaLabel1.TabIndex = 0;
            this.calteviaLabel1.Text = "Carregamento MB WAY";
            this.calteviaLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lMontanteMinMax
            // 
            this.lMontanteMinMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMontanteMinMax.Location = new System.Drawing.Point(255, 306);
            this.lMontanteMinMax.Name = "lMontanteMinMax";
            this.lMontanteMinMax.Size = new System.Drawing.Size(272, 31);
            this.lMontanteMinMax.TabIndex = 14;
            this.lMontanteMinMax.Text = "label1";
            this.lMontanteMinMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmPagamentoMBWay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 920);
            this.Controls.Add(this.Content);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPagamentoMBWay";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmEscolheModoCarregamento";
            this.Content.ResumeLayout(false);
            this.pPagamento.ResumeLayout(false);
            this.pPagamento.PerformLayout();
            this.pResposta.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
