/*
 * Shows the PlanoCC entries of a user account with running balances and lets the user view or
 * print the document linked to the selected entry. A one-second timer counts idle seconds and
 * closes the form once the count reaches POS.Params.Timeout, but it only counts while frmMain is
 * in Encomenda mode. The timer starts when the form is Shown and stops on FormClosing. View and
 * print switch it off while their own dialog runs and restart it from zero afterwards. Button
 * testers rerun on load and on selection change.
 */
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.SIGE3.POS.App.Components;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Properties;
using static QuabeLor.SIGE3.POS.App.Components.BotTag;
using QuabeLor.Business.Planos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
  internal class frmUserDocuments : frmBaseGrid
  {
    private Utilizador ut;
    private UtilizadorConta conta;
    private Timer _timerTimeout;
    /// <summary>
    /// Counts timer ticks (about seconds) since the last TimeOutOn or TimeOutRestart.
    /// </summary>
    private int timeout = 0;

    public frmUserDocuments(Utilizador ut, UtilizadorConta conta)
      : base(CalteviaResources.Documentos)
    {
      this.ut = ut;
      this.conta = conta;
      Shown += frmUserDocuments_Shown;
      FormClosing += frmUserDocuments_FormClosing;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      totalsSize = 350;
      grid.Width = Width - 20;
    }

    protected override void ChangeSelecion()
    {
      RunTesters();
    }

    private void frmUserDocuments_FormClosing(object sender, FormClosingEventArgs e)
    {
      TimeOutOff();
    }

    private void frmUserDocuments_Shown(object sender, EventArgs e)
    {
      TimeOutOn();
    }

    protected override void LoadGrid()
    {
      var docs = PlanoCCList.SelectByUtilizador(Sige3AppBase.Database, conta);
      if (conta.Tipo == ContaTipos.Consumidor)
        docs.Remove(j => j.Documento == null || j.Documento.Conta == null || j.Documento.Conta.Tipo != ContaTipos.Consumidor);
      // Balances are computed before trimming, so the remaining rows still carry balances that
      // include the older entries.
      docs.CalcularSaldos();
      // Trimming happens only above 1000 entries; then anything dated more than a year before
      // Sige3AppBase.Now is dropped.
      if (docs.Count > 1000) docs.RemoveAll(p => p.Data < Sige3AppBase.Now.AddYears(-1));
      foreach (var doc in docs)
        grid.Rows.Add(new object[] {doc, doc.DataAsStr, doc.Descricao, doc.ValorUserAsStr, doc.SaldoUserAsStr});
      RunTesters();
    }

    protected override void AddCols()
    {
      grid.AddCol(CalteviaResources.Obj, false);
      grid.AddCol(CalteviaResources.Data, Gridx2.Align.Center);
      grid.AddCol(CalteviaResources.Descricao, Gridx2.Align.Left);
      grid.AddCol(CalteviaResources.Valor, Gridx2.Align.Right);
      grid.AddCol(CalteviaResources.Saldo, Gridx2.Align.Right);
    }

    protected override void ResizeColumns()
    {
      grid.Columns[1].FillWeight = 80;
      grid.Columns[3].FillWeight = 100;
      grid.Columns[4].FillWeight = 100;
    }

    protected override void AddBots()
    {
      // The print button exists only when reprinting is allowed and is tied to the documents print
      // security action.
      if (CalteviaApplication.SIGE.POS.Params.CanReimprimir)
        NewBotao(CalteviaResources.ImprimirDocumento, Resources.IconPrint, new BotTag(botDocPrint, botDocPrintTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.Imprimir.ActionName, 85);
      NewBotao(CalteviaResources.VerDocumento, Resources.IconDocumento, new BotTag(botDocView, botDocViewTest));
      NewBotao(CalteviaResources.Fechar, Resources.IconCancel, new BotTag(botOk, null));
    }

    private void botDocView()
    {
      if (!botDocViewTest()) return;
      // The timer is paused so the form cannot time out while the document dialog is open.
      TimeOutOff();
      var ri = grid.SelectedRowIndex;
      var pcc = (PlanoCC) grid[0, ri].Value;
      // The tester only checks refDocumento, so the linked Documento can still be null here.
      if (pcc.Documento == null)
        frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.Documento_nao_disponivel, frmMensagem.Tipos.Ok, true);
      else
      {
        frmDocumentView.Run(pcc.Documento, true);
        TimeOutOn();
      }
    }

    private bool botDocViewTest()
    {
      var ri = grid.SelectedRowIndex;
      if (ri < 0) return false;
      var pcc = (PlanoCC)grid[0, ri].Value;
      if (pcc == null) return false;
      // Both testers enable their buttons only for entries that reference a document (refDocumento
      // greater than zero).
      if (pcc.refDocumento > 0)
        return true;
      return false;
    }

    private void botDocPrint()
    {
      if (!botDocPrintTest()) return;
      TimeOutOff();
      var ri = grid.SelectedRowIndex;
      var pcc = (PlanoCC) grid[0, ri].Value;
      if (pcc.Documento == null)
        frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.Documento_nao_disponivel, frmMensagem.Tipos.Ok, true);
      else
      {
        frmMain.DocumentoPrint(pcc.Documento, false);
        TimeOutOn();
      }
    }

    private bool botDocPrintTest()
    {
      var ri = grid.SelectedRowIndex;
      if (ri < 0) return false;
      var pcc = (PlanoCC)grid[0, ri].Value;
      if (pcc == null) return false;
      if (pcc.refDocumento > 0)
        return true;
      return false;
    }

    private void botOk()
    {
      Close();
    }

    private Timer timerTimeout
    {
      get
      {
        // The timer is created once on first access and reused by TimeOutOn and TimeOutOff.
        if (_timerTimeout != null) return _timerTimeout;
        _timerTimeout = new Timer
        {
          Interval = 1000
        };
        _timerTimeout.Tick += _timeout_Tick;
        return _timerTimeout;
      }
    }

    private void _timeout_Tick(object sender, EventArgs e)
    {
      // Outside Encomenda mode the counter is not advanced, so the form never times out.
      if (frmMain.Mode != global::QuabeLor.SIGE.POS.Modos.Encomenda)
        return;
      timeout++;
      // With Timeout 30, the thirtieth counted tick reaches the limit and closes the form.
      if (timeout < CalteviaApplication.SIGE.POS.Params.Timeout)
        return;
      TimeOutOff();
      botOk();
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

    private void TimeOutRestart()
    {
      // Resets the count without changing whether the timer is enabled.
      timeout = 0;
    }

    public static void Run(Utilizador ut, UtilizadorConta conta)
    {
      var active = frmMain.Active;
      frmMain.Active = false; 
      var m = new frmUserDocuments(ut, conta);
      // The timer stays off until the Shown handler enables it.
      m.TimeOutOff();
      m.Padding = new Padding(10);
      m.Location = frmMain.fmain.GetDesktopLocation();
      m.Size = frmMain.fmain.GetDesktopSize();
      m.ShowDialog();
      // Restores the Active value saved before the dialog was shown.
      frmMain.Active = active;
      m.TimeOutOn();
      m.Close();
      m.Dispose();
    }
  }
}
