/*
 * Identifies the user behind a card read and logs them in, sets the screen up for them and reports
 * layout values and permissions to the rest of the POS. lercartao runs each ConnectCardResponse
 * through a chain of checks, each of which shows a message and stops. It then passes the user to
 * UserNewPOS, UserNewKiosk or UserNewRestaurante according to Mode. The POS and kiosk paths end in
 * the static SetUtilizador, which stores the user in the shared static utilizador field, switches
 * between the desktop and the simplified kiosk page, picks an account and opens a session. The
 * static properties read the single fmain instance and return fixed fallbacks while it is null,
 * and UtilizadorIsOperador caches its answer in _isOperador, which SetUtilizador and
 * UserNewRestaurante reset.
 */
using System;
using System.Windows.Forms;

using QuabeLor.SIGE.POS;
using QuabeLor.Data.Sige3;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Business.Documentos;
using QuabeLor.Forms;
using QuabeLor.Strings;
using QuabeLor;
using QuabeLor.Forms.Containers;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business.Logs;
using QuabeLor.SIGE;
using QuabeLor.SIGE3.POS.App.Main2.PageSelector;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Main2.RightSide;
using QuabeLor.SIGE3.POS.App.Main2.RightSide.User;
using QuabeLor.Applications;
using QuabeLor.SIGE3.POS.App.ProductPages;
using System.Data.SqlClient;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using System.IO.Ports;
using QuabeLor.Business;
using QuabeLor.SIGE3.POS.App.Main2.componentes;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Config.RedeSIGE;
using System.Runtime.InteropServices.ComTypes;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.Operadores.Postos;
using QuabeLor.WebServices;
using QuabeLor.Data;
using QuabeLor.Business.Stocks;
using QuabeLor.Hardware.TPAIngenico;
using System.Media;
using QuabeLor.Business.Config.AcessosPosto;
using QuabeLor.Types.Enums;
using QuabeLor.Types.Enums2;
using SecurityNS;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMain : Form
    {
        #region Reacçao a Cartao
        /// <summary>
        /// Sets _cartao from the response: when CardBase.UserID is false it takes resp.Cartao,
        /// otherwise the user's card only if the user has exactly one active card; in any other
        /// case _cartao keeps its previous value.
        /// </summary>
        private void lercartao(ConnectCardResponse resp)
        {
            // Step counter raised after each check and written to the log on an exception, e.g.
            // "Erro a ler cartão 3" means the failure came after the inactive-card check, inside
            // the unknown-user block.
            int localparam = 0;
            if (resp == null) return;
            // The else below pairs with the inner if, so the user's card is considered only when
            // CardBase exists and UserID is true.
            if (resp.CardBase != null)
                if(resp.CardBase.UserID == false)
                    _cartao = resp.Cartao;
                else if (resp.Utilizador != null && resp.Utilizador.CartoesActivos.Count == 1)
                    _cartao = resp.Utilizador.Cartao;

            // The null-conditional operators let a card with no user or card record still be
            // logged, with empty user fields.
            if (resp.CardBase != null && !resp.CardBase.Serial.IsNullOrEmpty())
                LogPos.Add("Entrada por cartão: " + resp.CardBase.Serial + " > utilizador: " + _cartao?.Utilizador?.ProcessoAsStr + " - " + _cartao?.Utilizador?.Nome);
            try
            {
                // The screen saver is closed before any check, so even a rejected read wakes the
                // kiosk screen.
                if (Mode == Modos.Kiosk)
                {
                    global::ScreenSaver.KillScreenSaver();
                }
                localparam++;
                if (resp.CardBase != null)
                {
                    // When card session swapping is off, a card with no PIN that comes from a
                    // peripheral while this form is not active is ignored silently.
                    if (!QuabeLor.Business.MioApplication.SIGE.POS.Params.CartaoTrocaSessao && !resp.CardBase.HasSenha && (!Active && resp.periferico != null))
                        return;
                }
                localparam++;
                if (resp.Cartao != null && resp.Cartao.IsActivo == false)
                {
                    // The card's state is appended to the blocked-card message so the operator
                    // sees why it was refused.
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.CartaoBloquear + resp.Cartao.Estado.ToString(), MsgBots.Ok, 2000);
                    return;
                }
                localparam++;
                if (resp.Utilizador == null)
                {
                    // With no user found, peripheral reads of these three types are handed to the
                    // barcode handler using the card serial as the code.
                    if (resp.periferico != null && (resp.Tipo == ConnectCardResponseTipo.MifareCardWrong || resp.Tipo == ConnectCardResponseTipo.SerialTime || resp.Tipo == ConnectCardResponseTipo.Other))
                        BarCode_OnBarCodeRead(resp.CardBase.Serial);
                    else if (!MioApplication.Params.LDAPUsa)
                        MsgBox.GoPOS(MsgTipo.Alerta, MioResources.Leitura_invalida + ' ' + MioResources.TenteNovamente, MsgBots.Ok, 2000);
                    else if (Mode == Modos.Kiosk && MsgBox.GoPOS(MsgTipo.Alerta, MioResources.Cartao_desconhecido + " " + MioResources.Deseja_associar, MsgBots.Yes | MsgBots.No, 10000) == DialogResult.Yes)
                    {
                        // Registration is offered only in kiosk mode with LDAP enabled, and only
                        // if the question is answered Yes.
                        RegistarCartaoLDAP(resp.CardBase.Serial, resp.Cartao);
                    }
                    return;
                }
                localparam++;
                if (resp.Utilizador != null && resp.Utilizador.Estado == UtilizadorEstados.Inactivo)
                {
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.UtilizadorInvalido, MsgBots.Ok, 2000);
                    return;
                }
                localparam++;
                // The validity date is checked only for cards whose ValidadeActiva flag is set; a
                // positive CompareDates result against the current time rejects the card.
                if (resp.Cartao != null && resp.Cartao.ValidadeActiva && resp.Cartao.DataValidade.CompareDates(Sige3AppBase.Now) > 0)
                {
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.CartaoValidadeExpirada, MsgBots.Ok, 2000);
                    return;
                }
                localparam++;
                // A totally suspended user is still let through when Acessos.IsIn() reports an
                // entry already registered.
                if (resp.Utilizador != null && resp.Utilizador.IsSuspenso(UtilizadorSuspensaoTipos.Total) && resp.Utilizador.Acessos.IsIn() == false)
                {
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.UtilizadorSuspenso, MsgBots.Ok, 2000);
                    return;
                }
                localparam++;
                if (resp.Utilizador != null && resp.Utilizador.PodeUserPOS == false)
                {
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.UtilizadorSemPermissao, MsgBots.Ok, 2000);
                    return;
                }
                localparam++;
                // The other modes (canteen, enquiry, contextual, sale) identify the user as the
                // POS does.
                switch (Mode)
                {
                    case Modos.POS:
                        // resp.Manual is passed on so UserNewPOS can require the PIN only for
                        // manual identification.
                        UserNewPOS(resp.Utilizador, resp.Manual);
                        break;
                    case Modos.Kiosk:
                        UserNewKiosk(resp.Utilizador);
                        break;

                    case Modos.Restaurante:
                        UserNewRestaurante(resp.Utilizador);
                        break;
                    default:
                        UserNewPOS(resp.Utilizador, resp.Manual);
                        break;
                }
                localparam++;
            }
            catch(Exception ex)
            {
                MioApplicationBase.Log("Erro a ler cartão " + localparam);
                MioApplicationBase.Log(ex);
            }
        }

        /// <summary>
        /// Links a card serial to a user found through LDAP: asks for the user name and password on
        /// on-screen keyboards, and cancelling either one stops with nothing changed.
        /// </summary>
        private void RegistarCartaoLDAP(String serial, Cartao cartao)
        {
            Keyboard kbNum = new Keyboard("", false, MioResources.IntroduzirNomeUtilizador);
            DialogResult dr = Dialog.ShowControl(kbNum, this.BackColor);
            if (dr != DialogResult.OK)
                return;
            String nume = kbNum.ValorStr;

            Keyboard kbPass = new Keyboard("", false, MioResources.IntroduzirPalavraPasse);
            kbPass.TextIsPassword = true;
            dr = Dialog.ShowControl(kbPass, this.BackColor);
            if (dr != DialogResult.OK)
                return;
            String pass = kbPass.ValorStr;

            Result ok = LDAP.IsAuthenticated(nume, pass);
            if (ok.Ok)
            {
                // The authenticated result's Dados is cast to long and used as the process number,
                // looked up with type 0.
                Utilizador utilizador = Utilizador.GetByProcessoTipo((long)ok.Dados,0);
                if (utilizador != null)
                {
                    Cartao c = utilizador.Cartao;
                    Cartao nc = new Cartao(Sige3AppBase.Database);
                    nc.Estado = CartaoEstados.Activo;
                    // Validity counts whole years from now, e.g. a parameter of 2 gives a card
                    // valid until the same moment two years later.
                    nc.DataValidade = Sige3AppBase.Now.AddYears(MioApplication.SIGE.POS.Params.ValidadeDeCartoesRegistadoNoQuiosque);
                    // Keeps the number of the previous card when it is non-zero, otherwise uses
                    // the user's process number, e.g. old number 0 and process 12345 gives card
                    // number 12345.
                    if (c != null && c.CardNumber != 0)
                        nc.CardNumber = c.CardNumber;
                    else
                        nc.CardNumber = utilizador.Processo;
                    nc.Tipo = QuabeLor.Business.Cartoes.CartaoTipo.Default;
                    nc.refUtilizador = utilizador.UtilizadorID;
                    // Declining the replacement returns before anything is saved, and the new card
                    // object is discarded.
                    if (c != null && !String.IsNullOrEmpty(c.Serial) && MsgBox.GoPOS(MsgTipo.Data, MioResources.Ja_tem_cartao_associado + " " + MioResources.Deseja_substituir, MsgBots.Yes | MsgBots.No, 10000) != DialogResult.Yes)
                    {
                        return;
                    }
                    // The previous card is disabled only once the user has agreed to replace it.
                    if (c != null)
                    {
                        c.Estado = CartaoEstados.Desativado;
                        c.Update();
                    }

                    // Order of saves: old card disabled, user updated, new card assigned, then
                    // serial set and saved; a failure in Atribuir returns after the old card has
                    // already been saved as disabled.
                    utilizador.Update();
                    if (nc.Atribuir(utilizador, null) == false)
                    {
                        MsgBox.GoPOS(MsgTipo.Erro, MioResources.Gravar + ": " + nc.ErrorMsg(), MsgBots.Ok, 4000);
                        return;
                    }
                    // The serial is set only after a successful assignment and is written by the
                    // following Update.
                    nc.Serial = serial;
                    if (nc.Update())
                        MsgBox.GoPOS(MsgTipo.Ok, MioResources.OperacaoEfectuadaComSucesso, MsgBots.Ok, 4000);
                    else
                        MsgBox.GoPOS(MsgTipo.Erro, MioResources.Gravar + ": " + nc.ErrorMsg(), MsgBots.Ok, 4000);
                }
                else
                {
                    // An LDAP login with no matching user record ends here, with a message to
                    // contact the services.
                    MsgBox.GoPOS(MsgTipo.Ok, MioResources.ContactarServicos, MsgBots.Ok, 4000);
                }
            }
            else
                MsgBox.GoPOS(MsgTipo.Erro, MioResources.Nao_foi_possivel_validar, MsgBots.Ok, 4000);
        }
        #endregion

        #region userNew
        /// <summary>
        /// Restaurant mode attaches the user to the suspended sale of the current session and does
        /// nothing when there is no session or no suspended sale. It skips SetUtilizador, so no
        /// access check, mandatory messages or account choice take place.
        /// </summary>
        private void UserNewRestaurante(Utilizador ut)
        {
            if (Session == null || Session.VendaSuspensa == null) return;

            // Clears the cached operator answer so UtilizadorIsOperador recomputes it for the new
            // user.
            _isOperador = null;

            utilizador = ut;
            Session.VendaSuspensa.refUtilizador = ut.UtilizadorID;
            RefreshUtilizador();
        }

        private void UserNewPOS(Utilizador ut, bool manual)
        {
            // With card swapping off, a card read while a session is open is ignored.
            if (!QuabeLor.Business.MioApplication.SIGE.POS.Params.CartaoTrocaSessao && Session != null) return;
            // The mutex and the _mutextprocessing flag make a second call that arrives while the
            // first is inside this block return at once; both are released in finally before the
            // PIN and SetUtilizador steps.
            mutexNewPOS.WaitOne();
            if (_mutextprocessing)
            {
                mutexNewPOS.ReleaseMutex();
                return;
            }
            try
            {
                _mutextprocessing = true;
               
                if (Session != null)
                {
                    // The same user reading the card again keeps the current session; this return
                    // still runs the finally block and releases the mutex.
                    if (Utilizador != null && ut != null && Utilizador.ID == ut.ID) return;
                    // SessionOk is called on the open session before the new user is set.
                    SessionOk();
                }
            }
            finally
            {
                _mutextprocessing = false;
                mutexNewPOS.ReleaseMutex();
            }

            // The PIN is asked only for manual identification with ActivaValidacaoPinPOS on; a
            // failed or cancelled PIN stops the login.
            if (manual)
            {

                if (MioApplication.SIGE.POS.Params.ActivaValidacaoPinPOS && ut != null)
                {
                    if (!frmValidacaoPIN.Run(fmain, ut))
                        return;
                }

            }

            // The entity choice may return a different Utilizador object, which is the one passed
            // on.
            if (MioApplication.Params.ForcaEscolhaEntidadePOS)
                ut = frmChooseEntidade.MudarEntidadeSeNecessario(ut);

            // Called without force, so if a user is already set this does not replace them.
            SetUtilizador(ut);
        }



        /// <summary>
        /// Kiosk login: the localUserNewActive text records the current step for the error log, and
        /// UserNewActive blocks reentrant calls while the entity, warehouse and kiosk dialogs are
        /// open.
        /// </summary>
        private void UserNewKiosk(Utilizador ut)
        {
            string localUserNewActive = "";
            try
            {
                if (UserNewActive) return;

                localUserNewActive = "antes troca";
                // With card swapping on, a read during an active session only ends that session,
                // either by closing the automatic top-up form or by closing the session as
                // swapped; no new user is set in this call.
                if (MioApplication.SIGE.POS.Params.CartaoTrocaSessao && Session != null && Active)
                {
                    if (FCarregamentoauto != null)
                        FCarregamentoauto.FecharForm();
                    else SessionClose(PosSession.CloseSessionMode.Swaped);
                    return;
                }

                localUserNewActive = "após troca";
                // Without swapping, a read is ignored while a user is logged in, and any open
                // session blocks the login.
                if (!MioApplication.SIGE.POS.Params.CartaoTrocaSessao && Utilizador != null) return;
                if (Session != null) return;
                // The guard is set before kiosk.GetUtilizador and cleared both at the end and in
                // the catch, so an exception does not leave the kiosk refusing cards.
                UserNewActive = true;

                localUserNewActive = "antes utilizador";
                ut = kiosk.GetUtilizador(ut);
                localUserNewActive = "após utilizador";

                if (ut != null)
                {
                    localUserNewActive = "novo cartao";
                    // A user whose card has no serial is asked to associate a card when
                    // PedeSerialCartao is on.
                    if (MioApplication.Params.PedeSerialCartao && ut.Cartao != null && ut.Cartao.Serial.IsNullOrEmpty())
                    {
                        frmAssociarNovoCartao.Run(ut);
                    }
                    localUserNewActive = "Escolhe entidade";
                    // The user chooses the entity only when that choice is not hidden and there is
                    // no default entity; otherwise the main entity is applied.
                    if (!MioApplication.Params.EscondeEscolhaEntidade && MioApplication.SIGE.Sistema.Params.EntidadePorDefeito == null)
                        ut = frmChooseEntidade.MudarEntidadeSeNecessario(ut);
                    else
                        Sige3AppBase.MudarEntidadeSeNecessarioPrincipal();

                    localUserNewActive = "Mudar armazem";
                    frmChooseArmazem.MudarArmazemSeNecessario(ut);
                    localUserNewActive = "Nome entidade";
                    // The entity name is shown only when more than one entity exists.
                    if (Sige3AppBase.Entidades.Count > 1)
                        SetNomeEntidade(Sige3AppBase.Database.EntidadeActual.Nome);
                }

                UserNewActive = false;

                localUserNewActive = "Processar carregamentos";
                // The user is set only if processing pending top-ups succeeds; otherwise
                // SetUtilizador(null) clears the user and restores the default warehouse.
                if (Sige3AppBase.ProcessarCarregamentos().IsOk)
                {
                    localUserNewActive = "Processar utilizador";
                    SetUtilizador(ut);
                }
                else
                {
                    localUserNewActive = "Processar não utilizador";
                    SetUtilizador(null);
                }

                localUserNewActive = "Iniciar";
                // Reads the static field set by SetUtilizador, so the kiosk screen stays visible
                // when any step cleared the user.
                if (utilizador == null)
                    kiosk.Show();
                else
                    kiosk.Hide();

                pdesktop.Visible = true;
                pdesktop.Refresh();
            }
            catch(Exception ex)
            {
                UserNewActive = false;
                MioApplicationBase.Log("Erro UserNewKiosk " + localUserNewActive);
                MioApplicationBase.Log(ex);
            }
        }
        #endregion

        #region Actividade
        /// <summary>
        /// Sai da aplicação
        /// </summary>
        internal void CloseApp()
        {
            // With no exit buttons allowed the user only sees a no-permission message.
            frmMensagem.Tipos t = GetBotoesExit();
            if (t == frmMensagem.Tipos.none)
            {
                frmMensagem.Run(MioResources.Informacao, MioResources.NaoTemPermissoesParaEfectuarEstaOperacao);
                return;
            }
            // Dialog results map to exit actions: Ignore closes the Cashlogy client and the form
            // for Windows, Abort shuts down, Retry only records the restart option, Yes minimizes,
            // and anything else cancels.
            switch (frmMensagem.Run(MioResources.Sair, "", t))
            {
                case DialogResult.Ignore: //Windows
                    ShutdownOptions = ShutdownOptions.Windows;
                    if (cashlogyConnectorClient != null)
                        cashlogyConnectorClient.Close();
                    Close();
                    break;

                case DialogResult.Abort: //logout
                    ShutdownOptions = ShutdownOptions.Shutdown;
                    Shutdown();
                    break;

                case DialogResult.Retry: //restart
                    ShutdownOptions = ShutdownOptions.Restart;
                    break;

                case DialogResult.Yes: //minimizar
                    WindowState = FormWindowState.Minimized;
                    break;
                default: //Cancelar
                    return;
            }
        }

        /// <summary>
        /// Returns none when the exit button test fails. The Windows-and-cancel set without logout
        /// is chosen only when ShutdownTest passes and LogoutTest fails; both other branches give
        /// the set with logout.
        /// </summary>
        private frmMensagem.Tipos GetBotoesExit()
        {
            if (BotaoSairTest())
            {
                if (LogoutTest() && ShutdownTest())
                {
                    return frmMensagem.Tipos.ShutdownWindowsCacelLogout;
                }
                else if (ShutdownTest())
                {
                    return frmMensagem.Tipos.ShutdownWindowsCacel;
                }
                else
                {
                    return frmMensagem.Tipos.ShutdownWindowsCacelLogout;
                }
            }
            else
                return frmMensagem.Tipos.none;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// informa se o quiosk esta ativo
        /// </summary>
        public static bool Active
        {
            get { return _active; }
            // RunTesters runs on every assignment, including one that does not change the value.
            set
            {
                _active = value;
                RunTesters();
            }
        }

        public static Modos Mode
        {
            get
            {
                // Before the main form exists the mode is reported as POS.
                if (fmain == null) return Modos.POS;
                return fmain.posMode;
            }
        }

        /// <summary>
        /// Largura da janela
        /// </summary>
        public static int MainWidth
        {
            get
            {
                if (fmain == null)
                {
                    // Before the form exists the configured width is used; in the Unicard or
                    // simplified kiosk layout the desktop panel width is used instead of the form
                    // width.
                    return MioApplication.SIGE.POS.Params.POSFormWidth;
                }
                else if (Mode == Modos.Kiosk && (Sige3AppBase.Instance.IsUnicard || MioApplication.SIGE.POS.Params.KioskModoSimplificado) && fmain.pdesktop != null)
                {
                    return fmain.pdesktop.Width;
                }
                else
                    return fmain.Width;
            }
            
        }

        /// <summary>
        /// Altura da janela
        /// </summary>
        public static int MainHeigth
        {
            get
            {
                if (fmain == null)
                {
                    // Same choice as MainWidth, applied to the height.
                    return MioApplication.SIGE.POS.Params.POSFormHeight;
                }
                else if (Mode == Modos.Kiosk && (Sige3AppBase.Instance.IsUnicard || MioApplication.SIGE.POS.Params.KioskModoSimplificado) && fmain.pdesktop != null)
                {
                    return fmain.pdesktop.Height;
                }
                else
                    return fmain.Height;
            }
  
        }

        /// <summary>
        /// Obtém o topo do painel dos botões. O valor 0 é retornado caso os painéis não tenham sido inicializados
        /// </summary>
        public static int ControlPanelBotsTop
        {
            get
            {
                if (fmain == null || fmain.panelRightSide == null) return 0;
                return fmain.panelRightSide.GetPanelBotsTop();
            }
        }

        /// <summary>
        /// Obtém o topo do painel dos totais. O valor 0 é retornado caso os painéis não tenham sido inicializados
        /// </summary>
        public static int ControlPanelTotaisTop
        {
            get
            {
                if (fmain == null || fmain.panelRightSide == null) return 0;
                return fmain.panelRightSide.GetPanelTotaisTop();
            }
        }

        /// <summary>
        /// Obtém o fim do painel dos utilizadores. O valor 0 é retornado caso os painéis não tenham sido inicializados
        /// </summary>
        public static int ControlPanelUserBottom
        {
            get
            {
                if (fmain == null || fmain.panelRightSide == null) return 0;
                return fmain.panelRightSide.GetPanelUserBottom();
            }
        }

        /// <summary>
        /// Obtém o inicio das páginas. O valor 768 é retornado caso os painéis não tenham sido inicializados
        /// </summary>
        public static int PageSelectorTop
        {
            get
            {
                // 768 stands in as the top of the page selector until it has been created.
                if (fmain == null || fmain.pageSelector == null) return 768;
                return fmain.pageSelector.Top;
            }
        }

        /// <summary>
        /// Obtém o altura do quadro informativo
        /// </summary>
        public static int StatusBarHeigth
        {
            get { return 5; }
        }

        /// <summary>
        /// Obtém a largura do painel da direita
        /// </summary>
        public static int RightSideWidth
        {
            get { return 310; }
        }

        /// <summary>
        /// Obtém a margem entre a janela e os componentes
        /// </summary>
        public static int Margin
        {
            get { return 10; }
        }

        /// <summary>
        /// Obtém painel do desktop
        /// </summary>
        internal static Desktop.Desktop PanelDesktop
        {
            get
            {
                if (fmain == null) return null;
                return fmain.desktop;
            }
        }

        public static bool Multioperacoes
        {
            get
            {
                return MioApplication.SIGE.POS.Params.Multioperacoes;
            }
        }

        public static Utilizador Utilizador
        {
            get
            {
                // Returns null while the main form is null even if the static field holds a user;
                // SetUtilizador uses GetUtilizador, which has no such check.
                if (fmain == null) return null;
                return GetUtilizador();
            }
        }
        #endregion

        #region Metodos Estaticos
        public static Utilizador GetUtilizador()
        {
            return utilizador;
        }
        #endregion

        public ISimplificadoBase KioskSimples { get; private set; }
        /// <summary>
        /// Central login and logout: a non-null user is set only when none is set or force is true,
        /// while null always clears. Each step after validation can clear the user, and later steps
        /// then run as a logout.
        /// </summary>
        public static void SetUtilizador(Utilizador ut, bool force = false)
        {
            _isOperador = null;

            // A null user resets the computer's warehouse to the default before any other test.
            if (ut == null)
                Sige3AppBase.Info.Computer.refArmazem = ArmazemDefault;

            MensagemDestinoList l = null;
           
            if (!force && ut != null && GetUtilizador() != null) return;
            // A user who fails the entry check is dropped with a message, and the whole else block
            // is skipped, so layout, account and session stay as they were.
            if (ut != null && !ValidaEntradaUtilizador(ut))
            {
                ut = null;
                MsgBox.GoPOS(MsgTipo.Ok, MioResources.OUtilizadorNaoDeuEntrada, MsgBots.Ok);
            }  
            else
            {
                utilizador = ut;    
                // A null list from the mandatory-read form clears the user; otherwise each
                // returned message is shown in turn.
                if (utilizador != null) l = RightSide.User.frmMensagemLeituraObrigatoria.Run(utilizador);
                if (l == null) utilizador = null;
                else
                {
                    for (int i = 0; i < l.Count; i++)
                        RightSide.User.frmMensagemUtilizador.Run(l[i]);
                }
                // With several entities, pages are rebuilt because the logged-in user can change
                // which entity is active.
                if (Sige3AppBase.Instance.MultiEntidade())
                {
                    fmain.pageSelector.RefreshPages();
                    fmain.pageSelector.ResizePanel();
                }


                // This test reads ut, not the field, so a user cleared by the message step still
                // selects the simplified page; the page is created on first use and later only
                // re-runs its tester.
                if (Mode == Modos.Kiosk && (Sige3AppBase.Instance.IsUnicard || MioApplication.SIGE.POS.Params.KioskModoSimplificado) && ut != null)
                {
                    if(fmain.KioskSimples == null)
                    {
                        fmain.KioskSimples = new PageKioskUnicard(fmain);
                    }
                    else
                        fmain.KioskSimples.RunTester();
                    fmain.panelRightSide.Hide();
                    fmain.pageSelector.Hide();
                    fmain.desktop.Hide();
                    fmain.KioskSimples.Show();
                } 
                else
                {
                    fmain.panelRightSide.Show();
                    fmain.pageSelector.Show();
                    if (fmain.KioskSimples != null)
                        fmain.KioskSimples.Hide();
                    fmain.desktop.Show();
                }

                #region conta
                if (utilizador != null)
                {
                    // With DesativaVendasPorCartao the user's own account is used; otherwise the
                    // user chooses one, and cancelling restarts the account.
                    if (MioApplication.SIGE.POS.Params.DesativaVendasPorCartao)
                        SetConta(utilizador.Conta, false);
                    else
                    {
                        UtilizadorConta cc = frmChooseConta.Run(utilizador);
                        if (cc != null) SetConta(cc, false);
                        else RestartConta();
                    }
                }
                else RestartConta();
                // Without an account the user is cleared and the session is not opened.
                if (_conta == null)
                    utilizador = null;
                #endregion
            
                #region paginas
                // The initial page is selected after the account so the page list reflects the
                // final user and entity.
                fmain.pageSelector.SelectPaginaInicial(_pageselected, Sige3AppBase.Instance.MultiEntidade());
                #endregion

                if (utilizador != null)
                {
                    // POS mode opens an interactive session, and kiosk mode either starts a direct
                    // sale or logs the account and entity IDs before opening a simple session.
                    if (Mode == Modos.POS)
                    {

                            SessionOpen(PosSession.Modes.Interactivo);
                    }
                    else
                    { 
                        if (MioApplication.SIGE.POS.Params.DesativaVendasPorCartao)
                            KIOSKVendaDirecta();
                        else
                        {
                        
                            MioApplicationBase.Log("SetUtilizador | totalContasEntidades: " + (_contasentidades != null ? _contasentidades.Count.ToString() : "NULL"));
                            MioApplicationBase.Log("SetUtilizador | contaID: " + (_conta != null ? _conta.ContaUtilizadorID.ToString() : "NULL") + ", entidadeID: " + (Sige3AppBase.Database.EntidadeActual != null ? Sige3AppBase.Database.EntidadeActual.ID.ToString() : "NULL"));
                            SessionOpen(PosSession.Modes.Simple);
                            
                        }
                    }
                }
                else
                {
                    // With no user left, the user display and panels are refreshed instead of
                    // opening a session.
                    RefreshUtilizador();
                    RefreshPanels();
                }
                fmain.ResumeLayout(true);
            
                // A warning appears when the selected page is a meals page and the user has no
                // canteen assigned.
                if (_pageselected != null && utilizador != null && utilizador.GetRefeitorios().Count == 0 && _pageselected.Tipo == ProductPages.Page.Tipos.refeicoes)
                    MsgBox.GoPOS(MsgTipo.Alerta, MioResources.Atencao_ + "\r\n" + MioResources.Utilizador_sem_refeitorio_atribuido_, MsgBots.Ok);
            }
        }


        /// <summary>
        /// Shows the full desktop and hides the simplified kiosk page, the same switch
        /// SetUtilizador makes for non-simplified logins, working on the static fmain.
        /// </summary>
        public void SHowDesktop()
        {
            fmain.panelRightSide.Show();
            fmain.pageSelector.Show();
            if (fmain.KioskSimples != null)
                fmain.KioskSimples.Hide();
            fmain.desktop.Show();
        }

        /// <summary>
        /// Reverse of SHowDesktop: hides the desktop panels and shows the simplified kiosk page
        /// when it exists.
        /// </summary>
        public void HideDeskTop()
        {
            fmain.panelRightSide.Hide();
            fmain.pageSelector.Hide();
            if (fmain.KioskSimples != null)
                fmain.KioskSimples.Show();
            fmain.desktop.Hide();
        }

        /// <summary>
        /// With the VerificaAcesso parameter on, a user matched by a restriction must have a
        /// registered entry (IsIn); unmatched users and all users with the parameter off pass.
        /// </summary>
        private static bool ValidaEntradaUtilizador(Utilizador ut)
        {
            if (ut == null) return false;
            if (MioApplication.SIGE.POS.Params.VerificaAcesso)
            {
                if (VerificaAcesso(ut))
                {
                    if (ut.Acessos.IsIn()) return true;
                    else
                        return false;
                }
                else
                    return true;
            }
            else return true;
        }
        /// <summary>
        /// Verifica se um utilizador tem ou não acesso a uma aplicação
        /// </summary>
        private static bool VerificaAcesso(Utilizador ut)
        {
            // Loads the restrictions for this application and station before the null check;
            // returns true only when a restriction names one of the user's groups, e.g.
            // restrictions for groups 4 and 7 and a user in group 7 gives true.
            RestricaoAcessoAplicacaoList l = new RestricaoAcessoAplicacaoList(Sige3AppBase.Database);
            l.SelectByAplicacaoPosto(Sige3AppBase.Info.Application.AplicacaoID, Sige3AppBase.Info.Computer.PostoID);

            if (ut == null) return false;
            // No restrictions gives false, which ValidaEntradaUtilizador treats as free entry.
            if (l.Count == 0)  //naõ há restricoes
                return false;
            if (ut.Grupos == null)
                return false;//se não tiver associado a pelo menos um grupo que lhe de acesso
            for (int i = 0; i < l.Count; i++)
            {
                if (ut.Grupos.IndexOfID(l[i].refUtilizadorGrupo) != -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Answers from the _isOperador cache when set. Otherwise the user must be an operator,
        /// hold the close-cash permission, and, when the operator has a station filter, be linked
        /// to this computer.
        /// </summary>
        public static bool UtilizadorIsOperador()
        {
            if (_isOperador != null) return _isOperador.Value;
            if (Utilizador == null) return false;
            if (!Utilizador.IsOperador())
            {
                _isOperador = false;
                return _isOperador.Value;
            }
            Operador o = Utilizador.Operador;
            // The security context is switched to the user's operator only for the permission
            // check and restored on both outcomes.
            Securities.AlterarOperador(o);
            if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Execute, Securities.ComprasVendasCarregamentos.Caixa.FecharCaixa.ActionName).Ok)
            {
                _isOperador = false;
                Securities.VoltarAOperadorPorDefeito();
                return _isOperador.Value;
            }
            Securities.VoltarAOperadorPorDefeito();
            if (!o.PostoFilterActive)
            {
                _isOperador = true;
                return _isOperador.Value;
            }
            OperadorPostoList l = OperadorPostoList.SelectByOperador(Sige3AppBase.Database, o);
            // With the station filter active, only an OperadorPosto whose refPosto equals this
            // computer's ID makes the user an operator here.
            foreach (OperadorPosto op in l)
            {
                if (Sige3AppBase.Info.Computer != null && op.refPosto == Sige3AppBase.Info.Computer.ID)
                {
                    _isOperador = true;
                    return _isOperador.Value;
                }
            }
            _isOperador = false;
            return _isOperador.Value;

        }

        /// <summary>
        /// Read-only access to the current account through GetConta.
        /// </summary>
        public static UtilizadorConta Conta { get { return GetConta(); } }
    }
}
