/*
 * Runs a top-up (carregamento) of the current account, frmMain.Conta, from a counter POS or a
 * kiosk, and records the cash-machine session for it. Run wraps Paga and restores frmMain.Active
 * afterwards. Paga picks a payment method, finds the amount, and posts the top-up through
 * Conta.Carregamento, or through the offline queue on an offline kiosk. It then prints the result.
 * Each exit after payment is known writes a cancel or close event to the MoneySession through the
 * Session* helpers, and these do nothing when no session exists. Payment lines travel in
 * listaDoumentoPagamento, whose first entry decides whether the CashDro takes the money.
 */
using System;
using System.Linq;
using MioConv = QuabeLor.Strings.MioConv;
using QuabeLor.Business;
using QuabeLor.Business.Hardware.Money;
using QuabeLor.Business.Planos;
using QuabeLor.Data.Sige3;
using QuabeLor.Applications;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Config;
using QuabeLor.SIGE.POS;
using QuabeLor.Sige3.Pos;
using QuabeLor.Sige3.Business;
using System.Windows.Forms;
using NewHardwareLayer;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos.CashDro;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    /// <summary>
    /// Static entry points and helpers, with no instance state; all shared state lives on frmMain
    /// and the MoneySession that Paga creates.
    /// </summary>
    class frmCarregamento
    {
        /// <summary>
        /// Top-up with no preset amount and with refresh on; any exception from Paga is swallowed
        /// without logging.
        /// </summary>
        public static void Run()
        {
            Boolean oldFormActive = frmMain.Active;
            try
            {
                // Paga can return early without setting frmMain.Active back, so the finally block
                // below restores it from the value saved before the call.
                Paga(0, true);
            }
            catch { }
            finally
            {
                frmMain.FCarregamentoauto = null;
                frmMain.Active = oldFormActive;
            }
        }

        /// <summary>
        /// Same as Run(), but the caller chooses whether Paga re-enables the main form, and
        /// exception messages are logged instead of dropped.
        /// </summary>
        public static void Run(bool refresh)
        {
            Boolean oldFormActive = frmMain.Active;
            try
            {
                Paga(0, refresh);
            }
            catch (Exception e)
            {
                MioApplicationBase.Log(e.Message);
            }
            finally
            {
                frmMain.FCarregamentoauto = null;
                frmMain.Active = oldFormActive;
            }
        }

        /// <summary>
        /// v is the preset amount passed to the method-choice, MB Way and automatic-payment forms;
        /// refresh tells each exit path after the form is disabled to set frmMain.Active back to
        /// true.
        /// </summary>
        public static void Paga(decimal v, bool refresh)
        {
            MioApplicationBase.DebugInFile = true;
            MioApplicationBase.Log("Paga1");

            // Returns null outside kiosk mode, so every later session step is skipped on a counter
            // POS.
            MoneySession session = SessionCreate();

            MioApplicationBase.Log("Paga2");

            // A kiosk can't take money without a session, so it stops here, before the main form
            // is disabled.
            if (session == null && frmMain.Mode == Modos.Kiosk) return;
            MioApplicationBase.Log("Paga3");
            bool oldFormActive = frmMain.Active;
            // Keeps the main form from reacting while the payment dialogs run; it is turned back
            // on only when refresh is set.
            frmMain.Active = false;

            decimal valorTotalCarregamento = 0;
            Plano planoTPA = null;
            frmModosPagamento fmodos = null;

            MioApplicationBase.Log("Paga4");

            var listaDoumentoPagamento = new DocumentoPagamentoList(Sige3AppBase.Database);
            DocumentoPagamento docPagamento = new DocumentoPagamento(Sige3AppBase.Database);
            var dResultCarreg = DialogResult.Cancel;
            var fechaform = false;

            ModoPagamento modo = null;
            // Only the kiosk (its sessions open as Simple) and the Kiosk and KioskBar session modes
            // let the customer pick a method; otherwise modo stays null and the mode switch below
            // decides the flow.
            if (frmMain.Session.Mode == PosSession.Modes.Kiosk || frmMain.Mode == Modos.Kiosk ||
                frmMain.Session.Mode == PosSession.Modes.KioskBar) modo = frmEscolheModoCarregamento.Run(v, out fechaform);

            // The method picker can ask to close, which ends the top-up before anything is
            // recorded.
            if (fechaform) return;
            MioApplicationBase.Log("Paga41");
            // Card-terminal top-up on the kiosk: the amount comes from the TPA form and the
            // payment line is tied to the kiosk TPA cash plan, with the caixa plan as fallback.
            if (modo != null && modo.TipoEnum == Types.Enums.ModoPagamentoTipos.TPA)
            {
                MioApplicationBase.Log("Paga61");
                valorTotalCarregamento = frmCarregamentoManual.RunTPA(refresh, session);
                frmMain.Session.IsTPA = true;
                docPagamento = SetModoPagamento(valorTotalCarregamento, modo, MioApplication.SIGE.POS.Params.PlanoCaixaTPAKiosk);
                listaDoumentoPagamento.Add(docPagamento);
            }
            else if (modo != null && modo.TipoEnum == Types.Enums.ModoPagamentoTipos.MBWaySmall)
            {
                // MB Way only notes the returned id on the session; no payment line is added and
                // the amount stays 0 unless the session total at the next step replaces it.
                frmMain.Session.TipoPagamento = PosSession.EnumTipoPagamento.MBWay;
                MioApplicationBase.Log("Paga62");
                long id = frmPagamentoMBWaySmall.Run(v);
                SessionClose(session, id);
            }
            else
            {
                MioApplicationBase.Log("Paga63");
                // Any other mode leaves the amount at 0, so the flow ends in the cancel branch.
                switch (frmMain.Mode)
                {
                    case Modos.PosCartao:
                        valorTotalCarregamento = frmCarregamentoManual.Run(refresh);
                        break;
                    case Modos.Kiosk:
                        // Only Normal accounts can be topped up on the kiosk; others get a warning
                        // and the method returns.
                        if (frmMain.Conta.Tipo != Business.Utilizadores.Contas.ContaTipos.Normal)
                        {
                            QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Atencao, "Não pode efectuar um carregamento numa conta do tipo " + frmMain.Conta.TipoAsStr + ".", QuabeLor.Forms.MsgBots.Ok);
                            return;
                        }

                        docPagamento = frmCarregamentoAutomatico.Run(session, v, QuabeLor.Strings.MioResources.Carregamento, modo);
                        if (docPagamento != null)
                        {
                            valorTotalCarregamento = docPagamento.ValorEntregue;
                            // A document without a Modo still supplies the amount but is not sent
                            // as a payment line.
                            if (docPagamento.Modo != null) listaDoumentoPagamento.Add(docPagamento);
                        }
                        break;
                }
            }
            MioApplicationBase.Log("Paga13");
            // For legacy hardware the session's counted total replaces any amount found above,
            // including the TPA amount.
            if (session != null && !Program.IsNewVision) valorTotalCarregamento = session.GetTotal();
            MioApplicationBase.Log("Paga14");
            // A total of zero or less means nothing was paid, so the session is cancelled in the
            // else branch.
            if (valorTotalCarregamento > 0)
            {

                if (frmMain.Session.IsTPA)
                {
                    planoTPA = MioApplication.SIGE.POS.Params.PlanoCaixaTPAKiosk;

                }
                frmMensagem msgAguarde = frmMensagem.Open(QuabeLor.Strings.MioResources.Aguarde_por_favor, QuabeLor.Strings.MioResources.AProcessarCarregamento);

                ActionResult<Documento> action;
                // Counter POS with payment modes turned on: the operator confirms the method and
                // amount in frmModosPagamento, seeded with the total in both fields.
                if (MioApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos && frmMain.Mode == Modos.PosCartao)
                {
                    MioApplicationBase.Log("Paga16");
                    msgAguarde.Hide();
                    fmodos = new frmModosPagamento(true)
                    {
                        Total = valorTotalCarregamento,
                        Valor = valorTotalCarregamento
                    };
                    dResultCarreg = fmodos.ShowDialog();
                    // Cancel writes a cancel event; the mode type 11 branch below returns without
                    // one.
                    if (dResultCarreg == DialogResult.Cancel)
                    {
                        SessionCancel(session);
                        if (refresh) frmMain.Active = true;
                        return;
                    }
                    else if (fmodos.Modo.Tipo == 11)
                    {
                        if (refresh) frmMain.Active = true;
                        return;
                    }


                    MioApplicationBase.Log("Paga17");
                    // Falls back to the general caixa plan when the form gives no TPA plan; this
                    // plan must be open before money is taken.
                    planoTPA = fmodos.PlanoTPA ??
                               MioApplication.SIGE.Params.Caixa;
                    if (planoTPA.IsInCaixaAberta() == false && !(frmMain.Mode == Modos.Kiosk))
                    {
                        QuabeLor.SIGE3.POS.App.Main2.frmMensagem.Run(QuabeLor.Strings.MioResources.Erro, "É necessário abrir o caixa " + planoTPA.Nome);
                        SessionCancel(session);
                        if (refresh) frmMain.Active = true;
                        return;
                    }

                    var carregamentoTPAsuccess = true;
                    MioApplicationBase.Log("Paga18");
                    Application.DoEvents();
                    // The terminal sale runs only when a terminal is attached and TPA was chosen;
                    // other methods skip straight to building the payment line.
                    if (frmMain.Tpa != null && fmodos.Modo.TipoEnum == Types.Enums.ModoPagamentoTipos.TPA)
                    {
                        frmMensagem emProcessamento = frmMensagem.Open(QuabeLor.Strings.MioResources.Aguarde_por_favor, QuabeLor.Strings.MioResources.EmProcessamento);
                        // Failures are reported through this callback, which clears the captured
                        // flag and shows the error on the UI thread for 3000 ms. The flag is read
                        // after Venda returns, so only a failure reported by then stops the
                        // top-up.
                        frmMain.Tpa.FimVenda = (ok, msg) =>
                        {
                            if (ok) return;
                            carregamentoTPAsuccess = false;
                            frmMain.fmain.Invoke(new Action(() =>
                             {
                                 frmMensagem.Run("Erro", msg, frmMensagem.Tipos.Ok, 3000);
                             }));
                        };

                        frmMain.Tpa.Venda(valorTotalCarregamento);
                        emProcessamento.Close();
                    }
                    MioApplicationBase.Log("Paga19");
                    if (!carregamentoTPAsuccess)
                    {
                        System.Console.WriteLine("carregamentoTPAsuccess = false");
                        SessionCancel(session);
                        if (refresh) frmMain.Active = true;
                        return;
                    }
                    MioApplicationBase.Log("Paga20");
                    // Builds the payment line from the dialog's values, including change and
                    // cheque data.
                    docPagamento = SetModoPagamento(fmodos);
                    listaDoumentoPagamento.Add(docPagamento);
                }
                MioApplicationBase.Log("Paga21");
                try
                {
                    // An offline kiosk hands the top-up to the offline processing queue instead of
                    // posting it to the account directly.
                    if (Sige3AppBase.FuncionaOffline && frmMain.Mode == Modos.Kiosk)
                    {
                        action = Sige3AppBase.ProcessarCarregamentos();
                    }
                    else
                    {
                        Result<QuabeLor.Hardware.Ethernets.CashDro.CashDroResult> result = new Result<QuabeLor.Hardware.Ethernets.CashDro.CashDroResult>();
                        // The CashDro takes the money only when the amount is positive, a client
                        // exists, and the first payment line is missing, null or cash. For
                        // example, a TPA line at index 0 skips the machine.
                        if (valorTotalCarregamento > 0 && frmMain.cashDroClient != null && (listaDoumentoPagamento.Count == 0 || listaDoumentoPagamento[0] == null || listaDoumentoPagamento[0].Modo.TipoEnum == Types.Enums.ModoPagamentoTipos.DinheiroVivo))
                        {
                            result = QuabeLor.SIGE3.POS.App.Main2.Desktop.frmCashDro.Run(QuabeLor.Hardware.Ethernets.CashDro.CashDroOperationType.ReceiveMoney, valorTotalCarregamento, true);
                            if (result.Ok)
                            {
                                // When the machine asks for a change receipt, only the receipt is
                                // printed and the amount is left as it was.
                                if (result.Value.PrintTroco)
                                {
                                    PrintTroco.Print(new QuabeLor.Print.ReportSettings(), result.Value);
                                }
                                else
                                {
                                    // Otherwise the amount becomes TotalIn plus TotalOut, and the
                                    // first payment line's ValorEntregue is set to the same sum so
                                    // both stay equal.
                                    valorTotalCarregamento = result.Value.TotalIn + result.Value.TotalOut;
                                    if (listaDoumentoPagamento.Count > 0 && listaDoumentoPagamento[0] != null) listaDoumentoPagamento[0].ValorEntregue = result.Value.TotalIn + result.Value.TotalOut;
                                }
                            }
                            else
                            {
                                msgAguarde.Close();

                                MioApplicationBase.Log(result.Message);

                                SessionCancel(session);
                                if (refresh) frmMain.Active = true;
                                return;
                            }

                        }
                        // Posts the top-up with the final amount and payment lines; its
                        // ActionResult decides between printing and showing an error below.
                        action = frmMain.Conta.Carregamento(true, valorTotalCarregamento, listaDoumentoPagamento);

                        // Repeats the CashDro condition, so the finish line linking the machine
                        // operation to the new document is written only after the machine handled
                        // the money.
                        if (action.IsOk && result != null && result.Value != null && frmMain.cashDroClient != null && (listaDoumentoPagamento.Count == 0 || listaDoumentoPagamento[0] == null || listaDoumentoPagamento[0].Modo.TipoEnum == Types.Enums.ModoPagamentoTipos.DinheiroVivo))
                            QuabeLor.SIGE3.POS.App.Main2.Desktop.frmCashDro.LogInTextFile("Finish | OperationID: " + result.Value.OperationID.ToString() + " | DocumentoID: " + action.Value.DocumentoID.ToString());

                    }

                }
                catch (Exception e)
                {
                    msgAguarde.Close();
                    MioApplicationBase.Log(e);
                    SessionCancel(session);
                    if (refresh) frmMain.Active = true;
                    return;
                }
                MioApplicationBase.Log("Paga22");
                // On success the session is closed against the created document, then the document
                // is printed.
                if (action.IsOk)
                {
                    MioApplicationBase.Log("Paga23");
                    
                    if (!Sige3AppBase.FuncionaOffline)
                    {
                        // For an invoice-receipt, the document linked to the session is the first
                        // receipt's document instead of the top-level result.
                        if (action.Value.IsFacturaRecibo)
                            SessionClose(session, action.Value.ReciboDocumentos.FirstOrDefault().Documento);
                        else
                            SessionClose(session, action.Value);
                    }

                    MioApplicationBase.Log("Paga24");
                    msgAguarde.Close();
                    // NewVision prints through the new hardware layer; otherwise the document is
                    // printed and the cash drawer is opened.
                    if (Program.IsNewVision)
                    {
                        NewHardware.ImprimirDocumento(Escola.Get(), action.Value);
                    }
                    else
                    {
                        frmMain.DocumentoPrint(action.Value);
                        frmMain.AbrirGaveta();
                    }
                    MioApplicationBase.Log("Paga25");
                }
                else
                {
                    MioApplicationBase.Log("Paga26");
                    msgAguarde.Close();
                    // On failure with legacy hardware in offline mode, the offline document is
                    // printed before the error message is shown.
                    if (!Program.IsNewVision)
                    {
                        if (Sige3AppBase.FuncionaOffline)
                        {
                            frmMain.DocumentoPrintOffLine();
                        }
                    }
                    QuabeLor.Forms.MsgBox.ShowError(action.Message);
                    MioApplicationBase.Log("Paga27");
                }
            }
            else
            {
                // No amount was taken, so the session records a cancellation with its current
                // total.
                MioApplicationBase.Log("Paga28");
                SessionCancel(session);
            }
            // The normal end of Paga; the early exits above handle frmMain.Active themselves or
            // leave it to Run.
            if (refresh) frmMain.Active = true;
            MioApplicationBase.Log("Paga29");
        }

        /// <summary>
        /// Builds a payment line with no change, in which delivered and maximum both equal valor.
        /// It returns null when modo is null.
        /// </summary>
        static DocumentoPagamento SetModoPagamento(decimal valor, QuabeLor.Business.Documentos.ModoPagamento modo, QuabeLor.Business.Planos.Plano plano)
        {
            if (modo == null) return null;
            var docPagamento = new DocumentoPagamento(Sige3AppBase.Database)
            {
                DataPagamento = DateTime.Now,
                ValorEntregue = valor,
                Maximo = valor,
                Troco = 0,
                refModoPagamento = modo.ID,
                refPlano = MioApplication.SIGE.Params.Caixa.PlanoID

            };
            // TPA and MB Way lines book to the given plan, and to the caixa plan when plano is
            // null. Every other type stays on the caixa plan.
            if (modo != null && (modo.TipoEnum == QuabeLor.Types.Enums.ModoPagamentoTipos.TPA || modo.TipoEnum == QuabeLor.Types.Enums.ModoPagamentoTipos.MBWay))
                docPagamento.refPlano = plano == null ? MioApplication.SIGE.Params.Caixa.PlanoID : plano.PlanoID;
            return docPagamento;
        }

        /// <summary>
        /// Copies the payment-mode dialog into a payment line dated with Sige3AppBase.Now; the
        /// dialog must have a Modo selected.
        /// </summary>
        static DocumentoPagamento SetModoPagamento(frmModosPagamento fmodos)
        {

            var docPagamento = new DocumentoPagamento(Sige3AppBase.Database)
            {
                DataPagamento = Sige3AppBase.Now,
                ValorEntregue = fmodos.Valor,
                Maximo = fmodos.Valor,
                Troco = fmodos.Troco,
                refModoPagamento = fmodos.Modo.ID,
                refPlano = MioApplication.SIGE.Params.Caixa.PlanoID
            };
            // Cheque payments also carry the cheque number and bank from the dialog.
            if (fmodos.Modo.TipoEnum == QuabeLor.Types.Enums.ModoPagamentoTipos.Cheque)
            {
                docPagamento.NumeroCheque = fmodos.NumCheque;
                docPagamento.banco = fmodos.banco;
            }
            // TPA and MB Way lines book to the dialog's PlanoTPA instead of the caixa plan.
            if (fmodos.Modo != null && (fmodos.Modo.TipoEnum == QuabeLor.Types.Enums.ModoPagamentoTipos.TPA || fmodos.Modo.TipoEnum == QuabeLor.Types.Enums.ModoPagamentoTipos.MBWay))
                docPagamento.refPlano = fmodos.PlanoTPA.PlanoID;
            return docPagamento;
        }

        /// <summary>
        /// Records a test event carrying the session's current total; a null session is ignored.
        /// </summary>
        static void SessionTest(MoneySession session)
        {
            if (session == null) return;
            MoneySession.AddEvent(session.ID, QuabeLor.Strings.MioResources.Teste + MioConv.ToStr(session.GetTotal()));
        }

        /// <summary>
        /// Writes the cancellation event with the session total at the time of the call; a null
        /// session is ignored.
        /// </summary>
        static void SessionCancel(MoneySession session)
        {
            if (session == null) return;
            MoneySession.AddEvent(session.ID, QuabeLor.Strings.MioResources.CarregamentoCancelado + " " + MioConv.ToStr(session.GetTotal()));
        }

        /// <summary>
        /// Does nothing unless both the session and the document exist. Otherwise it records the
        /// document with its VAT-inclusive total negated, links the document to the session and
        /// saves it.
        /// </summary>
        static void SessionClose(MoneySession session, Documento doc)
        {
            if (session == null || doc == null) return;
            MoneySession.AddEvent(session.ID, doc.Descricao, - doc.Totais.TotalComIva);
            session.Documento = doc;
            session.Update();
        }

        /// <summary>
        /// MB Way close: records only the payment id in the event text, with no amount and no
        /// linked document.
        /// </summary>
        static void SessionClose(MoneySession session, long id)
        {
            if (session == null) return;
            MoneySession.AddEvent(session.ID, QuabeLor.Strings.MioResources.Carregamento + "MBWay " + id.ToString());
        }

        /// <summary>
        /// Sessions exist only in kiosk mode, and each belongs to the current user and account.
        /// </summary>
        static MoneySession SessionCreate()
        {
            if (frmMain.Mode != Modos.Kiosk) return null;
            return MoneySession.Create(frmMain.GetUtilizador(), frmMain.GetConta());
        }
    }
}
