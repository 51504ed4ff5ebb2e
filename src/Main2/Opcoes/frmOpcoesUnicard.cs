/*
 * Shows a set of MioBotao buttons supplied by the caller in a full-size modal dialog, laid out in
 * a flow panel and followed by a Close button. While the dialog is open, Run moves the inactivity
 * timeout from the main form to this dialog. Afterwards it detaches every button from the panel
 * before disposing the form, so the caller's buttons are not disposed with it. The padding around
 * the panel comes from GetPadingSize, which shrinks the usable area according to how many buttons
 * there are.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
  public class frmOpcoesUnicard : frmBase
  {
    private frmOpcoesUnicard()
    {
    }

    private void InitLista(List<MioBotao> lista)
    {
      FlowLayoutPanel fbot = new FlowLayoutPanel();
      fbot.Dock = DockStyle.Fill;
      foreach (MioBotao bot in lista)
      {
        fbot.Controls.Add(bot);
      }
      // The Close button copies the size of the first button, so the list must hold at least one
      // entry.
      fbot.Controls.Add(BotFechar(lista[0].Width, lista[0].Height));
      Controls.Add(fbot);
    }

    #region Tools

    private MioBotao BotFechar(int w, int h)
    {
      MioBotao bot = new MioBotao();
      bot.Formato = MioBotao.Formatos.H1x1;
      bot.BackgroundImage = Resources.POSButtonLightBlue;
      bot.BackgroundImageLayout = ImageLayout.Stretch;
      bot.Click += new EventHandler(b_Click);
      bot.Text = MioResources.Fechar;
      bot.Icone = Resources.OpcoesMain_FecharIcon;
      bot.Width = w;
      bot.Height = h;
      return bot;
    }

    void b_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    #endregion

    #region static

    internal static void Run(List<MioBotao> lista)
    {
      bool ant = frmMain.Active;
      frmMain.Active = false;

      frmMain.fmain.TimeOutOff();

      frmOpcoesUnicard form = new frmOpcoesUnicard();
      form.Location = frmMain.fmain.GetDesktopLocation();
      form.Size = frmMain.fmain.GetDesktopSize();
      form.Padding = new Padding(GetPadingSize(lista, form.Size));
      form.InitLista(lista);
      form.TimeOutOn();
      form.ShowDialog();
      form.TimeOutOff();

      // Detaching must come before Dispose, because disposing a form also disposes the controls
      // still inside it.
      form.RemoveControls();

      frmMain.fmain.TimeOutOn();
      form.Close();
      form.Dispose();
      frmMain.Active = ant;
    }

    private void RemoveControls()
    {
      for (int i = Controls[0].Controls.Count - 1; i >= 0; i--)
      {
        Controls[0].Controls.RemoveAt(i);
      }
    }

    static int GetPadingSize(List<MioBotao> lista, Size size)
    {
      int hbot = 0; // MAX na Altura
      int wbot = 0; // MAX na Largura
      foreach (MioBotao bot in lista)
      {
        if (bot.Height > hbot) hbot = bot.Height;
        if (bot.Width > wbot) wbot = bot.Width;
      }

      // Example: an 800x600 area with 100x100 buttons gives 8 columns by 6 rows, or 48 cells. For
      // 10 buttons, each loop pass drops one row and one column (14 cells): 48 to 34 to 20 to 6.
      // ppad ends at 2, so the padding is 2*100/2 = 100 pixels on each side.
      int wbudget = size.Width / wbot;
      int hbudget = size.Height / hbot;
      int budget = wbudget * hbudget;
      int ppad = -1;
      while (budget > lista.Count)
      {
        budget -= wbudget + hbudget;
        ppad++;
      }

      return ppad * wbot / 2;
    }

    #endregion
  }
}
