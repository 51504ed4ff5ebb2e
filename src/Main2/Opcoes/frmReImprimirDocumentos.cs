/*
 * Lists recent documents of this workstation in a modal grid form and lets the operator view them,
 * reprint them when the CanReimprimir parameter allows it, or close the form. Each action button
 * pairs an action with a test method, and every action repeats its test first, so a missing
 * selection or a null document makes it do nothing. The form's own one-second timer closes it
 * after Params.Timeout counted ticks while the main form is in sale mode. The timer starts when
 * the form is shown, stops on closing, and is paused around viewing and printing.
 */
using System;
using System.Windows.Forms;

using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
  internal class frmReImprimirDocumentos : frmBaseGrid
  {
    private Timer _timerTimeout;
    /// <summary>
    /// Counts the ticks since the timer was last turned on; _timeout_Tick compares it with
    /// Params.Timeout.
    /// </summary>
    int timeout = 0;

    public frmReImprimirDocumentos()
      : base(MioResources.ReimpressaoDocumentos)
    {
      this.Shown += new EventHandler(frmReImprimirDocumentos_Shown);
      this.FormClosing += new FormClosingEventHandler(frmReImprimirDocumentos_FormClosing);
    }

    void frmReImprimirDocumentos_FormClosing(object sender, FormClosingEventArgs e)
    {
      TimeOutOff();
    }

    void frmReImprimirDocumentos_Shown(object sender, EventArgs e)
    {
      TimeOutOn();
    }

    protected override void LoadGrid()
    {
      // The query takes the database, this computer and the ReImpressaoQuisqueDocumentos
      // parameter. The first cell of each row keeps the Documento so the view and print buttons
      // can read it back.
      DocumentoList l = DocumentoList.SelectByPostoTop(
        Sige3AppBase.Database,
        Sige3AppBase.Info.Computer,
        MioApplication.SIGE.POS.Params.ReImpressaoQuisqueDocumentos);
      foreach (Documento doc in l)
        grid.Rows.Add(new object[]{
          doc,
          MioConv.DateToStr(doc.Data, string.Empty),
          doc.Descricao,
          doc.TotalComIva
        });
    }

    protected override void AddCols()
    {
      grid.AddCol(MioResources.Obj, false);
      grid.AddCol(MioResources.Data, Gridx2.Align.Center);
      grid.AddCol(MioResources.Descricao, Gridx2.Align.Left);
      grid.AddCol(MioResources.Valor, Gridx2.Align.Right);
    }

    protected override void ResizeColumns()
    {
      grid.Columns[1].Width = 80;
      grid.Columns[3].Width = 100;
    }

    protected override void AddBots()
    {
      if (MioApplication.SIGE.POS.Params.CanReimprimir)
        this.NewBotao(
          MioResources.ImprimirDocumento,
          Resources.IconPrint,
          new BotTag(botDocPrint, botDocPrintTest));

      this.NewBotao(
        MioResources.VerDocumento,
        Resources.IconDocumento,
        new BotTag(botDocView, botDocViewTest));

      this.NewBotao(
        MioResources.Fechar,
        Resources.IconOk,
        new BotTag(botOk, null));
    }

    private void botDocView()
    {
      if (!botDocViewTest()) return;
      // The timer is paused while the document view is open, so the countdown cannot close this
      // form underneath it. TimeOutOn afterwards also resets the count to zero.
      TimeOutOff();

      int position = grid.SelectedRowIndex;
      Documento doc = (Documento)grid[0, position].Value;
      frmDocumentView.Run(doc);

      TimeOutOn();
    }

    private bool botDocViewTest()
    {
      int position = grid.SelectedRowIndex;
      if (position < 0) return false;
      Documento doc = (Documento)grid[0, position].Value;
      if (doc == null) return false;
      return true;
    }

    private void botDocPrint()
    {
      if (!botDocPrintTest()) return;
      TimeOutOff();

      int position = grid.SelectedRowIndex;
      Documento doc = (Documento)grid[0, position].Value;
      frmMain.DocumentoPrint(doc, false);

      TimeOutOn();
    }

    private bool botDocPrintTest()
    {
      if (!MioApplication.SIGE.POS.Params.CanReimprimir) return false;
      int position = grid.SelectedRowIndex;
      if (position < 0) return false;
      Documento doc = (Documento)grid[0, position].Value;
      if (doc == null) return false;
      return true;
    }

    private void botOk()
    {
      this.Close();
    }

    #region Timeout

    /// <summary>
    /// The timer is created on first use, so calling TimeOutOff before the form is shown only
    /// builds a disabled timer.
    /// </summary>
    Timer timerTimeout { get { if (_timerTimeout != null) return _timerTimeout; _timerTimeout = new Timer(); _timerTimeout.Interval = 1000; _timerTimeout.Tick += new EventHandler(_timeout_Tick); return _timerTimeout; } }

    void _timeout_Tick(object sender, EventArgs e)
    {
      // Outside sale mode, ticks are ignored without resetting the count. For example, with
      // Timeout 30 the form closes on the 30th counted tick, about 30 seconds of sale mode.
      if (frmMain.Mode != Modos.Venda) return;
      timeout++;
      if (timeout < MioApplication.SIGE.POS.Params.Timeout) return;
      TimeOutOff();
      botOk();
    }

    void TimeOutOn()
    {
      timeout = 0;
      timerTimeout.Enabled = true;
    }

    void TimeOutOff()
    {
      timerTimeout.Enabled = false;
    }

    void TimeOutRestart()
    {
      timeout = 0;
    }

    #endregion

    #region Static
    
    public static void Run() 
    {
      bool ant = frmMain.Active;
      frmMain.Active = false;
      frmReImprimirDocumentos form = new frmReImprimirDocumentos();
      form.TimeOutOff();
      form.ShowDialog();
      frmMain.Active = ant;

      form.TimeOutOn();
      form.Close();
      form.Dispose();
    }

    #endregion
  }
}
