/*
 * Collects a phone number and an amount for an MB WAY operation and hands them to a modal request
 * dialog, which reports a transfer id back through TransferenciaID. The operation kind (recharge,
 * payment or person-to-person) is fixed in the constructor from the session's payment type, and
 * both text boxes are filled through modal numeric keypads. Run chooses between this form and
 * frmPagamentoMBWay by main-window width and returns the id once the dialog closes. A one-second
 * inactivity timer counts up to the POS timeout and then closes the form; TimeOutOn and TimeOutOff
 * start and stop it under a static lock. GetMessage and IsErro classify result codes, and
 * clientecarr_AskRechargeCompleted turns a completed request into a message box and, on success, a
 * stored transfer id.
 */
using System;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.APICarregamento;
using System.Net;
using System.Drawing;
using QuabeLor;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Pos;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms;
using QuabeLor.Strings;
using QuabeLor.Types;
using QuabeLor.Types.Enums;

using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmPagamentoMBWaySmall : Form, IfrmPagamentoMBWay
    {
       
        /// <summary>
        /// Closed by timerTranTimeout_Tick when it is set.
        /// </summary>
        private frmMensagem message;
        /// <summary>
        /// Request whose response FinishWebRequest ends.
        /// </summary>
        private WebRequest req;
        private Service1 clientecarr;
        /// <summary>
        /// Stays at its default value if the session payment type is none of the three MB WAY kinds
        /// handled in the constructor.
        /// </summary>
        private TiposDocumentoMBWay tipo;
        private bool Timeout = false;//para se saber se é uma saida por timeout.
        /// <summary>
        /// Amount actually sent to the request dialog; set by the constructor, SetTotal and the
        /// amount keypad, and a value of zero aborts mioBtnOK_Click.
        /// </summary>
        private decimal tpagamento;
        private decimal _valor;
        private PayNumpad _pnumpad;
        private Timer _Waittimer;
        /// <summary>
        /// Count of inactivity ticks since TimeOutOn or TimeOutRestart, compared against the POS
        /// timeout parameter.
        /// </summary>
        private int timeout = 0;
        private Timer _timerTimeout;
        /// <summary>
        /// Set by TimeOutOff so that a tick already under way stops counting and does not close the
        /// form.
        /// </summary>
        private bool _stop = false;
        /// <summary>
        /// Static, so every instance of this form shares the same lock.
        /// </summary>
        private static object timerlock = new object();
        /// <summary>
        /// Its interval comes from the MB WAY transaction timeout parameter; a tick flags Timeout
        /// and closes message.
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
        /// Lets the request dialog disable and re-enable this form while it works.
        /// </summary>
        bool IfrmPagamentoMBWay.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }
        /// <summary>
        /// Maps a result code string to localized text, with several codes sharing one message; for
        /// example "005" and "020" both give OperacaoFinanceiraRecusadaNaAplicacao, and any
        /// unlisted code, including null, falls to ErroDesconhecido.
        /// </summary>
        public string GetMessage(string erro)
        {
            switch (erro)
            { 
                case "010":
                    return MioResources.AliasRegeitadoNaAplicacao;
                case "005":
                case "020":
                    return MioResources.OperacaoFinanceiraRecusadaNaAplicacao;
                    case "100":
                    return MioResources.ErroInternoDoServico;
                    case "101":
                    return MioResources.TimeoudeExecucao;
                    case "102":
                    return MioResources.ErroNaValidacaoDoConteudoDaMensagem;
                    case "103":
                    return MioResources.POSInvalido;
                case "120":
                    return MioResources.IdentificacaoDeOperacaoFinanceiraDuplicada;
                    case "121":
                    return MioResources.TipoDeOperacaoFinanceiraInvalida;
                    case "122":
                    return MioResources.MBWay_excedeu_limite_diario;
                    case "123":
                    return MioResources.OperacaoFinanceiraNaoEncontrada;
                    case "124":
                    return MioResources.ImpossivelAssociarAlias;
                    case "125":
                    return MioResources.OperacaoFinanceiraRecusada;
                    case "200":
                    return MioResources.MovimentoCancelado;
                    case "104":
                    return MioResources.OperacaoRecusadaProblemaComOServicoDoUtilizador;
                case "110":
                case "111":
                case "112":
                case "113":
                    return MioResources.MBWay_sem_telefone_ativo;
                    case "1001":
                    return MioResources.SIBSTimeout;
                    case "1002":
                    return MioResources.ExedeuOTempoLimiteParaExecutarAOperacao;
                case "Declined":
                    case "1005":
                    return MioResources.SIBSVendaCancelado;
                default:
                    return MioResources.ErroDesconhecido;
            }
        }
        /// <summary>
        /// The getter always returns null and the setter discards the value.
        /// </summary>
        public MioBotao OkBtn
        {
            get
            {
                return null;
            }
            set
            {
              
            }
        }
         /// <summary>
         /// Returns true only for the codes listed; codes absent here, such as "1001" or
         /// "Declined", return false even though GetMessage has text for them.
         /// </summary>
         public bool IsErro(string erro)
        {
            switch(erro)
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
            }
            return false;
        }

       
         /// <summary>
         /// Frame counter cycled by the wait timer: 4 is reset to 0 and then incremented, so it
         /// runs 1, 2, 3, 4, 1.
         /// </summary>
         int conta = 1;
        /// <summary>
        /// Needs frmMain.fmain to exist, and when a user is logged in its Custom object must be a
        /// tblCustomUtilizador, because its TelemovelMBWay prefills the phone box.
        /// </summary>
        public frmPagamentoMBWaySmall(decimal valor)
        {
             InitializeComponent();
             this.Resize += new EventHandler(frmPagamentoMBWaySmall_Resize);
             timerTranTimeout.Interval = MioApplication.SIGE.Params.Multibanco.MBWayTimeoutTransacao;
             timerTranTimeout.Tick += new EventHandler(timerTranTimeout_Tick);

             mioBtnOK.Icone = Properties.Resources.IconOk;
             bCancelar.Icone = Properties.Resources.IconCancel;
            
             Content.InnerBackColor = frmMain.fmain.BackColor;
             roundFrame1.InnerBackColor = frmMain.fmain.BackColor;
             this.BackColor = frmMain.fmain.BackColor;
             mioLabel1.BackColor = frmMain.fmain.BackColor;
           
           
             lTelemovel.Text = MioResources.Telemovel;
             lbValor.Text = MioResources.Valor;

             tbValor.Text = MioConv.ToStr(valor);
             tpagamento = valor;
             tbTelemovel.Text = "";
             if (frmMain.Utilizador != null)
                 tbTelemovel.Text = ((QuabeLor.Data.Sige3.tblCustomUtilizador)frmMain.Utilizador.Custom).TelemovelMBWay.Trim();
             switch(frmMain.Session.TipoPagamento)
             {
                 case PosSession.EnumTipoPagamento.MBWay:
                     tipo = TiposDocumentoMBWay.Carregamento;
                     break;
                 case PosSession.EnumTipoPagamento.MBWayPagamento:
                     tipo = TiposDocumentoMBWay.Pagamento;
                     break;
                 case PosSession.EnumTipoPagamento.MBWayPP:
                     tipo = TiposDocumentoMBWay.PagamentoPessoaPessoa;
                    break;
             }

             // Only shows the configured range; the amount entered is not checked against it here.
             lMontanteMinMax.Text = "Escolha um valor entre " + MioApplication.SIGE.Params.Multibanco.MontanteMinimo.ToString() + " e " + MioApplication.SIGE.Params.Multibanco.MontanteMaximo.ToString();
        }

        /// <summary>
        /// Marks the exit as a timeout before closing any open message, so later code can tell it
        /// apart from a normal close.
        /// </summary>
        void timerTranTimeout_Tick(object sender, EventArgs e)
        {
            Timeout = true;
            if (message != null)
                message.Close();
        }

        /// <summary>
        /// Keeps the cancel button 10 pixels in from the bottom-right corner of Content whenever
        /// the form is resized.
        /// </summary>
        void frmPagamentoMBWaySmall_Resize(object sender, EventArgs e)
        {
            bCancelar.Left = Content.Width - bCancelar.Width - 10;
            bCancelar.Top = Content.Height - bCancelar.Height - 10;
        }


        /// <summary>
        /// Callback for an asynchronous web request: EndGetResponse rethrows any request failure,
        /// and otherwise a Result with Ok set is built and routed through the same completion
        /// handler, so the response body is never read.
        /// </summary>
        private void FinishWebRequest(IAsyncResult result)
        {
            

            req.EndGetResponse(result);

            Result r = new Result() { Ok = true};

            AskRechargeCompletedEventArgs a = new AskRechargeCompletedEventArgs(new object[] { r }, null, false, null);

            clientecarr_AskRechargeCompleted(null, a);

        }


        /// <summary>
        /// Stops the wait animation through Stopwait and Waittimer, rearms the inactivity timer
        /// with TimeOutOn, then reports the outcome: an error or cancellation shows a generic
        /// error, success shows a confirmation and stores Result.Value as the transfer id, and a
        /// refusal is shown by code.
        /// </summary>
        private void clientecarr_AskRechargeCompleted(object sender, AskRechargeCompletedEventArgs e)
        {
           MioApplicationBase.Log("t1");


           
            
            
             Stopwait = true;
            Waittimer.Enabled = false;

            MioApplicationBase.Log("t2");
            TimeOutOn();

            MioApplicationBase.Log("t3");
            if (e.Cancelled || e.Error != null)
             {
                 MioApplicationBase.Log("t4");
                 MsgBox.GoPOS(MsgTipo.Erro, MioResources.MBWay_Ocorreu_erro_transacao, MsgBots.Ok, 15000);
             }
             else
             {
                 MioApplicationBase.Log("t5");
                 if (e.Result.Ok)
                 {
                     MioApplicationBase.Log("t6");
                     MsgBox.GoPOS(MsgTipo.Informacao, MioResources.MBWay_sucesso, MsgBots.Ok, 15000);

                     MioApplicationBase.Log("t61");
                     try
                     {
                         //Recebe o id da transferencia MbWay da API de carregamento
                         this.TransferenciaID = e.Result.Value;

                         MioApplicationBase.Log("t62");
                     }
                     catch (Exception)
                     {
                         MioApplicationBase.Log("MBWay Erro no id de transferencia");
                     }
                 }
                 else
                 {
                     MioApplicationBase.Log("t7");
                     // Message must be numeric, or int.Parse throws out of this handler; 113 and
                     // 122 get their own text and every other code the generic error.
                     switch (int.Parse(e.Result.Message))
                     { 
                         case 113:
                             MsgBox.GoPOS(MsgTipo.Erro, MioResources.MBWay_sem_telefone_ativo, MsgBots.Ok, 15000);
                             break;
                         case 122:
                             MsgBox.GoPOS(MsgTipo.Erro, MioResources.MBWay_excedeu_limite_diario, MsgBots.Ok, 15000);
                             break;
                         default:
                             MsgBox.GoPOS(MsgTipo.Erro, MioResources.MBWay_Ocorreu_erro_transacao, MsgBots.Ok, 15000);
                             break;
                     }
                 }
             }           
             
             MioApplicationBase.Log("t9");
        }


        /// <summary>
        /// Pins the form at (10, 10); with a keypad present the panel widens to 400 plus the keypad
        /// width, then is centred, e.g. form width 720 and panel width 696 give Left = 360 - 348 =
        /// 12.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Top = 10;
            this.Left = 10;
            if (_pnumpad != null)
            {
                _pnumpad.Top = 40;
                _pnumpad.Left = 400;
                pPagamento.Width = 400 + _pnumpad.Width;
            }
            pPagamento.Left = (this.Width / 2) - (pPagamento.Width / 2);

        }

        private void SetCancel()
        {
            Close();
        }
        /// <summary>
        /// Keeps the displayed amount and tpagamento in step.
        /// </summary>
        private void SetTotal(decimal total)
        {
            tbValor.Text = MioConv.ToStr(total);
            tpagamento = total;
        }


        /// <summary>
        /// Returns null for the two MioSuite types and for any value not listed.
        /// </summary>
        private Image GetImage(int tipo)
        {
            switch ((ModoPagamentoTipos)tipo)
            {
                case ModoPagamentoTipos.PayV:
                    return global::QuabeLor.Resources.Properties.Resources.CC_2;
                case ModoPagamentoTipos.MBKeyPayReferencia:
                case ModoPagamentoTipos.Multibanco:
                    return global::QuabeLor.Resources.Properties.Resources.MB;
                case ModoPagamentoTipos.MBWay:
                    return global::QuabeLor.SIGE3.POS.App.Properties.Resources.logo_MBWay;
                case ModoPagamentoTipos.MioSuiteReferencia:
                    break;
                case ModoPagamentoTipos.MioSuiteOSL:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Forms wider than 1000 pixels get the full-size frmPagamentoMBWay; either form fills the
        /// desktop area, blocks until closed, and its TransferenciaID is returned, which is 0 if no
        /// request set it.
        /// </summary>
        public static long Run(decimal valor)
        {
            if (frmMain.MainWidth > 1000)
            {
              
               
                frmPagamentoMBWay frm = new frmPagamentoMBWay(valor);
                frm.Location = frmMain.fmain.GetDesktopLocation();
                frm.Size = frmMain.fmain.GetDesktopSize();

                frm.ShowDialog();

                return frm.TransferenciaID;
            }
            else
            {
                frmPagamentoMBWaySmall frm = new frmPagamentoMBWaySmall(valor);
                frm.Location = frmMain.fmain.GetDesktopLocation();
                frm.Size = frmMain.fmain.GetDesktopSize();

                frm.ShowDialog();

                return frm.TransferenciaID;
            }
        }

        private void pPagamento_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The form is disabled while the modal keypad is open, and the text box changes only when
        /// the keypad returns OK.
        /// </summary>
        private void tbTelemovel_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            Numpad frmnumpad = new Numpad(sender, Numpad.NumpadType.Inteiro, "");
            DialogResult dr = Dialog.ShowControl(frmnumpad, this.BackColor);
            if (dr == DialogResult.OK)
                (sender as TextBox).Text = frmnumpad.ValorStr;

            this.Enabled = true;
        }
        /// <summary>
        /// Unlike the phone box, also stores the keypad's numeric Valor in tpagamento, which is the
        /// amount later sent.
        /// </summary>
        private void tbValor_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            Numpad frmnumpad = new Numpad(sender, Numpad.NumpadType.Decimal, "");
            DialogResult dr = Dialog.ShowControl(frmnumpad, this.BackColor);
            if (dr == DialogResult.OK)
            {
                (sender as TextBox).Text = frmnumpad.ValorStr;
                tpagamento = frmnumpad.Valor;
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Requires a 9-character phone starting with '9', e.g. "912345678" passes while
        /// "+351912345678" or "812345678" are refused and the form stays open.
        /// </summary>
        private void mioBtnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbTelemovel.Text) || tbTelemovel.Text.Length != 9 || !tbTelemovel.Text.StartsWith("9"))
            {
                MsgBox.GoPOS(MsgTipo.Erro, "Tem de inserir um telefone válido.", MsgBots.Ok, 5000);
                return;
            }

             // Stops the inactivity timer so it cannot close the form while the request dialog
             // runs.
             TimeOutOff();
            Timeout = false;
            // Only a zero amount is rejected here, and it closes the form rather than letting the
            // user correct it.
            if (tpagamento == 0)
            {
                MsgBox.GoPOS(MsgTipo.Erro, MioResources.MontanteMinimoInvalido, MsgBots.Ok, 5000);
                Close();
                return;
            }

            this.Enabled = false;
            try
            {
                // Only the SPG dialog reports a document id, so on the other path TransferenciaID
                // keeps whatever value it already had.
                if (MioApplication.SIGE.Params.Multibanco.APIPagamentoTipos == APIPagamentoTipos.PayOffSPG)
                {
                    frmPedidoMBWaySPG frm = new frmPedidoMBWaySPG();
                    frm.Utilizador = frmMain.Utilizador;
                    frm.Total = tpagamento;
                    frm.Tipo = tipo;
                    frm.Telemovel = tbTelemovel.Text;
                    frm.Parent = this;
                    frm.ShowDialog();
                    this.TransferenciaID = frm.documentoAPIID;
                }
                else
                {
                    frmPedidoMBWay frm = new frmPedidoMBWay();
                    frm.Utilizador = frmMain.Utilizador;
                    frm.Total = tpagamento;
                    frm.Tipo = tipo;
                    frm.Telemovel = tbTelemovel.Text;
                    frm.Parent = this;
                    frm.ShowDialog();
                }

                
            }
            catch(Exception ex)
            {
                // Hides the input panel and re-enables the form before Close, for the same reason
                // as in IfrmPagamentoMBWay.Close.
                this.pPagamento.Visible = false;
                Waittimer.Enabled = true;
                frmMensagem.Open(MioResources.Erro, ex.Message, true);
                this.Enabled = true;
                Close();
            }

        }

        /// <summary>
        /// Stops the inactivity timer before closing so a pending tick does not call Close again.
        /// </summary>
        private void BInfo_Click(object sender, EventArgs e)
        {
             TimeOutOff();

            Close();
        }


        /// <summary>
        /// Set by the completion handler to end the wait timer's tick loop.
        /// </summary>
        public bool Stopwait
        {
            get;
            set;
        }
        /// <summary>
        /// Created on first use with a one-second interval; the Tick handler is attached only once
        /// because later calls return the cached timer.
        /// </summary>
        public Timer Waittimer
        {
            get
            {
                if (_Waittimer != null)
                    return _Waittimer;
                _Waittimer = new Timer();
                _Waittimer.Interval = 1000;
                _Waittimer.Tick+= new EventHandler(_Waittimer_Tick);
                return _Waittimer;
            }
        }

        /// <summary>
        /// The timer disables itself on entry and re-arms only at the end, so ticks never overlap;
        /// once Stopwait is set it stays off.
        /// </summary>
        void _Waittimer_Tick(object sender, EventArgs e)
        {
            Waittimer.Enabled = false;
            if (Stopwait)
                return;

            if (conta >= 4)
                conta = 0;
            conta++;
            Waittimer.Enabled = true;
        }

#region TIMEOUT


        
        /// <summary>
        /// Lazily created one-second timer; every access after the first returns the same instance
        /// with one handler attached.
        /// </summary>
        private Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null)
                    return _timerTimeout;

                _timerTimeout = new Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += new EventHandler(_timeout_Tick);



                return _timerTimeout;
            }
        }

        

        /// <summary>
        /// Disabled on entry and re-armed only while the count is below the POS timeout, so with a
        /// timeout of 60 the form closes about 60 seconds after TimeOutOn, and a timeout of 1 or
        /// less closes it on the first tick.
        /// </summary>
        void _timeout_Tick(object sender, EventArgs e)
        {
            timerTimeout.Enabled = false;

            lock (timerlock)
            {
                if (_stop)
                    return;

                timeout++;
                if (timeout < MioApplication.SIGE.POS.Params.Timeout)
                {
                    timerTimeout.Enabled = true;
                    return;
                }
            }

            // Called outside the lock so closing the form does not happen while timerlock is held.
            Close();
        }


        /// <summary>
        /// Clears the stop flag and resets the count before enabling, so each call starts a full
        /// timeout period.
        /// </summary>
        public void TimeOutOn()
        {
            lock (timerlock)
            {
                _stop = false;
                timeout = 0;
                timerTimeout.Enabled = true;
            }
        }

        /// <summary>
        /// Setting _stop under the lock makes a tick that is waiting on the lock return without
        /// counting or closing.
        /// </summary>
        public void TimeOutOff()
        {
            lock (timerlock)
            {
                _stop = true;
                timerTimeout.Enabled = false;
            }
        }

        /// <summary>
        /// Resets the count without taking the lock and without enabling the timer, so it only
        /// extends a timeout that is already running.
        /// </summary>
        internal void TimeOutRestart()
        {
            timeout = 0;
        }

        #endregion

        /// <summary>
        /// Set by the SPG request path or by the completion handler, and read by Run after the
        /// dialog closes.
        /// </summary>
        public long TransferenciaID { get; set; }
       
        /// <summary>
        /// Stops the inactivity timer first so its tick cannot close the form a second time.
        /// </summary>
        private void bCancelar_Click(object sender, EventArgs e)
        {
            TimeOutOff();
            Close();
        }

        private void Content_Click(object sender, EventArgs e)
        {

        }

        
    }
}
