/*
 * Sends an MBWay request for Total to an HTTP API, then polls the transfer document it creates
 * until that document's state moves on, a timer expires, or Parent flags the state as an error,
 * and then completes the payment or top-up. OnShown drives the whole flow. It builds the
 * AskRecharge query, deserializes the JSON reply into Result, and runs the rest on the UI thread
 * through Invoke. The timer's Tick sets the Timeout flag that ends polling, and a timeout then
 * either sends an AnularTransacao request or writes a local state on the document, depending on
 * provider and Tipo. Parent is dereferenced without a null check, so it must be set before the
 * form is shown.
 */
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Strings;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App
{
    /// <summary>
    /// Borderless status dialog. The caller sets Total, Utilizador, Telemovel, Tipo and Parent,
    /// then shows the form, and OnShown starts the request as soon as the form appears.
    /// </summary>
    public class frmPedidoMBWay : Form
    {
        /// <summary>
        /// Windows Forms timer, so Tick is raised through the message loop. It can only fire while
        /// the polling loop calls Application.DoEvents.
        /// </summary>
        System.Windows.Forms.Timer timerTranTimeout = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set by the timer's Tick and never cleared by this class. Once true, the polling loop
        /// ends and the timeout branches after the loop are chosen.
        /// </summary>
        bool Timeout = false;
        /// <summary>
        /// Amount sent to the API in cents. It is also used as the money-session event amount and
        /// as the top-up value.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// May be null; the processo and tipoutilizador query values then fall back to 0.
        /// </summary>
        public Business.Utilizadores.Utilizador Utilizador { get; set; }
        public String Telemovel { get; set; }
        /// <summary>
        /// Sent as its integer value in the tipo parameter. It also chooses the status text and
        /// whether a success becomes a money-session event or a top-up document.
        /// </summary>
        public TiposDocumentoMBWay Tipo { get; set; }
        /// <summary>
        /// Owning payment form. It supplies IsErro and GetMessage for state codes and is closed at
        /// the end of every completed path.
        /// </summary>
        public IfrmPagamentoMBWay Parent { get; set; }

        /// <summary>
        /// Transfer document ID returned by the API in Result.Value. It is reset to 0 on failure
        /// paths.
        /// </summary>
        private long TransferenciaID = 0;

        /// <summary>
        /// Deserialized API reply. When Ok is true, Value holds the transfer document ID.
        /// </summary>
        public Result<long> Result { get; set; }

        public frmPedidoMBWay()
        {
            InitializeComponent();
            // Timer.Interval is in milliseconds, so this parameter bounds how long the loop polls
            // before giving up.
            timerTranTimeout.Interval = QuabeLor.Business.CalteviaApplication.SIGE.Params.Multibanco.MBWayTimeoutTransacao;
            timerTranTimeout.Tick += timerTranTimeout_Tick;
        }

        void timerTranTimeout_Tick(object sender, EventArgs e)
        {
            Timeout = true;
        }

        /// <summary>
        /// Runs the whole request synchronously once the form is visible. Any exception from
        /// building or sending the request closes this form and is rethrown to the caller.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                // Resets the status colour in case an earlier run left it red, then pumps messages
                // so the form paints before the blocking web call.
                label2.ForeColor = System.Drawing.Color.Black;
                Application.DoEvents();
                // Query template filled by String.Format below. Placeholders {0} to {5} map in
                // order to cents, processo, user type, station name, phone number and Tipo.
                String Request = CalteviaApplication.SIGE.POS.Params.UrlCarregamentoAPI + "/PedidoCarregamento/AskRecharge?valor={0}" +
                                                   "&processo={1}" +
                                                   "&tipoutilizador={2}" +
                                                   "&Identificador={3}" +
                                                   "&telemovel={4}" +
                                                   "&tipo={5}" +
                                                   "&chanel=05";
                // Example: Total 12.34 gives (int)(1234.00) = 1234. The cast truncates, so 12.345
                // becomes 1234 rather than rounding up.
                WebRequest req = WebRequest.Create(String.Format(Request,
                                (int)(Total * 100),
                                Utilizador != null ? Utilizador.Processo : 0,
                                Utilizador != null ? Utilizador.TipoAsInt : 0,
                                CalteviaApplication.PostoNome,
                                Telemovel,
                                (int)Tipo));
                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:1");
                // Blocking call on the UI thread. A failed request throws here and reaches the
                // outer catch.
                Stream stream = req.GetResponse().GetResponseStream();
                StreamReader reader = new StreamReader(stream);
                String jsonresult = reader.ReadToEnd();
                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:2:" + jsonresult);
                Result = JsonConvert.DeserializeObject<Result<long>>(jsonresult);
                Application.DoEvents();
                // Stops the parent's waiting indicator now that the API has answered.
                Parent.Stopwait = true;
                Parent.Waittimer.Enabled = false;
                // Invoke runs the lambda on the UI thread and returns only after it finishes, so
                // the Close that follows runs after the whole polling and completion flow.
                this.Invoke(new Sub(() =>
                {
                    try
                    {
                        QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:3:" + (Parent == null).ToString());
                        Parent.TimeOutOn();
                        Result<long> result = Result;
                        // An Ok reply means the API created a transfer document. That document is
                        // read once here to catch a state already flagged as an error before
                        // polling begins.
                        if (result.Ok)
                        {
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:4");
                            TransferenciaID = result.Value;
                            var tran = DocumentoAPI.GetByID(TransferenciaID);
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:5:" + tran?.Estado);
                            if (tran != null && Parent.IsErro(tran.Estado))
                                frmMensagem.Open(CalteviaResources.Erro, Parent.GetMessage(tran.Estado), true);
                        }
                        else
                        {
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:6");
                            // A rejected request whose message Parent recognises as an error code
                            // shows Parent's message. Otherwise the message suffix picks a
                            // resource text.
                            if (Parent.IsErro(result.Message))
                            {
                                frmMensagem.Open(CalteviaResources.Erro, Parent.GetMessage(result.Message), true);
                            }
                            else
                            {
                                // Only the ending of Message is compared, so any prefix before the
                                // code is ignored.
                                if (result.Message.EndsWith("113"))
                                {
                                    label1.Text = CalteviaResources.Erro;
                                    label2.ForeColor = Color.Red;
                                    label2.Text = CalteviaResources.MBWay_sem_telefone_ativo;
                                    Application.DoEvents();
                                    System.Threading.Thread.Sleep(5000);
                                }
                                else if (result.Message.EndsWith("122"))
                                {
                                    label1.Text = CalteviaResources.Erro;
                                    label2.ForeColor = Color.Red;
                                    label2.Text = CalteviaResources.MBWay_excedeu_limite_diario;
                                    Application.DoEvents();
                                    System.Threading.Thread.Sleep(5000);
                                }
                                else
                                {
                                    label1.Text = CalteviaResources.Erro;
                                    label2.ForeColor = Color.Red;
                                    label2.Text = CalteviaResources.MBWay_Ocorreu_erro_transacao;
                                    Application.DoEvents();

                                    System.Threading.Thread.Sleep(5000);
                                }
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:7");
                            }
                            // Every rejected request ends here: the ID is cleared, Parent is
                            // closed, and no polling happens.
                            TransferenciaID = 0;
                            Parent.Close();
                            return;
                        }
                        QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:8");
                        // Parent stays disabled during polling and is re-enabled at the end of
                        // this block or in its catch.
                        Parent.Enabled = false;
                        // This single instance is refreshed by Select on each pass, and its fields
                        // drive every decision after the loop.
                        DocumentoAPI doc = new DocumentoAPI(Sige3AppBase.Database);
                        // Only the three listed types start the timer. Any other value closes
                        // Parent before polling, leaving the timer stopped.
                        switch (Tipo)
                        {
                            case TiposDocumentoMBWay.Carregamento:
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:10");
                                timerTranTimeout.Start();
                                label2.Text = CalteviaResources.PedidoCarregamentoEnviadoConsulteAAplicaçãoMBWayNoTelemovel;
                                break;
                            case TiposDocumentoMBWay.CarregamentoCartao:
                            case TiposDocumentoMBWay.Pagamento:
                                timerTranTimeout.Start();
                                label2.Text = CalteviaResources.PedidoPagamentoEnviadoConsulteAAplicaçãoMBWayNoTelemovel;
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:9");
                                break;
                            default:
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:11");
                                label2.Text = "Tipo de movimento desconhecido";
                                TransferenciaID = 0;
                                Parent.Close();
                                return;
                        }

                        // Polls every 500 ms and pumps messages so the timer can tick. It keeps
                        // going while the state is empty or "001", the timer has not expired, and
                        // Parent does not flag the state as an error. The do-while form reads the
                        // document at least once.
                        do
                        {
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:12");
                            doc.Select(TransferenciaID);
                            System.Threading.Thread.Sleep(500);
                            System.Windows.Forms.Application.DoEvents();
                        } while ((doc.Estado == "" || doc.Estado == "001") && !Timeout &&
                            !Parent.IsErro(doc.Estado));
                        // Timeout on a non-Ingenico provider with the state still not "000" or
                        // "003" asks the API to cancel the transfer by its document ID, then shows
                        // the time-limit message and closes both forms.
                        if (Timeout && doc.Provider != Enums.TipoPaymentProvider.Ingenico && doc.Estado != "000" && doc.Estado != "003")
                        {
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:13");
                            try
                            {
                                timerTranTimeout.Enabled = false;
                                String RequestAnular = CalteviaApplication.SIGE.POS.Params.UrlCarregamentoAPI + "/PedidoCarregamento/AnularTransacao?tid=" + doc.ID.ToString() + "" +
                                                         "&chanel=05";
                                req = WebRequest.Create(RequestAnular);
                                var stream2 = req.GetResponse().GetResponseStream();
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:14");
                                StreamReader reader2 = new StreamReader(stream2);
                                jsonresult = reader2.ReadToEnd();
                                label1.Text = CalteviaResources.Erro;
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:15");
                                label2.ForeColor = System.Drawing.Color.Red;
                                label2.Text = CalteviaResources.ExedeuOTempoLimiteParaExecutarAOperacao;
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(5000);
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:16");
                                this.Close();
                                Parent.Close();
                            }
                            catch (Exception ee)
                            {
                                // A failure of the cancel request is only shown in a message box.
                                // Execution still continues into the state switch below.
                                MessageBox.Show(ee.ToString());
                            }


                        }
                        else if (Timeout && doc.Provider == Enums.TipoPaymentProvider.Ingenico && Tipo == TiposDocumentoMBWay.Carregamento)
                        {
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:17");
                            // A refDocumento of 0 means no top-up document has been linked yet.
                            // The transfer is then marked "1001" with the current time, and the
                            // user is asked to check later.
                            if (doc.refDocumento == 0)
                            {
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:18");
                                doc.Estado = "1001";
                                doc.DataEstado = Sige3AppBase.Now;
                                doc.Update();
                                label1.Text = CalteviaResources.Erro;
                                label2.ForeColor = System.Drawing.Color.Red;
                                label2.Text = CalteviaResources.VerifiqueMaisTarde;
                                Application.DoEvents();

                                System.Threading.Thread.Sleep(5000);
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:19");
                            }
                            else
                            {
                                // A linked document already exists, so the top-up is reported as
                                // done despite the timeout.
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:20");
                                label2.Text = CalteviaResources.CarregamentoEfectuado;
                                System.Threading.Thread.Sleep(5000);
                            }
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:21");
                            Parent.Close();

                        }
                        else if (Timeout && doc.Provider == Enums.TipoPaymentProvider.Ingenico && Tipo != TiposDocumentoMBWay.Carregamento)
                        {
                            // Ingenico timeout for payments and card top-ups: the document is
                            // marked "1002" and the time-limit error is shown.
                            QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:22");
                            doc.Estado = "1002";
                            doc.DataEstado = Sige3AppBase.Now;
                            doc.Update();
                            label1.Text = CalteviaResources.Erro;
                            label2.ForeColor = System.Drawing.Color.Red;
                            label2.Text = CalteviaResources.ExedeuOTempoLimiteParaExecutarAOperacao;
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(5000);
                            Parent.Close();
                        }
                        // Reached after the timeout branches as well, so the final state decides
                        // the outcome. Only "000" and "003" count as success; every other state
                        // clears the session transaction and closes.
                        switch (doc.Estado)
                        {
                            case "003":
                            case "000":
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:23");
                                // Stores the provider's transaction ID in the shared session for
                                // the sale that follows.
                                frmMain.Session.TrsactionID = doc.TransactionID;
                                if (Tipo != TiposDocumentoMBWay.Carregamento)
                                {
                                    // Creates the money session on demand, so the payment event
                                    // below always has a session to attach to.
                                    if (frmMain.Session.MoneySession == null)
                                        frmMain.Session.MoneySession = QuabeLor.Business.Hardware.Money.MoneySession.Create(frmMain.GetUtilizador(), frmMain.GetConta());
                                    frmMain.Session.MoneySession.Eventos.Add(frmMain.Session.MoneySession.ID, QuabeLor.Hardware.HardwareTipos.EntregouMoedeiroCartao, Total, Total);
                                }
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:24");
                                if (Tipo == TiposDocumentoMBWay.Carregamento)
                                {
                                    QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:25");
                                    // Top-up path: a single payment line using the default MBWay
                                    // payment mode and the configured cash plan, for the full
                                    // Total.
                                    var DocPagamento = new DocumentoPagamento(Sige3AppBase.Database)
                                    {
                                        refModoPagamento = ModoPagamento.getDefaultMBWAY().ID,
                                        ValorEntregue = Total,
                                        refPlano = CalteviaApplication.SIGE.Params.Caixa.ID,
                                    };
                                    QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:26");
                                    DocumentoPagamentoList pgs = new DocumentoPagamentoList(Sige3AppBase.Database) { DocPagamento };
                                    // Posts the top-up on the main form's current account. The
                                    // returned result carries either the new document or an error
                                    // Message.
                                    var doctoCarregado = frmMain.Conta.Carregamento(true, Total, pgs);

                                    // On failure, the session transaction ID and transfer ID are
                                    // cleared so no later step treats the transfer as settled.
                                    if (!doctoCarregado.IsOk)
                                    {
                                        QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:27");
                                        label1.Text = CalteviaResources.Erro;
                                        label2.ForeColor = System.Drawing.Color.Red;
                                        label2.Text = doctoCarregado.Message;
                                        Application.DoEvents();
                                        System.Threading.Thread.Sleep(5000);
                                        frmMain.Session.TrsactionID = "";
                                        TransferenciaID = 0;
                                        Parent.Close();
                                        QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:28");
                                        return;
                                    }
                                    QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:29");
                                    // Prints first, then links the new document on the transfer
                                    // record and marks it "004". Writing refDocumento is what lets
                                    // the timeout branch above report a later check as already
                                    // done.
                                    frmMain.DocumentoPrint(doctoCarregado.Value);
                                    label2.Text = CalteviaResources.CarregamentoEfectuado;
                                    Application.DoEvents();
                                    doc.refDocumento = doctoCarregado.Value.DocumentoID;
                                    doc.Estado = "004";
                                    doc.DataEstado = Sige3AppBase.Now;
                                    doc.Update();
                                    System.Threading.Thread.Sleep(5000);
                                    this.Close();
                                }
                                else
                                    this.Close();
                                Parent.Close();
                                break;
                            default:
                                QuabeLor.Applications.CalteviaApplicationBase.Log("MBWAY:30");
                                frmMain.Session.TrsactionID = "";
                                TransferenciaID = 0;
                                // The error text is shown only for states that Parent flags as
                                // errors; the dialog closes after it.
                                if (Parent.IsErro(doc.Estado))
                                {
                                    label1.Text = CalteviaResources.Erro;
                                    label2.ForeColor = System.Drawing.Color.Red;
                                    label2.Text = Parent.GetMessage(doc.Estado);
                                    Application.DoEvents();

                                    System.Threading.Thread.Sleep(5000);
                                }
                                this.Close();
                                Parent.Close();
                                break;
                        }
                        // Restores Parent after a success or error path that did not return early.
                        Parent.Enabled = true;
                        Parent.TimeOutOn();
                    }
                    catch (Exception ex)
                    {
                        // Stops polling time-outs and re-enables Parent, then shows and logs the
                        // exception instead of rethrowing, so OnShown still goes on to Close.
                        timerTranTimeout.Stop();
                        Parent.Enabled = true;
                        MessageBox.Show(ex.ToString());
                        QuabeLor.Applications.CalteviaApplicationBase.Log(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                    }

                }));

                Close();

            }
            catch (Exception)
            {
                // Closes the dialog before rethrowing, so a failed request never leaves the form
                // open.
                Close();

                throw;
            }
        }

        /// <summary>
        /// label1 holds the heading text and label2 the status line; both are rewritten as the flow
        /// progresses.
        /// </summary>
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private System.Windows.Forms.Label label2;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Designer container. It stays null here because InitializeComponent adds no components to
        /// it.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for a borderless 470 by 198 dialog centred on its parent. A 64-pixel top
        /// frame holds label1 ("Em processamento"), and the lower frame holds label2 ("Por favor
        /// aguarde").
        /// </summary>
        private void InitializeComponent()
        {
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.label2 = new System.Windows.Forms.Label();
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.label1 = new System.Windows.Forms.Label();
            this.roundFrame1.SuspendLayout();
            this.roundFrame2.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.label2);
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(-1, 63);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(471, 134);
            this.roundFrame1.TabIndex = 0;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(15, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(446, 61);
            this.label2.TabIndex = 1;
            this.label2.Text = "Por favor aguarde";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Controls.Add(this.label1);
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(-1, -1);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Size = new System.Drawing.Size(471, 64);
            this.roundFrame2.TabIndex = 1;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(446, 34);
            this.label1.TabIndex = 0;
            this.label1.Text = "Em processamento";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmPedidoMBWay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(470, 198);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPedidoMBWay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmTeste";
            this.roundFrame1.ResumeLayout(false);
            this.roundFrame2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
