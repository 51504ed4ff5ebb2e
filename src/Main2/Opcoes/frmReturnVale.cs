/*
 * Lists the documents returned by DocumentoList.SelectValesNaoExtornados in a grid and lets the
 * user reverse (Extornar) the selected one, printing the resulting document. The reverse button's
 * tester runs on load and on every selection change, so it is enabled only while a row is selected
 * and the current caixa's Saldo covers that row's Total. Run shows the form modally over the main
 * desktop area and clears frmMain.Active meanwhile.
 */
using QuabeLor.SIGE3.POS.App.Components;
using System.Windows.Forms;
using QuabeLor.Business.Documentos;
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.SIGE3.POS.App.Properties;
using static QuabeLor.SIGE3.POS.App.Components.BotTag;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Planos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
  internal class frmReturnVale : frmBaseGrid
  {
    public frmReturnVale()
      : base(CalteviaResources.PagamentoVales)
    {
    }

    protected override void AddCols()
    {
      // Column 0 stores the Documento object itself, and botTester and botExtornar cast grid[0,
      // row] back to it.
      grid.AddCol(CalteviaResources.Obj, false);
      grid.AddCol(CalteviaResources.Data, Gridx2.Align.Center);
      grid.AddCol(CalteviaResources.Documento, Gridx2.Align.Left);
      grid.AddCol(CalteviaResources.Total, Gridx2.Align.Right);
    }

    protected override void ResizeColumns()
    {
      // Indices include the object column, so 1 is Data and 3 is Total.
      grid.Columns[1].Width = 80;
      grid.Columns[3].Width = 120;
    }

    protected override void LoadGrid()
    {
      var docs = DocumentoList.SelectValesNaoExtornados(Sige3.Business.Sige3AppBase.Database);
      foreach (var d in docs)
        grid.Rows.Add(new object[]{d, d.DataAsStr, d.Descricao, d.Total.MoneyToStr()});
      // Testers run after the rows exist so the buttons match the initial selection.
      RunTesters();
    }

    protected override void AddBots()
    {
      NewBotao(CalteviaResources.Anular_documento, Resources.IconExtornar, new BotTag(botExtornar, botTester));
      NewBotao(CalteviaResources.Fechar, Resources.IconOk, new BotTag(botOk, null));
    }

    protected override void ChangeSelecion()
    {
      RunTesters();
    }

    private bool botTester()
    {
      var ri = grid.SelectedRowIndex;
      if (ri < 0)
        return false;
      var doc = (Documento) grid[0, ri].Value;
      // With a Saldo of 50 and a Total of 60 this returns false, and it also returns false when no
      // caixa is set.
      return CalteviaApplication.SIGE.Params.Caixa != null && CalteviaApplication.SIGE.Params.Caixa.Saldo >= doc.Total;
    }

    private void botExtornar()
    {
      var ri = grid.SelectedRowIndex;
      if (ri < 0)
        return;

      if (frmMensagem.Run(CalteviaResources.Confirmacao, CalteviaResources.QuerPagarEsteVale, frmMensagem.Tipos.YesNo) == DialogResult.Yes)
      {
        var doc = (Documento) grid[0, ri].Value;
        Documento docRes;
        // On success docRes holds the document produced by the reversal, which is printed next.
        var rest = doc.Extornar(true, out docRes, true);
        if (rest.IsOk())
        {
          frmMain.DocumentoPrint(docRes);
          Close();
        }
        else
        {
          frmMensagem.Run(CalteviaResources.Erro, rest.ErrorMsg);
          // Both outcomes close the form, so the grid is never reloaded after an attempt.
          Close();
        }
      }
    }

    private void botOk()
    {
      Close();
    }

    public static void Run()
    {
      var active = frmMain.Active;
      // The previous Active value is kept and restored after the modal dialog returns.
      frmMain.Active = false; 
      var m = new frmReturnVale {Padding = new Padding(10)};
      m.Location = frmMain.fmain.GetDesktopLocation();
      m.Size = frmMain.fmain.GetDesktopSize();
      m.ShowDialog();
      m.Close();
      m.Dispose();
      frmMain.Active = active;
    }
  }
}
