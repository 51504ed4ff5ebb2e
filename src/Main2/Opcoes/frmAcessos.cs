using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.DocumentosDefinidos;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Stocks;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.Business;
using QuabeLor.Data.Sige3;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
  /// <summary>
  /// Shows a user's access entries from one month before Sige3AppBase.Now up to now, read-only,
  /// with a close button only.
  /// </summary>
  class frmAcessos : frmBaseGrid
  {
    Utilizador ut;

    public frmAcessos(Utilizador ut)
      : base(MioResources.Acessos)
    {
      this.ut = ut;
    }

    protected override void LoadGrid()
    {
      UtilizadorAcessoBusList aclist = new UtilizadorAcessoBusList(ut.Database);
      var today = Sige3AppBase.Now;
      // The range is taken from a single Now value, so both ends refer to the same instant.
      aclist.SelectByUtilizadorDatas(ut.UtilizadorID, today.AddMonths(-1), today);
      // Column 0 holds the entry object itself, under the Obj column added first in AddCols.
      foreach (UtilizadorAcessoBus ua in aclist)
        grid.Rows.Add(new object[]{
          ua,
          ua.Data,
          ua.NomeLocal,
          ua.NomePontoAcesso,
          RespostaAcesso(ua)
        });
    }

    private string RespostaAcesso(UtilizadorAcessoBus ua)
    {
      // Any non-zero ValidacaoAcesso counts as denied. For an accepted entry, InOut 9 means exit
      // and every other value means entry.
      return ua.ValidacaoAcesso == 0
        ? (ua.InOut == 9
          ? MioResources.Saida
          : MioResources.Entrada)
        : MioResources.Negado;
    }

    /// <summary>
    /// The column order must match the object array built in LoadGrid.
    /// </summary>
    protected override void AddCols()
    {
      grid.AddCol(MioResources.Obj, false);
      grid.AddCol(MioResources.Data, Gridx2.Align.Center);
      grid.AddCol(MioResources.Local, Gridx2.Align.Left);
      grid.AddCol(MioResources.PontoAcesso, Gridx2.Align.Right);
      grid.AddCol(MioResources.Acesso, Gridx2.Align.Right);
    }

    protected override void ResizeColumns()
    {
      grid.Columns[1].Width = 100;
      grid.Columns[3].Width = 100;
      grid.Columns[4].Width = 100;
    }

    protected override void AddBots()
    {
      this.NewBotao(
        MioResources.Fechar,
        Resources.IconOk,
        new BotTag(botOk, null));
    }

    private void botOk()
    {
      this.Close();
    }

    public static void Run(Utilizador ut)
    {
      bool ant = frmMain.Active;
      frmMain.Active = false;
      frmAcessos form = new frmAcessos(ut);
      form.Padding = new Padding(10);
      form.Location = frmMain.fmain.GetDesktopLocation();
      form.Size = frmMain.fmain.GetDesktopSize();
      form.TimeOutOn();
      form.ShowDialog();
      // The earlier Active state is restored once the modal dialog returns.
      frmMain.Active = ant;
      form.Close();
      form.Dispose();
    }
  }
}
