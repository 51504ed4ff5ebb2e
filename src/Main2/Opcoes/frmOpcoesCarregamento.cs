/*
 * Shows a modal dialog asking whether a load is paid by Multibanco or by notes and coins, and
 * returns the choice. Run disables the main form, starts the timeout, shows the dialog and reads
 * Tipo once it returns. Tipo starts as Cancel, so closing the dialog or letting it time out yields
 * Cancel. In kiosk mode a one-second timer counts ticks up to the configured timeout and then
 * closes the dialog; in other modes the ticks do nothing.
 */
using System;
using System.Windows.Forms;

using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Pos;
using QuabeLor.Forms.Common;
using QuabeLor.Business.Documentos;
using QuabeLor.Strings;
using QuabeLor.SIGE.POS;

using QuabeLor.SIGE3.POS.App.Components;

using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
  class frmOpcoesCarregamento : frmBase {
    public TipoCarregamento Tipo {
      get {
        return _Tipo;
      }
    }
    /// <summary>
    /// Stays Cancel unless one of the two payment buttons is pressed.
    /// </summary>
    TipoCarregamento _Tipo = TipoCarregamento.Cancel;

    private QuabeLor.Business.Utilizadores.Utilizador ut;

    private frmOpcoesCarregamento(QuabeLor.Business.Utilizadores.Utilizador ut)
      : base(MioResources.TipoCarregamento) {
      this.ut = ut;
    }

    POSPanel panelBots;

    protected override void InitDesktop() {

      InitPanelBots();
    }

    #region PanelBots

    protected override void ResizeDesktop() {
      ResizePanelBots();
    }

    void InitPanelBots() {
      this.panelBots = new POSPanel();
      InitPanelBotsPos();

      this.panelDesktop.Controls.Add(panelBots);
    }

    void InitPanelBotsPos() {
      NewBotao(panelBots, 0, 0,
        MioResources.Multibanco, SIGE3.POS.App.Properties.Resources.Multibanco,
        new BotTag(CarregamentoMBClick)).Enabled = true;
      NewBotao(panelBots, 1, 0,
        MioResources.Notas_Moedas, SIGE3.POS.App.Properties.Resources.IconMovimentos,
        new BotTag(CarregamentoNotaClick)).Enabled = true;
    }

    void ResizePanelBots() {
      // Keeps the button panel centred whenever the desktop area is resized.
      panelBots.Left = (panelDesktop.Width - panelBots.Width) / 2;
      panelBots.Top = (panelDesktop.Height - panelBots.Height) / 2;
    }

    protected override void AddBots() {
      NewBotao(MioResources.Fechar, SIGE3.POS.App.Properties.Resources.IconCancel, new BotTag(FecharClick));
    }

    private void CarregamentoMBClick() {
      _Tipo = TipoCarregamento.MB;
      TimeOutOff();
      // Setting DialogResult is what ends the modal dialog; the timer is stopped first.
      this.DialogResult = DialogResult.OK;
    }
    private void CarregamentoNotaClick() {
      _Tipo = TipoCarregamento.Notas;
      TimeOutOff();
      this.DialogResult = DialogResult.OK;
    }
    /// <summary>
    /// Leaves _Tipo untouched, so Run returns Cancel.
    /// </summary>
    private void FecharClick() {
      TimeOutOff();
      this.Close();
    }
    #endregion


    static public TipoCarregamento Run(Utilizador ut) {
      bool Active = frmMain.Active;
      frmMain.Active = false;
      frmOpcoesCarregamento newT = new frmOpcoesCarregamento(ut);
      newT.TimeOutOn();
      newT.ShowDialog();
      // Read after ShowDialog returns and before the form is disposed.
      TipoCarregamento tipo = newT.Tipo;
      newT.Close();
      newT.Dispose();
      // Restores the main form's previous Active state rather than forcing it on.
      frmMain.Active = Active;
      return tipo;
    }

    Timer _timerTimeout;
    /// <summary>
    /// Created on first use, with the tick handler attached only once.
    /// </summary>
    Timer timerTimeout {
      get {
        if(_timerTimeout != null) return _timerTimeout;
        _timerTimeout = new Timer();
        _timerTimeout.Interval = 1000;
        _timerTimeout.Tick += new EventHandler(_timeout_Tick);
        return _timerTimeout;
      }
    }

    int timeout = 0;
    void _timeout_Tick(object sender, EventArgs e) {
      if(frmMain.Mode != Modos.kiosk) return;
      timeout++;
      // Example: with a timeout of 30, the dialog closes on the 30th tick, about thirty seconds
      // after opening.
      if(timeout < MioApplication.SIGE.POS.Params.Timeout) return;
      TimeOutOff();
      FecharClick();
    }

    void TimeOutOn() {
      timeout = 0;
      timerTimeout.Enabled = true;
    }
    void TimeOutOff() {
      timerTimeout.Enabled = false;
    }
    /// <summary>
    /// Resets the count without touching the timer, so the countdown starts over.
    /// </summary>
    void TimeOutRestart() {
      timeout = 0;
    }
  }
}
