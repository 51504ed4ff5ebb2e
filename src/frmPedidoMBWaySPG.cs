/*
 * Sends an MB WAY top-up or payment request for Total to the SIGE web service when the form is
 * first shown, then waits until the transaction leaves the Pending or InProcessing state, showing
 * progress in its two labels. The status comes from repeated web calls mirrored into a local
 * DocumentoAPI object in multi-database setups, or from re-reading that row from the local
 * database otherwise. A Windows Forms timer sets the Timeout flag, which ends polling and triggers
 * a cancel call. On success the transaction is recorded in frmMain.Session, and a top-up also
 * creates and prints its charge document; most outcomes close Parent, and this form closes once
 * the flow ends.
 */
using QuabeLor.Business;
using System;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores;
using System.Net;
using System.IO;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Hardware.Money;
using QuabeLor.Hardware;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Sige3.Business;
using System.Drawing.Drawing2D;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Main2;
using System.Threading;
using QuabeLor.Enums;
using System.Diagnostics;
using QuabeLor.Applications;

namespace QuabeLor.SIGE3.POS.App
{
    public partial class frmPedidoMBWaySPG : Form
    {
        System.Windows.Forms.Timer timerTranTimeout = new System.Windows.Forms.Timer();
        public frmPedidoMBWaySPG()
        {
            InitializeComponent();
            // The interval comes from the MB WAY transaction timeout parameter, in milliseconds; a
            // value of 60000 would end polling after about a minute.
            timerTranTimeout.Interval = MioApplication.SIGE.Params.Multibanco.MBWayTimeoutTransacao;
            timerTranTimeout.Tick += new EventHandler(timerTranTimeout_Tick);
        }
        /// <summary>
        /// Once true, it ends the polling loop, and a transaction that has not reached "Success" is
        /// cancelled.
        /// </summary>
        private bool Timeout = false;
        /// <summary>
        /// Holds the id returned by the request call. It is reset to 0 on the failure paths, and
        /// for a multi-database top-up it is replaced by the local row ID.
        /// </summary>
        public long documentoAPIID = 0;

        /// <summary>
        /// Sent with two decimals in invariant culture (12.5 becomes "12.50"), and reused for the
        /// cancel call, the money event and the top-up payment.
        /// </summary>
        public decimal Total {get; set;}
        public Utilizador Utilizador { get; set; }
        public string Telemovel { get; set; }
        public TiposDocumentoMBWay Tipo { get; set; }
        public IfrmPagamentoMBWay Parent { get; set; }

        /// <summary>
        /// A Forms timer ticks only while window messages are pumped, so this can fire only during
        /// the Application.DoEvents calls inside the polling loop.
        /// </summary>
        private void timerTranTimeout_Tick(object sender, EventArgs e)
        {
            Timeout = true;
        }

        /// <summary>
        /// The whole flow runs on the UI thread after the form appears; between steps, only the
        /// Thread.Sleep/DoEvents pairs let the screen update.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            try
            {
                // A null Utilizador sends utilizadorID=0, and Tipo is sent as its integer value.
                var url = string.Format(MioApplication.Params.UrlSIGEWeb +
                                    "/Charging/SIGEV3CarregarSPG?utilizadorID={0}&valor={1}&numeroTelemovel={2}&tipoDocumento={3}",
                    Utilizador == null ? 0 : Utilizador.UtilizadorID,
                    Total.ToString("F", System.Globalization.CultureInfo.InvariantCulture),
                    Telemovel,
                    (int)Tipo);

                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                // Every call to the SIGE web service carries the gateway entity id in this header.
                request.Headers.Add("X-IBM-Client-Id", MioApplication.SIGE.Sistema.Params.SIBSGatewayEntityId);
                var response = request.GetResponse();
                Stream receiveStream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream);
                string data = readStream.ReadToEnd();
                // The body is read whole and parsed as Result<long>, whose Value is the request id
                // used for every later status, cancel and document call.
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<Result<long>>(data);

                // Lets pending messages, such as the painting of this form, be processed before
                // the blocking work below.
                Application.DoEvents();

                // Stops Parent's own waiting logic, so it does not act while this form polls.
                Parent.Stopwait = true;
                Parent.Waittimer.Enabled = false;

                // Called from the UI thread, Invoke runs the delegate before returning, so the
                // Close on the last line runs only after the whole flow has finished.
                this.Invoke((MethodInvoker)(() =>
    {
        try
        {
            Parent.TimeOutOn();

            // A rejected request shows Parent's translated message and ends without polling.
            if (!result.Ok)
            {
                frmMensagem.Open(MioResources.Erro, Parent.GetMessage(result.Message), true);
                documentoAPIID = 0;
                Parent.Close();
                return;
            }
            documentoAPIID = result.Value;

            Parent.Enabled = false;
            
                var mbwayID = new DocumentoAPI(Sige3AppBase.Database);        

                    label1.Text = MioResources.EmProcessamento;
            label2.ForeColor = System.Drawing.Color.Black;
            // The timeout timer starts only for the three known types. Any other type closes
            // Parent without polling.
            switch (Tipo)
            {
                case TiposDocumentoMBWay.PEDIDO_CARREGAMENTO:
                    timerTranTimeout.Start();
                    label2.Text = MioResources.PedidoCarregamentoEnviadoConsulteAAplicaçãoMBWayNoTelemovel;
                    break;
                case TiposDocumentoMBWay.PEDIDO_PAGAMENTO:
                case TiposDocumentoMBWay.CARREGAMENTO_E_PAGAMENTO_EFECTIVO:
                    timerTranTimeout.Start();
                    label2.Text = MioResources.PedidoPagamentoEnviadoConsulteAAplicaçãoMBWayNoTelemovel;
                    break;
                default:
                    label2.Text = "Tipo de movimento desconhecido";
                                    documentoAPIID = 0;
                    Parent.Close();
                    return;
            }

                            // Chooses the status source for the loop: the web service when true,
                            // otherwise the local database.
                            var IsMulti = Sige3AppBase.Database.PropertiesProvider.BDIsMulti();

                // Keeps polling while the state is "Pending" or "InProcessing" and the timer has
                // not fired. Any other state, success or failure, ends the loop.
                do
                {
                    if (IsMulti)
                    {
                        Thread.Sleep(1000);
                        Application.DoEvents();

                        // Each pass waits one second, then asks the web service for the current
                        // state of the request id.
                        var urlestado = string.Format(MioApplication.Params.UrlSIGEWeb +
                                    "/Charging/SIGEV3EstadoSPG?id={0}",
                         documentoAPIID);

                        HttpWebRequest request2 = (HttpWebRequest)HttpWebRequest.Create(urlestado);
                        request2.Headers.Add("X-IBM-Client-Id", MioApplication.SIGE.Sistema.Params.SIBSGatewayEntityId);
                        var response2 = request2.GetResponse();
                        Stream receiveStream2 = response2.GetResponseStream();
                        StreamReader readStream2 = new StreamReader(receiveStream2);
                        string data2 = readStream2.ReadToEnd();
                        var result2 = Newtonsoft.Json.JsonConvert.DeserializeObject<Result<MBWayDocumentoAPI>>(data2);
                        var docapi = result2.Value;

                        // Nullable fields from the service fall back to DateTime.MinValue or 0
                        // when absent.
                        mbwayID.Data = docapi.Data ?? DateTime.MinValue;
                        mbwayID.TransactionID = docapi.TransactionID;
                        mbwayID.Telemovel = docapi.Telemovel;
                        mbwayID.Identificador = docapi.Identificador;
                        mbwayID.refUtilizador = docapi.refUtilizador ?? 0;
                        mbwayID.refTerceiro = docapi.refTerceiro ?? 0;
                        mbwayID.Entidade = docapi.Entidade;
                        mbwayID.Referencia = docapi.Referencia;
                        mbwayID.Estado = docapi.Estado;
                        mbwayID.DataEstado = docapi.DataEstado ?? DateTime.MinValue;
                        mbwayID.Provider = (TipoPaymentProvider)docapi.Provider;
                        mbwayID.refDocumento = docapi.refDocumento ?? 0;
                        mbwayID.Valor = docapi.Valor ?? 0;
                        mbwayID.Tipo = (TiposDocumentoMBWay)docapi.Tipo;

                        // Inserts the mirrored row locally only when
                        // DocumentoAPI.DocumentoMovimento finds nothing for this TransactionID.
                        if (DocumentoAPI.DocumentoMovimento(docapi.TransactionID) == null)
                            mbwayID.InsertRow();

                    }
                    else
                    {
                        Thread.Sleep(500);
                        Application.DoEvents();

                        // In single-database setups the row is re-read every 500 ms by
                        // documentoAPIID.
                        mbwayID.Select(documentoAPIID);
                    }
                }
                while ((mbwayID.Estado == "Pending" || mbwayID.Estado == "InProcessing") && !Timeout);



                // cancelar
                if (Timeout && mbwayID.Estado != "Success")
                {
                    try
                    {
                        // Disables the timer before sending the cancel call, which passes the same
                        // id and Total as the request.
                        timerTranTimeout.Enabled = false;

                        var urlestado = string.Format(MioApplication.Params.UrlSIGEWeb +
                                    "/Charging/SIGEV3CancelarSPG?id={0}&amount={1}",
                                    documentoAPIID,
                                    Total.ToString("F", System.Globalization.CultureInfo.InvariantCulture));

                        HttpWebRequest request2 = (HttpWebRequest)HttpWebRequest.Create(urlestado);
                        request2.Headers.Add("X-IBM-Client-Id", MioApplication.SIGE.Sistema.Params.SIBSGatewayEntityId);
                        var response2 = request2.GetResponse();
                        Stream receiveStream2 = response2.GetResponseStream();
                        StreamReader readStream2 = new StreamReader(receiveStream2);
                        string data2 = readStream2.ReadToEnd();

                        // Shows the timeout error for five seconds, then closes this form and
                        // Parent.
                        label1.Text = MioResources.Erro;
                        label2.ForeColor = System.Drawing.Color.Red;
                        label2.Text = MioResources.ExedeuOTempoLimiteParaExecutarAOperacao;
                        Application.DoEvents();
                        Thread.Sleep(5000);
                        Close();
                        Parent.Close();
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.ToString());
                    }
                }


                // Branches on the final state: only "Success" completes the operation, and every
                // other state is shown as an error through Parent.GetMessage.
                switch (mbwayID.Estado)
                {
                    case "Success":
                        Applications.MioApplicationBase.Log("MBWAY:23");

                        frmMain.Session.TrsactionID = mbwayID.TransactionID;

                        // Payments add an MBWAY_PAGAMENTO event for Total to the session's money
                        // session, creating that session for the current user and account if none
                        // exists.
                        if (Tipo != TiposDocumentoMBWay.PEDIDO_CARREGAMENTO)
                        {
                            if (frmMain.Session.MoneySession == null)
                                frmMain.Session.MoneySession = MoneySession.Create(frmMain.GetUtilizador(), frmMain.GetConta());

                            frmMain.Session.MoneySession.Eventos.Add(frmMain.Session.MoneySession.ID,
                                                                    HardwareTipos.MBWAY_PAGAMENTO,
                                                                    Total,
                                                                    Total);
                        }

                        // A top-up becomes a charge on frmMain.Conta, paid by a single payment
                        // line that uses the default MB WAY payment mode and the CaixaMB plan.
                        if (Tipo == TiposDocumentoMBWay.PEDIDO_CARREGAMENTO)
                        {

                            DocumentoPagamento dp = new DocumentoPagamento(Sige3AppBase.Database);
                            dp.refModoPagamento = ModoPagamento.getDefaultMBWAY().ID;
                            dp.ValorEntregue = Total;
                            dp.refPlano = MioApplication.SIGE.Params.CaixaMB.PlanoID;

                            DocumentoPagamentoList dpl = new DocumentoPagamentoList(Sige3AppBase.Database) { dp };

                            var doc = frmMain.Conta.Carregamento(true,
                                                             Total,
                                                             dpl);

                            // If the charge document fails, the error shows for five seconds and
                            // the session transaction id is cleared before Parent closes.
                            if (!doc.IsOk)
                            {
                                label1.Text = MioResources.Erro;
                                label2.ForeColor = System.Drawing.Color.Red;
                                label2.Text = doc.Message;
                                Application.DoEvents();
                                Thread.Sleep(5000);
                                frmMain.Session.TrsactionID = "";
                                documentoAPIID = 0;
                                Parent.Close();
                                return;
                            }

                            // After the document prints, the confirmation stays on screen for four
                            // seconds before this form closes.
                            frmMain.DocumentoPrint(doc.Value);
                            label2.Text = MioResources.CarregamentoEfectuado;
                            Application.DoEvents();

                            // In multi-database setups, the web service is told which local
                            // document settles the request, and documentoAPIID then takes the
                            // local row ID.
                            if (IsMulti)
                            {
                                var urlestado2 = string.Format(MioApplication.Params.UrlSIGEWeb +
                        "/Charging/SIGEV3DocumentoSPG?id={0}&documentoid={1}",
                             documentoAPIID,
                             doc.Value.DocumentoID);

                                HttpWebRequest request2 = (HttpWebRequest)HttpWebRequest.Create(urlestado2);
                                request2.Headers.Add("X-IBM-Client-Id", MioApplication.SIGE.Sistema.Params.SIBSGatewayEntityId);
                                var response2 = request2.GetResponse();
                                Stream receiveStream2 = response2.GetResponseStream();
                                StreamReader readStream2 = new StreamReader(receiveStream2);
                                string data2 = readStream2.ReadToEnd();
                                var result2 = Newtonsoft.Json.JsonConvert.DeserializeObject<Result<long>>(data2);

                                documentoAPIID = mbwayID.ID;
                            }


                            // Links the local DocumentoAPI row to the new charge document.
                            mbwayID.refDocumento = doc.Value.DocumentoID;
                            mbwayID.Update();

                            Thread.Sleep(4000);
                            Close();
                        }
                        else
                        {
                            Close();
                        }

                        Parent.Close();
                        break;

                    // Failure states clear the session transaction id and documentoAPIID, then
                    // show the message for five seconds before closing.
                    default:
                        frmMain.Session.TrsactionID = "";
                                        documentoAPIID = 0;
                        label1.Text = MioResources.Erro;
                        label2.ForeColor = System.Drawing.Color.Red;
                        label2.Text = Parent.GetMessage(mbwayID.Estado);
                        Application.DoEvents();
                        Thread.Sleep(5000);
                        Close();
                        Parent.Close();
                        break;
                }
                // Re-enables Parent after any switch branch, since Parent was disabled before
                // polling began.
                Parent.Enabled = true;
                Parent.TimeOutOn();
            }
            catch (Exception ex)
            {
                // Any error inside the flow stops the timer, resets the id, re-enables Parent,
                // then shows and logs the exception.
                timerTranTimeout.Stop();
                documentoAPIID = 0;
                Parent.Enabled = true;
                MessageBox.Show(ex.ToString());
                MioApplicationBase.Log(ex.ToString(), EventLogEntryType.Error);
            }
        }));
                Close();
            }
            catch (Exception )
            {
                // An error before or around the Invoke, such as a failed first request, closes
                // this form and rethrows to the caller.
                Close();
                throw;
            }
        }
    }
}
