/*
 * Runs the point-of-sale sale session held in the shared static _session on the main form.
 * Choosing a product, or a menu agenda item, adds lines to the session and hides the product,
 * meal, bus and parking pages the session can no longer take. Removing the last line shows those
 * pages again. Closing a session may ask for the order time and notes, then charges through a card
 * terminal, a cash connector or CashDro and calls the session's Close. It then shows any error or
 * prints the documents, and always resets the form for the next customer. The page chosen last
 * (_pageselected) supplies the session's CAE, and DoNotPrint holds printing off until the buttons
 * are unlocked again.
 */
using System.Windows.Forms;
using QuabeLor.Sige3.Business;
using System;
using System.Collections.Generic;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Produtos;
using QuabeLor.SIGE.POS;
using QuabeLor.Types.Enums;
using QuabeLor.Business.Pos;
using QuabeLor.Business;
using QuabeLor.Business.Menus;
using QuabeLor.Forms;
using QuabeLor.Data;
using System.Drawing.Printing;
using System.Diagnostics;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos.CashDro;
using NewHardwareLayer;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.Hardware.Ethernets.CashlogyConnector;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Cartoes;
using Console = System.Console;
using QuabeLor.Business.Autocarros;
using System.Linq.Expressions;
using System.Web;
using QuabeLor;
using System.Data.SqlClient;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Xml.Linq;
using Newtonsoft.Json;
using QuabeLor.Strings;
using System.ComponentModel.Design;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    partial class frmMain
    {

        /// <summary>
        /// Closes _session in the given mode and returns the document Close produced, or null when
        /// there was no session, the card payment failed, or Close gave no document. Cancelar skips
        /// every payment and Close step and goes straight to the reset at the end. Any exception is
        /// logged to both logs and rethrown, and the finally block still closes the wait form.
        /// </summary>
        private static QuabeLor.Business.Documentos.Documento SessionClose(QuabeLor.Sige3.Pos.PosSession.CloseSessionMode mode)
        {
            frmMensagem frmWait = null;
            try
            {
                // The stored card is cleared before the null-session check, so it is dropped even
                // when there is nothing to close.
                _cartao = null;
                if (_session == null) return null;
                NewHardware.Log("SessionClose", "Start" + ",Mode=" + mode.ToString());
                frmMain.fmain.TimeOutOff();
                // Example: a Normal close of a session with zero lines becomes Cancelar, so
                // nothing is charged and no document is made.
                if (mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Normal || mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.WithLineOrdered || mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Devolucao)
                    if (SessaoIsEmpty()) mode = QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Cancelar;
                bool done = false;
                bool needToCloseSession = false;
                // Setting this flag to true for Cancelar means the while loop below never runs.
                if (mode == Sige3.Pos.PosSession.CloseSessionMode.Cancelar) needToCloseSession = true;
                // The order-time prompt appears only for Normal or WithLineOrdered closes, and
                // only when both the POS and this session are takeaway.
                if (IsPosTakeaway() && (mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Normal || mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.WithLineOrdered) && _session.IsTakeaway)
                {
                    if (frmMensagem.RunYesOrNo(CalteviaResources.Hora_de_encomenda, CalteviaResources.Deseja_indicar_a_hora_da_encomenda_) == DialogResult.Yes)
                        _session.HoraEncomenda = QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmHoraEncomenda.Run();
                }


                // Notes are asked for only when the session has none yet and the POS parameter
                // asks for them, so notes already typed are kept.
                if (mode != QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Cancelar && !(_session == null) && String.IsNullOrEmpty(_session.Obs) && CalteviaApplication.SIGE.POS.Params.PedirObservacoes)
                {
                    _session.Obs = QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmObservacoes.Run();
                }


                Business.Pos.PosSessionResult result = null;
                if (needToCloseSession) fmain.Display.SessionCancel();

                if (_session == null) NewHardware.Log("SessionClose", "Session ==null");
                else NewHardware.Log("SessionClose", "Session !=null");





                // On a cancelled close with no pending top-up amount, the pending top-up in the
                // new hardware layer is cancelled.
                if (mode == Sige3.Pos.PosSession.CloseSessionMode.Cancelar && Program.IsNewVision)
                {
                    if (Session.TotalCarregamentoPendente == 0)
                        NewHardware.CancelarCarregamento();
                }

                // The loop body runs at most once, because its first step sets the exit flag. The
                // break after a failed card payment leaves it before Close.
                while (!needToCloseSession)
                {
                    needToCloseSession = true;
                    frmWait = frmMensagem.Open(CalteviaResources.Aguarde_por_favor, CalteviaResources.EmProcessamento, false);
                    if (_session != null)
                    {
                        bool vendaDirectaTPAsuccess = true;
                        // The card terminal is used only when one is configured, the payment mode
                        // is TPA and the session is not a return.
                        if (Tpa != null && _session.DocumentoPagamento != null && _session.DocumentoPagamento.Modo.TipoEnum == ModoPagamentoTipos.TPA && _session.Mode != QuabeLor.Sige3.Pos.PosSession.Modes.Devolucao)
                        {
                            bool fimVenda = false;
                            // The callback records whether the terminal approved the sale and sets
                            // fimVenda, which ends the wait loop below.
                            Tpa.FimVenda = (bool ok, string msg) =>
                            {
                                if (!ok)
                                {
                                    vendaDirectaTPAsuccess = false;
                                    frmMain.fmain.Invoke(new Action(() =>
                                    {
                                    }));
                                }
                                fimVenda = true;
                            };
                            Tpa.Venda(_session.Total.TotalComIVa);
                            // The terminal may answer on a thread of its own: the flag is read once it has.
                            while (!fimVenda) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                        }

                        // After a failed card sale, Close is never called. The reset below still
                        // sets _session to null, so the sale is dropped and null is returned.
                        if (!vendaDirectaTPAsuccess)
                        {
                            Console.WriteLine("vendaDirectaTPAsuccess = false");
                            break;
                        }
                        // Amounts from the cash connector are in cents. Example: AmountCharged
                        // 1250 becomes 12.50 delivered, and AmountReturned 250 becomes 2.50
                        // change. An error or a cancel on the device turns the close into
                        // Cancelar.
                        if (_session.DocumentoPagamento != null && _session.DocumentoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Eugenio)
                        {
                            var resultCharging = cashlogyConnectorClient.Charging(_session.Total.TotalComIVa);
                            if (!resultCharging.NoError() || resultCharging.Error == CashlogyConnectorErrors.Cancelado)
                            {
                                fmain.Display.SessionCancel();
                                mode = Sige3.Pos.PosSession.CloseSessionMode.Cancelar;
                            }
                            else
                            {
                                _session.DocumentoPagamento.ValorEntregue = (decimal)resultCharging.AmountCharged / 100;
                                _session.DocumentoPagamento.Troco = (decimal)resultCharging.AmountReturned / 100;
                            }
                        }
                        // When CashDro is not used, this result keeps a null Value, which is why
                        // the logging below checks Value for null.
                        Result<CashDroResult> resultCashDro = new Result<CashDroResult>();
                        bool usarCashDro = false;
                        // CashDro takes part only for a positive total with a client configured,
                        // in a sale-mode session or a Normal or Devolucao close, and only when
                        // there is no payment document or it pays in cash.
                        if (_session.Total.TotalComIVa > 0 && cashDroClient != null)
                            if (_session.Mode == QuabeLor.Sige3.Pos.PosSession.Modes.Venda ||
                                mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Normal ||
                                mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Devolucao)
                                usarCashDro = _session.DocumentoPagamento == null || _session.DocumentoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario;

                        if (usarCashDro)
                        {
                            // On success the amount delivered is written into the payment
                            // document, and a change slip is printed when CashDro asks for one. On
                            // failure the close becomes Cancelar.
                            resultCashDro = Main2.Desktop.frmCashDro.Run(CashDroOperationType.Payment, _session.Total.TotalComIVa, false);
                            if (resultCashDro.Ok)
                            {
                                if (_session.DocumentoPagamento != null)
                                    _session.DocumentoPagamento.ValorEntregue = resultCashDro.Value.Total;
                                if (resultCashDro.Value.PrintTroco)
                                    PrintTroco.Print(new QuabeLor.Print.ReportSettings((PrinterSettings)null, false, default(QuabeLor.Print.SettingsTipos)), resultCashDro.Value);
                            }
                            else
                            {
                                fmain.Display.SessionCancel();
                                mode = Sige3.Pos.PosSession.CloseSessionMode.Cancelar;
                            }
                        }


                        // By now mode may have changed to Cancelar because of a failed device
                        // payment, so Close cancels instead of invoicing.
                        result = _session.Close(mode, !Program.IsNewVision);
                        NewHardware.Log("SessionClose", "Mode=" + mode.ToString() + ",Result=" + result.Result.ToString());

                        // The wait form is closed before any error dialog so that it does not
                        // cover the message.
                        frmWait.Close();
                        // Each failed result shows its own message; Insuficiente shows the text
                        // from the balance analysis. The display is then cancelled and the loop
                        // ends.
                        if (result.Result != Business.Pos.PosSessionResult.Results.Ok)
                        {
                            switch (result.Result)
                            {
                                case Business.Pos.PosSessionResult.Results.AnaliseSaldoError: frmMensagem.Run(CalteviaResources.Erro, result.ErrorMsg); break;
                                case Business.Pos.PosSessionResult.Results.ModoFuncionamentoDesconhecido: frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.ModoFuncionamentoDesconhecido); break;
                                case Business.Pos.PosSessionResult.Results.SerieDocumentoNaoConfigurada: frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.FaltaConfigurarSerieDocumento); break;
                                case Business.Pos.PosSessionResult.Results.ContaClientePublicoNaoConfigurada: frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.FaltaConfigurarContaClientePublico); break;
                                case Business.Pos.PosSessionResult.Results.Insuficiente:
                                    var analiseres = result.AnaliseSaldoResult.Result;
                                    frmMensagem.Run(CalteviaResources.Erro, result.AnaliseSaldoResult.GetErrorMsg());
                                    break;
                                case Business.Pos.PosSessionResult.Results.ProdutoComStockInsuficiente: frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.ProdutoComStockInsuficiente); break;
                                case Business.Pos.PosSessionResult.Results.ErroIntegrarDocumento: frmMensagem.Run(CalteviaResources.Erro, (CalteviaResources.ErroIntegrarDocumento_ + " " + result.IntegracaoResult.ToString())); break;
                                case Business.Pos.PosSessionResult.Results.ErroGerarDocumento: frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.ErroGerarDocumento + " " + result.GetErrorMsg()); break;

                                default:
                                    frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.ErroDesconhecido);
                                    break;
                            }
                            fmain.Display.SessionCancel();
                        }
                        else
                        {
                            // In the new hardware layer, a successful close completes the pending
                            // top-up.
                            if (Program.IsNewVision) NewHardware.TerminarCarregamento();

                            // A reversal document is marked Correcao and printed before the main
                            // document. For cash payments through CashDro, its ID is logged next
                            // to the CashDro operation ID.
                            if (result.DocExtorno != null)
                            {   
                                if (cashDroClient != null && resultCashDro.Value != null&& (_session.DocumentoPagamento == null || _session.DocumentoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                                    frmCashDro.LogInTextFile("Finish | OperationID: " + resultCashDro.Value.OperationID + 
                                        " | DocumentoID: " + result.DocExtorno.DocumentoID);
                                QuabeLor.Business.Documentos.Documento docExtorno = (QuabeLor.Business.Documentos.Documento)result.DocExtorno;
                                docExtorno.Correcao = true;
                                DocumentoPrint(docExtorno);
                            }
                            if (result.Doc != null)
                            {
                                if (cashDroClient != null && resultCashDro.Value != null && (_session.DocumentoPagamento == null || _session.DocumentoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                                    frmCashDro.LogInTextFile("Finish | OperationID: " + resultCashDro.Value.OperationID + 
                                        " | DocumentoID: " + result.Doc.DocumentoID);
                                fmain.Display.SessionClose(result.Doc);
                                // The cash drawer opens for Venda sessions, and for IntoPos
                                // sessions only on a Normal close.
                                if (_session.Mode == Sige3.Pos.PosSession.Modes.Venda || (_session.Mode == Sige3.Pos.PosSession.Modes.IntoPos && mode == QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Normal)) AbrirGaveta();
                                
                                // The document prints only when ticket or pre-sale printing is set
                                // and DoNotPrint is off. DoNotPrint is set back to false in
                                // DesbloquearBotoes during the reset below.
                                if ((CalteviaApplication.SIGE.POS.Params.PrintTicket || CalteviaApplication.SIGE.POS.Params.ImprimePreVenda != ImprimePreVendaTipos.Nenhum) && fmain.DoNotPrint == false)
                                {
                                    DocumentoPrint(result.Doc);
                                }
                            }
                            else
                            {
                                // Close returned Ok but no document, so the display is cleared as
                                // for a cancel.
                                fmain.Display.SessionCancel();
                            }
                        }
                    }
                    else
                    {
                        if (frmWait != null) frmWait.Close();
                    }
                }
                // This reset runs on every path that does not throw: the default operator is
                // restored, the session and user are cleared, panels and printer status are
                // refreshed, the kiosk view follows Mode, and the buttons are unlocked.
                NewHardware.Log("SessionClose", "form.Close()");
                SecurityNS.Securities.VoltarAOperadorPorDefeito();
                _session = null;
                Active = true;
                SetUtilizador(null, false);
                fmain.panelRightSide.ShowBackImage();
                RefreshPanels2();
                fmain.CheckStatusImpressora();
                if (Mode == Modos.Kiosk) fmain.kiosk.Show(); else fmain.kiosk.Hide();
                DesbloquearBotoes();
                fmain.desktop.ClearSelection();
                if (frmWait != null) { frmWait.Close(); frmWait.Dispose(); }
                // result stays null for cancels and for failed card payments, so null is returned
                // in those cases.
                return (result == null) ? null : result.Doc as QuabeLor.Business.Documentos.Documento;
            }
            catch (Exception ex)
            {
                CalteviaApplication.Log("Erro session close: " + ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                NewHardware.Log(ex.ToString(), "");
                throw;
            }
            finally
            {
                if (frmWait != null) frmWait.Close();
            }
        }

        public static QuabeLor.Business.CentroCustos.CentroCusto CentroCustoSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Loaded for this computer on first read and cached afterwards. If the lookup returns
        /// null, it is repeated on the next read.
        /// </summary>
        public static QuabeLor.Business.CentroCustos.CentroCustoList CentroCustos
        {
            get
            {
                if (_CentroCustos != null) return _CentroCustos;
                _CentroCustos = QuabeLor.Business.CentroCustos.CentroCustoList.GetByPosto(Sige3AppBase.Info.Computer);
                return _CentroCustos;
            }
        }

        /// <summary>
        /// Also clears DoNotPrint, so printing of the next sale is allowed again.
        /// </summary>
        private static void DesbloquearBotoes()
        {
            fmain.DoNotPrint = false;
            fmain.pageSelector.ShowBotoes();
        }

        /// <summary>
        /// A missing session counts as empty, and so does a session with zero lines.
        /// </summary>
        private static bool SessaoIsEmpty()
        {
            if (_session == null) return true;
            return (_session.Lines.Count == 0);
        }

        /// <summary>
        /// Deletes each event of the money session one by one, then empties the in-memory list so
        /// the deleted events are not used again.
        /// </summary>
        public static void CleanSession()
        {
            if (Session != null && Session.MoneySession != null)
            {
                Session.MoneySession.Eventos.ForEach(p => p.Delete());
                Session.MoneySession.Eventos.Clear();
            }
        }
        /// <summary>
        /// Passing null to the display clears the shown product. The buttons are unlocked only in
        /// the meals-only or passes-only POS modes, and the hidden pages are not shown again here.
        /// </summary>
        internal static void SessionDeleteAllLines()
        {
            fmain.TimeOutRestart();
            if (_session == null) return;
            _session.Lines.Clear();
            fmain.Display.AddProduct(null, _session, Conta);
            if (CalteviaApplication.SIGE.POS.Params.POSVendaRefeicoesExclusivo || CalteviaApplication.SIGE.POS.Params.POSVendaPassesExclusivo)
            {
                DesbloquearBotoes();
            }
            RefreshPanels2();
        }

        /// <summary>
        /// Removes one line. The display then shows the new last line, or nothing when no line is
        /// left.
        /// </summary>
        internal static void SessionDeleteLine(QuabeLor.Sige3.Pos.PosSessionProdutc prod)
        {
            fmain.TimeOutRestart();
            if (_session == null) return;
            _session.Lines.Remove(prod);
            if (_session.Lines.Count == 0) fmain.Display.AddProduct(null, _session, Conta); else fmain.Display.AddProduct(_session.Lines[_session.Lines.Count - 1], _session, Conta);
            RefreshPanels2();
            // The hidden pages come back only once the session is empty, and only in meals-only
            // mode, on a takeaway POS, when meals can be added, or when a CAE is set. A takeaway
            // POS also clears the session's takeaway flag and shows all products again.
            if ((CalteviaApplication.SIGE.POS.Params.POSVendaRefeicoesExclusivo || IsPosTakeaway() || _session.PodeAdicionarRefeicao() || !string.IsNullOrEmpty(_session.CAE)) && _session.Lines.Count == 0)
            {
                if (IsPosTakeaway())
                {
                    _session.IsTakeaway = false;
                    DesBloquearProdutosTakeaway();
                }
                DesBloquearPaginaProdutos();
                DesBloquearPaginaParque();
                DesBloquearPaginaBus();
                DesBloquearPaginaRefeicoes();
            }
            // Clearing CAE on an empty session lets the page of the next product set it afresh.
            if (_session.Lines.Count == 0)
            {
                _session.CAE = "";
            }
            fmain.panelRightSide.SelectFirstRow();
        }

        /// <summary>
        /// Asks for a new quantity; zero or less leaves the line unchanged. Example: going from 2
        /// to 5 checks whether 3 more can be bought against the canteens, or else against the bus
        /// rules. Carregamento sessions skip that check.
        /// </summary>
        internal static void SessionEditQuant(QuabeLor.Sige3.Pos.PosSessionProdutc prod)
        {
            fmain.TimeOutOff();
            double quant = QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmQuantidade.Run();
            if (quant > 0)
            {
                QuabeLor.Business.Refeicoes.ItblRefeitorioList refeitorios = QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList.SelectAll(Sige3AppBase.Database);
                if ((_session.Mode == Sige3.Pos.PosSession.Modes.Carregamento || prod.CanBuy(refeitorios, quant - prod.Quant)) || prod.CanBuy(quant - prod.Quant, Sige3AppBase.Now, CalteviaApplication.SIGE.Autocarro.Params.BUSVerificaPrecedencia, CalteviaApplication.SIGE.Autocarro.Params.BUSVerificaPeriodoVenda))
                {
                    double _quant = prod.Quant;
                    prod.SetQuant(quant);
                    // With an account, insufficient balance and no end-of-purchase balance check,
                    // the old quantity is restored. This return leaves without TimeOutOn.
                    if (_session.Conta != null && !_session.TemSaldoSuficiente() && !CalteviaApplication.SIGE.POS.Params.VerificaSaldoFimCompra) { prod.SetQuant(_quant); MsgBox.ShowInfo(CalteviaResources.Saldo_insuficiente); return; }

                    fmain.Display.AddProduct(prod, _session, Conta); RefreshPanels2();
                }
                else frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.NaoPossivelAdquirirQuantidade);
            }
            fmain.TimeOutOn();
        }


        /// <summary>
        /// Refreshes the product images and remembers the page, whose CAE ProductSelected copies
        /// into the session. A user with no canteens assigned gets a warning on a meals page.
        /// </summary>
        internal static void ProductPageSelected(QuabeLor.SIGE3.POS.App.ProductPages.Page page)
        {
            if (fmain == null) return;
            if (fmain.desktop == null) return;
            QuabeLor.Business.Produtos.Produto.ForceRefreshImageList();
            fmain.TimeOutRestart();
            _pageselected = page;
            fmain.desktop.SelectPage(page);
            if (utilizador != null && utilizador.GetRefeitorios().Count == 0 && page.Tipo == QuabeLor.SIGE3.POS.App.ProductPages.Page.Tipos.refeicoes)
                MsgBox.GoPOS(MsgTipo.Aviso, CalteviaResources.Atencao_ + "\r\n" + CalteviaResources.Utilizador_sem_refeitorio_atribuido_);
        }

        /// <summary>
        /// Goes back to the starting page, using the page stored by ProductPageSelected.
        /// </summary>
        internal static void ProductPageSelectFirst()
        {
            if (fmain == null) return;
            fmain.TimeOutRestart();
            fmain.pageSelector.SelectPaginaInicial(_pageselected, true);
        }

        /// <summary>
        /// Adds a page product to the session. It does nothing without a form or session, while
        /// inactive, or while products are blocked.
        /// </summary>
        internal static void ProductSelected(QuabeLor.SIGE3.POS.App.ProductPages.Product prod)
        {
            if (fmain == null) return;
            if (_session == null) return;
            if (!Active) return;
            fmain.TimeOutRestart();
            if (BloquearProdutos) return;
            QuabeLor.Sige3.Pos.PosSessionProdutc line;
            // The balance is tested at once only for a non-casual account, without end-of-purchase
            // checking, a failing ConfirmCompraVDTest and a user who needs no authorization for
            // purchases.
            if (_session.Conta != null && _session.Conta.Tipo != ContaTipos.Eventual && !CalteviaApplication.SIGE.POS.Params.VerificaSaldoFimCompra && !ConfirmCompraVDTest() && !Session.Utilizador.RequerAutorizacaoCompra)
            {
                bool temSaldo;
                // For variable-price products the balance is tested before the line is added. For
                // others it is tested after, so the new line's price counts. If it falls short,
                // the product is removed again.
                if (prod.Produto.PrecoVariavel)
                {
                    temSaldo = _session.TemSaldoSuficiente();
                    line = _session.AddProduct(prod.Produto, prod.ParentProduct);
                }
                else
                {
                    line = _session.AddProduct(prod.Produto, prod.ParentProduct);
                    temSaldo = _session.TemSaldoSuficiente();
                }
                if (!temSaldo)
                {
                    _session.RemoveProduct(prod.Produto);
                    MsgBox.ShowInfo(CalteviaResources.Saldo_insuficiente); return;
                }
            }
            else
            {
                line = _session.AddProduct(prod.Produto, prod.ParentProduct);
            }

            // Every added product overwrites the session CAE with that of the current page, and
            // the other pages are then blocked by that CAE.
            if (_pageselected != null) _session.CAE = _pageselected.CAE;

            fmain.Display.AddProduct(line, _session, Conta);
            RefreshPanels2();
            fmain.panelRightSide.SelectLastRow();
            BloearPaginasByCAE(_session.CAE);
            // On a takeaway POS, the session takes the posts and period chosen, and products of
            // the other kind are hidden.
            if (IsPosTakeaway())
            {
                _session.TakeawayPostos = TakeawayPostos;
                _session.TakeawayPeriodo = PeriodoSelecionado;
                _session.IsTakeaway = prod.IsTakeaway;
                BloquearProdutosTakeaway(!prod.IsTakeaway);
            }
            // Each page is hidden once the session disallows that kind of item, and always on a
            // takeaway POS. SessionDeleteLine shows them again when the last line goes.
            if (!_session.PodeAdicionarRefeicao() || IsPosTakeaway())
            {
                BloquearPaginaRefeicoes();
            }
            if (!_session.PodeAdicionarPasses() || IsPosTakeaway())
            {
                BloquearPaginaBus();
            }
            if (!_session.PodeAdicionarParque() || IsPosTakeaway())
            {
                BloquearPaginaParque();
            }
        }

        private static void BloquearProdutosTakeaway(bool takeaway)
        {
            fmain.pageSelector.HideProdutos(takeaway);
        }

        /// <summary>
        /// Also clears DoNotPrint. The meals page is shown unless the parameters hide meals.
        /// </summary>
        private static void DesBloquearPaginaRefeicoes()
        {
            fmain.DoNotPrint = false;
            if (!CalteviaApplication.SIGE.POS.Params.HideRefeicoes) fmain.pageSelector.ShowRefeicoes();
        }

        private static void BloquearPaginaRefeicoes()
        {
            if (!CalteviaApplication.SIGE.POS.Params.HideRefeicoes)
            {
                fmain.pageSelector.HideRefeicoes();
            }
        }

        /// <summary>
        /// Hiding and showing the bus page apply only when the bus page is enabled in the
        /// parameters.
        /// </summary>
        private static void BloquearPaginaBus()
        {
            if (CalteviaApplication.SIGE.POS.Params.BusShow)
            {
                fmain.pageSelector.HideBus();
            }
        }

        private static void DesBloquearPaginaBus()
        {
            if (CalteviaApplication.SIGE.POS.Params.BusShow)
            {
                fmain.pageSelector.ShowBus();
                fmain.DoNotPrint = false;
            }
        }

        /// <summary>
        /// Parking is shown only when both the POS parking parameter and the application's parking
        /// use are on. Hiding checks only the POS parameter.
        /// </summary>
        private static void DesBloquearPaginaParque()
        {
            fmain.DoNotPrint = false;
            if (CalteviaApplication.SIGE.POS.Params.POSParqueShow && CalteviaApplication.Params.UsaParque)
            {
                fmain.pageSelector.ShowParque();
            }
        }

        private static void BloquearPaginaParque()
        {
            if (CalteviaApplication.SIGE.POS.Params.POSParqueShow)
            {
                fmain.pageSelector.HideParque();
            }
        }

        /// <summary>
        /// Adds a menu agenda item and its selected components. Unlike the page-product overload,
        /// there is no Active check and no balance check. It hides product, bus and parking pages
        /// but leaves the meals page as it is.
        /// </summary>
        internal static void ProductSelected(QuabeLor.Business.Menus.MenuAgenda ma)
        {
            if (fmain == null) return;
            if (_session == null) return;
            fmain.TimeOutRestart();
            if (BloquearProdutos) return;
            if (_pageselected != null) _session.CAE = _pageselected.CAE;
            var line = _session.AddProduct(ma.Menu.Produto, ma);

            fmain.Display.AddProduct(line, _session, Conta);
            AddProdutosConstituintes(ma);

            RefreshPanels2();
            fmain.panelRightSide.SelectLastRow();
            BloearPaginasByCAE(_session.CAE);
            if (!_session.PodeAdicionarProduto() || IsPosTakeaway())
            {
                BloquearPaginasProdutos();
            }
            if (!_session.PodeAdicionarPasses() || IsPosTakeaway())
            {
                BloquearPaginaBus();
            }
            if (!_session.PodeAdicionarParque() || IsPosTakeaway())
            {
                BloquearPaginaParque();
            }
        }

        /// <summary>
        /// For a meal sale, every page except meals is hidden and meals is selected. Otherwise only
        /// meals is hidden and the first page is selected.
        /// </summary>
        public void BloquearVendasKiosk(bool isrefeicao)
        {
            if (isrefeicao)
            {
                BloquearPaginasProdutos();
                BloquearPaginaBus();
                BloquearPaginaParque();
                fmain.pageSelector.SelectRefeicoes();
            }
            else
            {
                BloquearPaginaRefeicoes();
                fmain.pageSelector.SelectFirstPage();
            }
        }

        /// <summary>
        /// Only when some consumption record matches the session user's class ID are the selected
        /// soups, desserts, others and drinks added, each as its own line without a parent. A null
        /// user class matches nothing.
        /// </summary>
        private static void AddProdutosConstituintes(QuabeLor.Business.Menus.MenuAgenda ma)
        {
            var list = new Business.Menus.MenuRegistoConsumoPratoList(Sige3.Business.Sige3AppBase.Database);

            list.SelectAll();

            bool refeicaoMock = list.Find(p => Session.UtilizadorClasse != null && p.refUtilizadorClasse == Session.UtilizadorClasse.ID) != null;
            if (refeicaoMock)
            {
                foreach (MenuAgendaComponente mac in ma.Sopas)
                {
                    if (!mac.Seleccionado) continue;
                    _session.AddProduct(mac.Produto, null);
                }
                // The added components are removed from the menu agenda's lists, so this
                // MenuAgenda object no longer holds them and they are not added again from it.
                ma.Sopas.RemoveAll(p => p.Seleccionado);
                foreach (MenuAgendaComponente mac in ma.Sobremesas)
                {
                    if (!mac.Seleccionado) continue;
                    _session.AddProduct(mac.Produto, null);
                }
                ma.Sobremesas.RemoveAll(p => p.Seleccionado);
                foreach (MenuAgendaComponente mac in ma.Outros)
                {
                    if (!mac.Seleccionado) continue;
                    _session.AddProduct(mac.Produto, null);
                }
                ma.Outros.RemoveAll(p => p.Seleccionado);
                foreach (MenuAgendaComponente mac in ma.Bebidas)
                {
                    if (!mac.Seleccionado) continue;
                    _session.AddProduct(mac.Produto, null);
                }
                ma.Bebidas.RemoveAll(p => p.Seleccionado);

            }
        }


    }




}
