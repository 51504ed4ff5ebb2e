/*
 * Runs one money-loading session at a kiosk and returns a DocumentoPagamento for the amount
 * received, or null when the load is cancelled. Run picks a payment mode. Card-terminal (TPA) and
 * MBWay payments are handled without showing this form, while cash shows it modally. Cash comes in
 * through the classic reader callbacks or through the NewHardware callbacks, and each reading is
 * written as an event in the MoneySession. Fechar and FecharComErro close the session under a
 * static lock: they stop the readers, wait two seconds, then either delete every event (when the
 * static Cancel flag is set) or give change and add a close event. Cancel, total and Closing are
 * shared by the callbacks, the close paths and Run, which reads form.total and Cancel after the
 * form ends.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    using QuabeLor;
    using QuabeLor.Applications;
    using QuabeLor.Applications.Hard;
    using QuabeLor.Applications.Hard.MoneyReaders;
    using QuabeLor.Business;
    using QuabeLor.Business.Config.RedeSIGE.Postos;
    using QuabeLor.Business.Documentos;
    using QuabeLor.Business.Hardware.Money;
    using QuabeLor.Business.Logs;
    using QuabeLor.Business.Planos;
    using QuabeLor.Forms;
    using QuabeLor.Forms.Common;
    using QuabeLor.Hardware;
    using QuabeLor.SIGE3.POS.App;
    using QuabeLor.SIGE3.POS.App.Components;
    using QuabeLor.SIGE3.POS.App.Main2;
    using QuabeLor.SIGE3.POS.App.Properties;
    using QuabeLor.Sige3.Business;
    using QuabeLor.Strings;
    using QuabeLor.Types.Enums;
    using NewHardwareLayer;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO.Ports;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Threading;
    using System.IO;

    /// <summary>
    /// Fills the base form's desktop with three labels and one button, and listens to both reader
    /// layers while it is open.
    /// </summary>
    public class frmCarregamentoAutomatico : frmBase
    {
        /// <summary>
        /// Static and reassigned by both constructors; GravarValor(decimal) takes the event type
        /// from it, so it reflects the last form created.
        /// </summary>
        private static PostoHardware hard;
        private MoneySession _session;
        private POSPanel panel;
        private Label labelTxt;
        private Label labelInfo;
        private Label labelTotal;
        private Label labelSector;
        private bool _InvokeStart;
        /// <summary>
        /// Target amount passed to Run. When it is above 0 the button reads Cancel, LerValor
        /// finishes the load on its own once the session total reaches it, and change may be paid.
        /// When it is 0 the load is open-ended and, on NewVision, is ended with
        /// TerminarCarregamento.
        /// </summary>
        private decimal _valorAcarregar;
        /// <summary>
        /// Amount reported back to Run. It comes from the session total, the kiosk's cumulative
        /// value, or the TPA/MBWay amount, and it is zeroed on every cancel path.
        /// </summary>
        private decimal total;

        private bool _timetout;
        private System.Windows.Forms.Timer _timeout;
        private MioBotao botOk;
        private NoteirosStatus _satusnoteiro;
        private decimal result;
        /// <summary>
        /// True while a reading is being recorded; on NewVision botOkClick spins until it clears.
        /// </summary>
        private bool _Processing;
        private System.Windows.Forms.Timer timerWait;
        private DateTime _esperacarregamento;
        private bool _sessionadded = false;
        /// <summary>
        /// Lets the closing part of botOkClick run only once per form.
        /// </summary>
        private bool _End = false;
        private bool _statusoff = false;
        /// <summary>
        /// Run's TPA loop spins while this is true; the FimVenda callback, timerTpa_Tick or a
        /// failed sale clears it.
        /// </summary>
        private bool WaitForFimVenda = false;
        private System.Windows.Forms.Timer timerTpa;
        private object key = new object();
        private bool _datroco = false;
        private bool waiting = false;
        private frmMensagem formMsg = null;
        /// <summary>
        /// Static lock that serializes Fechar and FecharComErro, so only the first one to get in
        /// sets Closing and does the close work.
        /// </summary>
        private static object fecharcarregamento = new object();
        /// <summary>
        /// Static and reset only at the start of Run. Any path that sets it makes Run return null
        /// and makes the close paths delete the session's events.
        /// </summary>
        private static bool Cancel = false;
        private static object lockdebug = new object();
        private object closelock = new object();
        private bool _closing = false;

        private FimVendaDlg FimVenda = null;

        public frmCarregamentoAutomatico() : base(CalteviaResources.Carregamento)
        {
            // Published so other code can reach the open form; FormClosed sets it back to null.
            frmCarregamentoAutomatico.Instance = this;
            base.Shown += new EventHandler(this.frmCarregamentoAutomatico_Shown);
            base.FormClosing += new FormClosingEventHandler(this.frmCarregamentoAutomatico_FormClosing);
            base.FormClosed += new FormClosedEventHandler(this.frmCarregamentoAutomatico_FormClosed);
            hard = PostoHardwareList.GetNewVision(Sige3AppBase.Info.Computer);
            timerTpa = new System.Windows.Forms.Timer();
            // 60 seconds: the longest Run waits for the payment terminal to report the end of a
            // sale.
            timerTpa.Interval = 60 * 1000;
            timerTpa.Tick += timerTpa_Tick;
        }

        /// <summary>
        /// Fires once, after 60 s of Run's TPA wait. If the sale is still pending it gives up: the
        /// message box goes, the cancel is logged and Cancel is set, so Run returns null. It then
        /// stops itself, and because WaitForFimVenda is now false, Run's loop does not start it
        /// again.
        /// </summary>
        private void timerTpa_Tick(object sender, EventArgs e)
        {
            
            if (formMsg != null)
                formMsg.Close();

            if (WaitForFimVenda)
            {
                frmMensagem.Run("Erro", "O terminal de pagamento não responde", frmMensagem.Tipos.Ok, 3000);

                // Logs against frmMain.Session's MoneySession, not against the session passed to
                // Run.
                MoneySession.AddEvent(frmMain.Session.MoneySession.ID, "Carregamento cancelado");
                total = 0;
                WaitForFimVenda = false;
                Cancel = true;
            }
            timerTpa.Stop();
        }

        /// <summary>
        /// Detaches this form from the reader layer it used, so that readings arriving after the
        /// close do not reach a closed form. Classic readers unsubscribe from the shared reader
        /// hub; NewVision clears the callbacks set in NewVisionIniciarCarregamento.
        /// </summary>
        private void frmCarregamentoAutomatico_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!Program.IsNewVision)
            {
                CalteviaApplicationBase.Hardware.MoneyReaders.StatusCheckDeactivate(statusreaded);
                CalteviaApplicationBase.Hardware.MoneyReaders.DisconnectReturned(moneyreturned);
                CalteviaApplicationBase.Hardware.MoneyReaders.Disconnect(moneyreaded);
                CalteviaApplicationBase.Log("Fechar moedeiros");

            }
            else
            {
                NewHardware.OnValorIntroduzido = null;
                NewHardware.OnSemTroco = null;
                NewHardware.OnCashPaymentEnd = null;
                NewHardware.OnError = null;
            }

            frmCarregamentoAutomatico.Instance = null;
            // Re-reads the session total when the form closes; Run still sets form.total to 0
            // itself whenever Cancel is set.
            total = _session.GetTotal();
        }

        private void frmCarregamentoAutomatico_Shown(object sender, EventArgs e)
        {
        }

        private void frmCarregamentoAutomatico_FormClosing(object sender, FormClosingEventArgs e)
        {
            Debug.WriteLine("frmCarregamentoAutomatico.frmCarregamentoAutomatico_FormClosing");
        }

        /// <summary>
        /// Same pattern as SetTotal: SetOkState runs directly when the Invoke helper returns true.
        /// </summary>
        private void CallSetOkState(bool Enable)
        {
            if (CalteviaApplicationBase.Invoke(new SetOkStateDelegate(SetOkState), Enable))
                SetOkState(Enable);
        }

        private void SetOkState(bool Enable)
        {
            this.botOk.Enabled = Enable;
        }

        public static frmCarregamentoAutomatico Instance { get; set; }

        
        /// <summary>
        /// Used by Run. this() wires the form events and the TPA timer first; then the target and
        /// session are stored, a NewVision load is started before the form is even shown, Closing
        /// is reset and a start event with zero amounts is written.
        /// </summary>
        public frmCarregamentoAutomatico(MoneySession session, decimal valor, string titulo)
            : this()
        {
            this.Title = titulo;
            this._valorAcarregar = valor;
            this._session = session;
            total = 0;
            hard = PostoHardwareList.GetNewVision(Sige3AppBase.Info.Computer);
            NewVisionIniciarCarregamento(valor);
            Closing = false;
            DebugCarregamentos("Carregamento inicio sessão: " + session.refUtilizador);
            session.Eventos.Add(session.ID, HardwareTipos.InicioSessao, 0M, 0M, CalteviaResources.Inicio_de_sessao);
        }

        /// <summary>
        /// With Cancel set, the total is zeroed once the form has closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (Cancel)
                total = 0;
        }

        /// <summary>
        /// Does nothing unless NewVision is active. Otherwise it empties the main session, hands
        /// the kiosk layer this form's handlers and asks it to start taking money up to valor; an
        /// open-ended load passes 0.
        /// </summary>
        private void NewVisionIniciarCarregamento(decimal valor)
        {
            Debug.WriteLine("frmCarregamentoAutomatico.NewVisionIniciarCarregamento Valor=" + valor.ToString());
            if (Program.IsNewVision)
            {
                frmMain.CleanSession();
                NewHardware.IsActive = true;
                NewHardware.OnCleanSession = frmMain.CleanSession;
                NewHardware.OnValorIntroduzido = NewHardware_OnValorIntroduzido;
                NewHardware.OnSemTroco = NewHardware_OnSemTroco;
                NewHardware.OnCashPaymentEnd = NewHardware_OnCashPaymentEnd;
                NewHardware.StateChange += NewHardware_StateChange;
                NewHardware.OnError = NewHardware_OnError;
                NewHardware.IniciarCarregamento(valor);
            }
        }

        /// <summary>
        /// OK is usable only while the kiosk is idle, matching CheckStatus on NewVision.
        /// </summary>
        void NewHardware_StateChange()
        {
            botOk.Enabled = !NewHardware.IsProcessing();
        }

        void NewHardware_OnError(string Pista)
        {
            CalteviaApplicationBase.Log(Pista, EventLogEntryType.Error);
            NewHardware.ResetPay();
        }

        /// <summary>
        /// The kiosk's Value is the final total. The method pumps messages until the kiosk is idle
        /// so that pending callbacks finish, shows that total, then closes through Fechar.
        /// </summary>
        void NewHardware_OnCashPaymentEnd(decimal Value, decimal ValorEmFalta)
        {
            if (Program.IsNewVision)
                NewHardware.Log("NewHardware_OnCashPaymentEnd", "");
            total = Value;
            while (NewHardware.IsProcessing())
                Application.DoEvents();
            Debug.WriteLine("NewHardware_OnCashPaymentEnd");
            SetTotal(total);
            Fechar();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs under the same lock as OnValorIntroduzido, so a no-change report cannot interleave
        /// with the recording of a reading. total is zeroed in both branches.
        /// </summary>
        void NewHardware_OnSemTroco(byte b)
        {
            NewHardware.Log("NewHardware_OnSemTroco", b.ToString());

            total = 0;


            lock (key)
            {
                // When b equals 6, only a message is shown and the form stays open.
                if (b == 6)
                {
                    frmMensagem.Run(CalteviaResources.POS, "Retornar a note: " + CalteviaResources.Nao_existe_troco_disponivel, frmMensagem.Tipos.none, 3000);
                }
                else
                {
                    try
                    {
                        Debug.WriteLine("frmCarregamentoAutomatico.NewHardware_OnSemTroco Cacel=" + Cancel.ToString());
                        // Any other code cancels the whole load. Fechar is bypassed: the close
                        // event is written here and the form closes with DialogResult.Cancel, so
                        // Run returns null.
                        Cancel = true;
                        total = 0;
                        _session.Eventos.Add(_session.ID, HardwareTipos.InicioSessao, 0M, 0M, CalteviaResources.Fecho_de_sessao);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); }
                    try
                    {
                        frmMensagem.Run(CalteviaResources.POS, CalteviaResources.Nao_existe_troco_disponivel, frmMensagem.Tipos.none, 3000);
                        DialogResult = DialogResult.Cancel;
                        Close();
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); }
                }
            }
        }

        /// <summary>
        /// Value is cumulative. Under the lock it goes to moneyreaded(decimal), where GravarValor
        /// subtracts what the session already holds; for example, a session total of 10 and a Value
        /// of 15 record an event of 5.
        /// </summary>
        void NewHardware_OnValorIntroduzido(decimal Value, decimal ValorEmFalta)
        {

            lock (key)
            {
                try {
                    NewHardware.Log("NewHardware_OnValorIntroduzido", "Value=" + Value.ToString() + ",ValorEmFalta =" + ValorEmFalta.ToString());
                    Debug.WriteLine("NewHardware_OnValorIntroduzido value=" + Value.ToString());
                    moneyreaded(Value);
                }catch(Exception ex) { MessageBox.Show(ex.ToString()); }
            }
        }

        public delegate void SetTotalDelegate(decimal value);

        /// <summary>
        /// Stores total at once on the calling thread, then updates the label through the Invoke
        /// helper; SetTotalMethod runs directly when that helper returns true.
        /// </summary>
        private void SetTotal(decimal value)
        {
            total = value;
            if (CalteviaApplicationBase.Invoke(new SetTotalDelegate(SetTotalMethod), value))
                SetTotalMethod(value);
        }

        private void SetTotalMethod(decimal value)
        {
            if (Program.IsNewVision)
                NewHardware.Log("SetTotalMethod", "value=" + value.ToString());
            total = value;
            this.labelTotal.Text = CalteviaResources.TotalIntroduzido + ": " + CalteviaConv.ToStr(total);
        }

        /// <summary>
        /// Builds the labels before anything calls SetTotal, because SetTotalMethod writes
        /// labelTotal. It then connects the classic reader callbacks, which happens in both modes,
        /// and shows whatever the session already holds.
        /// </summary>
        protected override void InitDesktop()
        {
            this.panel = new POSPanel();
            this.panel.drawBorderLine = true;

            base.panelDesktop.Controls.Add(this.panel);
            this.InitLabelTxt();
            this.InitlabelInfo();
            this.InitLabelTotal();

            CalteviaApplicationBase.Log("Iniciar moedeiros");
            CalteviaApplicationBase.Hardware.MoneyReaders.Connect(this.moneyreaded);
            CalteviaApplicationBase.Hardware.MoneyReaders.ConnectReturned(this.moneyreturned);
            CalteviaApplicationBase.Hardware.MoneyReaders.StatusCheckActivate(statusreaded);
            // The readers take money from the moment the form opens (GravarValor re-arms them after each one);
            // on NewVision the kiosk takes it.
            if (!Program.IsNewVision)
                CalteviaApplicationBase.Hardware.MoneyReaders.ActivarMDB();

            // When true, GravarValor(object, object, byte) re-arms the readers after each reading.
            _datroco = CalteviaApplicationBase.Hardware.MoneyReaders.HardwareDaTroco();

            this.SetTotal(this._session.GetTotal());
            _End = false;
            this._InvokeStart = false;
            
        }

        /// <summary>
        /// Reader status callback: it moves the work to the UI thread, passing 0 as the serial
        /// number.
        /// </summary>
        private void statusreaded(object sender, object status)
        {
            if (CalteviaApplicationBase.Invoke(new LerValorDelegate(LerStatus), sender, status, 0))
                LerStatus(sender, status, 0);
        }

        /// <summary>
        /// A null status counts as Active. Either known status type is converted to NoteirosStatus,
        /// and any other type leaves the previous value in place.
        /// </summary>
        private void LerStatus(object sender, object status, byte sn)
        {
            if (status == null)
            {
                _satusnoteiro = NoteirosStatus.Active;
            }
            else
            {
                if (status is VtiMatrix.NoteiroStatus)
                    _satusnoteiro = VtiMatrix.GetStatusNoteiro((VtiMatrix.NoteiroStatus)status);
                else if (status is ResponseJCM)
                    _satusnoteiro = Wba.GetStatusNoteiro((ResponseJCM)status);
            }

            // The readers can report before AddBots has made the button (while the desktop is built).
            if (botOk == null) return;
            // CheckStatus may start or stop the 5 s timeout; both calls see the same status, so
            // both flags get the same value.
            botOk.Enabled = CheckStatus();
            botOk.Enabled2 = CheckStatus();
        }

        /// <summary>
        /// Classic reader callback. An amount of -1 cancels the load through CancelarCarregamento
        /// on the UI thread. Any other amount is recorded and then LerValor refreshes the total on
        /// the UI thread, or finishes the load. Errors, such as valor not being a boxed decimal,
        /// end in the catch with the flag cleared.
        /// </summary>
        private void moneyreaded(object sender, object valor, byte sn)
        {
            try
            {
                Debug.WriteLine("Valor recebido: " + valor.ToString());

                _Processing = true;

                if ((decimal)valor == -1)
                {
                    CalteviaApplicationBase.Invoke(new CancelarCarregamentoDelegate(CancelarCarregamento));
                }
                else
                {
                    GravarValor(sender, valor, sn);
                }
                _Processing = false;
                CalteviaApplicationBase.Invoke(new LerValorDelegate(LerValor), sender, valor, sn);
            }
            catch
            {
                _Processing = false;
            }
        }

        /// <summary>
        /// Records money the reader handed back as a negative event; for example, a valor of 5 is
        /// stored as -5 with the reader's type and the current session total.
        /// </summary>
        private void moneyreturned(object sender, object valor)
        {
            try
            {
                _Processing = true;
                Periferico p = (Periferico)sender;
                decimal retorno = -((decimal)valor);
                DebugCarregamentos("Carregamento: " + retorno);
                _session.Eventos.Add(_session.ID, p.Tipo, this._session.GetTotal(), retorno);
                _Processing = false;
            }
            catch
            {
                _Processing = false;
            }
        }


        
        /// <summary>
        /// Reached when a classic reader sends -1. Both enable flags of OK are cleared before the
        /// error close, so the button cannot start a second close.
        /// </summary>
        private void CancelarCarregamento()
        {
            DebugCarregamentos("Carregamento cancelado");
            botOk.Enabled2 = false;
            botOk.Enabled = false;
            FecharComErro();
        }

        /// <summary>
        /// NewVision variant, called synchronously from OnValorIntroduzido inside its lock. A -1
        /// closes inline, and any other value is recorded and then shown through LerValor with a
        /// null sender.
        /// </summary>
        private void moneyreaded(decimal valor)
        {
            try
            {
                _Processing = true;
                if (valor == -1)
                {
                    DebugCarregamentos("Carregamento cancelado");
                    botOk.Enabled2 = false;
                    botOk.Enabled = false;
                    FecharComErro();
                    _Processing = false;
                }
                else
                {
                    GravarValor(valor);
                    _Processing = false;
                    CalteviaApplicationBase.Invoke(new LerValorDelegate(LerValor), null, valor, 0);
                }
            }
            catch
            {
                _Processing = false;
            }
        }

        /// <summary>
        /// On NewVision the kiosk reports a running total, so the amount already in the session is
        /// subtracted; for example, with 20 recorded and valor 30, an event of 10 is added. The
        /// event type comes from the static hard.
        /// </summary>
        private void GravarValor(decimal valor)
        {
            decimal moeda = valor;
            if (Program.IsNewVision)
            {
                moeda -= _session.GetTotal();
            }
            DebugCarregamentos("Carregamento: " + moeda);
            _session.Eventos.Add(_session.ID, hard.Tipo, this._session.GetTotal(), moeda);
            
        }

        /// <summary>
        /// Same delta rule as GravarValor(decimal). The event type comes from the reporting
        /// Periferico, and its description ends with _ plus the reader's serial number.
        /// </summary>
        private void GravarValor(object sender, object valor, byte sn)
        {
            Periferico p = (Periferico)sender;
            decimal moeda = (decimal)valor;
            if (Program.IsNewVision)
            {
                moeda -= _session.GetTotal();
            }
            DebugCarregamentos("Carregamento: " + moeda);
            _session.Eventos.Add(_session.ID, p.Tipo, this._session.GetTotal(), moeda, CalteviaResources.Carregamento + "_" + sn.ToString());
            // Re-arms the readers only for change-giving hardware and only before Fechar or
            // FecharComErro has disabled them, so a late reading cannot turn them back on.
            if (_datroco && !Closing)
                CalteviaApplicationBase.Hardware.MoneyReaders.ActivarMDB();
            _Processing = false;
        }
        
        private void InitlabelInfo()
        {
            labelInfo = new Label();
            labelInfo.Font = new Font("Arial", 14, FontStyle.Bold);
            // The label stays blank when the kiosk gives change; otherwise it warns that it does
            // not.
            if (Business.CalteviaApplication.SIGE.POS.Params.QuiosqueDaTroco)
                labelInfo.Text = "";
            else
                labelInfo.Text = CalteviaResources.Quiosque_nao_da_troco;
            labelInfo.TextAlign = ContentAlignment.MiddleCenter;
            labelInfo.AutoSize = false;
            panel.Controls.Add(labelInfo);
        }

        /// <summary>
        /// On the classic path, a positive target that has been reached finishes the load at once;
        /// for example, with a target of 20 and a session total of 20, botOkClick runs. With a
        /// total of 15, the label is refreshed and OK is re-enabled by status. On NewVision only
        /// the label is updated, with the kiosk's value.
        /// </summary>
        private void LerValor(object sender, object valor, byte sn)
        {
            try
            {
                if (_valorAcarregar <= this._session.GetTotal() && _valorAcarregar > 0 && !Program.IsNewVision)
                {
                    this.SetTotal(this._session.GetTotal());
                    botOkClick();
                }
                else
                {
                    if (Program.IsNewVision)
                    {
                        SetTotal((decimal)valor);
                    }
                    else
                    {
                        this.SetTotal(this._session.GetTotal());
                        this._InvokeStart = false;
                        botOk.Enabled = CheckStatus();
                        botOk.Enabled2 = CheckStatus();
                    }
                }
            }
            catch
            {
                _Processing = false;
            }
        }

        private void InitLabelTxt()
        {
            labelTxt = new Label();
            labelTxt.Font = new Font("Arial", 25, FontStyle.Bold);
            labelTxt.Text = CalteviaResources.IntroduzaDinheiro;
            labelTxt.TextAlign = ContentAlignment.MiddleCenter;
            labelTxt.AutoSize = false;
            panel.Controls.Add(labelTxt);
        }

        private void InitLabelTotal()
        {
            labelTotal = new Label();
            labelTotal.Font = new Font("Arial", 20, FontStyle.Bold);
            labelTotal.TextAlign = ContentAlignment.MiddleCenter;
            labelTotal.AutoSize = false;
            panel.Controls.Add(labelTotal);
        }

        /// <summary>
        /// Splits the panel into three equal rows and keeps labelInfo 40 px above the bottom edge;
        /// for example, a height of 600 gives rows at 0, 200 and 400 and info at 560. labelSector
        /// is placed only when it is set.
        /// </summary>
        protected override void ResizeDesktop()
        {
            panel.Width = panelDesktop.Width;
            panel.Height = panelDesktop.Height;
            labelInfo.Width = panel.Width;
            labelTxt.Width = panel.Width;
            if (labelSector != null)
                labelSector.Width = panel.Width;
            labelTotal.Width = panel.Width;
            labelTxt.Height = panel.Height / 3;
            labelTotal.Height = panel.Height / 3;
            if (labelSector != null)
                labelSector.Height = panel.Height / 3;
            if (labelSector != null)
                labelSector.Top = 0;
            labelTxt.Top = panel.Height / 3;
            labelTotal.Top = 2 * panel.Height / 3;
            labelInfo.Top = panel.Height - 40;
        }

        /// <summary>
        /// With a target amount the button is relabelled Cancel, but it keeps the same botOkClick
        /// handler.
        /// </summary>
        protected override void AddBots()
        {
           botOk= this.NewBotao(CalteviaResources.Confirmar, Resources.IconOk, new BotTag(new BotTag.Event_Click(this.botOkClick), null), "", frmMain.GetHeightBotoes());
           if (_valorAcarregar > 0 && botOk != null)
           {
               botOk.Text = CalteviaResources.Cancel;
               botOk.Icone = Resources.IconCancel;
           }
        }

        /// <summary>
        /// Lets other code end the load exactly as a button press would.
        /// </summary>
        public void FecharForm()
        {
            botOkClick();
        }

        /// <summary>
        /// On NewVision it waits for the kiosk and for recording to finish, pauses, and ends an
        /// open-ended load. Cancel deletes the events, while the classic path takes the total from
        /// the session. The _End check comes after these steps, so they can repeat, but Fechar runs
        /// only once. With Cancel set, nothing here closes the form.
        /// </summary>
        private void botOkClick()
        {
            if (Program.IsNewVision)
                NewHardware.Log("botOkClick", "Start");

            botOk.Enabled2 = false;
            botOk.Enabled = false;

            // DoEvents keeps the message loop running, so callbacks that are still pending can
            // complete while this loop waits.
            while (Program.IsNewVision && (NewHardware.IsProcessing() ||
                _Processing))
                Application.DoEvents();
            if (Program.IsNewVision)
                Wait();

            if (_valorAcarregar == 0 && Program.IsNewVision)
            {
                NewHardware.TerminarCarregamento();
            }
            if (Cancel)
            {
                total = 0;
                _session.Eventos.ForEach(p => p.Delete());
            }
            else if (!Program.IsNewVision)
                total = _session.GetTotal();


            Debug.WriteLine("frmCarregamentoAutomatico.botOkClick");
            botOk.Enabled = false;
            botOk.Enabled2 = false;
            if (_End) Debug.WriteLine("End = true");
            if (_End)
                return;
            _End = true;
            if (Cancel)
            {
                NewHardware.Log("botOkClick", "End CAncel=true");
            }
            else
            {
                Fechar();

                NewHardware.Log("botOkClick", "End CAncel=false");
                
            }
        }

        /// <summary>
        /// Blocks the calling thread for about 2 s: 199 sleeps of 10 ms with no message pumping.
        /// </summary>
        private void Wait()
        {
            int count = 0;
            while ((++count)<200)
                Thread.Sleep(10);
        }

        /// <summary>
        /// Guarded by its own lock. It is reset in the constructor and set once by Fechar or
        /// FecharComErro under the static lock; GravarValor reads it before re-arming.
        /// </summary>
        public bool Closing
        {
            get
            {
                lock (closelock)
                    return this._closing;
            }
            set
            {
                lock (closelock)
                {
                    _closing = value;
                }
            }
        }
        /// <summary>
        /// The first caller sets Closing, and later calls return without effect. After the readers
        /// are disabled, messages are pumped for 2 s, so readings already queued are recorded
        /// before the totals are read.
        /// </summary>
        public void Fechar()
        {
            DebugCarregamentos("Total: " + total);
            lock (fecharcarregamento)
            {
                if (Closing) return;
                Closing = true;
                
                CalteviaApplicationBase.Hardware.MoneyReaders.DesactivarMDB();
                _esperacarregamento = DateTime.Now.AddSeconds(2);
                while (DateTime.Now < _esperacarregamento)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);

                }
                
            }
            DebugCarregamentos("Total after: " + total);
            NewHardware.Log("Fechar", "Value=" + Cancel.ToString() + ",Total=" + total);
            
            if (Program.IsNewVision)
                NewHardware.Sleep();
            // Deletes every event in the session, including its start event.
            if (Cancel)
            {
                DebugCarregamentos("Carregamento cancelado Fechado");
                total = 0;
                _session.Eventos.ForEach(p => p.Delete());
                
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                DialogResult = DialogResult.OK;
                // With a target and a change-giving kiosk, the difference is requested; for
                // example, a total of 25 and a target of 20 ask for 5. The amount returned is only
                // logged, as a negative.
                if (_valorAcarregar > 0 && Business.CalteviaApplication.SIGE.POS.Params.QuiosqueDaTroco)
                {
                    decimal troco = CalteviaApplicationBase.Hardware.MoneyReaders.DisponibilizarTroco(total - _valorAcarregar);
                    if (troco > 0)
                    {
                        DebugCarregamentos("Carregamento deu troco " + (-troco).ToString());
                    }
                }
                if (!Program.IsNewVision)
                    total = _session.GetTotal();
                DebugCarregamentos("Carregamento fechou sessão: " + total);
                // Closes the session with a zero-amount event of the same type as the start event;
                // _sessionadded then stops FecharComErro from writing it again.
                _session.Eventos.Add(_session.ID, HardwareTipos.InicioSessao, 0M, 0M, CalteviaResources.Fecho_de_sessao);
            }
            _sessionadded = true;
            Debug.WriteLine("Fechar:NewHardware.TerminarCarregamento()");
            Close();
        }

        
        /// <summary>
        /// On NewVision OK is enabled once the hardware is not processing, as in StateChange. For
        /// classic readers a Disabling reader starts the 5 s timeout and disables OK; any other
        /// state stops the timeout.
        /// </summary>
        private bool CheckStatus()
        {
            if (Program.IsNewVision)
                return !NewHardware.IsProcessing();
            Debug.WriteLine("Status Noteiro: " + this._satusnoteiro.ToString());
            if (_satusnoteiro == NoteirosStatus.Disabling)
            {
                if(!Timeout.Enabled)
                    Timeout.Enabled = true;
                return false;
            }
            else if (_satusnoteiro != NoteirosStatus.Enabled)
            {
                if(Timeout.Enabled)
                    Timeout.Enabled = false;
                return true;
            }
            if(Timeout.Enabled)
                Timeout.Enabled = false;
            return true;
        }

        /// <summary>
        /// Created on first use with a 5 s interval; on NewVision CheckStatus returns early, so
        /// there it is never created.
        /// </summary>
        private System.Windows.Forms.Timer Timeout 
        { 
            get {
                if (_timeout == null)
                {
                    _timeout = new System.Windows.Forms.Timer();
                    _timeout.Interval = 5000 ;
                    _timeout.Tick += new EventHandler(_timeout_Tick);
                }
                return _timeout;
            }
        }

        /// <summary>
        /// A reader stuck in Disabling for 5 s ends the load through the error close.
        /// </summary>
        private void _timeout_Tick(object sender, EventArgs e)
        {
            NewHardware.Log("_timeout_Tick", "");
            Timeout.Enabled = false;
            botOk.Enabled2 = false;
            botOk.Enabled = false;
            FecharComErro();
        }

        /// <summary>
        /// Error or timeout close: unless Cancel is set it gives change, writes the close event and
        /// ends with DialogResult.OK, so the amounts recorded are paid; with Cancel it ends with
        /// DialogResult.Cancel.
        /// </summary>
        private void FecharComErro()
        {
            lock (fecharcarregamento)
            {
                if (Closing) return;
                Closing = true;
                CalteviaApplicationBase.Hardware.MoneyReaders.DesactivarMDB();
                _esperacarregamento = DateTime.Now.AddSeconds(2);
                while (DateTime.Now < _esperacarregamento)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

            }
            _timetout = true;
            LogPos.Add(CalteviaResources.Fechou_carregamento_com_timeout);
            // Skips the settlement if Fechar has already written the close event.
            if (!_sessionadded)
            {
                if (Cancel)
                {
                    DebugCarregamentos("Carregamento cancelado Fechado");
                    _session.Eventos.ForEach(p => p.Delete());
                    
                    total = 0;
                }
                else
                {
                    // Change is requested only for an overpayment; for example, a total of 12
                    // against a target of 10 asks for 2.
                    if (total - _valorAcarregar > 0 && Business.CalteviaApplication.SIGE.POS.Params.QuiosqueDaTroco)
                    {
                        decimal troco = CalteviaApplicationBase.Hardware.MoneyReaders.DisponibilizarTroco(total - _valorAcarregar);
                        if (troco > 0)
                        {
                            DebugCarregamentos("Carregamento deu troco " + (-troco).ToString());
                        }
                    }
                    if (!Program.IsNewVision)
                        total = _session.GetTotal();
                    DebugCarregamentos("Carregamento fechou sessão");
                    _session.Eventos.Add(_session.ID, HardwareTipos.InicioSessao, 0M, 0M, CalteviaResources.Fecho_de_sessao);
                }
            }
            
            DialogResult = Cancel ? DialogResult.Cancel : DialogResult.OK;
            if (Cancel)
                total = 0;
            Close();
        }

        /// <summary>
        /// Resets the static Cancel before creating the form, whose constructor starts a NewVision
        /// load straight away. It then picks a payment mode, asking the user when none is given.
        /// TPA and MBWay are settled without ShowDialog, and other modes show the form. Every
        /// cancelled or failed path returns null.
        /// </summary>
        internal static DocumentoPagamento Run(MoneySession session, decimal valor, string titulo, ModoPagamento mp)
        {
            bool desligartimerTPA = false;
            NewHardware.Log("Run", "Valor=" + valor.ToString());
            Debug.WriteLine("frmCarregamentoAutomatico.Run " + valor.ToString());
            Cancel = false;
            frmCarregamentoAutomatico form = new frmCarregamentoAutomatico(session, valor, titulo);
            form.Padding = new Padding(10);
            form.Location = frmMain.fmain.GetDesktopLocation();
            form.Size = frmMain.fmain.GetDesktopSize();
            frmMain.FCarregamentoauto = form; 
            frmMain.Displaystatic.Carregamento();
            
            Plano plano = null;
            bool modostop = false;
            // modostop reports that the user stopped the mode choice; it suppresses the no-modes
            // warning below.
            if(mp==null )
                mp = frmEscolheModoCarregamento.Run(valor, out modostop);

            if (mp == null)
            {
                if(!modostop)
                    MsgBox.GoPOS(MsgTipo.Atencao, "Sem modos de pagamento configurados.", MsgBots.Ok);
                return null;
            }

            // An invalid activation code only produces a warning; the payment goes on.
            if (CalteviaApplicationBase.Hardware.MoneyReaders.CodigoAtivacaoValido().NotOk)
                MsgBox.GoPOS(MsgTipo.Atencao, CalteviaApplicationBase.Hardware.MoneyReaders.CodigoAtivacaoValido().Message, MsgBots.Ok);

            // Cash needs at least one money reader that MoneyReaderOk accepts.
            if (mp.TipoEnum == ModoPagamentoTipos.Dinheiro && !MoneyReaderOk())
            {
                MsgBox.GoPOS(MsgTipo.Atencao, CalteviaResources.LeitoresInopercionais , MsgBots.Ok);   
                return null;
            }

            if (mp.TipoEnum == ModoPagamentoTipos.TPA)
            {
                frmMain.Session.IsTPA = true;
                form.WaitForFimVenda = false;
                try
                {
                    frmMain.PanelDesktop.Enabled = false;
                    if (valor != 0)
                    {
                        form.WaitForFimVenda = true;
                        // The callback uses frmMain.fmain.Invoke for its failure UI. Assigning
                        // valor inside it changes Run's captured local, so a failed sale sets
                        // Cancel at the check after the wait.
                        frmMain.Tpa.FimVenda = (ok, msg) =>
                        {
                            if (!ok)
                            {
                                DebugCarregamentos("Carregamento MB cancelado");
                                frmMain.fmain.Invoke(new Sub(() =>
                                    {
                                        frmMensagem.Run("Erro", msg, frmMensagem.Tipos.Ok, 3000);
                                        valor = 0;
                                        MoneySession.AddEvent(session.ID, CalteviaResources.CarregamentoCancelado);
                                        form.WaitForFimVenda = false;

                                    }
                                    ));



                            }
                            form.WaitForFimVenda = false;
                        };

                        form.formMsg = frmMensagem.Open(CalteviaResources.EmProcessamento, CalteviaResources.ConsulteOEcraDoTPA,false);
                        frmMain.Tpa.Venda(valor);
                        // The amount and its event are recorded as soon as the sale is started,
                        // before its outcome is known.
                        form.total = valor;
                        DebugCarregamentos("Carregamento MB valor: " + valor);
                        session.Eventos.Add(session.ID, frmMain.Tpa.Tipo, 0M, valor, CalteviaResources.CarregamentoMB);
                        
                    }
                }
                catch (Exception ex)
                {
                    if(form.formMsg != null)
                        form.formMsg.Close();
                    desligartimerTPA = true;
                    frmMensagem.Run("Erro", ex.Message, frmMensagem.Tipos.Ok, 3000);
                    valor = 0;
                    form.WaitForFimVenda = false;
                }


                // The main form's timeout is switched off for the wait and switched back on
                // afterwards.
                frmMain.fmain.TimeOutOff();
                
                // Pumps messages until the callback, timerTpa_Tick or the catch clears the flag;
                // timerTpa starts on the first pass and bounds the wait at 60 s.
                while (form.WaitForFimVenda)
                {
                    if(!form.timerTpa.Enabled)
                        form.timerTpa.Start();
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                frmMain.fmain.TimeOutOn();
                form.timerTpa.Stop();
                frmMain.PanelDesktop.Enabled = true;
                if (form.formMsg != null && !desligartimerTPA)
                    form.formMsg.Close();
                plano = Business.CalteviaApplication.SIGE.POS.Params.PlanoCaixaTPAKiosk;
                if (valor == 0)
                    Cancel = true;
            }

            else if (mp.TipoEnum == ModoPagamentoTipos.MBWay)
            {
                if (form.formMsg != null && !desligartimerTPA)
                    form.formMsg.Close();
                // A returned payment ID of 0, like an amount of 0, counts as a cancelled MBWay
                // payment.
                long idPagamento = frmPagamentoMBWaySmall.Run(valor);
                frmMain.PanelDesktop.Enabled = true;
                form.total = valor;
                if (valor == 0 || idPagamento == 0)
                    Cancel = true;
            }

            else
            {
                // Success requires both a DialogResult of OK and Cancel still clear; any other
                // outcome shows the cancel screen and sets Cancel.
                if (form.ShowDialog() == DialogResult.OK && !Cancel)
                {

                    if (Program.IsNewVision)
                        NewHardware.Log("Run", "DR==OK && !Cancel");
                    Debug.WriteLine("frmCarregamentoAutomatico: DR=Ok");
                    frmMain.Displaystatic.CarregamentoDone(form.total);
                    if (Program.IsNewVision && valor == 0)
                        NewHardware.TerminarCarregamento();
                    NewHardware.Sleep();
                }
                else
                {
                    if (Program.IsNewVision)
                        NewHardware.Log("Run", "!(DR!=OK || Cancel");
                    Debug.WriteLine("frmCarregamentoAutomatico: DR=!Ok");
                    frmMain.Displaystatic.CarregamentoCancel();
                    Cancel = true;
                    
                    
                }
                if (Cancel)
                {
                    form.total = 0;
                    
                    NewHardware.Log("Run", "Cancel");
                }
             
            }


            decimal totalrecebido = form.total;
            Debug.WriteLine("frmCarregamentoAutomatico: Cancel=" + Cancel.ToString());
            
           
            if (Cancel)
            {
                
                return null;
            }

            // The document is built from the received total, not from the requested valor.
            return SetModoPagamento(totalrecebido,mp, null);
            
        }

        /// <summary>
        /// The amount paid is both ValorEntregue and Maximo, with no change. refPlano comes from
        /// the cash-register plan, and the TPA/Cheque branch assigns that same value.
        /// </summary>
        private static DocumentoPagamento SetModoPagamento(decimal valor, ModoPagamento modo, Plano plano)
        {
            DocumentoPagamento pag = new DocumentoPagamento(Sige3AppBase.Database);
            pag.DataPagamento = Sige3AppBase.Now;
            pag.ValorEntregue = valor;
            pag.Maximo = valor;
            pag.Troco = 0M;
            pag.refPlano = CalteviaApplication.SIGE.Params.Caixa.PlanoID;
            if (modo != null)
            {
                pag.refModoPagamento = modo.ID;
                if (modo.TipoEnum == ModoPagamentoTipos.TPA || modo.TipoEnum == ModoPagamentoTipos.Cheque)
                    pag.refPlano = CalteviaApplication.SIGE.Params.Caixa.PlanoID;
            }
            return pag;
        }

        /// <summary>
        /// Returns true as soon as one of the four serial or chip types is found, without testing
        /// its port. Every other listed type has its port opened and closed as a probe, and one
        /// free port is enough; for example, a coin reader on a busy port and a note reader on a
        /// free one still give true. A busy port is written to the event log.
        /// </summary>
        private static bool MoneyReaderOk()
        {
            bool ok = false;
            foreach (PostoHardware hardware in Sige3AppBase.Info.Computer.Hardware)
            {
                if (hardware.Tipo == HardwareTipos.DispensadorMoedas ||
                    hardware.Tipo == HardwareTipos.LeitorChip ||
                    hardware.Tipo == HardwareTipos.LeitorMoedas ||
                    hardware.Tipo == HardwareTipos.LeitorNotas ||
                    hardware.Tipo == HardwareTipos.LeitorNotasJCMWBA ||
                    hardware.Tipo == HardwareTipos.LeitorNotasJCMVision ||
                    hardware.Tipo == HardwareTipos.TerminalComunicacaoChip ||
                    hardware.Tipo == HardwareTipos.LeitorMoedasAzkoyenSerial ||
                    hardware.Tipo == HardwareTipos.LeitorNotasVtiSmileySerial)
                {
                    if (hardware.Tipo == HardwareTipos.TerminalComunicacaoChip ||
                        hardware.Tipo == HardwareTipos.LeitorMoedasAzkoyenSerial ||
                        hardware.Tipo == HardwareTipos.LeitorNotasVtiSmileySerial ||
                        hardware.Tipo == HardwareTipos.LeitorNotasJCMVision)
                    {
                        return true;
                    }

                    if (hardware != null && hardware.Tipo != HardwareTipos.TerminalComunicacaoChip)
                    {
                        SerialPort port = new SerialPort(hardware.Porta);
                        try
                        {
                            port.Open();
                            port.Close();
                            port.Dispose();
                            ok = true;
                        }
                        catch
                        {
                            EventLog.WriteEntry(Sige3AppBase.Instance.SistemaNome, CalteviaResources.PortasMoneyReaderOcupadas);
                        }
                    }
                }
            }

            

            return ok;
        }

        private static Result MoneyReaderCodigoAtivacaoOk()
        {
            return CalteviaApplicationBase.Hardware.MoneyReaders.CodigoAtivacaoValido();
        }

        /// <summary>
        /// Returns the first configured device of a money-reader type, or null when there is none.
        /// </summary>
        private static PostoHardware GetMoneyReader()
        {
            foreach (PostoHardware hardware in Sige3AppBase.Info.Computer.Hardware)
            {
                if (hardware.Tipo == HardwareTipos.DispensadorMoedas ||
                    hardware.Tipo == HardwareTipos.LeitorChip ||
                    hardware.Tipo == HardwareTipos.LeitorMoedas ||
                    hardware.Tipo == HardwareTipos.LeitorNotasJCMVision ||
                    hardware.Tipo == HardwareTipos.LeitorNotas ||
                    hardware.Tipo == HardwareTipos.LeitorNotasJCMWBA ||
                    hardware.Tipo == HardwareTipos.TerminalComunicacaoChip ||
                     hardware.Tipo == HardwareTipos.LeitorMoedasAzkoyenSerial ||
                     hardware.Tipo == HardwareTipos.LeitorNotasVtiSmileySerial)
                {
                    return hardware;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes only in offline mode or when LogSQL is set. Lines go to a file next to the
        /// executable named carregamento_ plus the date as yyyyMMdd, and write errors are
        /// swallowed. The static lock serializes writers from different threads.
        /// </summary>
        private static void DebugCarregamentos(string msg)
        {
            if (!Sige3AppBase.FuncionaOffline && !CalteviaApplication.Params.LogSQL)
                return;
            lock (frmCarregamentoAutomatico.lockdebug)
            {
                try
                {
                    string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "carregamento_" + DateTime.Now.ToString("yyyyMMdd")+".log");
                    string txt = CalteviaConv.GetDiaHora() + " | " + msg + "\r\n";
                    File.AppendAllText(path, txt);
                }
                catch
                { }
            }
        }

        private delegate void StatusDelegate(object sender, object status);
        private delegate void LerValorDelegate(object sender, object valor, byte sn);
        private delegate void CancelarCarregamentoDelegate();

        private delegate void SetOkStateDelegate(bool Enable);
    }
}
