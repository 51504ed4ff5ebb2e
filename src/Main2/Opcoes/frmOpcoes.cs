/*
 * Builds the modal options screen of the point of sale: a centred panel of buttons whose set
 * depends on the main form's mode (POS, restaurant, otherwise kiosk), on the current session's
 * account and on application parameters. Each button pairs an action with an optional check and,
 * mostly, a security action name. Run switches the main form's Active flag off, opens the dialog
 * over the main desktop area and restores the flag afterwards. Most handlers open another form and
 * then either return to the options or close them. The deposit handlers build and integrate
 * reversal, refund or invoice documents inside a database transaction. A one-second timer counts
 * idle seconds and closes the dialog in kiosk mode once the configured timeout is reached.
 */
using QuabeLor.Business;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.CAES;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.PortalInformacao;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Business.VendasSuspensas;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Resources.Properties;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Assiduidade;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using SecurityNS;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;

    class frmOpcoes : frmBase
    {
        /// <summary>
        /// User handed to Run; the PIN, points, portal sales, reversal search and order handlers
        /// use it, while most kiosk handlers read frmMain.Utilizador instead.
        /// </summary>
        Utilizador ut;
        /// <summary>
        /// Holds every option button; it is created in InitPanelBots and centred by
        /// ResizePanelBots.
        /// </summary>
        POSPanel panelBots;

        /// <summary>
        /// Private so the screen is opened only through Run, which sets position, size and the
        /// timeout before showing it.
        /// </summary>
        private frmOpcoes(Utilizador ut)
            : base(MioResources.Opcoes)
        {
            this.ut = ut;
        }

        protected override void InitDesktop()
        {
            InitPanelBots();
        }

        protected override void ResizeDesktop()
        {
            ResizePanelBots();
        }

        /// <summary>
        /// The panel is created before the mode-specific builders add buttons to it, and only then
        /// is it put on the desktop. Any mode that is neither POS nor Restaurante gets the kiosk
        /// layout.
        /// </summary>
        void InitPanelBots()
        {
            panelBots = new POSPanel();
            if (frmMain.Mode == Modos.POS)
                InitPanelBotsPos();
            else if (frmMain.Mode == Modos.Restaurante)
                InitPanelBotsRestaurante();
            else
                InitPanelBotsKiosk();
            panelDesktop.Controls.Add(panelBots);
        }

        /// <summary>
        /// Within each builder, every button gets its own pair of position numbers. The second
        /// BotTag argument is the check paired with the action, and null means no check. For
        /// closing the till it is FechoCaixaRestauranteTest, which passes only when no suspended
        /// sale is active.
        /// </summary>
        void InitPanelBotsRestaurante()
        {
            //Fecho Caixa
            NewBotao(panelBots, 0, 0, MioResources.Fecho_de_caixa, Resources.IconFechoCaixa, new BotTag(FechoCaixa2, FechoCaixaRestauranteTest), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.FecharCaixa.ActionName);
            //Anular vd
            NewBotao(panelBots, 1, 0, MioResources.AnularOperacoes, Resources.IconExtornar, new BotTag(ExtornarVD, null), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName);
            //Listagem Z
            NewBotao(panelBots, 0, 1, MioResources.ListagemZ, Resources.IconListagemZ, new BotTag(ListagemZ2, null));
            //Entrada Stock
            NewBotao(panelBots, 1, 1, MioResources.Stock, Resources.EntradaProdutos, new BotTag(POSEntrada, POSEntradaTest), SecurityNS.Securities.ComprasVendasCarregamentos.POSEntrada.ActionName);
            //Ver Extracto
            NewBotao(panelBots, 2, 0, MioResources.Ver_extrato, Resources.IconListagens, new BotTag(ExtratoPostoClick, () => true), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName);
            //Pagamento de vales
            NewBotao(panelBots, 2, 1, MioResources.PagamentoVales, Resources.IconRetornarSaldo, new BotTag(frmMain.ReturnVale, frmMain.ReturnValeTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.POSReturnVale.ActionName);
        }

        /// <summary>
        /// Buttons in the first row are always added. The ones that follow depend on the session's
        /// account, on parameters and on entity count.
        /// </summary>
        private void InitPanelBotsPos()
        {
            //Extractos
            NewBotao(panelBots, 0, 0, MioResources.Extracto, Resources.IconMovimentos, new BotTag(ExtratoClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName);

            //Extornar/Anular doc
            NewBotao(panelBots, 1, 0, MioResources.AnularOperacoes, Resources.IconExtornar, new BotTag(ExtornosClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName);

            //Anular Refeições
            NewBotao(panelBots, 2, 0, MioResources.Refeicoes, Resources.IconRefeicao, new BotTag(RefeicoesClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicao.ActionName);

            //Alterar PIN

            NewBotao(panelBots, 3, 0, MioResources.AlterarPIN, Resources.IconPin, new BotTag(AlterarPinClick, null), SecurityNS.Securities.Utilizadores.PIN.ActionName);

            // Balance return, orders, delivery, RF card and Equitrac buttons appear only when a
            // session with an account exists.
            if (frmMain.Session != null && frmMain.Session.Conta != null)
            {
                //Retornar saldo
                if (frmMain.Session.Conta.Tipo == ContaTipos.Utilizador)
                    NewBotao(panelBots, 0, 1, MioResources.RetornarSaldo, Resources.IconRetornarSaldo, new BotTag(RetornarSaldoClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo.ActionName);

                //Encomendas
                bool reparando = frmMain.Session.Conta.Tipo == ContaTipos.Utilizador;
                // Ordering and cancelling orders are offered for Utilizador and LigacaoUtilizador
                // accounts. Delivery, on the next line outside this test, is offered for any
                // account type.
                if (reparando || frmMain.Session.Conta.Tipo == ContaTipos.LigacaoUtilizador)
                {
                    NewBotao(panelBots, 1, 1, MioResources.Encomendar, Resources.LivrosAdd, new BotTag(EncomendasOrderClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Encomendar.ActionName);
                    NewBotao(panelBots, 2, 1, MioResources.Anular, Resources.LivrosDel, new BotTag(EncomendasOrderCancelClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.AnularEncomenda.ActionName);
                }
                NewBotao(panelBots, 3, 1, MioResources.Entregar, Resources.LivroEntrega, new BotTag(EncomendasDeliverClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Entregar.ActionName);
                //Atribuir cartão RF


                if (MioApplication.SIGE.POS.Params.PermiteAssocaiarCartaoRF)
                    NewBotao(panelBots, 0, 2, MioResources.AtribuirCartaoRF, QuabeLor.Resources.Properties.Resources.CartaoRF, new BotTag(AtribuirCartaoRF, null), SecurityNS.Securities.Utilizadores.Cartoes.AtribuirCartaoRF.ActionName);
                // The transfer button is offered as soon as at least one Equitrac sector exists.
                if (SectorEquitracList.GetAll().Count > 0)
                    NewBotao(panelBots, 1, 2, MioResources.TransferenciaParaContaEquitrac, Resources.IconDocumento, new BotTag(TransferirParaContaEquitrac, null), SecurityNS.Securities.ComprasVendasCarregamentos.CarregarContas.ActionName);
            }

            //Mudar entidade.
            if (MioApplication.Params.EscondeEscolhaEntidade && Sige3AppBase.Entidades.Count > 1)
            {
                // Shown only when EscondeEscolhaEntidade is set and there is more than one entity
                // to choose from.
                NewBotao(panelBots, 2, 2, MioResources.EscolherEntidade, Resources.IconConfig, new BotTag(MudarEntidade, null), SecurityNS.Securities.ComprasVendasCarregamentos.MudarEntidade.ActionName);
            }

            //Consumo
            {
                NewBotao(panelBots, 3, 2, MioResources.Consumo, Resources.IconConfig, new BotTag(ConsumoMenu, null), SecurityNS.Securities.ComprasVendasCarregamentos.MudarEntidade.ActionName);
            }

            //ADQUIRIR CAUÇÕES
            {
                // Opens the picker for buying a deposit product. The four buttons below share the
                // Caucoes handler and differ only in the CaucaoDevolverTipo and the title they
                // pass to it.
                NewBotao(panelBots, 3, 3, MioResources.AdquirirCaucao, QuabeLor.Resources.Properties.Resources.ContaCorrente, new BotTag(EscolherCaucao, null), SecurityNS.Securities.ComprasVendasCarregamentos.Caucoes.ActionName);
                { 
                    NewBotao(panelBots, 0, 4, MioResources.DevolverCaucaoParaAConta, QuabeLor.Resources.Properties.Resources.devolver_caucao_conta, new BotTag(() => Caucoes(CaucaoDevolverTipo.DevolverParaAConta, MioResources.DevolverCaucaoParaAConta), null), SecurityNS.Securities.ComprasVendasCarregamentos.Caucoes.ActionName); 
                    NewBotao(panelBots, 1, 4, MioResources.DevolverCaucaoEmDinheiro, QuabeLor.Resources.Properties.Resources.devolver_caucao_dinheiro, new BotTag(() => Caucoes(CaucaoDevolverTipo.DevolverEmDinheiro, MioResources.DevolverCaucaoEmDinheiro), null), SecurityNS.Securities.ComprasVendasCarregamentos.Caucoes.ActionName); 
                    NewBotao(panelBots, 2, 4, MioResources.FaturarCaução, QuabeLor.Resources.Properties.Resources.faturar_caucao, new BotTag(() => Caucoes(CaucaoDevolverTipo.Faturar, MioResources.FaturarCaução), null), SecurityNS.Securities.ComprasVendasCarregamentos.Caucoes.ActionName); 
                    NewBotao(panelBots, 3, 4, MioResources.PagamentoCaucão, QuabeLor.Resources.Properties.Resources.pagamento_caucao, new BotTag(() => Caucoes(CaucaoDevolverTipo.Pagameto, MioResources.PagamentoCaucão), null), SecurityNS.Securities.ComprasVendasCarregamentos.Caucoes.ActionName);
                }
            }

            //Pedidos takeaway
            if (frmMain.IsPosTakeaway())
                NewBotao(panelBots, 1, 3, MioResources.Pedidos, Resources.IconDocumento, new BotTag(() => TakeawayPedido.frmTakeawayPedidos.Run(), null));

            //VENDA PORTAL
            {
                // The caption is a literal string, unlike the resource captions of the other
                // buttons.
                NewBotao(panelBots, 0, 3, "Vendas Portal", QuabeLor.Resources.Properties.Resources.pagamento_caucao, new BotTag(() => VendasPortal(), null), SecurityNS.Securities.ComprasVendasCarregamentos.POS.VendaPortalEstado.ActionName);
            }
        }

        void ExtratoPostoClick()
        {
            frmExtracto.Run();
        }

        /// <summary>
        /// Sets the session flags before closing, so that code which runs after this dialog returns
        /// sees them.
        /// </summary>
        void MudarEntidade()
        {
            frmMain.Session.ForceNewStart = true;
            frmMain.Session.ForceChangeEntidade = true;
            Close();
        }

        /// <summary>
        /// The document returned by the consumption menu is printed; a null result, as from a
        /// cancel, prints nothing.
        /// </summary>
        void ConsumoMenu()
        {
            Documento doc = frmConsumoMenu.Run();
            if (doc != null)
                frmMain.DocumentoPrint(doc);
        }

        /// <summary>
        /// Lets the user pick one of their deposits, titled with text, and applies the chosen
        /// operation. Nothing happens if the picker returns null.
        /// </summary>
        void Caucoes(CaucaoDevolverTipo tipo, string text)
        {
            Caucao caucao = frmEscolherCaucao.Run(frmMain.Utilizador, text);
            if (caucao != null)
            {
                switch (tipo)
                {
                    // The reversal is called with TransStart true, and on failure a rollback is
                    // attempted again before stopping. On success the user is told and refreshed.
                    case CaucaoDevolverTipo.DevolverParaAConta:
                        bool estorno = EstornarCaucao(caucao, true);
                        if (estorno)
                        {
                            MsgBox.GoPOS(MsgTipo.Message, MioResources.OValorDaCaucaoFoiCreditadoNaContaDoUtilizador, MsgBots.Ok);
                        }
                        else
                        {
                            Sige3AppBase.Database.RollbackIfStartedByMe(true);
                            break;
                        }
                        frmMain.RefreshUtilizador();
                        break;
                    // A cash refund needs an open till. If the till balance is below the deposit,
                    // the user must confirm: a balance of 20 against a deposit of 50 asks first,
                    // and No stops here.
                    case CaucaoDevolverTipo.DevolverEmDinheiro:
                        if (!QuabeLor.Business.MioApplication.SIGE.Params.Caixa.IsInCaixaAberta())
                        {
                            MsgBox.GoPOS(MsgTipo.Warning, MioResources.CaixaFechado, MsgBots.Ok);
                            break;
                        }
                        if (MioApplication.SIGE.Params.Caixa.SaldoCaixaAberto < caucao.ValorEntregue)
                        {
                            if (MsgBox.GoPOS(MsgTipo.Question, MioResources.EstaOperaçãoVaiFazerComQueACaixaVaANegativoDesejaContinuar, MsgBots.Yes | MsgBots.No) == System.Windows.Forms.DialogResult.No)
                            {
                                break;
                            }
                        }
                        // The payment dialog is asked for the full deposit value. A null result is
                        // a cancel, and it comes before any transaction is opened, so nothing
                        // needs rolling back.
                        DocumentoPagamento p = frmModosPagamento.Run(caucao.ValorEntregue, caucao.ValorEntregue, true);
                        if (p == null)
                        {
                            break;
                        }
                        // From here the reversal and the refund document share one transaction, so
                        // the reversal is called with TransStart false and a failure of either
                        // step rolls both back.
                        Sige3AppBase.Database.StartTransactionIfStartedByMe(true);
                        estorno = EstornarCaucao(caucao, false);
                        if (!estorno)
                        {
                            Sige3AppBase.Database.RollbackIfStartedByMe(true);
                            break;
                        }
                        // The refund document gets the chosen payment, a series of type
                        // CaucaoDevolucao for the current time, and one value line that reuses the
                        // description of the original deposit document.
                        Documento docToAnular = Documento.GetByID(Sige3AppBase.Database, caucao.refDocumento);

                        Documento doc = new Documento(Sige3AppBase.Database);
                        doc.Pagamentos.Add(p);
                        doc.FillUtilizador(MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, Types.Enums.TipoConfiguracaoSerie.CaucaoDevolucao, null), Sige3AppBase.Now, frmMain.Session.Utilizador);
                        doc.Linhas.AddValor(docToAnular.Descricao, caucao.ValorEntregue);

                        InsertAndIntegrateResult res = doc.InsertAndIntegrate(true, null, null);
                        if (!res.IsOk())
                        {
                            Sige3AppBase.Database.RollbackIfStartedByMe(true);
                            MsgBox.ShowError(res.GetErrorMessage());
                        }
                        else
                        {
                            Sige3AppBase.Database.CommitIfStartedByMe(true);
                            MsgBox.GoPOS(MsgTipo.Message, MioResources.OperacaoEfectuadaComSucesso, MsgBots.Ok);
                        }
                        break;
                    // Invoicing reverses the deposit and then issues an invoice, from the
                    // CaucaoFatura series, for one unit of the original document's first product
                    // at the deposit value. Both share one transaction.
                    case CaucaoDevolverTipo.Faturar:
                        Sige3AppBase.Database.StartTransactionIfStartedByMe(true);
                        estorno = EstornarCaucao(caucao, false);
                        if (!estorno)
                        {
                            Sige3AppBase.Database.RollbackIfStartedByMe(true);
                            break;
                        }
                        Documento docNorm = new Documento(Sige3AppBase.Database);
                        docNorm.FillUtilizador(MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, Types.Enums.TipoConfiguracaoSerie.CaucaoFatura, null), Sige3AppBase.Now, frmMain.Session.Utilizador);
                        // Relies on the original deposit document having at least one line.
                        docNorm.Linhas.AddNormal(Documento.GetByID(Sige3AppBase.Database, caucao.refDocumento).Linhas[0].Produto, 1, new PrecoProduto(caucao.ValorEntregue, 0));
                        InsertAndIntegrateResult res2 = docNorm.InsertAndIntegrate(true, null, null);
                        if (!res2.IsOk())
                        {
                            Sige3AppBase.Database.RollbackIfStartedByMe(true);
                            MsgBox.ShowError(res2.GetErrorMessage());
                        }
                        else
                        {
                            MsgBox.GoPOS(MsgTipo.Message, MioResources.CaucaoFaturaComSucesso, MsgBots.Ok);
                            Sige3AppBase.Database.CommitIfStartedByMe(true);
                        }
                        break;
                    // Performs no database work. The deposit is stored on the main form, and its
                    // value is taken off the next products added to the cart.
                    case CaucaoDevolverTipo.Pagameto:
                        frmMain.Caucao = caucao;
                        MsgBox.GoPOS(MsgTipo.Message, MioResources.CaucaoSelecionadaOValorDaCaucaoSeráDescontadoNaCompraDosProdutosQueAdicionarAoCarrinho, MsgBots.Ok);
                        break;
                }
            }
        }

        void VendasPortal()
        {
            frmVendasPortal.Run(ut);
        }

        /// <summary>
        /// Reverses the document that created deposit d by integrating a reversal document that
        /// points back at it. TransStart is passed on to the integration and to the rollback. It
        /// returns false, after showing an error, when no reversal series is configured for the
        /// current time or when integration fails.
        /// </summary>
        private static bool EstornarCaucao(Caucao d, bool TransStart)
        {
            Documento doc = Documento.GetByID(Sige3AppBase.Database, d.refDocumento);
            var tipoSerieEstorno = MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, Types.Enums.TipoConfiguracaoSerie.CaucaoEstorno, null);
            if (tipoSerieEstorno == null)
            {
                MsgBox.ShowError("É necessário configurar a série 'Estorno de cauções'.");
                return false;
            }
            Documento estorno = new Documento(Sige3AppBase.Database);
            estorno.IsCaucao = true;
            estorno.FillUtilizador(tipoSerieEstorno, Sige3AppBase.Now, frmMain.Session.Utilizador);
            // The reversal holds one unit of the first product of the original document, priced at
            // the deposit's ValorEntregue.
            estorno.Linhas.AddNormal(doc.Linhas[0].Produto, 1, new PrecoProduto(d.ValorEntregue, 0));
            estorno.refDocumentoExtorno = doc.ID;
            InsertAndIntegrateResult r = estorno.InsertAndIntegrateExtorno(TransStart, doc, true);
            if (!r.IsOk())
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(TransStart);
                MsgBox.ShowError(r.GetErrorMessage());
                return false;
            }
            // Only after a successful integration is the reversal's ID stored on the deposit and
            // saved. A failure leaves the deposit unlinked.
            d.refDocumentoExtorno = estorno.ID;
            d.Update();
            return true;
        }

        void EscolherCaucao()
        {
            frmProdutoCaucao.Run(frmMain.Utilizador, frmMain.Conta);
        }

        /// <summary>
        /// Kiosk layout: extract, meals, PIN, access, schedule, messages and document requests are
        /// always offered. Points, attendance, NIF, entity change, voucher consumption, Equitrac
        /// and orders depend on parameters, the user or the session.
        /// </summary>
        void InitPanelBotsKiosk()
        {
            //Extractos
            NewBotao(panelBots, 0, 0, MioResources.Extracto, Resources.IconMovimentos, new BotTag(ExtratoClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName);

            //Anular Refeições
            NewBotao(panelBots, 1, 0, MioResources.Refeicoes, Resources.IconRefeicao, new BotTag(RefeicoesClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicao.ActionName);

            //Alterar PIN
            NewBotao(panelBots, 2, 0, MioResources.AlterarPIN, Resources.IconPin, new BotTag(AlterarPinClick, null), SecurityNS.Securities.Utilizadores.PIN.ActionName);

            //Pontos            
            if (MioApplication.SIGE.POS.Params.UsaSistemaBonificacaoes)
                NewBotao(panelBots, 3, 0, MioResources.Pontos, QuabeLor.Resources.Properties.Resources.pontos, new BotTag(PontosClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Produtos.Bonificacoes.ActionName);

            //Acessos Externos Kiosk
            NewBotao(panelBots, 0, 1, MioResources.Acessos, Resources.IconDocumento, new BotTag(AcessosClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.POS.KIOSKAcessos.ActionName);

            //Horário Kiosk
            NewBotao(panelBots, 1, 1, MioResources.Horario, Resources.icon_horario, new BotTag(HorarioClick, null), SecurityNS.Securities.NotasFaltasHorarios.VerHorario.ActionName);

            //Mensagens Kiosk
            NewBotao(panelBots, 2, 1, MioResources.Mensagens, Resources.IconDocumento, new BotTag(MensagemClick, null), SecurityNS.Securities.Sistema.Mensagens.VerMensagens.ActionName);

            //Assiduidade
            if (MioApplication.SIGE.POS.Params.RegistaAssiduidade && !frmMain.Utilizador.IsAluno)
                NewBotao(panelBots, 3, 1, MioResources.Assiduidade, Resources.icon_horario, new BotTag(RegistaAssiduidadeClick, null), SecurityNS.Securities.Acessos.Assiduidade.ActionName);

            //Pedido de documentos
            NewBotao(panelBots, 0, 2, MioResources.Pedido_documentos, Resources.requisicoes, new BotTag(PedidoDocumentoClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.PedidoDocumento.ActionName);

            //Histórico pedido de documentos
            NewBotao(panelBots, 1, 2, MioResources.Historico_pedidos, QuabeLor.Resources.Properties.Resources.icon_history, new BotTag(HistoricoPedidoDocumentoClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.VerHistoricoPedidosDocumentos.ActionName);

            //Alterar NIF
            if (MioApplication.SIGE.POS.Params.PedirAlteracaoNIF)
                NewBotao(panelBots, 2, 2, MioResources.NIF, Resources.IconConfig, new BotTag(AlterarNifClick, null), "");

            //Mudar entidade
            if (MioApplication.Params.EscondeEscolhaEntidade && Sige3AppBase.Entidades.Count > 1)
            {
                NewBotao(panelBots, 3, 2, MioResources.EscolherEntidade, Resources.IconConfig, new BotTag(MudarEntidade, null), SecurityNS.Securities.ComprasVendasCarregamentos.MudarEntidade.ActionName);
            }

            // A meal voucher typed by its number; the main form consumes a scanned one the same way.
            if (MioApplication.SIGE.POS.Params.FuncionamentoCodigoBarras == QuabeLor.Types.Enums.FuncionamentoCodigoBarras.ConsumoCB)
                NewBotao(panelBots, 3, 3, MioResources.Consumir + " " + MioResources.Senha, Resources.IconRefeicao, new BotTag(ConsumirSenhaClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.ConsumirRefeicoes.ActionName);

            //Carregamento Equitrac
            if (SectorEquitracList.GetAll().Count > 0)
                NewBotao(panelBots, 0, 4, MioResources.TransferenciaParaContaEquitrac, Resources.IconDocumento, new BotTag(TransferirParaContaEquitrac, null), SecurityNS.Securities.ComprasVendasCarregamentos.CarregarContas.ActionName);
            //Encomendas
            if (frmMain.Session != null && frmMain.Session.Conta != null && frmMain.Session.Conta.Tipo == ContaTipos.Utilizador)
            {
                // Orders need a session whose account is of type Utilizador. Cancelling and
                // delivering each need their own kiosk parameter as well.
                NewBotao(panelBots, 0, 3, MioResources.Encomendas, Resources.LivrosAdd, new BotTag(EncomendasOrderClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Encomendar.ActionName);
                if (MioApplication.SIGE.POS.Params.PermiteAnularEncomendasKiosk)
                    NewBotao(panelBots, 1, 3, MioResources.Anular, Resources.LivrosDel, new BotTag(EncomendasOrderCancelClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.AnularEncomenda.ActionName);
                if (MioApplication.SIGE.POS.Params.PermiteEntregarEncomendasKiosk)
                    NewBotao(panelBots, 2, 3, MioResources.Entregar, Resources.LivroEntrega, new BotTag(EncomendasDeliverClick, null), SecurityNS.Securities.ComprasVendasCarregamentos.Entregar.ActionName);
            }
        }

        /// <summary>
        /// Restarts the idle count instead of stopping it, so the timer keeps running while the
        /// voucher form is open.
        /// </summary>
        void ConsumirSenhaClick()
        {
            TimeOutOn();
            QuabeLor.SIGE3.POS.App.Main2.Consumo.frmSelectSenha.Run();
        }

        protected void TransferirParaContaEquitrac()
        {
            TimeOutOn();
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmCarregamentoEquitrac.Run();
            // The transfer ends the customer's session (SessionOk): the options close with it.
            if (frmMain.Utilizador == null) Close();
            return;
        }

        /// <summary>
        /// Centres the panel on the desktop. For example, a desktop 1000 wide and a panel 600 wide
        /// give Left = 200.
        /// </summary>
        void ResizePanelBots()
        {
            panelBots.Left = (panelDesktop.Width - panelBots.Width) / 2;
            panelBots.Top = (panelDesktop.Height - panelBots.Height) / 2;
        }

        /// <summary>
        /// Adds the dialog's single Close button through the base form's button bar.
        /// </summary>
        protected override void AddBots()
        {
            NewBotao(MioResources.Fechar, Resources.IconCancel, new BotTag(FecharClick, null));
        }

        /// <summary>
        /// The timer is switched off while the documents form is open and restarted with a fresh
        /// count when it returns, so a long browse does not close the options.
        /// </summary>
        void ExtratoClick()
        {
            TimeOutOff();
            frmUserDocuments.Run(frmMain.Utilizador, frmMain.Conta);
            TimeOutOn();
        }

        /// <summary>
        /// The reversal runs only if the main form's test allows it. After it, the options close,
        /// since the main form now holds the operation.
        /// </summary>
        void ExtornarVD()
        {
            TimeOutOff();
            if (frmMain.ExtornarVDTest())
            {
                frmMain.ExtornarVD();
                Close();
            }
            TimeOutOn();
        }

        /// <summary>
        /// The options close only when the reversal search reports a change, after the main form's
        /// user data is refreshed. Otherwise the screen stays open.
        /// </summary>
        void ExtornosClick()
        {
            TimeOutOff();
            if (frmMain.ExtornarDocumentosTest())
            {
                if (frmExtornoPesquisa.Run(ut))
                {
                    frmMain.RefreshUtilizador();
                    Close();
                }
            }
            TimeOutOn();
        }

        /// <summary>
        /// Starts a fresh idle count before delegating meal cancellation to the main form.
        /// </summary>
        void RefeicoesClick()
        {
            TimeOutOn();
            frmMain.AnularRefeicoes();
        }

        void RetornarSaldoClick()
        {
            TimeOutOff();
            frmMain.RetornarSaldo();
            TimeOutOn();
        }

        void AlterarPinClick()
        {
            TimeOutOff();
            frmPinChange.Run(ut);
            TimeOutOn();
        }

        void PontosClick()
        {
            TimeOutOff();
            frmContaCorrentePontos.Run(ut);
            TimeOutOn();
        }

        /// <summary>
        /// Registration needs an attendance access point set in the parameters. Without one, the
        /// user only gets a message.
        /// </summary>
        void RegistaAssiduidadeClick()
        {
            TimeOutOff();
            AcessoPonto ap = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
            if (ap == null)
            {
                MsgBox.GoPOS(MsgTipo.Invalid, MioResources.FaltaConfigurarPontoAcessoAssiduidade, MsgBots.Ok);
            }
            else
            {
                frmRegistaAssiduidadeKiosk.Run();
                TimeOutOn();
            }
        }


        /// <summary>
        /// Closes the options first, so the stock entry opened by the main form is not shown on top
        /// of this dialog.
        /// </summary>
        void POSEntrada()
        {
            Close();
            frmMain.POSEntrada();
        }

        bool POSEntradaTest()
        {
            return frmMain.POSEntradaTest();
        }

        /// <summary>
        /// Passes only when VendaSuspensaList has no active entries; a single open suspended sale
        /// blocks closing the till.
        /// </summary>
        bool FechoCaixaRestauranteTest()
        {
            return VendaSuspensaList.GetAllActiva().Count == 0;
        }

        void ListagemZ2()
        {
            frmMain.ListagemZ();
        }

        /// <summary>
        /// After ordering, the main form refreshes the user, because an order can change what the
        /// user has.
        /// </summary>
        void EncomendasOrderClick()
        {
            TimeOutOn();
            frmEncomendasOrder.Run(ut, frmMain.Conta);
            frmMain.RefreshUtilizador();
        }

        void EncomendasOrderCancelClick()
        {
            TimeOutOn();
            frmEncomendasOrderCancel.Run(ut, frmMain.Conta);
        }

        void FechoCaixa2()
        {
            frmMain.FechoCaixaClick();
        }

        void EncomendasDeliverClick()
        {
            TimeOutOn();
            frmEncomendasDeliver.Run(ut, frmMain.Conta);
        }

        /// <summary>
        /// Opens the RF card dialog with a list holding exactly one card. It is the user's current
        /// card when present. Otherwise it is a new card with the next card number, inactive state,
        /// card type 1 and no validity, assigned to the user.
        /// </summary>
        void AtribuirCartaoRF()
        {
            CartaoList cList = new CartaoList(Sige3AppBase.Database);
            Utilizador user = frmMain.Utilizador;
            // Does nothing when the main form has no current user.
            if (user == null) return;
            if (user.Cartao != null)
            {
                cList.Add(user.Cartao);
            }
            else
            {
                Cartao c = new Cartao(Sige3AppBase.Database);
                c.CardNumber = Cartao.GetNextCardNumber();
                c.Estado = Types.Enums2.CartaoEstados.Cartao_nao_activo;
                c.Tipo = CartaoTipoList.GetByTipo(1);
                c.ValidadeActiva = false;
                c.Atribuir(user, null);
                cList.Add(c);
            }
            frmCartaoRFAtribuir.Run(cList);
        }

        void AcessosClick()
        {
            TimeOutOn();
            Utilizador user = frmMain.Utilizador;
            if (user == null) return;
            frmAcessos.Run(user);
        }

        void PedidoDocumentoClick()
        {
            TimeOutOn();
            Utilizador user = frmMain.Utilizador;
            if (user == null) return;
            frmRequererDocumentos.Run(user);
        }

        void HistoricoPedidoDocumentoClick()
        {
            TimeOutOn();
            Utilizador user = frmMain.Utilizador;
            if (user == null) return;
            frmRequisicoesDocumentos.Run(user);
        }

        /// <summary>
        /// Teachers see the list of schedules selected for them as professor. Any other user sees
        /// their own Horario.
        /// </summary>
        void HorarioClick()
        {
            TimeOutOn();
            Utilizador user = frmMain.Utilizador;
            if (user == null) return;
            if (user.IsTipo(UtilizadorTipos.Professor))
            {
                HorarioList hList = HorarioList.SelectByProfessor(user);
                frmHorario.Run(hList);
            }
            else
            {
                frmHorario.Run(user.Horario);
            }
        }

        void MensagemClick()
        {
            TimeOutOn();
            Utilizador user = frmMain.Utilizador;
            if (user == null) return;
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmMensagens.Run(user);
        }

        /// <summary>
        /// Stops the timer before closing, so no further tick reaches a closed form.
        /// </summary>
        void FecharClick()
        {
            TimeOutOff();
            Close();
        }

        /// <summary>
        /// Edits the current user's tax number on a decimal numpad seeded with the present value.
        /// The form is disabled while the numpad dialog is up. Only OK writes ValorStr back and
        /// saves the user; a cancel leaves it unchanged.
        /// </summary>
        void AlterarNifClick()
        {
            TimeOutOff();
            Utilizador user = frmMain.Utilizador;
            if (user == null) return;
            this.Enabled = false;
            QuabeLor.Forms.NewForms.ToutchInterface.Numpad nmp = new QuabeLor.Forms.NewForms.ToutchInterface.Numpad(null, QuabeLor.Forms.NewForms.ToutchInterface.Numpad.NumpadType.Decimal, "");
            nmp.SetValor(user.NContribuinte);
            var result = QuabeLor.Forms.NewForms.Dialog.ShowControl(nmp, this.BackColor);
            if (result == DialogResult.OK)
            {
                user.NContribuinte = nmp.ValorStr;
                user.Update();
            }

            this.Enabled = true;
            TimeOutOn();
        }

        /// <summary>
        /// Shows the options modally. The main form's Active flag is saved, turned off while the
        /// dialog is open, and restored after it closes, whatever it was before.
        /// </summary>
        internal static void Run(Utilizador ut)
        {
            bool act = frmMain.Active;
            frmMain.Active = false;
            frmOpcoes f = new frmOpcoes(ut);
            f.Padding = new Padding(10);
            // The dialog covers the same area as the main form's desktop.
            f.Location = frmMain.fmain.GetDesktopLocation();
            f.Size = frmMain.fmain.GetDesktopSize();
            // The idle count is armed before ShowDialog, so the kiosk timeout applies from the
            // moment the screen opens.
            f.TimeOutOn();
            f.ShowDialog();
            f.Close();
            f.Dispose();

            frmMain.Active = act;
        }

        System.Windows.Forms.Timer _timerTimeout;
        /// <summary>
        /// Created on first use. It ticks once a second, so each tick adds one second to the idle
        /// count.
        /// </summary>
        System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null) return _timerTimeout;
                _timerTimeout = new Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += new EventHandler(_timeout_Tick);
                return _timerTimeout;
            }
        }

        /// <summary>
        /// Ticks counted since the last TimeOutOn or TimeOutRestart, which is the number of idle
        /// seconds.
        /// </summary>
        int timeout = 0;

        /// <summary>
        /// Outside kiosk mode, ticks are ignored and never close the form. In kiosk mode, a Timeout
        /// parameter of 30 closes the dialog on the 30th tick after the last reset.
        /// </summary>
        private void _timeout_Tick(object sender, EventArgs e)
        {
            if (frmMain.Mode != Modos.Kiosk) return;

            timeout++;
            if (timeout < MioApplication.SIGE.POS.Params.Timeout) return;

            TimeOutOff();
            FecharClick();
        }

        /// <summary>
        /// Resets the count and enables the timer, so a full timeout starts from zero.
        /// </summary>
        void TimeOutOn()
        {
            timeout = 0;
            timerTimeout.Enabled = true;
        }

        /// <summary>
        /// Disabling keeps the count as it is. The next TimeOutOn is what resets it.
        /// </summary>
        void TimeOutOff()
        {
            timerTimeout.Enabled = false;
        }

        /// <summary>
        /// Resets the count without changing whether the timer is enabled.
        /// </summary>
        void TimeOutRestart()
        {
            timeout = 0;
        }
    }
}
