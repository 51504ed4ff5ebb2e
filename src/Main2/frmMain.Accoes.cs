/*
 * Action handlers for the main point-of-sale form. They return an account's balance in cash, check
 * the user's rights for each menu action, and add parking or bus sales to the open session. They
 * also reload a document to correct a sale, print the day's first or last document, and hook up
 * the barcode reader. Most members are static and share the form through fmain and the sale
 * through _session, so each handler first checks that both exist. The sell methods all follow one
 * order: restart the timeout, sell, show the new line, then lock the product pages the session can
 * no longer take.
 */
using QuabeLor.Business;
using QuabeLor.Business.CAES;
using QuabeLor.Business.CentroCustos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Containers;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.Reports;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using QuabeLor.Types.Enums;
using Newtonsoft.Json;
using SecurityNS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMain : Form
    {
        private static ShutdownOptions _ShutdownOptions = ShutdownOptions.none;

        //----------------
        internal static void RetornarSaldo()
        {
            // A balance can only be paid out while the cash register is open; otherwise the
            // operator gets a message and nothing else happens.
            if (!CalteviaApplication.SIGE.Params.Caixa.IsInCaixaAberta())
            {
                QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Info, CalteviaResources.CaixaFechado, QuabeLor.Forms.MsgBots.Ok);
                return;
            }
            // Checks the mode, session, account type and permission before any dialog is shown.
            if (!RetornarSaldoTest())
                return;
            if (frmMensagem.Run(CalteviaResources.Confirmacao, CalteviaResources.ConfirmaRetornoTotalSaldo, frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                DocumentoPagamentoList pagamentos = null;
                // RetornarSaldoTest already required a user account, so in practice only the
                // payment-modes parameter decides here. The amount offered is the negated balance:
                // a balance of -12.50 asks for a payment of 12.50.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos && Conta.Tipo == ContaTipos.UtilizadorConta)
                {
                    DocumentoPagamento pagamento = QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmModosPagamento.Run(-Conta.Saldo, -Conta.Saldo, true);
                    pagamentos = new DocumentoPagamentoList(Sige3AppBase.Database);
                    pagamentos.Add(pagamento);
                }
                // Stays a fresh result when the cash device is not used. Its Value is read again
                // before the log entry is written.
                var retornosaldo = new Result<CashDroResult>();
                // The device pays out only a positive amount, and only when no payment mode was
                // chosen or the chosen mode is cash. A card payment skips the device entirely.
                if ((-Conta.Saldo) > 0 && cashDroClient != null && (pagamentos == null || pagamentos[0] == null || pagamentos[0].Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                {
                    retornosaldo = QuabeLor.SIGE3.POS.App.Main2.Desktop.frmCashDro.Run(CashDroOperationType.RetornarSaldo, -Conta.Saldo);
                    if (retornosaldo.Ok)
                    {
                        // The amount handed over is stored negated: if the device paid out 12.50,
                        // ValorEntregue becomes -12.50.
                        if (pagamentos != null && pagamentos[0] != null)
                            pagamentos[0].ValorEntregue = -retornosaldo.Value.Total;
                    }
                    else
                    {
                        // A device failure stops here, before the account is touched, so no
                        // document is created for money that was not paid out.
                        frmMensagem.Run(CalteviaResources.Erro, retornosaldo.Message);
                        return;
                    }
                }
                var resultado = Conta.RetornarSaldo(true, pagamentos);
                if (resultado.Result == RetornarSaldoResult.Results.Ok)
                {
                    // Writes a log line linking the device's operation to the new document, under
                    // the same cash-only condition used for the payout.
                    if (cashDroClient != null && retornosaldo.Value != null && (pagamentos == null || pagamentos[0] == null || pagamentos[0].Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                        QuabeLor.SIGE3.POS.App.Main2.Desktop.frmCashDro.LogInTextFile("Finish | OperationID: " + retornosaldo.Value.OperationID.ToString() + " | DocumentoID: " + resultado.Documento.DocumentoID.ToString());

                    // The drawer opens, the document prints and the user panel refreshes only
                    // after the account operation succeeds.
                    AbrirGaveta();
                    DocumentoPrint((Documento)resultado.Documento);
                    RefreshUtilizador();
                }
                else
                    frmMensagem.Run(CalteviaResources.Erro, resultado.ToString());



            }
        }
        /// <summary>
        /// Every check must pass: POS mode, an open session in Sell mode, and a user account. The
        /// security check runs last, so it is only consulted when the others hold.
        /// </summary>
        internal static bool RetornarSaldoTest()
        {
            if (Mode != Modos.POS)
                return false;
            if (Session == null)
                return false;
            if (Session.Mode != PosSession.Modes.Sell)
                return false;
            if (Conta == null)
                return false;
            if (Conta.Tipo != ContaTipos.UtilizadorConta)
                return false;
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo.ActionName).Ok;
        }
        //------------
        public static void ListagemZ()
        {
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.ListagensZ.frmListagemZ.Run();
        }
        //-------------------------------------------
        public static void FechoCaixaClick()
        {
            // MudarEntidadePedida runs once the cash-close dialog has returned.
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa.frmFechoCaixa.Run(utilizador);
            MudarEntidadePedida();
        }
        //------------
        public static void Shutdown()
        {
            // The machine shuts down only if the user holds the shut-down permission.
            if (!ShutdownTest())
                return;
            QuabeLor.Hardware.Computer.PC.Shutdown();
        }
        public static bool ShutdownTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.Sistema.Sair.Desligar.ActionName).Ok;
        }

        public static bool LogoutTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.Sistema.Sair.Logout.ActionName).Ok;
        }

        public bool WindowsTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.Sistema.Sair.Windows.ActionName).Ok;
        }

        /// <summary>
        /// The exit button is worth showing when the user may do at least one of log out, leave to
        /// Windows or shut down.
        /// </summary>
        public bool BotaoSairTest()
        {
            if (LogoutTest() || WindowsTest() || ShutdownTest())
                return true;

            return false;
        }

        public static void ReturnVale()
        {
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmReturnVale.Run();
        }

        public static bool ReturnValeTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Documentos.POSReturnVale.ActionName).Ok;
        }

        internal static void ExtornarVD()
        {
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmExtornoPesquisa.RunVD();
        }

        internal static bool ExtornarVDTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Documentos.AnularVD.ActionName).Ok;
        }

        /// <summary>
        /// Uses the general cancel permission, not the one ExtornarVDTest checks.
        /// </summary>
        internal static bool ExtornarRestauranteTest()
        {
            return CalteviaApplication.Instance.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Documentos.Anular.ActionName).Ok;
        }

        internal static void EncomendasDeliver()
        {
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmEncomendasDeliver.Run(Utilizador, Conta);
        }

        //------------
        public static void ListagemVendas()
        {
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.ListagemVendas.frmListagemVendas.Run();
        }

        //-------------------------------------------
        public static void DisplayNewSell()
        {
            fmain.Display.Cls();
        }
        //--------------------------------------------
        internal static void Restart()
        {
            fmain.Close();
        }







        //--------------------------------------------
        internal static QuabeLor.Business.Pos.ParqueVendaResult SellParquePos(QuabeLor.Business.Produtos.Produto p, QuabeLor.Business.ControloAcessos.AcessoParqueList lista)
        {
            // A missing form and a missing session give the same message.
            if (fmain == null)
                return QuabeLor.Business.Pos.ParqueVendaResult.ErrorMessage(CalteviaResources.Nao_existe_sessao);

            if (_session == null)
                return QuabeLor.Business.Pos.ParqueVendaResult.ErrorMessage(CalteviaResources.Nao_existe_sessao);

            // The idle timeout restarts before the sale, even if the sale then fails.
            fmain.TimeOutRestart();

            // The parking sale is delegated together with the session, the current user and the
            // access list.
            QuabeLor.Business.Pos.ParqueVendaResult result = QuabeLor.Sige3.Pos.PosParquePos.Sell(Session,
                                                                        GetUtilizador(),
                                                                        p,
                                                                        lista);
            // A failed sale returns at once, leaving the display and page locks unchanged.
            if (!result.IsOk())
                return result;
            // The session takes the CAE of the selected page, and that CAE then drives the page
            // locks below.
            if (_pageselected != null)
                _session.CAE = _pageselected.CAE;
            // Takes the session's last line as the one just sold.
            fmain.Display.AddProduct(_session.Lines[_session.Lines.Count - 1], _session, Conta);
            RefreshPanels2();
            fmain.panelRightSide.SelectLastRow();
            if (!string.IsNullOrEmpty(_session.CAE))
                BloearPaginasByCAE(_session.CAE);

            // Each category whose lines the session can no longer accept has its pages locked; a
            // takeaway post locks products, bus and meal pages after every sale.
            if (!_session.PodeAdicionarProduto() || IsPosTakeaway())
            {
                BloquearPaginasProdutos();
            }

            if (!_session.PodeAdicionarPasses() || IsPosTakeaway())
            {
                BloquearPaginaBus();
            }

            if (!_session.PodeAdicionarRefeicao() || IsPosTakeaway())
            {
                BloquearPaginaRefeicoes();
            }
            return result;
        }

        /// <summary>
        /// Same flow as SellParquePos, but the sale is made without an access list.
        /// </summary>
        internal static QuabeLor.Business.Pos.ParqueVendaResult SellParquePre(QuabeLor.Business.Produtos.Produto p)
        {
            if (fmain == null)
                return QuabeLor.Business.Pos.ParqueVendaResult.ErrorMessage(CalteviaResources.Nao_existe_sessao);

            if (_session == null)
                return QuabeLor.Business.Pos.ParqueVendaResult.ErrorMessage(CalteviaResources.Nao_existe_sessao);

            fmain.TimeOutRestart();

            QuabeLor.Business.Pos.ParqueVendaResult result = QuabeLor.Sige3.Pos.PosParquePre.Sell(Session,
                                                                        GetUtilizador(), p);
            if (!result.IsOk())
                return result;
            if (_pageselected != null)
                _session.CAE = _pageselected.CAE;
            fmain.Display.AddProduct(_session.Lines[_session.Lines.Count - 1], _session, Conta);
            RefreshPanels2();
            fmain.panelRightSide.SelectLastRow();
            if (!string.IsNullOrEmpty(_session.CAE))
                BloearPaginasByCAE(_session.CAE);
            if (!_session.PodeAdicionarProduto() || IsPosTakeaway())
            {
                BloquearPaginasProdutos();
            }
            if (!_session.PodeAdicionarPasses() || IsPosTakeaway())
            {
                BloquearPaginaBus();
            }

            if (!_session.PodeAdicionarRefeicao() || IsPosTakeaway())
            {
                BloquearPaginaRefeicoes();
            }
            return result;
        }

        /// <summary>
        /// Unlike the parking sales, a missing form or session returns null rather than an error
        /// result, so callers must check for null.
        /// </summary>
        internal static QuabeLor.Business.Autocarros.BusVendaResult SellBus(QuabeLor.Business.Autocarros.BusPeriodoPasse passe)
        {
            if (fmain == null)
                return null;
            if (_session == null)
                return null;
            fmain.TimeOutRestart();
            var result = QuabeLor.Sige3.Pos.Pos.Bus.Sell(Session, GetUtilizador(), passe);
            if (!result.IsOk())
                return result;
            if (_pageselected != null)
                _session.CAE = _pageselected.CAE;
            fmain.Display.AddProduct(_session.Lines[_session.Lines.Count - 1], _session, Conta);
            RefreshPanels2();
            fmain.panelRightSide.SelectLastRow();
            if (!string.IsNullOrEmpty(_session.CAE))
                BloearPaginasByCAE(_session.CAE);
            if (!_session.PodeAdicionarProduto() || IsPosTakeaway())
            {
                BloquearPaginasProdutos();
            }

            // A bus sale locks the products, parking and meal pages, not the bus page.
            if (!_session.PodeAdicionarParque() || IsPosTakeaway())
            {
                BloquearPaginaParque();
            }

            if (!_session.PodeAdicionarRefeicao() || IsPosTakeaway())
            {
                BloquearPaginaRefeicoes();
            }

            return result;
        }

        /// <summary>
        /// Sells a pass for a given zone. Unlike the period overload, the parking and meal pages
        /// are locked only under the product condition.
        /// </summary>
        internal static QuabeLor.Business.Autocarros.BusVendaResult SellBus(QuabeLor.Business.Autocarros.BusPasse passe, QuabeLor.Business.Autocarros.BusZona zona)
        {
            if (fmain == null)
                return null;
            if (_session == null)
                return null;
            fmain.TimeOutRestart();
            var result = QuabeLor.Sige3.Pos.Pos.Bus.Sell(_session, GetUtilizador(), passe, zona);
            if (!result.IsOk())
                return result;
            if (_pageselected != null)
                _session.CAE = _pageselected.CAE;
            fmain.Display.AddProduct(_session.Lines[_session.Lines.Count - 1], _session, Conta);
            RefreshPanels2();
            fmain.panelRightSide.SelectLastRow();
            if (!string.IsNullOrEmpty(_session.CAE))
                BloearPaginasByCAE(_session.CAE);
            if (!_session.PodeAdicionarProduto() || IsPosTakeaway())
            {
                BloquearPaginasProdutos();
                BloquearPaginaRefeicoes();
                BloquearPaginaParque();
            }
            return result;
        }

        //----------------------------------------------
        internal static void CorrigirVenda(Documento doc)
        {
            // A correction loads a document only into an existing, empty session, so lines already
            // in the sale are never mixed with it.
            if (_session == null)
                return;
            if (_session.Lines.Count != 0)
                return;

            // Marks the form as being in sale correction before the document's lines are loaded.
            _InCorrecaoVenda = true;
            _session.ClearExtorno();
            // Clears any earlier reversal, then copies the document's lines; the second argument
            // is true when no user is logged in.
            _session.AddLinesDoc(doc, Utilizador == null);
            // A note is asked for only when the parameter is set and the total with VAT is over
            // 100: 150 prompts, exactly 100 does not. If the keyboard is cancelled, ObsEstorno is
            // left as it was.
            if (CalteviaApplication.SIGE.Params.Contabilidade.ObrigaObsCredito && doc.Totais.TotalComIva > 100)
            {
                QuabeLor.Forms.NewForms.ToutchInterface.Keyboard fobs = new QuabeLor.Forms.NewForms.ToutchInterface.Keyboard("");
                if (QuabeLor.Forms.NewForms.Dialog.ShowControl(fobs, fmain.BackColor) == System.Windows.Forms.DialogResult.OK)
                    _session.ObsEstorno = fobs.ValorStr;
            }
            RefreshPanels();
        }

        //-------------------------
        public static QuabeLor.Business.Takeaways.TakeawayPostos TakeawayPostos
        {
            get
            {
                // The post's takeaway record is looked up once and cached. A null result is not
                // cached, so the lookup repeats on the next call.
                if (_TakeawayPostos != null)
                    return _TakeawayPostos;

                _TakeawayPostos = QuabeLor.Business.Takeaways.TakeawayPostosList.GetByPostoID(CalteviaApplication.PostoID);
                return _TakeawayPostos;
            }
        }

        //-------------------------
        public static bool IsPosTakeaway()
        {
            // A kiosk never counts as takeaway. Elsewhere a takeaway record must exist with a
            // non-zero ID.
            if (frmMain.Mode == Modos.Kiosk)
                return false;

            if (TakeawayPostos == null)
                return false;

            if (TakeawayPostos.ID == 0)
                return false;

            return true;
        }
        //-----------------
        public static int NumeroTentativas { get; set; }
        //-----------------
        public static bool BloquearProdutos { get; set; }
        internal static void ShowBotoes()
        {
            fmain.pageSelector.ShowBotoes();
        }
        private delegate void InvokeHandler();
        //---------------
        internal static void CBManual()
        {
            // A cancelled or empty manual entry does nothing. Otherwise the code goes through the
            // same handler as a scanned one.
            string barcode = frmCBManual.Run();
            if (string.IsNullOrEmpty(barcode))
                return;
            fmain.BarCode_OnBarCodeRead(barcode);
        }


        //-----------------------------
        internal static void ActualizarStock()
        {
            // Panels are redrawn only when the page selector reports that stock was updated.
            if (fmain.pageSelector.ActualizarStock())
                RefreshPanels();
        }
        //---------------
        internal static int GetHeightBotoes()
        {
            // The session's mode is read only in a simplified kiosk, so _session must exist there.
            // A simplified kiosk outside OpenPlace gets 150-pixel buttons; every other case gets
            // 85.
            if (Mode == Modos.Kiosk &&
            CalteviaApplication.SIGE.POS.Params.KioskModoSimplificado &&
            _session.Mode != PosSession.Modes.OpenPlace)
                return 150;

            return 85;
        }

        //------------------
        internal static void SetSentroCusto(CentroCusto c)
        {
            // The cost centre is set and the pages are rebuilt before the start page is chosen, so
            // the choice sees the new centre's pages.
            Active = true;
            CentroCustoSelected = c;
            fmain.pageSelector.RefreshPages();
            fmain.pageSelector.ShowBotoes();

            // If the selector cannot select the start page, the desktop selects _pageselected
            // instead.
            if (!fmain.pageSelector.SelectPaginaInicial(_pageselected, false))
                fmain.desktop.SelectPage(_pageselected);
        }
        internal void HideBotoes(bool todos = false)
        {
            pageSelector.HideBotoes();
            // Hiding all buttons also marks the form inactive, but only once the right-side panel
            // exists.
            if (todos)
            {
                if (fmain.panelRightSide != null)
                {
                    Active = false;
                }
            }
        }

        //-------------
        internal static void CentroCusto()
        {
            fmain.desktop.ClearSelection();
        }

        //---------------------------
        internal static void DocumentoPrintOffLine()
        {
            // Prints the offline documents with export settings and no first settings argument.
            QuabeLor.SIGE3.Reports.Financeiros.Documentos.PrintOffline.Print(new Print.ReportSettings(null, false, Print.SettingsTipos.Export));
        }

        internal void ActivaPainelKiosk()
        {
            kiosk.Show();
            UserNewActive = false;
        }

        public void SetNomeEntidade(string nome)
        {
            // AutoSize lets the label widen for long names, and Refresh paints it at once instead
            // of waiting for the next paint cycle.
            labelentidade.AutoSize = true;
            labelentidade.Text = CalteviaResources.Entidade + ": " + nome;
            labelentidade.Refresh();
        }

        #region Restaurante
        internal void ShowRestaurante()
        {
            pageSelector.ShowRestaurante();
        }
        internal QuabeLor.SIGE3.POS.App.ProductPages.Page PaginaRestauranteDefault()
        {
            return pageSelector.GetRestauranteDefault();
        }


        #endregion

        //--------------
        internal static void ImprimirUltimodoDia()
        {
            // Looks up this post's last document of the current day and prints it; if the post has
            // none today, nothing is printed.
            var doc = Documento.GetUltimodoDia(CalteviaApplication.PostoID, Sige3AppBase.Now);
            if (doc == null)
                return;
            PrintFacturaReciboVia(doc);
        }

        internal static void ImprimirPrimeirodoDia()
        {
            // Same as ImprimirUltimodoDia, but with the day's first document.
            var doc = Documento.GetPrimeirodoDia(CalteviaApplication.PostoID, Sige3AppBase.Now);
            if (doc == null)
                return;
            PrintFacturaReciboVia(doc);
        }

        internal void StopCB()
        {
            // StartCB and StopCB must be called in pairs. Each StartCB adds another handler, so
            // two starts would process every scan twice.
            CalteviaApplication.BarCode.OnBarCodeRead -= BarCode_OnBarCodeReadBuffer;
        }

        internal void StartCB()
        {
            CalteviaApplication.BarCode.OnBarCodeRead += BarCode_OnBarCodeReadBuffer;
        }
        //------------------------
        internal static void AddToCart(QuabeLor.Business.EntregaIncrementals.EntregaIncremental _EntregaIncremental, List<QuabeLor.Business.EntregaIncrementalDetalhes.EntregaIncrementalDetalhe> list = null)
        {
            // The session is opened in incremental-delivery mode even when list is null, in which
            // case no lines are added.
            SessionOpen(PosSession.Modes.EntregaIncremental, _EntregaIncremental);

            if (_session == null)
                return;

            if (list != null)
            {
                foreach (QuabeLor.Business.EntregaIncrementalDetalhes.EntregaIncrementalDetalhe edd in list)
                {
                    // Details whose product is not on any page, or whose available quantity cannot
                    // be bought, are skipped without a message.
                    QuabeLor.SIGE3.POS.App.ProductPages.Product prd = fmain.pageSelector.SelectByProdutoID(edd.refProduto);
                    if (prd == null)
                    {
                        continue;
                    }

                    var test = prd.CanBuy((double)edd.QuantidadeDisponivel);
                    if (!test.IsOk())
                        continue;
                    QuabeLor.Sige3.Pos.PosSessionProdutc prdt = _session.AddProduct(prd.Produto, prd.ParentProduct);
                    // Quantity 1 is left as added; any other quantity is set explicitly, so an
                    // available quantity of 3 calls SetQuant(3).
                    if (edd.QuantidadeDisponivel != 1)
                        prdt.SetQuant((double)edd.QuantidadeDisponivel);
                    // The panels are refreshed after each added line rather than once at the end.
                    RefreshPanels2();
                }
            }
        }
        //---------------------------------
        internal static void PrintLastDoc()
        {
            // Reprints the day's last document only when _lastdocprint is set.
            if (_lastdocprint)
            {
                ImprimirUltimodoDia();
            }
        }
        private static bool _lastdocprint = false;
        private static Mutex mutexNewPOS = new Mutex();
        private static bool _mutextprocessing = false;
        private static bool _active = true;
        private static bool? _isOperador = null;
        /// <summary>
        /// Locking object for timer
        /// </summary>
        private static object timerlock = new Object();


        // -------------------
        private static bool _ForceChangeEntidade = false;

        /// <summary>
        /// Set by CorrigirVenda when a document is loaded for correction.
        /// </summary>
        private static bool _InCorrecaoVenda = false;
        internal void UserNewTeste()
        {
        }
        internal QuabeLor.Forms.Containers.CalteviaPanel GetPanelDesktop()
        {
            return this.pdesktop;
        }
        /// <summary>
        /// Returns the right-hand panel, the 30% column in the layout.
        /// </summary>
        internal QuabeLor.Forms.Containers.CalteviaPanel GetPanelButtons()
        {
            return this.pDetalhes;
        }
        internal Size GetDesktopSize()
        {
            return this.pdesktop.Size;
        }
        internal Point GetDesktopLocation()
        {
            // A fixed point that matches the designer location of pdesktop.
            return new Point(3,3);
        }

        /// <summary>
        /// Has no field of its own; it reads and writes the deposit on the current session.
        /// </summary>
        public static QuabeLor.Business.CAES.Caucao Caucao
        {
            get
            {
                return Session.Caucao;
            }
            set
            {
                Session.Caucao = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The reader's events outlive the form: a main form made again (log out) reads alone.
            if (disposing)
            {
                MioApplication.BarCode.OnBarCodeRead -= BarCode_OnBarCodeReadBuffer;
                _barCodeAcessos.OnQRCodeRead -= BarCode_OnBarCodeRead;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class's dispose still runs when disposing is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a borderless, maximized form holding one table row of two columns: pdesktop takes
        /// the left 70% and pDetalhes the right 30%. Layout is suspended while the properties are
        /// set and then resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlayout = new QuabeLor.Forms.Containers.CalteviaTableLayoutPanel();
            this.pDetalhes = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.pdesktop = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.tlayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlayout
            // 
            this.tlayout.ColumnCount = 2;
            this.tlayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tlayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlayout.Controls.Add(this.pDetalhes, 1, 0);
            this.tlayout.Controls.Add(this.pdesktop, 0, 0);
            this.tlayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlayout.Location = new System.Drawing.Point(0, 0);
            this.tlayout.Name = "tlayout";
            this.tlayout.RowCount = 1;
            this.tlayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlayout.Size = new System.Drawing.Size(1024, 768);
            this.tlayout.TabIndex = 0;
            // 
            // pDetalhes
            // 
            this.pDetalhes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pDetalhes.Location = new System.Drawing.Point(719, 3);
            this.pDetalhes.Name = "pDetalhes";
            this.pDetalhes.Size = new System.Drawing.Size(302, 762);
            this.pDetalhes.TabIndex = 1;
            // 
            // pdesktop
            // 
            this.pdesktop.BackColor = System.Drawing.Color.Gainsboro;
            this.pdesktop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdesktop.Location = new System.Drawing.Point(3, 3);
            this.pdesktop.Name = "pdesktop";
            this.pdesktop.Size = new System.Drawing.Size(710, 762);
            this.pdesktop.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.tlayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tlayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
