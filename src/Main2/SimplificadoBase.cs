/*
 * Provides the shared base for POS kiosk pages. It builds square touch buttons whose BotaoTag
 * carries a click handler and an optional tester, and wires each of those buttons to one guarded
 * click handler. After a click runs, or when a tester refuses it, RunTester re-evaluates every
 * registered button's Enabled state and then calls the virtual RefreshUser. The remaining methods
 * are handlers for kiosk operations such as top-ups, balance, PIN change, meals, card association
 * and options dialogs. Most of them read the static session state on frmMain, and many wrap a
 * modal form between bz.TimeOutOff and bz.TimeOutOn.
 */
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Assiduidade;
using QuabeLor.Strings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Data.Sige3;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.ControloAcessos;
using SecurityNS;
using QuabeLor.Business;
using QuabeLor.Forms;
using NewHardwareLayer;
using QuabeLor.Print;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    /// <summary>
    /// Page base hosted by frmMain, which is kept in bz for timeout control and desktop switching.
    /// Subclasses supply Open, Close, RefreshUser and StartDesktop.
    /// </summary>
    public class SimplificadoBase : POSPanel, IPageBase
    {
        #region Form

        protected frmMain bz;


        public SimplificadoBase(frmMain _main)
        {
            bz = _main;
        }

        /// <summary>
        /// Explicit IPageBase members forward to the control's own Width and Height, so code
        /// holding the page as IPageBase resizes the actual panel.
        /// </summary>
        int IPageBase.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        int IPageBase.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        #endregion

        #region Public Virtuals

        public virtual void Open()
        {

        }

        public virtual void Close()
        {

        }

        public virtual void RefreshUser()
        {
        }

        #endregion

        #region Reusable Functions

        /// <summary>
        /// Returns true only when the file exists and Image.FromFile can load it. A missing path
        /// returns false early, and any load exception, such as for a non-image file, is caught and
        /// turned into false.
        /// </summary>
        public static bool ExistImage(string p)
        {
            try
            {
                if (!System.IO.File.Exists(p)) return false;
                Image img = Image.FromFile(p);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Protected Globals

        private int botMargin = 30;
        /// <summary>
        /// Busy flag set by bot_Click while a handler runs; any click arriving while it is true is
        /// ignored.
        /// </summary>
        protected bool _isonWork = false;
        /// <summary>
        /// Buttons handed to frmOpcoesUnicard by the options handlers.
        /// </summary>
        protected List<MioBotao> _listadebotoes;
        /// <summary>
        /// Card read but not yet associated. AssociarTester enables association only while this is
        /// non-null, and AssociarClick copies its serial onto the user's card.
        /// </summary>
        internal CartaoTemp ctemp = null;

        #endregion

        #region Buttons

        /// <summary>
        /// Every button created through NewBot or NewMainBot is appended here and enabled or
        /// disabled by RunTester. It must hold a list before the first button is created, because
        /// those methods call bots.Add directly.
        /// </summary>
        internal List<MioBotao> bots = null;

        /// <summary>
        /// Builds an unparented square button with the light-blue stretched background. The font
        /// keeps the default family, but its size comes from the width via GetTamanhoFonte.
        /// </summary>
        internal MioBotao CreateBot(string texto, Icon icon, int w, int h)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Quadrado;
            bot.Size = new Size(w, h);
            bot.BackgroundImage = Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Text = texto;
            bot.Font = new Font(bot.Font.FontFamily, GetTamanhoFonte(w));
            return bot;
        }

        /// <summary>
        /// Grows the font one point per 20 pixels of width above 100, and integer division
        /// truncates toward zero. So w=100 gives 9, w=140 gives 40/20+9=11, w=90 gives 9 because
        /// -10/20 is 0, and w=80 gives 8.
        /// </summary>
        private float GetTamanhoFonte(int w)
        {
            int t = (w - 100) / 20;
            return 9 + t;
        }

        /// <summary>
        /// Shared Click handler. The sender's Tag must be a BotaoTag or the cast throws, and a null
        /// tag or null OnClick makes the click a no-op without touching the busy flag.
        /// </summary>
        internal void bot_Click(object sender, EventArgs e)
        {
            if (_isonWork) return;
            BotaoTag t = (BotaoTag)((MioBotao)sender).Tag;
            if (t == null) return;
            if (t.OnClick == null) return;
            _isonWork = true;

            // When the tester refuses, the action is skipped but all button states are refreshed,
            // so this button becomes disabled if its tester still returns false.
            if (t.OnTester != null && !t.OnTester())
            {
                RunTester();
                _isonWork = false;
                return;
            }
            // _isonWork is cleared even when OnClick throws, so later clicks still run.
            try
            {
                t.OnClick();
                // Re-evaluates all testers after the action, because the handler may have changed
                // the user, account or card state they read; this is skipped if OnClick throws.
                RunTester();
            }
            finally
            {
                _isonWork = false;
            }
        }

        /// <summary>
        /// Tagged overload: the tag supplies the click handler and tester used by bot_Click and
        /// RunTest, and key is stored as the button's CommandKey.
        /// </summary>
        internal MioBotao NewBot(FlowLayoutPanel panelBots, string texto, Icon icon, BotaoTag tag, int tamanho, string key = "")
        {
            MioBotao bot = NewBot(panelBots, texto, icon, tamanho);
            bot.Tag = tag;
            bot.CommandKey = key;
            return bot;
        }

        /// <summary>
        /// Adds the button to the panel, then wires the click and registers it in bots.
        /// </summary>
        internal MioBotao NewBot(FlowLayoutPanel panelBots, string texto, Icon icon, int tamanho)
        {
            MioBotao bot = CreateBot(texto, icon, tamanho, tamanho);
            panelBots.Controls.Add(bot);
            bot.Click += new EventHandler(bot_Click);
            bots.Add(bot);
            return bot;
        }

        /// <summary>
        /// Same as the panel overloads, except the button is not added to any container, so the
        /// caller must place it.
        /// </summary>
        internal MioBotao NewBot(string texto, Icon icon, BotaoTag tag, int tamanho, string key = "")
        {
            MioBotao bot = NewBot(texto, icon, tamanho);
            bot.Tag = tag;
            bot.CommandKey = key;
            return bot;
        }

        internal MioBotao NewBot(string texto, Icon icon, int tamanho)
        {
            MioBotao bot = CreateBot(texto, icon, tamanho, tamanho);
            bot.Click += new EventHandler(bot_Click);
            bots.Add(bot);
            return bot;
        }

        /// <summary>
        /// Sets each registered button's Enabled to its tester's result, then calls RefreshUser.
        /// While bots is null it does nothing, RefreshUser included.
        /// </summary>
        public void RunTester()
        {
            if (bots == null) return;
            for (int i = 0; i < bots.Count; i++)
                bots[i].Enabled = RunTest(bots[i]);
            RefreshUser();
        }

        /// <summary>
        /// A null button, or a button without a tag or without a tester, is treated as enabled.
        /// </summary>
        private bool RunTest(MioBotao bot)
        {
            if (bot == null) return true;
            BotaoTag t = (BotaoTag)bot.Tag;
            if (t == null) return true;
            if (t.OnTester == null) return true;
            return t.OnTester();
        }
        #endregion

        #region Carregamento

        /// <summary>
        /// Disables the inactivity timeout while the top-up form and the pending top-up processing
        /// run. The "more operations" question is asked only when no shutdown is pending. Otherwise
        /// res stays No and the session is cancelled, as it also is when the user answers No or
        /// cancels.
        /// </summary>
        internal void CarregamentoClick()
        {
            bz.TimeOutOff();
            frmCarregamento.Run(false);
            Sige3AppBase.ProcessarCarregamentos();
            DialogResult res = DialogResult.No;
            if (frmMain.ShutdownOptions == ShutdownOptions.none)
                res = frmMensagem.RunYesOrNo(MioResources.Multioperacoes, MioResources.QuerEfectuarMaisOperacoes);
            if (res == DialogResult.No || res == DialogResult.Cancel) frmMain.SessionCancel();
            bz.TimeOutOn();
        }

        /// <summary>
        /// Top-up is offered only while a user is logged in.
        /// </summary>
        internal bool CarregamentoTester()
        {
            return frmMain.GetUtilizador() != null;
        }

        #endregion

        #region Pontos

        internal void PontosClick()
        {
            bz.TimeOutOff();
            frmContaCorrentePontos.Run(frmMain.Utilizador);
            bz.TimeOutOn();
        }

        #endregion

        #region Saldo

        internal void SaldoClick()
        {
            frmMensagem.RunSaldo(frmMain.Conta.SaldoAsStr);
        }

        internal bool SaldoTester()
        {
            return true;
        }

        #endregion

        #region Fecho

        internal void FechoClick()
        {
            frmMain.FechoCaixaClick();
        }

        internal bool FechoTester()
        {
            return true;
        }

        internal bool FecharTester()
        {
            return true;
        }

        #endregion

        #region Movimentos

        internal void MovimentosClick()
        {
            bz.TimeOutOff();
            frmUserDocuments.Run(frmMain.Utilizador, frmMain.Conta);
            bz.TimeOutOn();
        }

        internal bool MovimentosTester()
        {
            return true;
        }

        #endregion

        #region AlterarPIN

        internal void AlterarPINClick()
        {
            bz.TimeOutOff();
            frmPinChange.Run(frmMain.Utilizador);
            bz.TimeOutOn();
        }

        internal bool AlterarPINTester()
        {
            return true;
        }

        /// <summary>
        /// Meal cancellation; the matching tester allows it only when the AnularRefeicao permission
        /// check passes.
        /// </summary>
        internal void DesmarcarRefeicoesClick()
        {
            bz.TimeOutOff();
            frmMain.AnularRefeicoes();
            bz.TimeOutOn();
        }

        internal bool DesmarcarRefeicoesTester()
        {
            return Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicao).Ok;
        }

        #endregion

        #region Refeições

        /// <summary>
        /// Switches to the desktop with kiosk sales blocked; VendasClick does the same with sales
        /// unblocked.
        /// </summary>
        internal void RefeicoesClick()
        {
            bz.BloquearVendasKiosk(true);
            bz.SHowDesktop();
            frmMain.RefreshPanels();
        }

        internal bool RefeicoesTester()
        {
            return Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoes).Ok;
        }

        #endregion

        #region Cliente

        internal void VendasClick()
        {
            bz.BloquearVendasKiosk(false);
            bz.SHowDesktop();
            frmMain.RefreshPanels();
        }

        internal bool VendasTester()
        {
            return true;
        }

        #endregion

        #region Associar

        /// <summary>
        /// Replaces the logged-in user's card serial with the temporary card's serial after the
        /// user confirms. The card update and the deletion of the temporary card share one
        /// transaction: ctemp.Delete is attempted only if Update succeeded, and the commit happens
        /// only when both succeed. Any other outcome, or any exception, rolls back and shows the
        /// error message. StartDesktop runs whether or not the user confirmed.
        /// </summary>
        internal void AssociarClick()
        {
            bz.TimeOutOff();
            if (MsgBox.GoPOS(MsgTipo.Chave, MioResources.Deseja_substituir_o_cartao, MsgBots.Yes | MsgBots.No) == DialogResult.Yes)
            {
                bool res = false;
                Sige3AppBase.Database.StartTransactionIfStartedByMe(true);
                try
                {
                    // Relies on AssociarTester having kept this button disabled while ctemp is
                    // null.
                    frmMain.Utilizador.Cartao.Serial = ctemp.Serial;
                    res = frmMain.Utilizador.Cartao.Update();
                    if (res && ctemp.Delete())
                        Sige3AppBase.Database.CommitIfStartedByMe(true);
                    else
                    {
                        Sige3AppBase.Database.RollbackIfStartedByMe(true);
                        res = false;
                    }
                }
                catch
                {
                    Sige3AppBase.Database.RollbackIfStartedByMe(true);
                    res = false;
                }
                if (res)
                {
                    MsgBox.GoPOS(MsgTipo.Confirmacao, MioResources.OperacaoEfectuadaComSucesso, MsgBots.Ok);
                }
                else
                {
                    MsgBox.GoPOS(MsgTipo.Confirmacao, MioResources.OcorreuUmErroDuranteExecucaoProcesso, MsgBots.Ok);
                }
            }
            StartDesktop();
            bz.TimeOutOn();
        }

        internal bool AssociarTester()
        {
            return ctemp != null;
        }

        #endregion

        /// <summary>
        /// Hook called at the end of AssociarClick; it is empty here, so subclasses decide how to
        /// redraw their desktop.
        /// </summary>
        public virtual void StartDesktop()
        {

        }

        #region RegistaAssiduidade

        internal void RegistaAssiduidadeClick()
        {
            // Without a configured attendance access point, a warning is shown and the form is not
            // opened.
            AcessoPonto acesso = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
            if (acesso == null)
            {
                MsgBox.GoPOS(MsgTipo.Aviso, MioResources.FaltaConfigurarPontoAcessoAssiduidade, MsgBots.Ok);
                return;
            }
            frmRegistaAssiduidadeKiosk.Run();
        }

        #endregion

        #region NewMainBot
        internal MioBotao NewMainBot(FlowLayoutPanel panelMainBots, string texto, Icon icon, BotaoTag tag, int tamanho)
        {
            MioBotao bot = NewMainBot(panelMainBots, texto, icon, tamanho);
            bot.Tag = tag;
            return bot;
        }

        /// <summary>
        /// Wraps a bare click delegate in a BotaoTag with no tester, so RunTest always enables this
        /// button.
        /// </summary>
        internal MioBotao NewMainBot(FlowLayoutPanel panelMainBots, string texto, Icon icon,
            BotaoTag.Event_Click onclick, int tamanho)
        {
            MioBotao bot = NewMainBot(panelMainBots, texto, icon, tamanho);
            bot.Tag = new BotaoTag(onclick, null, null);
            return bot;
        }

        internal MioBotao NewMainBot(FlowLayoutPanel panelMainBots, string texto, Icon icon, int tamanho)
        {
            MioBotao bot = CreateBot(texto, icon, tamanho, tamanho);
            // Replaces the width-based font from CreateBot with the page's own Font, so main
            // buttons share one text size whatever their size.
            bot.Font = Font;
            bot.Click += new EventHandler(bot_Click);
            bots.Add(bot);
            panelMainBots.Controls.Add(bot);
            return bot;
        }
        #endregion

        #region OPCOES

        /// <summary>
        /// Opens the options form only when _listadebotoes is non-null and has at least one button.
        /// </summary>
        protected void OpcoesClick()
        {
            if (_listadebotoes != null)
                if (_listadebotoes.Count > 0)
                {
                    // Clears the flag that bot_Click set before calling this handler, so clicks
                    // reaching bot_Click while the options form is open are not ignored.
                    _isonWork = false;
                    frmOpcoesUnicard.Run(_listadebotoes);
                }
        }

        protected void FecharOpcoesClick()
        {
            // Unlike OpcoesClick, this runs without checking whether _listadebotoes is null or
            // empty.
            _isonWork = false;
            frmOpcoesUnicard.Run(_listadebotoes);
        }

        protected void AcessosClick()
        {
            bz.TimeOutOn();

            Utilizador user = frmMain.Utilizador;
            if (user == null)
                return;

            frmAcessos.Run(user);
        }

        /// <summary>
        /// Users of type Professor see all schedules selected by teacher; other users see their own
        /// Horario.
        /// </summary>
        protected void HorarioClick()
        {
            bz.TimeOutOn();

            Utilizador user = frmMain.Utilizador;
            if (user == null)
                return;

            if (user.IsTipo(UtilizadorTipos.Professor))
            {
                QuabeLor.Business.Utilizadores.Horarios.HorarioList hlist = QuabeLor.Business.Utilizadores.Horarios.HorarioList.SelectByProfessor(user);
                frmHorario.Run(hlist);
            }
            else
            {
                frmHorario.Run(user.Horario);
            }
        }

        protected void MensagemClick()
        {
            bz.TimeOutOn();

            Utilizador user = frmMain.Utilizador;
            if (user == null)
                return;

            frmMensagens.Run(user);
        }

        protected void PedidoDocumentoClick()
        {
            bz.TimeOutOn();

            Utilizador user = frmMain.Utilizador;
            if (user == null)
                return;

            frmRequererDocumentos.Run(user);
        }

        protected void HistoricoPedidoDocumentoClick()
        {
            bz.TimeOutOn();

            Utilizador user = frmMain.Utilizador;
            if (user == null)
                return;

            frmRequisicoesDocumentos.Run(user);
        }

        /// <summary>
        /// Edits the user's tax number in an integer numpad dialog. The page is disabled while the
        /// dialog is shown, and the value is written and saved only when the dialog returns OK.
        /// </summary>
        protected void AlterarNifClick()
        {
            bz.TimeOutOff();

            Utilizador user = frmMain.Utilizador;
            if (user == null)
                return;

            Enabled = false;
            Numpad np = new Numpad(null, Numpad.NumpadType.Int, "");
            np.SetValor(user.NContribuinte);
            DialogResult res = Dialog.ShowControl(np, BackColor);
            if (res == DialogResult.OK)
            {
                user.NContribuinte = np.ValorStr;
                user.Update();
            }            
            Enabled = true;
            bz.TimeOutOn();
        }


        /// <summary>
        /// Only flags the session for a fresh start with an entity change; the switch itself
        /// happens wherever frmMain.Session reads these flags.
        /// </summary>
        protected void MudarEntidade()
        {
            frmMain.Session.ForceNewStart = true;
            frmMain.Session.ForceChangeEntidade = true;
        }

        protected void TransferirParaContaEquitrac()
        {
            bz.TimeOutOn();
            frmCarregamentoEquitrac.Run();
        }

        protected void EncomendasOrderClick()
        {
            bz.TimeOutOn();
            frmEncomendasOrder.Run(frmMain.Utilizador, frmMain.Conta);
            // Reloads the user after the order form closes.
            frmMain.RefreshUtilizador();
        }

        protected void EncomendasOrderCancelClick()
        {
            bz.TimeOutOn();
            frmEncomendasOrderCancel.Run(frmMain.Utilizador, frmMain.Conta);
        }

        protected void FechoCaixa2()
        {
            frmMain.FechoCaixaClick();
        }

        protected void EncomendasDeliverClick()
        {
            bz.TimeOutOn();
            frmEncomendasDeliver.Run(frmMain.Utilizador, frmMain.Conta);
        }
        #endregion

        /// <summary>
        /// Cancels any purchase in progress before ending the session.
        /// </summary>
        internal void MainFechar()
        {
            frmMain.CancelCompra();
            frmMain.SessionCancel();
        }
    }
}
