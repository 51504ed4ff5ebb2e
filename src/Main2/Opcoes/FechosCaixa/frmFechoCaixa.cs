/*
 * Shows a touch-screen options dialog for cash drawer (caixa) work: checking the balance, viewing
 * the statement, opening and closing the caixa, printing, and a set of other POS utilities.
 * InitPanelBots builds a grid of buttons on panelBots. The layout depends on whether the POS
 * starts in restaurant mode and on several parameters, and each button pairs a click handler with
 * an optional tester and a security action name. The open and close handlers ask the user to
 * confirm, can collect counted cash or a safebag number, and then call the FechoCaixa business
 * methods with the operator chosen in the constructor. When multi-entity closing is on, they
 * switch to each entity in turn, act on that entity's caixa, and then switch back to the original.
 * Run is the entry point: it suspends frmMain, shows the form modally at desktop size, and
 * restores frmMain's Active flag afterwards.
 */
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Print;
using QuabeLor.Resources.Properties;
using QuabeLor.SIGE.POS;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Assiduidade;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.ListagemVendas;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.Reports.Financeiros.FechoCaixa;
using QuabeLor.SIGE3.Reports.FechoCaixa2;
using QuabeLor.Strings;
using NewHardwareLayer;
using System.Collections.Generic;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Main2.Consumo;
using QuabeLor.Business.PortalInformacao;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa
{
    /// <summary>
    /// Overrides the frmBase hooks InitDesktop, ResizeDesktop and AddBots to fill the desktop area
    /// with option buttons and the bottom bar with a single close button.
    /// </summary>
    internal class frmFechoCaixa : frmBase
    {
        #region Classe privada
        
        /// <summary>
        /// Button grid created in InitPanelBots. ResizePanelBots repositions it, and
        /// FecharCaixaClick disables it while a close is in progress, so InitDesktop must have run
        /// before either of them.
        /// </summary>
        private POSPanel panelBots;
        /// <summary>
        /// Operator recorded on every withdrawal, consult, opening and closing call made from this
        /// form. It is fixed once in the constructor.
        /// </summary>
        private Operador op;

        #endregion

        #region Construtor

        /// <summary>
        /// Uses the given user's own Operador only when that user is an operator. A null user and a
        /// non-operator user both fall back to Sige3AppBase.Info.Operator, so op is always taken
        /// from one of these two sources.
        /// </summary>
        public frmFechoCaixa(Utilizador utilizador) : base(MioResources.Opcoes)
        {
            if (utilizador == null)
                op = Sige3AppBase.Info.Operator;
            else if (utilizador.IsOperador())
                op = utilizador.Operador;
            else
                op = Sige3AppBase.Info.Operator;
        }

        #endregion

        #region Eventos do POSBase

        protected override void InitDesktop()
        {
            InitPanelBots();
        }

        protected override void ResizeDesktop()
        {
            ResizePanelBots();
        }      

        #endregion

        #region Init

        /// <summary>
        /// Each NewBotao call receives the panel, two integers giving the button's grid position, a
        /// caption, an icon and a BotTag with the click handler and an optional tester. Most calls
        /// also pass a security action name. Buttons whose condition is false are never created, so
        /// their grid cell stays empty.
        /// </summary>
        private void InitPanelBots()
        {
            panelBots = new POSPanel();

            // Restaurant mode gets a shorter set of buttons. Every other mode uses the else
            // branch.
            if (MioApplication.SIGE.POS.Params.ModoInicial == Modos.Restaurante)
            {
                // 0.0 -------------------------------------
                if (MioApplication.SIGE.POS.Params.FechoCaixaAutomatico)
                {
                    // With automatic closing, the first cell becomes a withdrawal (levantamento)
                    // instead of a balance check. The open and close buttons further down are then
                    // not offered at all.
                    NewBotao(panelBots, 0, 0, MioResources.Levantamento, Properties.Resources.IconConsultarSaldo,
                        new BotTag(LevantamentoClick, LevantamentoTester), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerSaldo.ActionName, 85);
                }
                else
                {
                    NewBotao(panelBots, 0, 0, MioResources.ConsultarSaldo, Properties.Resources.IconConsultarSaldo, new BotTag(SaldoClick, SaldoTester), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerSaldo.ActionName, 85);
                }

                NewBotao(panelBots, 1, 0, MioResources.Ver_extrato, Properties.Resources.IconListagens, new BotTag(ExtratoClick, EstractoTester), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName, 85);
                if (!MioApplication.SIGE.POS.Params.FechoCaixaAutomatico)
                {
                    // && binds tighter than ||. The close button therefore appears when a caixa
                    // exists and is open, or whenever CarregamentoSocial is set, even with no
                    // caixa. Otherwise the same cell offers opening. Both use the FecharCaixa
                    // security action.
                    if (MioApplication.SIGE.Params.Caixa != null && MioApplication.SIGE.Params.Caixa.IsInCaixaAberta() || MioApplication.SIGE.Sistema.Params.CarregamentoSocial)
                        NewBotao(panelBots, 2, 0, MioResources.FecharCaixa, Properties.Resources.IconFechoCaixa, new BotTag(FecharCaixaClick), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.FecharCaixa.ActionName, 85);
                    else
                        NewBotao(panelBots, 2, 0, MioResources.AbrirCaixa, Properties.Resources.IconFechoCaixa, new BotTag(AbrirCaixaClick), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.FecharCaixa.ActionName, 85);
                    NewBotao(panelBots, 3, 0, MioResources.ImprimirFecho, Properties.Resources.IconPrint, new BotTag(ImprimirFechoClick), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.ImprimirFecho.ActionName, 85);

                    // Reprinting is offered only when the CanReimprimir parameter allows it.
                    if (MioApplication.SIGE.POS.Params.CanReimprimir)
                        NewBotao(panelBots, 4, 0, MioResources.Re_Imprimir, Properties.Resources.IconDocumento, new BotTag(SelectReImprimirDocumento), SecurityNS.Securities.ComprasVendasCarregamentos.POS.POSReimprimir.ActionName, 85);

                    //2019/09/24 #3077420 NewHardware - Libertar gaveta de moedas
                    if (Program.IsNewVision)
                    {
                        // Only on IsNewVision hardware does the second row get coin tube loading
                        // and coin drawer release. The release button is bound directly to
                        // NewHardware.ReleaseSafe.
                        NewBotao(panelBots, 0, 1, MioResources.Carregar_tubos, Properties.Resources.IconCarregamento, new BotTag(CarregarTubos));
                        NewBotao(panelBots, 1, 1, MioResources.AbrirGavetaMoedas, Properties.Resources.IconAbrirGaveta, new BotTag(NewHardware.ReleaseSafe), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.POSAbrirGaveta.ActionName, 85);
                    }
                }

                //2019/06/10 #2943126 Ultimo/Primeiro do Dia
                NewBotao(panelBots, 2, 1, MioResources.Primeiro_do_dia, QuabeLor.Resources.Properties.Resources.icon_imprimir,
                    new BotTag(PrimeirodoDia), SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.ImprimirPrimeiroDocumento.ActionName, 85);

                NewBotao(panelBots, 3, 1, MioResources.Ultimo_do_dia, QuabeLor.Resources.Properties.Resources.imprimir_carta,
                    new BotTag(UltimodoDia), SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.ImprimirUltimoDocumento.ActionName, 85);
            }
            else
            {
                // Outside restaurant mode, the first row always holds balance, statement, open or
                // close, and print closing, in that order.
                NewBotao(panelBots, 0, 0, MioResources.ConsultarSaldo, Properties.Resources.IconConsultarSaldo,
                    new BotTag(SaldoClick, SaldoTester), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerSaldo.ActionName, 85);

                NewBotao(panelBots, 1, 0, MioResources.Ver_extrato, Properties.Resources.IconListagens,
                    new BotTag(ExtratoClick, EstractoTester), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName, 85);

                // Same open-or-closed choice as in the restaurant branch, with the same operator
                // precedence.
                if (MioApplication.SIGE.Params.Caixa != null && MioApplication.SIGE.Params.Caixa.IsInCaixaAberta() || MioApplication.SIGE.Sistema.Params.CarregamentoSocial)
                    NewBotao(panelBots, 2, 0, MioResources.FecharCaixa, Properties.Resources.IconFechoCaixa, new BotTag(FecharCaixaClick), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.FecharCaixa.ActionName, 85);
                else
                    NewBotao(panelBots, 2, 0, MioResources.AbrirCaixa, Properties.Resources.IconFechoCaixa, new BotTag(AbrirCaixaClick), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.FecharCaixa.ActionName, 85);

                NewBotao(panelBots, 3, 0, MioResources.ImprimirFecho, Properties.Resources.IconPrint, new BotTag(ImprimirFechoClick), SecurityNS.Securities.ComprasVendasCarregamentos.Caixa.ImprimirFecho.ActionName, 85);

                if (MioApplication.SIGE.POS.Params.RegistaAssiduidade)
                    NewBotao(panelBots, 0, 1, MioResources.Assiduidade, Properties.Resources.icon_horario,
                        new BotTag(RegistaAssiduidadeClick), SecurityNS.Securities.Acessos.Assiduidade.ActionName, 85);

                // The period selector appears for canteen (refeitório) mode or when frmMain
                // reports a takeaway POS.
                if (MioApplication.SIGE.POS.Params.ModoRefeitorio || frmMain.IsPosTakeaway())
                    NewBotao(panelBots, 1, 1, MioResources.EscolherPeriodo, Properties.Resources.IconRefeicao,
                        new BotTag(SelectRefeitorioPerido),SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.EscolherPeriodo.ActionName, 85);

                    // This call is not governed by the preceding if. It is added in every
                    // non-restaurant layout and carries no security action name.
                    NewBotao(panelBots, 2, 1, MioResources.Atualizar + " " + MioResources.Stock, Properties.Resources.EntradaProdutos, new BotTag(ActualizarStockClick));
                NewBotao(panelBots, 3, 1, MioResources.Listagem_vendas, Properties.Resources.IconDocumento, new BotTag(ListagemVendasClick),SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.ListagemVendas.ActionName, 85);
                //--------------------------------------------------------------------
                if(MioApplication.SIGE.POS.Params.ModoRefeitorio)
                    NewBotao(panelBots, 0, 2, MioResources.Estatistica, Properties.Resources.detalhe_insc,
                        new BotTag(ListaRefeicoes), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerDocumentos.ActionName, 85);

                NewBotao(panelBots, 1, 2, MioResources.Primeiro_do_dia, QuabeLor.Resources.Properties.Resources.icon_imprimir, new BotTag(PrimeirodoDia),SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.ImprimirPrimeiroDocumento.ActionName, 85);
                NewBotao(panelBots, 2, 2, MioResources.Ultimo_do_dia, QuabeLor.Resources.Properties.Resources.imprimir_carta, new BotTag(UltimodoDia), SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.ImprimirUltimoDocumento.ActionName, 85);

                //--------------------------------------------------------------------
                NewBotao(panelBots, 3, 3, MioResources.Consumir + " " + MioResources.Senhas +" "+ MioResources.Refeicoes , Properties.Resources.IconDocumento,
                    new BotTag(ConsumirSenhas),SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.ConsumirRefeicoes.ActionName, 85);

                // Entity choice is offered only when EscondeEscolhaEntidade is set and more than
                // one entity is loaded.
                if (MioApplication.Params.EscondeEscolhaEntidade && Sige3AppBase.Entidades.Count > 1)
                {
                    NewBotao(panelBots, 1, 3, MioResources.EscolherEntidade, Properties.Resources.IconConfig, new BotTag(MudarEntidade),SecurityNS.Securities.ComprasVendasCarregamentos.MudarEntidade.ActionName, 85);
                }

                NewBotao(panelBots, 2, 3, MioResources.AlterarPassword, QuabeLor.Resources.Resources.GetIcon("Icone_Seguranca"),
                    new BotTag(AlterarPassword, AlterarPassword_Tester), SecurityNS.Securities.Utilizadores.AlterarPasswordOperadorDentroApplicacao.ActionName, 85);

                // The two online-sales buttons open frmVendasPortal filtered by the ParaPreparar
                // and Pronto states respectively, and share one security action.
                NewBotao(panelBots, 0, 4, "Loja Online - Vendido", QuabeLor.Resources.Resources.GetIcon("pagamento_caucao"),
                    new BotTag(VendasPortalVendido), SecurityNS.Securities.ComprasVendasCarregamentos.POS.VendaPortalEstado.ActionName, 85);

                NewBotao(panelBots, 1, 4, "Loja Online - Pronto", QuabeLor.Resources.Resources.GetIcon("pagamento_caucao"),
                    new BotTag(VendasPortalPronto), SecurityNS.Securities.ComprasVendasCarregamentos.POS.VendaPortalEstado.ActionName, 85);
                // The cash-handling device button is governed by OpcoesCashlogyTest through its
                // BotTag tester.
                NewBotao(panelBots, 2, 4, "Cashlogy", QuabeLor.Resources.Resources.GetIcon("logotipo_cashlogy"),
                    new BotTag(OpcoesCashlogy, OpcoesCashlogyTest), SecurityNS.Securities.ComprasVendasCarregamentos.POS.CashlogyBackoffice.ActionName, 85);

            }

            panelDesktop.Controls.Add(panelBots);
            // Runs after every button has been added, so all testers given in the BotTags are
            // present in panelBots when RunTesters goes through it.
            RunTesters(panelBots);
        }

        /// <summary>
        /// Tester for AlterarPassword, which dereferences MioApplication.Operador.Utilizador
        /// without a null check of its own.
        /// </summary>
        private bool AlterarPassword_Tester()
        {
            return MioApplication.Operador != null && MioApplication.Operador.Utilizador != null;
        }

        private void AlterarPassword()
        {
            frmSetPasswordOperador.Run(MioApplication.Operador.Utilizador);
        }

        private void VendasPortalVendido()
        {
            frmVendasPortal.Run(null, EstadoVendaPortal.ParaPreparar);
        }
        private void VendasPortalPronto()
        {
            frmVendasPortal.Run(null, EstadoVendaPortal.Pronto);
        }

        private void OpcoesCashlogy()
        {
            // Dereferences the connector client directly. The button's tester has checked that it
            // is non-null.
            frmMain.cashlogyConnectorClient.Backoffice();
        }

        private bool OpcoesCashlogyTest()
        {
            // Returns true only when all five conditions hold: the client exists, reports no
            // error, is initialized, is connected and is not closing. Any single failure makes the
            // tester return false.
            if (frmMain.cashlogyConnectorClient != null
                && frmMain.cashlogyConnectorClient.NoError
                && frmMain.cashlogyConnectorClient.Initialized
                && frmMain.cashlogyConnectorClient.Connected
                && !frmMain.cashlogyConnectorClient.Closing)
                return true;

            return false;
        }

        /// <summary>
        /// Only sets ForceChangeEntidadeNoSession on frmMain and closes this form. No entity switch
        /// is done here.
        /// </summary>
        private void MudarEntidade()
        {
            frmMain.ForceChangeEntidadeNoSession = true;
            this.Close();
        }

        private void ListaRefeicoes()
        {
            frmListarEstatistica.Run();
        }

        /// <summary>
        /// Stops the frmMain clock while the consumption dialog is open and restarts it when the
        /// dialog returns. The options form then closes.
        /// </summary>
        private void ConsumirSenhas()
        {
            //2019/09/03 #3043955 Paragem do relogio
            frmMain.fmain.StopCB();
            frmConsumoPeriodoData.Run();
            frmMain.fmain.StartCB();
            Close();
        }

        private void UltimodoDia()
        {
            //2019/06/10 #2943126 Ultimo/Primeiro do Dia
            frmMain.ImprimirUltimodoDia();
        }

        private void PrimeirodoDia()
        {
            //2019/06/10 #2943126 Ultimo/Primeiro do Dia
            frmMain.ImprimirPrimeirodoDia();

        }      

        #endregion

        #region Panel resize

        private void ResizePanelBots()
        {
            // Centers the button grid in the desktop area. For example, a desktop 1000 wide and a
            // panel 600 wide give Left = (1000 - 600) / 2 = 200.
            panelBots.Left = (panelDesktop.Width - panelBots.Width) / 2;
            panelBots.Top = (panelDesktop.Height - panelBots.Height) / 2;
        }

        #endregion
      
        #region Eventos dos bots

        private void ActualizarStockClick()
        {
            frmMain.ActualizarStock();
        }

        private void SelectReImprimirDocumento()
        {
            frmReImprimirDocumentos.Run();
        }

        private void CarregarTubos()
        {
            frmCarregarTubos.Run();
        }

        private void SelectRefeitorioPerido()
        {
            // Passes the current period in and stores whatever the selector returns back on
            // frmMain.
            frmMain.PeriodoSelecionado = frmRefeitorioPeriodoSelect.Run(frmMain.PeriodoSelecionado);
        }

        #endregion

        #region Bots

        protected override void AddBots()
        {
            // The bottom bar holds only a close button, and FecharClick simply closes the form.
            NewBotao(MioResources.Fechar, Properties.Resources.IconCancel, new BotTag(FecharClick));
        }

        private bool EstractoTester()
        {
            // The statement button needs only a configured caixa. It does not check whether the
            // caixa is open.
            return MioApplication.SIGE.Params.Caixa != null;
        }

        private bool SaldoTester()
        {
            return MioApplication.SIGE.Params.Caixa != null;
        }

        /// <summary>
        /// When identification is required, the user first enters the counted cash and a consult is
        /// run against the caixa at the current time. The balance screen opens afterwards in both
        /// cases.
        /// </summary>
        private void SaldoClick()
        {
            FechoCaixaNumerarioList numerario = null;

            // Reads the accounting (Contabilidade) FechoCaixaIdentificar setting. FecharCaixaClick
            // reads the POS parameter of the same name instead.
            if (MioApplication.SIGE.Params.Contabilidade.FechoCaixaIdentificar)
            {
                numerario = frmFechoCaixaIdentificar.Run();
                // Cancelling the count dialog returns null and leaves without showing the balance.
                if (numerario == null) return;
                
                FechoCaixaResult r = FechoCaixa.ExecutaConsulta(MioApplication.SIGE.Params.Caixa, Sige3AppBase.Now, this.op, numerario); 
            }

            frmSaldo.Run();
        }

        private bool LevantamentoTester()
        {
            // Enabled only when a caixa exists and automatic closing is on, which is the only
            // layout that creates this button.
            return MioApplication.SIGE.Params.Caixa != null && MioApplication.SIGE.POS.Params.FechoCaixaAutomatico;
        }

        private void LevantamentoClick()
        {
            if (MioApplication.SIGE.POS.Params.FechoCaixaAutomatico)
            {
                // The withdrawal ticket is printed only when the business call reports Ok. On
                // failure nothing is shown to the user here.
                FechoCaixaResult r = FechoCaixa.ExecutaLevantamento(MioApplication.SIGE.Params.Caixa, Sige3AppBase.Now, this.op);
                if (r.Ok)
                {
                    LevantamentoTicket.Print(null, r.FechoCaixa);
                }
            }
        }

        private void ExtratoClick()
        {
            frmExtracto.Run();
        }
    
        /// <summary>
        /// The third argument is the amount left in the caixa, computed as Saldo minus
        /// valorlevantar. For example, Saldo 200 and valorlevantar 150 give 50, while valorlevantar
        /// equal to Saldo gives 0. The restaurant flag comes from frmMain.Mode.
        /// </summary>
        private FechoCaixaResult FecharCaixa(decimal valorlevantar, FechoCaixaNumerarioList listanumerario, string safebag)
        {
            return FechoCaixa.Executa(true, MioApplication.SIGE.Params.Caixa, MioApplication.SIGE.Params.Caixa.Saldo - valorlevantar,
                MioApplication.SIGE.Params.Caixa.Saldo, Sige3AppBase.Now, op, listanumerario, frmMain.Mode == Modos.Restaurante, safebag, MioApplication.PostoPC);
        }

        /// <summary>
        /// Confirms with the user, then closes either every entity's caixa (multi-entity) or only
        /// the current one. Only the current one can take counted cash or a kept float.
        /// </summary>
        private void FecharCaixaClick()
        {
            bool criar = false;
            bool imprimir = true;
            string safebag = "";
            bool levantar_tudo = false;
            decimal levantar = -1;
            FechoCaixaResult resultado = null;
            FechoCaixaNumerarioList listanumerario = null;
            bool imprimirresumo = false;

            // Without a configured caixa there is nothing to close. The user is told and the
            // method returns before any prompt.
            if (MioApplication.SIGE.Params.Caixa == null)
            {
                //Não tem caixa definida
                frmMensagem.Run(
                  MioResources.Fecho_de_caixa,
                  MioResources.Nao_tem_caixa_definida,
                  frmMensagem.Tipos.Ok);
                return;
            }

            if (frmMensagem.Run(
              MioResources.Fecho_de_caixa,
              MioResources.Deseja_fechar_a_caixa_,
              frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                // Prevents further button presses while closing. Every early return below
                // re-enables the panel, as does the final line of the confirmed branch.
                panelBots.Enabled = false;

                // Asked once and reused for every entity. Cancelling the keyboard gives an empty
                // string.
                if (MioApplication.SIGE.Params.Contabilidade.FechoCaixa_Safebag)
                    safebag = GetSafebagNumber();

                // Multi-entity closing always withdraws the whole balance of each caixa and never
                // asks for counted cash.
                if (MioApplication.SIGE.POS.Params.FechocaixaMultiEntidade)
                {
                    FechoMultiEntidadeList resumomulti = new FechoMultiEntidadeList();
                    List<FechoCaixaResult> listaresultados = new List<FechoCaixaResult>();
                    // A single question up front decides whether any tickets are printed for all
                    // entities.
                    if (frmMensagem.Run(
                                  MioResources.Imprimir,
                                  MioResources.Imprimir_o_fecho_de_caixa_,
                                  frmMensagem.Tipos.YesNo) == DialogResult.Yes)
                        imprimirresumo = true;

                    // Saved so the loop can skip this entity and the session can be switched back
                    // to it at the end.
                    QuabeLor.Business.Entidades.Entidade entidade_original = Sige3AppBase.Database.EntidadeActual;
                    // Passing the full Saldo leaves zero in the caixa. For example, Saldo 120
                    // gives 120 - 120 = 0 as the remaining amount.
                    resultado = FecharCaixa(MioApplication.SIGE.Params.Caixa.Saldo, listanumerario, safebag);
                    resultado.Entidade = entidade_original;
                    listaresultados.Add(resultado);
                    if (resultado.Ok && imprimirresumo)
                    {
                        resumomulti.AddFecho(resultado.FechoCaixa, entidade_original);
                        FechoCaixaTotalTicket.Print(null, resultado.FechoCaixa, listanumerario, frmMain.Mode == Modos.Restaurante);
                    }
                    // Iterates all loaded entities, switching the session to each one so that
                    // Params.Caixa refers to that entity's caixa.
                    foreach (QuabeLor.Business.Entidades.Entidade entidade in Sige3AppBase.Entidades)
                    {
                        if (entidade.ID == entidade_original.ID)
                            continue;
                        Sige3AppBase.MudarEntidade(entidade);
                        // Entities with no configured caixa are skipped without adding a result.
                        if (MioApplication.SIGE.Params.Caixa != null)
                        {
                            FechoCaixaResult resultado2 = FecharCaixa(MioApplication.SIGE.Params.Caixa.Saldo, listanumerario, safebag);
                            resultado2.Entidade = entidade;
                            listaresultados.Add(resultado2);
                            if (resultado2.Ok && imprimirresumo)
                            {
                                resumomulti.AddFecho(resultado2.FechoCaixa, entidade);
                                FechoCaixaTotalTicket.Print(null, resultado2.FechoCaixa, listanumerario, frmMain.Mode == Modos.Restaurante);
                            }
                        }
                    }
                    // Restores the entity that was active before the loop, whatever the individual
                    // results were.
                    Sige3AppBase.MudarEntidade(entidade_original);
                    // Only the original entity's result decides whether the form shows success and
                    // closes. The other results only feed the printed lists.
                    if (resultado.Ok)
                    {
                        if (imprimirresumo)
                        {
                            // FechocaixaMultiResumo selects the summary ticket built from
                            // resumomulti. Otherwise the totals ticket receives every collected
                            // result, including failed ones.
                            if (MioApplication.SIGE.POS.Params.FechocaixaMultiResumo)
                                FechoCaixaResumoMultiEntidadeTicket.Print(null, resumomulti);
                            else
                                FechoCaixaTotalMultiEntidadeTicket.Print(null, listaresultados);
                        }
                        frmMensagem.Run(
                          MioResources.Processamento,
                          MioResources.FechoCaixaEfectuado);
                        Close();
                    }
                    else
                        frmMensagem.Run(MioResources.Aviso, resultado.ToString());
                }
                else
                {
                    // Applies only in Modos.Caixa. The user counts the cash, then picks the amount
                    // to keep. The imprimir flag is cleared here.
                    if (MioApplication.SIGE.POS.Params.FechoCaixaIdentificar && frmMain.Mode == Modos.Caixa)
                    {
                        imprimir = false;
                        listanumerario = frmFechoCaixaIdentificar.Run();
                        if (listanumerario == null)
                        {
                            panelBots.Enabled = true;
                            return;
                        }

                        // A negative value means the user backed out, so the attempt counter is
                        // reset and the close is abandoned.
                        levantar = frmFechoCaixaLevantamento.Run(listanumerario);
                        if (levantar < 0)
                        {
                            frmMain.NumeroTentativas = 0;
                            panelBots.Enabled = true;
                            return;
                        }
                        // Turns the amount to keep into the amount to withdraw. With Saldo 200 and
                        // 50 kept, levantar becomes 150, and FecharCaixa then computes 200 - 150 =
                        // 50 remaining.
                        levantar = MioApplication.SIGE.Params.Caixa.Saldo - levantar;
                    }
                    else if (MioApplication.SIGE.POS.Params.FechoCaixaFundoCaixa && frmMain.Mode == Modos.Caixa)
                    {
                        // Float-only variant with no cash count. A negative value is reported as
                        // exceeding the caixa value and aborts the close.
                        levantar = frmFechoCaixaLevantamento.Run();
                        if (levantar < 0)
                        {
                            frmMensagem.Run(MioResources.Aviso, MioResources.Valor_superior_ao_valor_de_caixa);
                            frmMain.NumeroTentativas = 0;
                            panelBots.Enabled = true;
                            return;
                        }
                        levantar = MioApplication.SIGE.Params.Caixa.Saldo - levantar;
                    }
                    else
                    {
                        // Any other configuration withdraws everything, which leaves zero in the
                        // caixa.
                        levantar_tudo = true;
                    }

                    if (levantar_tudo)
                        levantar = MioApplication.SIGE.Params.Caixa.Saldo;

                    // listanumerario is non-null only when the identification branch ran.
                    resultado = FecharCaixa(levantar, listanumerario, safebag);

                    if (resultado.Ok)
                    {
                        // The attempt counter on frmMain is reset on success, as on each early
                        // abort above.
                        frmMain.NumeroTentativas = 0;
                        frmMensagem.Run(
                             MioResources.Processamento,
                             MioResources.FechoCaixaEfectuado);
                        FechoCaixa fc = resultado.FechoCaixa;
                        // The print question comes only after a successful close. Its answer does
                        // not affect the close itself.
                        if (frmMensagem.Run(
                            MioResources.Imprimir,
                            MioResources.Imprimir_o_fecho_de_caixa_,
                            frmMensagem.Tipos.YesNo) == DialogResult.Yes)
                            FechoCaixaTotalTicket.Print(null, fc, listanumerario, frmMain.Mode == Modos.Restaurante);

                        // After Close, execution still reaches the line that re-enables panelBots
                        // at the end of the confirmed branch.
                        Close();
                    }
                    else
                        frmMensagem.Run(MioResources.Aviso, resultado.ToString());
                }

                panelBots.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the touch keyboard as a dialog in the form's back color. Only an OK result returns
        /// the typed text. Any other result returns an empty string.
        /// </summary>
        private string GetSafebagNumber()
        {
            QuabeLor.Forms.NewForms.ToutchInterface.Keyboard k = new QuabeLor.Forms.NewForms.ToutchInterface.Keyboard(QuabeLor.Strings.MioResources.Safebag_Number);
            DialogResult dret = Dialog.ShowControl(k, this.BackColor);
            if (dret == DialogResult.OK)
            {
                return k.ValorStr;
            }
            else
                return "";                        
        }

        /// <summary>
        /// The dialog is seeded with the current balance, and FechoCaixa.ExecutaAbertura receives
        /// Saldo minus the chosen value. For example, Saldo 100 and a value of 30 give 70.
        /// </summary>
        private FechoCaixaResult AbrirCaixa()
        {
            Result<decimal> r = frmFechoCaixaLevantamento.Run(MioApplication.SIGE.Params.Caixa.Saldo);
            // A cancelled or invalid entry becomes an UnavailableValue result without calling the
            // business layer, so the caller shows a warning.
            if (r.NotOk) return new FechoCaixaResult(FechoCaixaResult.Results.UnavailableValue);

            return FechoCaixa.ExecutaAbertura(true, MioApplication.SIGE.Params.Caixa, Sige3AppBase.Now, op, MioApplication.SIGE.Params.Caixa.Saldo - r.Value);
        }

        /// <summary>
        /// Mirrors FecharCaixaClick: it checks for a caixa, confirms, then opens either the current
        /// caixa or every entity's caixa.
        /// </summary>
        private void AbrirCaixaClick()
        {
            if (MioApplication.SIGE.Params.Caixa == null)
            {
                //Não tem caixa definida
                frmMensagem.Run(
                  MioResources.Abertura_de_caixa,
                  MioResources.Nao_tem_caixa_definida,
                  frmMensagem.Tipos.Ok);

            }
            else if (frmMensagem.Run(
                   MioResources.Abertura_de_caixa,
                   MioResources.Deseja_abrir_a_caixa_,
                   frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                FechoCaixaResult resultado = null;

                // Opens the original entity first, then every other entity with a caixa, each with
                // its own value dialog. Only the original entity's result is used below.
                if (MioApplication.SIGE.POS.Params.FechocaixaMultiEntidade)
                {
                    QuabeLor.Business.Entidades.Entidade entidade_original = Sige3AppBase.Database.EntidadeActual;

                    resultado = AbrirCaixa();

                    foreach (QuabeLor.Business.Entidades.Entidade entidade in Sige3AppBase.Entidades)
                    {
                        if (entidade.ID == entidade_original.ID)
                            continue;
                        Sige3AppBase.MudarEntidade(entidade);
                        if (MioApplication.SIGE.Params.Caixa != null)
                        {
                            FechoCaixaResult resultado2 = AbrirCaixa();
                        }
                    }
                    // Switches the session back to the entity that was active before the loop.
                    Sige3AppBase.MudarEntidade(entidade_original);
                }
                else
                {
                    resultado = AbrirCaixa();
                }

                // On success the form closes. Otherwise the result's text is shown as a warning
                // and the form stays open.
                if (resultado.Ok)
                {
                    // Abertura de caixa efetuada.
                    frmMensagem.Run(
                         MioResources.Processamento,
                         MioResources.Abertura_de_caixa_efetuado);
                    Close();
                }
                else
                    frmMensagem.Run(MioResources.Aviso, resultado.ToString());
            }
        }

        private void ImprimirFechoClick()
        {
            frmPrint.Run();
        }

        private void FecharClick()
        {
            Close();
        }

        private void ListagemVendasClick()
        {
            frmListagemVendas.Run();
        }

        private void Fechar()
        {
            Close();
        }

        /// <summary>
        /// Attendance registration needs an access point configured in the POS parameters. Without
        /// one, an alert is shown and the form is not opened.
        /// </summary>
        private void RegistaAssiduidadeClick()
        {
            //acesso ponto configurado
            QuabeLor.Business.ControloAcessos.AcessoPonto p = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
            if (p == null)
            {
                MsgBox.GoPOS(MsgTipo.Alerta, MioResources.FaltaConfigurarPontoAcessoAssiduidade, MsgBots.Ok);
                return;
            }

            frmRegistaAssiduidade.Run();
        }

        #endregion

        #region Main

        /// <summary>
        /// Main
        /// </summary>
        internal static void Run(Utilizador utilizador)
        {
            // Saves frmMain's Active flag, clears it while this dialog is up, and restores the
            // saved value after it closes, so an already-inactive frmMain stays inactive.
            bool s = frmMain.Active;
            frmMain.Active = false;

            frmFechoCaixa form = new frmFechoCaixa(utilizador);

            form.Padding = new Padding(10);
            // Placed over the main window's desktop area at the same size.
            form.Location = frmMain.fmain.GetDesktopLocation();
            form.Size = frmMain.fmain.GetDesktopSize();

            // Timeouts are switched on for both this form and the main form before the modal loop
            // starts.
            form.TimeOutOn();
            frmMain.fmain.TimeOutOn();
            // Blocks until the dialog closes. The form is then closed and disposed here, so
            // callers need not release it.
            form.ShowDialog();
            form.Close();
            form.Dispose();
            frmMain.Active = s;
        }

        #endregion
    }
}
