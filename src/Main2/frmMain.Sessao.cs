/*
 * Runs the point-of-sale session on the main form. It works out which user account is in use for
 * each entity, opens a session in a given mode and decides how it ends in SessionOk or
 * SessionCancel. It also runs two Windows Forms timers: a one-second inactivity countdown that
 * cancels a direct sale, and a 15-second check that switches the kiosk's direct-sale button. The
 * static fields _session, _conta and _contasentidades are shared by every method here. SessionOpen
 * must create _session before SessionOk, CheckModoPagamento or GetClientePublico use it. Every
 * closing path ends in SessionClose with a close mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Data;
using QuabeLor.SIGE.POS;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.ProductPages;
using System.Xml.Serialization;
using QuabeLor.SIGE3.POS.App.Main2.RightSide;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using SecurityNS;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Consumo;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Entidades;
using QuabeLor.Forms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Pos;
using QuabeLor.Types.Enums;
using QuabeLor.Business;
using QuabeLor.Business.Menus;
using QuabeLor.Forms.NewForms;
using QuabeLor.Business.Terceiros;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Business.VendasSuspensas;
using QuabeLor.Sige3.Business;
using QuabeLor.Data.Sige3;
using QuabeLor.Types;
using QuabeLor.Business.Senhas;
using QuabeLor.Business.PortalInformacao;
using QuabeLor.Print.Status;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Business.CentroCustos;
using QuabeLor.Business.Produtos;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns the account for the current entity. With more than one entity and a cache
        /// present, it looks the entity up in _contasentidades. On a miss it loads the accounts of
        /// _conta's user and takes the first one of the same Tipo, then caches it. Example: _conta
        /// is a Normal account on entity A and the user switches to entity B. The first call loads
        /// the user's accounts and caches B's Normal account, and later calls return it from the
        /// cache.
        /// </summary>
        public static QuabeLor.Business.Utilizadores.Contas.UtilizadorConta GetConta()
        {
            // With a single entity, or before SetConta has created the cache, the plain _conta is
            // returned.
            if (Sige3.Business.Sige3AppBase.Entidades.Count > 1 && _contasentidades != null)
            {
                EntidadeConta ec = _contasentidades.Find(p => p.Entidade.ID == Sige3.Business.Sige3AppBase.Database.EntidadeActual.ID);
                if (ec != null)
                    //restauração
                    return ec.Conta;
                else
                {
                    //first time for this entidade
                    //get the conta with the same tipo for this entidade
                    UtilizadorContaList ucs = new UtilizadorContaList(Sige3.Business.Sige3AppBase.Database);
                    // Relies on _conta being set, since its user and Tipo drive the lookup for the
                    // new entity.
                    ucs.SelectRowByUtilizador(_conta.refUtilizador);
                    // If the user has no account of that Tipo on this entity, nothing is cached
                    // and the method falls through to _conta.
                    UtilizadorConta ucfinal = ucs.Find(p => p.Tipo == _conta.Tipo);
                    if (ucfinal != null)
                    {
                        // Caching means the database lookup runs at most once per entity until
                        // RestartConta clears the list.
                        _contasentidades.Add(new EntidadeConta() { Entidade = Sige3.Business.Sige3AppBase.Database.EntidadeActual, Conta = ucfinal });
                        return ucfinal;
                    }
                }
            }
            return _conta;
        }

        /// <summary>
        /// Drops both the per-entity cache and the current account. Until SetConta is called again,
        /// GetConta returns null.
        /// </summary>
        public static void RestartConta()
        {
            _contasentidades = null;
            _conta = null;
        }

        public static void SetConta(QuabeLor.Business.Utilizadores.Contas.UtilizadorConta conta,bool refresh)
        {
   
            // The conta set for an entidade is cached; later calls for the same entidade replace
            // the cached entry, so GetConta returns the latest one for that entidade.
            if (Sige3.Business.Sige3AppBase.Entidades.Count > 1)
            {
                if (_contasentidades == null)
                    _contasentidades = new List<EntidadeConta>();
                EntidadeConta ec = _contasentidades.Find(p => p.Entidade.ID == Sige3.Business.Sige3AppBase.Database.EntidadeActual.ID);
                if (ec == null)
                {
                    _contasentidades.Add(new EntidadeConta() { Entidade = Sige3.Business.Sige3AppBase.Database.EntidadeActual, Conta = conta });
                }
                else
                    ec.Conta = conta;
            }
            // _conta is updated whatever the entity count, so single-entity setups use it
            // directly.
            _conta = conta;
            // Passing refresh as false lets SessionOk swap accounts while it checks balances,
            // without redrawing the panels on each swap.
            if (refresh)
                RefreshPanels2();
        }

        /// <summary>
        /// Same as SetConta(conta, true): the panels are always refreshed.
        /// </summary>
        public static void SetConta(QuabeLor.Business.Utilizadores.Contas.UtilizadorConta conta)
        {
            SetConta(conta, true);
        }

        /// <summary>
        /// The direct-sale agendas are loaded on first access and the same list is reused
        /// afterwards.
        /// </summary>
        private AgendasList ListaAgendaVD
        {
            get
            {
                if (_ListaAgendaVD != null)
                    return _ListaAgendaVD;
                _ListaAgendaVD = new AgendasList(Sige3.Business.Sige3AppBase.Database);
                _ListaAgendaVD.SelectByTipo(AgendaTipos.VendaDirecta);
                return _ListaAgendaVD;
            }
        }

        /// <summary>
        /// Created lazily with a 15-second interval. Being a Windows Forms timer, its Tick runs on
        /// the UI thread.
        /// </summary>
        private Timer timerVendaDirecta
        {
            get
            {
                if (_timerVendaDirecta != null)
                    return _timerVendaDirecta;
                _timerVendaDirecta = new Timer();
                _timerVendaDirecta.Interval = 15000;
                _timerVendaDirecta.Tick += new EventHandler(_timerVendaDirecta_Tick);
                return _timerVendaDirecta;
            }
        }

        /// <summary>
        /// The timer is disabled first so a slow check cannot overlap the next tick. It is re-armed
        /// only after a check has run. Outside Venda mode, or with no direct-sale agendas, it stays
        /// off until something enables it again.
        /// </summary>
        void _timerVendaDirecta_Tick(object sender, EventArgs e)
        {
            timerVendaDirecta.Enabled = false;
            if (Mode != Modos.Venda)
                return;
            if (ListaAgendaVD.Count == 0)
                return;
            CheckVendaDirecta();
            timerVendaDirecta.Enabled = true;
        }

        /// <summary>
        /// Does nothing without a kiosk. The printer status is refreshed first because the button
        /// depends on it.
        /// </summary>
        private void CheckVendaDirecta()
        {
            if (kiosk == null)
                return;
            CheckStatusImpressora();
            bool tmpvd = kiosk.StatusBotaoVD;
            // The button is on only when an agenda is active at the current time and the printer
            // is OK. Example: an active agenda with the printer NOTOK gives false.
            kiosk.StatusBotaoVD = ListaAgendaVD.GetBotaoActivo(Sige3.Business.Sige3AppBase.Now) && kiosk.StatusImpressora == KioskUnicard.ImpressoraStatus.OK;
            // The kiosk is redrawn only when the state changed, not on every tick.
            if (kiosk.StatusBotaoVD != tmpvd)

                kiosk.RefreshControl();
        }

        /// <summary>
        /// A one-second timer, so the timeout field counts elapsed seconds of inactivity.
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
        /// Each tick adds one second under timerlock, the lock TimeOutOn and TimeOutOff also take,
        /// so a tick after TimeOutOff sees _stop and quits. Below Params.Timeout the timer is
        /// re-armed. Example: with Timeout 60, the 60th tick fails the test and the timer is left
        /// off. The session is cancelled only in Venda mode with an open session. Otherwise the
        /// countdown simply ends.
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
                else if (Mode != Modos.Venda)
                {
                    return;
                }
                else if (_session == null)
                {
                    return;
                }
            }
            // Runs outside the lock, so SessionClose work does not hold timerlock.
            SessionCancel();
        }

        /// <summary>
        /// Restarts the countdown from zero and arms the timer.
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
        /// Sets _stop so a tick already queued returns without counting.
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
        /// Zeroes the count without taking the lock or touching the timer. The countdown starts
        /// over only if the timer is still running.
        /// </summary>
        internal void TimeOutRestart()
        {
            timeout = 0;
        }

        /// <summary>
        /// Only Venda mode changes the kiosk's printer status. With ticket printing on, the status
        /// is OK or NOTOK from the default printer. Without printing it is Escondido. In other
        /// modes the status is left as it was.
        /// </summary>
        private void CheckStatusImpressora()
        {
            if (Mode == Modos.Venda && MioApplication.SIGE.POS.Params.PrintTicket)
            {
                if (StatusPrinter.GetPrinterActive(MioApplication.SIGE.POS.Params.PrinterDefaultName))
                    kiosk.StatusImpressora = KioskUnicard.ImpressoraStatus.OK;
                else
                    kiosk.StatusImpressora = KioskUnicard.ImpressoraStatus.NOTOK;
            }
            else if (Mode == Modos.Venda)
                kiosk.StatusImpressora = KioskUnicard.ImpressoraStatus.Escondido;
        }

        /// <summary>
        /// Returns null while the main form does not exist, even if _session holds a value.
        /// </summary>
        public static PosSession Session
        {
            get
            {
                if (fmain == null)
                    return null;
                return _session;
            }
        }

        /// <summary>
        /// None when no session is open.
        /// </summary>
        public static PosSession.Modes SessionMode
        {
            get
            {
                if (_session == null)
                    return Sige3.Pos.PosSession.Modes.None;
                return _session.Mode;
            }
        }

        /// <summary>
        /// False with no session. Otherwise the session itself decides.
        /// </summary>
        public static bool SessionTotal2
        {
            get
            {
                if (Session == null)
                    return false;
                return _session.NeedTotal2();
            }
        }

        /// <summary>
        /// Resets the selling screen, hides the kiosk and starts the inactivity countdown. It then
        /// builds _session for the mode and runs the shared tail: SIGA balance, cost centre,
        /// refresh, first page and customer display. Two paths return before the tail: a missing
        /// Venda document series, and a Consumo meal already consumed by RefeitorioConsumo.
        /// </summary>
        public static void SessionOpen(Sige3.Pos.PosSession.Modes mode, object info = null)
        {
            fmain.panelRightSide.HideBackImage();
            DisplayNewSell();
            _InCorrecaoVenda = false;
            fmain.kiosk.Hide();
            Active = true;
            
            fmain.TimeOutOn();
            switch (mode)
            {
                     

                // The session is bound to the account for the current entity, from GetConta.
                case PosSession.Modes.Consumo:

                    MenuAgenda menuagenda = null;

                    _session = new PosSession(mode, GetConta());

                    if (_session != null && _session.Utilizador != null)
                    {
                        _session.UtilizadorClasse = _session.Utilizador.UtilizadorClasse;

                        if (MioApplication.SIGE.POS.Params.ModoRefeitorio)
                        {
                            RefreshUtilizador();

                            // With SIGE menus, RefeitorioConsumo decides the flow. Toraca_menu
                            // opens the menu page. Consumo_refeicao means the meal was consumed,
                            // so the session is cancelled and the tail skipped. Any other result
                            // carries on.
                            if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes == TipoRefeicoes.SIGE_Ementas)
                            {
                                ProcessoConsumoTipos processo = RefeitorioConsumo(null);
                                switch (processo)
                                {
                                    case ProcessoConsumoTipos.Toraca_menu:
                                            _pageselected = fmain.pageSelector.GetMenuEmentas();
                                            break;
                                    case ProcessoConsumoTipos.Consumo_refeicao:
                                        SessionCancel();
                                        return;
                                }
                            }
                            else
                            {
                               // Without SIGE menus, the plain meal flow may consume, swap or sell
                               // a meal.
                               RefeicaoNormalConsumo();
                            }

                           
                        }

                        // Ready portal orders are offered for every Consumo user who has a user
                        // record, in canteen mode or not.
                        EncomendasProntas();
                       
                    }


                    break;

                // Reloading and transfer share one path. The NIF dialog runs for the session user
                // before the user class is copied.
                case PosSession.Modes.Recarregamento:
                case PosSession.Modes.Transferencia:
                    _session = new PosSession(mode, GetConta());
                    frmEscolherIntroducaoNIF.Run(_session.Utilizador);
                    if (_session != null && _session.Utilizador != null)
                    {
                        _session.UtilizadorClasse = _session.Utilizador.UtilizadorClasse;
                    }
                    break;
                case PosSession.Modes.Venda:

                    // A direct sale needs two document series valid today: PedidoPagamento here
                    // and RecibosComValorUnico below. If either is missing, an error is shown, the
                    // kiosk is shown again and no session is created.
                    if (MioApplication.SIGE.Params.Serie.GetSerie(DateTime.Now, TipoConfiguracaoSerie.PedidoPagamento, null) == null)
                    {
                        frmMensagem.Run(MioResources.Erro, MioResources.FaltaConfigurarSerieDocumento);
                        fmain.kiosk.Show();
                        return;
                    }

                    if (MioApplication.SIGE.Params.Serie.GetSerie(DateTime.Now, TipoConfiguracaoSerie.RecibosComValorUnico, null) == null)
                    {
                        frmMensagem.Run(MioResources.Erro, MioResources.FaltaConfigurarSerieDocumento);
                        fmain.kiosk.Show();
                        return;
                    }

                    UtilizadorConta us = null;

                    // When card sales are disabled and a user is known, the sale is bound to that
                    // user's account. Otherwise it is an anonymous session.
                    if (MioApplication.SIGE.POS.Params.DesativaVendasPorCartao && utilizador != null)
                    {
                        _session = new PosSession(mode, utilizador.Conta);
                        if (_session != null && _session.Utilizador != null)
                        {
                            _session.UtilizadorClasse = _session.Utilizador.UtilizadorClasse;
                        }
                    }
                    else
                        _session = new PosSession(mode); 
                    break;
                case PosSession.Modes.ConstrucaoVendaSuspensa:

                    // A suspended table sale opens on the products rather than on the buttons, so
                    // no start page is kept.
                    fmain.pageSelector.HideBotoes();
                    fmain.pageSelector.ShowProdutos();
                    _pageselected = null;

                    // info must be a VendaSuspensa. The direct cast throws InvalidCastException
                    // for any other non-null type.
                    VendaSuspensa vs = (VendaSuspensa)info;
                    _session = new PosSession(mode, vs);
                    _session.SetSesaoRestaurante();

                    break;

                case PosSession.Modes.Senha:
                    fmain.pageSelector.ShowBotoes();
                    _session = new PosSession(mode);
                    // info is cast directly, so a null info gives a voucher session with no Senha.
                    _session.Senha = (Senha)info;

                    break;
                case PosSession.Modes.EntregaIncremental:
                    fmain.pageSelector.ShowBotoes();
                    
                    _session = new PosSession(mode);
                    _session.EntregaIncremental = (EntregaIncremental)info;
                    // The user class comes from the delivery's document when both exist. Otherwise
                    // it is left unset.
                    if (_session.EntregaIncremental != null && _session.EntregaIncremental.Documento != null)
                        _session.UtilizadorClasse = _session.EntregaIncremental.Documento.UtilizadorClasse;
                    break;

                case PosSession.Modes.Sessao:
                    
                    _session = new PosSession(mode);
                    
                    // For a plain session with prices per user class, the operator picks the
                    // class. A meal skips this because its class comes from the meal's document.
                    if (MioApplication.SIGE.Params.PrecoPorClasseUtilizador && !(info is Refeicao))
                    {
                        UtilizadorClasse uc = frmChooseClasses.Run();
                        _session.UtilizadorClasse = uc;
                    }

                    if (info is Refeicao)
                    {
                        Refeicao r = info as Refeicao;
                        // The booking's document supplies the user class, and then the meal goes
                        // through RefeitorioConsumo.
                        Documento d = r.GetMarcacao().GetDocumento() as Documento;
                        _session.UtilizadorClasse = Business.Utilizadores.UtilizadorClasse.Select(Sige3.Business.Sige3AppBase.Database, d.refUtilizadorClasse);

                        ProcessoConsumoTipos processo = RefeitorioConsumo(r);
                    }
                    else if (MioApplication.SIGE.POS.Params.ModoRefeitorio)
                        RefeitorioPeriodoInit();

                    break;
                case PosSession.Modes.Toraca:
                    
                    fmain.pageSelector.ShowBotoes();
                    _session = new PosSession(mode);
                    break;

            }
            // When SIGA integration is active, the user's balance is fetched and stored before the
            // panels are drawn.
            if (_session != null && _session.Utilizador != null)
            {
                if (MioApplication.SIGE.Params.Integracoes.IntegracaoSIGAActiva)
                {
               
                    IntegracaoSIGA fintsig = new IntegracaoSIGA();
                    fintsig.GetSaldoByUtilizadorEGuarda(_session.Utilizador);

                }
            }
            // The selected cost centre is applied to every session created above.
            _session.CentroCusto = CentroCustoSelected;
            RefreshUtilizador();
            RefreshPanels();
            // The page selector gets the first try at the start page, and the desktop is used only
            // if it declines.
            if (!fmain.pageSelector.SelectPaginaInicial(_pageselected, false))
                fmain.desktop.SelectPage(_pageselected);
            fmain.Display.SessionOpen(Conta);
        }

        /// <summary>
        /// Uses the first canteen set up for this computer. Nothing happens when the computer has
        /// no canteen or no period is selected. Otherwise the meals available now for the user's
        /// card are looked up. If any exist, the operator chooses to consume one, switch it, or
        /// sell meals.
        /// </summary>
        private static void RefeicaoNormalConsumo()
        {
            /*******Refeitório ******/
            RefeitorioList refeitorios = QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList.GetRefeitorioByPosto(Sige3.Business.Sige3AppBase.Info.Computer);
            if (refeitorios.Count == 0)
            {
                //não existe refeitorio no posto
            }
            else
            {
                if (PeriodoSelecionado == null)
                {
                    return;
                }

                RefeicaoList rlist = Utilizador.GetRefeicoes(_cartao).GetRefeicoesParaConsumo(refeitorios.FirstOrDefault(), PeriodoSelecionado, Sige3.Business.Sige3AppBase.Now);
                if (rlist != null && rlist.Count > 0)
                {
                    AcaoMenu acao = frmMensagemMenu.Run();
                    switch (acao)
                    {
                        // Consuming uses the product of the first available meal. A failed result
                        // is shown as a message, and the session stays open either way.
                        case AcaoMenu.ConsumoMenu:
                            // consumo da refeição
                                RefeicaoConsumoResult result = QuabeLor.Sige3.Pos.Pos.Consumir(Utilizador, refeitorios, _refeitorioPeriodo, rlist.FirstOrDefault().Produto, null);
                            
                            if (!result.IsOk())
                                frmMensagem.Run(Strings.MioResources.Refeicao, result.GetErrorMsg());
                            else
                            {
                                
                            }
                            break;
                        case AcaoMenu.TrocarMenu:
                            Desktop.Refeicoes.frmEscolheRefeicao.Run();
                            break;
                        case AcaoMenu.Venda:
                            fmain.pageSelector.SelectRefeicoes();
                            break;
                    }
                }
            
            

            }
        }

        private static void EncomendasProntas()
        {
            // Keeps only the user's orders that are Pronto and belong to this computer's delivery
            // point. If any remain and the operator agrees, the portal sales list opens filtered
            // to Pronto.
            VendaPortalEstadoList vps = VendaPortalEstadoList.SelectByUtilizador(Sige3.Business.Sige3AppBase.Database, Utilizador);
            //é para entregar neste ponto
            vps.RemoveAll(p => p.Estado != EstadoVendaPortal.Pronto || p.refPontoEntrega !=Sige3.Business.Sige3AppBase.Info.Computer.PostoDadosExtra.refPontoEntrega);
            if (vps.Count > 0)
            {
                //existem encomendas prontas a serem entregues
                //perguntar se que serem entrgues agora?
                if( frmMensagemVendaPortal.Run())
                    QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmVendasPortal.Run(Utilizador, EstadoVendaPortal.Pronto);
            }
        }

      

        /// <summary>
        /// Opens a Consumo session straight on the given user's account. Unlike SessionOpen, it
        /// skips GetConta, the canteen and order checks, the Active flag and the cost centre.
        /// </summary>
        public static void SessionOpenEntrega(QuabeLor.Business.Utilizadores.Utilizador ut)
        {
            DisplayNewSell();
            fmain.kiosk.Hide();
            fmain.TimeOutOn();
            _session = new PosSession(PosSession.Modes.Consumo, ut.Conta);
            RefreshUtilizador();
            RefreshPanels();
            if (!fmain.pageSelector.SelectPaginaInicial(_pageselected, false))
                fmain.desktop.SelectPage(_pageselected);

            fmain.Display.SessionOpen(ut.Conta);
        }

        /// <summary>
        /// Active is saved and cleared so the confirm action cannot run twice. Every path that
        /// keeps the session open restores it, either to the saved value or to true.
        /// </summary>
        public static void SessionOk()
        {
            bool saldook = false;
            bool changewantok = false;
            bool active = Active;
            Active = false;

            // Only modes not listed here pay from a user account, such as Consumo, Recarregamento
            // and Transferencia. For them the loop below checks the balance and may change
            // account.
            if (Session.Mode != Sige3.Pos.PosSession.Modes.Sessao
                && Session.Mode != Sige3.Pos.PosSession.Modes.Toraca
                && Session.Mode != Sige3.Pos.PosSession.Modes.EntregaIncremental
                && Session.Mode != Sige3.Pos.PosSession.Modes.Senha
                && Session.Mode != Sige3.Pos.PosSession.Modes.Venda
                && Session.Mode != Sige3.Pos.PosSession.Modes.ConstrucaoVendaSuspensa
                && Session.Mode != Sige3.Pos.PosSession.Modes.IntoPos)
            {
                UtilizadorConta me = Conta;
                // The loop repeats only after the operator accepts a change. Example: the
                // sub-account cannot cover the purchase, the operator accepts the normal account,
                // changewantok becomes true, and the balance is checked again on the normal
                // account. Declining ends the loop with saldook false.
                do
                {
                    
                    if (Session == null)
                    {
                        Active = active;
                        return;
                    }
                    // When the user needs purchase approval, the session is closed with Voltar
                    // unless an approving user is chosen.
                    if (Utilizador.RequerAutorizacaoCompra)
                    {
                        Session.UtilizadorAutoriza = frmUtilizadorQueAutoriza.Run();
                        if (Session.UtilizadorAutoriza == null)
                        {
                            //falta ser autorizada a compra
                            SessionClose(PosSession.CloseSessionMode.Voltar);
                            return;
                        }
                        Session.RequerAutorizacao = true;
                    }

                    saldook = Session.TemSaldoSuficiente();
                    if (saldook)
                        changewantok = false;
                    
                    //se a conta for normal e o saldo não deu sugere carregamento
                    else if (Conta.Tipo == ContaTipos.NormalForceQuabeLorMoneySign && !Session.ContaNormalSaldoOK()
                        && SecurityNS.Securities.CheckSecurity((ActionType)100000, SecurityNS.Securities.ComprasVendasCarregamentos.CarregarContas.ActionName).Ok)
                    {
                        //faz carregamento as normal
                        SetConta(utilizador.GetConta(ContaTipos.NormalForceQuabeLorMoneySign), false);
                        // The normal account is made current without a refresh before asking.
                        // Accepting runs a reload inside the session and then re-checks the
                        // balance.
                        if (MsgBox.GoPOS(MsgTipo.YesNo, MioResources.O_saldo_da_conta_e_insuficiente + "\r\n" + MioResources.Deseja_carregar_a_conta_, MsgBots.Yes | MsgBots.No) == DialogResult.Yes)
                        {
                            CarregamentoEmSeccao(false);
                            changewantok = true;
                        }
                        else
                            changewantok = false;
                    }
                    else if (!Session.ContaSubSaldoOK()
                        && QuabeLor.Applications.MioApplicationBase.PermiteTransferencia) //como não deu , vai ser usada então a conta normal, pela sub, como por default é a normal não faz nada, a não que esteja a correr uma sessão da forma de fazer a compra com outa conta que não a normall
                    {
                        if (MsgBox.GoPOS(MsgTipo.YesNo, MioResources.O_saldo_da_conta_nao_permite_efetuar_a_compra +
                            MioResources.Deseja_usar_a_conta_normal_ + " " +
                            MioResources.O_valor_sera_retirado_na_totalidade_da_conta_normal, MsgBots.Yes | MsgBots.No) == DialogResult.Yes)
                        {
                            // The whole amount is then charged to the normal account, as the
                            // message states.
                            Session.setSessionConta(utilizador.GetConta(ContaTipos.NormalForceQuabeLorMoneySign));
                            changewantok = true;
                        }
                        else
                            changewantok = false;
                    }                    
                    else
                        changewantok = false;
                } while (changewantok);


                   // If the balance still falls short, the account held before the loop is
                   // restored and the panels are refreshed.
                   if(!saldook)
                    SetConta(me);

                
            }
            else if (Session.Mode == PosSession.Modes.Venda)
            {
                // In direct sale, if the pending reloads cover the total with VAT, the sale closes
                // as a reload. Example: 10.00 pending against an 8.00 total closes as
                // OkCarregamentoVD. Otherwise the reload path runs, after a printer check on new
                // hardware.
                if (Session.TotalCarregamentoPendente >= Session.Total.TotalComIVa)
                {
                    if (MioApplication.SIGE.POS.Params.VDUtilizadorPedeDados)
                        GetClientePublico();
                    SessionClose(PosSession.CloseSessionMode.OkCarregamentoVD);

                }
                else
                {
                    if (Program.IsNewVision)
                    {
                        if (NewHardwareLayer.NewHardware.PrinterOutOfService)
                        {
                            MsgBox.GoPOS(MsgTipo.Erro, MioResources.Impressora_fora_de_servico, MsgBots.Ok);
                            SessionClose(PosSession.CloseSessionMode.Voltar);
                            return;
                        }
                    }

                    CarregamentoVendaDirecta();
                }
                return;
            }
            else if (Session.Mode == PosSession.Modes.ConstrucaoVendaSuspensa)
            {
                // A table's bill: the lines chosen are invoiced and the rest stays on the table,
                // or the bill is printed as a consultation and the table kept.
                switch (Main2.Opcoes.frmFacturarRestaurante.Run())
                {
                    // A null list means the split was cancelled. The break falls through to
                    // restoring Active, so the table stays open.
                    case Main2.Opcoes.ModosFactura.Facturar:
                        List<PosSessionProdutc> linhas = frmFacturaDividida.Run();
                        if (linhas == null) break;
                        Session.Suspender();
                        Session.FacturarParte(linhas);
                        RefreshPanels2();
                        CheckModoPagamento(PosSession.CloseSessionMode.Ok);
                        return;
                    case Main2.Opcoes.ModosFactura.Consulta:
                        Session.Suspender();
                        DocumentoPrint(Session.GetConsulta());
                        SessionClose(PosSession.CloseSessionMode.Voltar);
                        return;
                }
                Active = active;
                return;
            }

            // A voucher covers the total when the total is equal or less. Example: voucher 5.00
            // with total 5.00 closes, while 5.01 raises the alert and keeps the session open.
            if (Session.Senha != null)
            {
                if (Session.Total.Total > Session.Senha.Valor)
                {
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.SaldoInsuficiente, MsgBots.Ok);
                    Active = active;

                }
                else
                    SessionClose(PosSession.CloseSessionMode.Ok);
            }
            else if (Session.EntregaIncremental != null)
            {
                // The same rule applies against the remaining balance of the incremental delivery.
                if (Session.Total.Total > Session.EntregaIncremental.GetSaldo())
                {
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.SaldoInsuficiente, MsgBots.Ok);
                    Active = active;

                }
                else
                {

                    if (Session.Mode == PosSession.Modes.EntregaIncremental)
                    {
                        // If the customer-data dialog is cancelled, the session stays open with
                        // Active set.
                        if (!CheckClientePublico())
                        {
                            Active = true;
                            return;
                        }


                    }
                    SessionClose(PosSession.CloseSessionMode.Ok);
                }
            }

            // A stock entry has no customer to pay: it closes into the warehouse.
            else if (saldook || Session.Mode == PosSession.Modes.Toraca || Session.Mode == PosSession.Modes.IntoPos)
                SessionClose(PosSession.CloseSessionMode.Ok);
            else if (Session.Mode == Sige3.Pos.PosSession.Modes.Sessao)
            {

                // Without a user, an expense slip needs a non-empty note, and other non-internal
                // documents need customer data where CheckClientePublico asks for it. Either one
                // missing keeps the session open.
                if (utilizador == null)
                {
                    if (Session.TalaoDespesa)
                    {
                        string obs = frmTalaoDespesa.Run();
                        if (!string.IsNullOrEmpty(obs))
                        {
                            Session.Obs = obs;
                        }else
                        {
                            Active = true;
                            return;
                        }
                       
                    }else if(!Session.DocumentoInterno) 
                    {
                        if (!CheckClientePublico())
                        {
                            Active = true;
                            return;
                        }
                    }
                }

                // Expense slips close directly with no payment step. Everything else goes through
                // payment-mode selection.
                if (!Session.TalaoDespesa)
                {
                    CheckModoPagamento(PosSession.CloseSessionMode.Ok);
                }
                else
                {
                    SessionClose(PosSession.CloseSessionMode.Ok);
                    BloquearProdutos = false;
                }
            } 
            else if (!saldook && Session.Total.Valor == 0m)
                SessionClose(PosSession.CloseSessionMode.Ok);
            else
            {
                // For account modes, a zero total closes even without balance. Any other unpaid
                // total is refused and the session discarded with Voltar.
                MsgBox.GoPOS(MsgTipo.Alerta, MioResources.SaldoInsuficiente, MsgBots.Ok);
                SessionClose(PosSession.CloseSessionMode.Voltar);
            }
        }

        /// <summary>
        /// Cancelling is closing with Voltar, which the inactivity timeout also uses.
        /// </summary>
        public static void SessionCancel()
        {
            SessionClose(PosSession.CloseSessionMode.Voltar);
        }

        /// <summary>
        /// Customer data is requested here when configured, but the sale closes whether or not it
        /// was entered.
        /// </summary>
        public static void SessionOkVD()
        {
            if (MioApplication.SIGE.POS.Params.VDUtilizadorPedeDados)
                GetClientePublico();
            CheckModoPagamento(PosSession.CloseSessionMode.OkVD);
        }

        /// <summary>
        /// Locks the product buttons while payment is decided. With no lines, the session reopens.
        /// With payment modes off or a zero total, and Mode None, it closes directly. Otherwise the
        /// payment form gets the total with VAT, and a null payment cancels the session.
        /// </summary>
        static void CheckModoPagamento(PosSession.CloseSessionMode mode)
        {
            Active = false;
            BloquearProdutos = true;
            if (Session.Lines.Count > 0)
            {


                if ((!Business.MioApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos || Session.Total.TotalComIVa == 0) && Mode == Modos.None)
                {
                    SessionClose(mode);
                    BloquearProdutos = false;
                }
                else
                {
                    _session.DocumentoPagamento = frmModosPagamento.Run(Session.Total.TotalComIVa, Session.Total.TotalComIVa, true);
                    if (_session.DocumentoPagamento == null)
                        SessionCancel();
                    else
                    {
                        SessionClose(mode);
                    }
                    BloquearProdutos = false;
                }
            }
            else
            {
                Active = true;
                BloquearProdutos = false;
            }
        }

        /// <summary>
        /// When the general final customer is not used, customer data must be entered and
        /// cancelling returns false. When it is used, no data is asked for.
        /// </summary>
        static bool CheckClientePublico()
        {
            if (!MioApplication.SIGE.POS.Params.VDUsaClienteFinal)
            {
                    return GetClientePublico();
                    
            }
            return true;
        }

        /// <summary>
        /// Builds a new Terceiro from the dialog and puts it on the session. Cancelling returns
        /// false and leaves the session as it was. The postal code joins both fields with a hyphen.
        /// Example: "1000" and "001" give "1000-001".
        /// </summary>
        static bool GetClientePublico()
        {
            Terceiro t = new Terceiro(Sige3.Business.Sige3AppBase.Database);
            frmVDNovoCliente frm = new frmVDNovoCliente();
            DialogResult res = frm.ShowDialog();
            if (res == DialogResult.OK)
            {
                t.Nome = frm.nome;
                t.NIF = frm.nif;
                t.Morada = frm.morada;
                t.Localidade = frm.Localidade;
                t.CodigoPostal = frm.CodPostal + "-" + frm.CodPostal1;
                Session.t = t; if (frm.Facturar) Session.ForcaFactura = true;
                //pode estar a usar o cliente geral, mas se o esta a alterar tem que lhe ser mandada uma factura no fim

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A cancelled keypad leaves an empty NIF. The NIF is then written onto the Terceiro from
        /// Params.ClientePublico, which goes on the session. The method always returns true.
        /// </summary>
        static bool GetClienteNIF()
        {
            string nif = "";
            Numpad np = new Numpad(Numpad.NumpadType.NIF, "Introduzir Nº contribuinte");
            np.HideCancelar();
            DialogResult res = QuabeLor.Forms.NewForms.Dialog.ShowControl(np, fmain.BackColor);
            if (res == DialogResult.OK)
                nif = np.ValorStr;
            else
                nif = "";

            Terceiro t = MioApplication.SIGE.Params.ClientePublico;
            t.NIF = nif;
            Session.t = t;

            return true;
        }

    }
}
