/*
 * Shows a modal options menu for a user: a centered grid of action buttons on the desktop and a
 * single close button in the bottom bar. Its constructor is private, so Run creates it; Run
 * deactivates frmMain while the dialog is open and then restores the earlier state. Pos mode gets
 * five actions and every other mode three. Each action pauses the form's own Kiosk timeout while
 * its dialog or operation runs and restarts the count when it returns, and the timeout closes the
 * form through the close button's path.
 */
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Properties;
using System;
using System.Threading;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    internal class frmTipoCarregamento : frmBase
    {
        /// <summary>
        /// The user passed to Run; it is handed on to the reversal search and to the PIN change,
        /// while the statement uses frmMain.Utilizador.
        /// </summary>
        QuabeLor.Business.Utilizadores.Utilizador ut;

        /// <summary>
        /// Button grid centered in panelDesktop, separate from frmBase's bottom bar, which is
        /// private to frmBase.
        /// </summary>
        POSPanel panelBots;
        private frmTipoCarregamento(QuabeLor.Business.Utilizadores.Utilizador ut)
            : base(QuabeLor.Strings.MioResources.Opcoes)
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

        #region Init

        private void InitPanelBots()
        {
            panelBots = new POSPanel();


            // Only Pos mode gets the reversal and return-balance buttons; any other mode uses the
            // shorter set.
            if (frmMain.Mode == QuabeLor.SIGE.POS.Modos.Pos )
                InitPanelBotsPos();
            else
                InitPanelBotsKiosk();
            


            // The grid has already grown to fit its buttons, so ResizePanelBots can center it by
            // its size.
            panelDesktop.Controls.Add(panelBots);


        }

        private void InitPanelBotsPos()
        {
            
            // Each button's last string is passed as SecID and becomes its CommandKey; five
            // 85-pixel cells in row 0 make the grid 4 * 90 + 85 = 445 wide and 85 high.
            NewBotao(panelBots, 0, 0, MioResources.Extracto, Resources.IconMovimentos, new BotTag(this.ExtratoClick), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName, 85);
            NewBotao(panelBots, 1, 0, MioResources.AnularOperacoes, Resources.IconExtornar, new BotTag(this.ExtornosClick), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName, 85);
            NewBotao(panelBots, 2, 0, MioResources.Refeicoes, Resources.IconRefeicao, new BotTag(this.RefeicoesClick), SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicoes.ActionName, 85);
            NewBotao(panelBots, 3, 0, MioResources.RetornarSaldo, Resources.IconRetornarSaldo, new BotTag(this.RetornarSaldoClick), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo.ActionName, 85);
            NewBotao(panelBots, 4, 0, MioResources.AlterarPIN, Resources.IconPin, new BotTag(this.AlterarPinClick), SecurityNS.Securities.Utilizadores.PIN.ActionName, 85);
        }

        private void InitPanelBotsKiosk()
        {
            NewBotao(panelBots, 0, 0, MioResources.Extracto, Resources.IconMovimentos, new BotTag(this.ExtratoClick), SecurityNS.Securities.ComprasVendasCarregamentos.VerExtracto.ActionName, 85);
            NewBotao(panelBots, 1, 0, MioResources.Refeicoes, Resources.IconRefeicao, new BotTag(this.RefeicoesClick), SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicoes.ActionName, 85);
            NewBotao(panelBots, 2, 0, MioResources.AlterarPIN, Resources.IconPin, new BotTag(this.AlterarPinClick), SecurityNS.Securities.Utilizadores.PIN.ActionName, 85);
        }

        


        /// <summary>
        /// Centers the grid; for example, a 1004 x 663 desktop with a 445 x 85 grid gives Left 279
        /// and Top 289.
        /// </summary>
        private void ResizePanelBots()
        {
            panelBots.Left = (panelDesktop.Width - panelBots.Width) / 2;
            panelBots.Top = (panelDesktop.Height - panelBots.Height) / 2;
        }

        protected override void AddBots()
        {
            // The bar overload of NewBotao makes this button 85 x 75 in the bottom bar.
            NewBotao(MioResources.Fechar, Resources.IconCancel, new BotTag(this.FecharClick));
        }

        #endregion

        private void ExtratoClick()
        {
            // The timeout is off while the statement dialog is open, and it restarts from zero
            // when the dialog returns.
            TimeOutOff();
            frmUserDocuments.Run(frmMain.Utilizador, frmMain.Conta);
            TimeOutOn();
        }

        private void ExtornosClick()
        {
            TimeOutOff();
            // The search opens only when frmMain.ExtornarDocumentosTest returns true; the timeout
            // restarts either way.
            if (frmMain.ExtornarDocumentosTest())
            {
                frmExtornoPesquisa.Run(ut);
            }
            TimeOutOn();
        }

        private void RefeicoesClick()
        {
            TimeOutOff();
            frmMain.AnularRefeicoes();
            TimeOutOn();
        }

        /// <summary>
        /// Irá retornar o saldo do vendedor para um carregamento
        /// Selecionado pelo utilizador atraves de um popup.
        /// </summary>
        private void RetornarSaldoClick()
        {
            TimeOutOff();

            frmMain.RetornarSaldo();

            TimeOutOn();
        }

        private void AlterarPinClick()
        {
            TimeOutOff();
            frmPinChange.Run(ut);
            TimeOutOn();
        }

        /// <summary>
        /// Used by both the close button and the timeout tick.
        /// </summary>
        private void FecharClick()
        {
            TimeOutOff();
            Close();
        }


        internal static void Run(QuabeLor.Business.Utilizadores.Utilizador ut)
        {
            // frmMain.Active is cleared while the dialog is modal and then set back to its earlier
            // value, not forced to true.
            bool OldActive = frmMain.Active;
            frmMain.Active = false;

            frmTipoCarregamento frm = new frmTipoCarregamento(ut);

            // The countdown starts before ShowDialog, so in Kiosk mode the form closes after
            // Params.Timeout seconds without input.
            frm.TimeOutOn();

            frm.ShowDialog();
            frm.Close();
            frm.Dispose();

            frmMain.Active = OldActive;
        }

        /// <summary>
        /// This class's own timer, distinct from frmBase's; the private TimeOutOn, TimeOutOff and
        /// TimeOutRestart here act on it, not on the base timer.
        /// </summary>
        System.Windows.Forms.Timer _timerTimeout;

        //TimeOut
        private System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null)
                    return _timerTimeout;

                _timerTimeout = new System.Windows.Forms.Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += new EventHandler(_timeout_Tick);
                return _timerTimeout;
            }
        }

        int timeout = 0;

        void _timeout_Tick(object sender, EventArgs e)
        {
            if (frmMain.Mode != QuabeLor.SIGE.POS.Modos.Kiosk)
                return;

            timeout++;

            if (timeout < QuabeLor.Business.MioApplication.SIGE.POS.Params.Timeout)
                return;

            TimeOutOff();
            // Closes through FecharClick, the same path as the close button.
            FecharClick();
        }

        private void TimeOutOn()
        {
            timeout = 0;
            timerTimeout.Enabled = true;
        }
        private void TimeOutOff()
        {
            timerTimeout.Enabled = false;
        }
        /// <summary>
        /// Must invocke when flick sensor 
        /// </summary>
        private void TimeOutRestart()
        {
            timeout = 0;
        }
    }
}
