/*
 * Takes payment for a direct sale and turns the amount delivered into a VendaDirectaResult. Run
 * makes sure a money session exists, which SessionCreate provides only in kiosk mode. In kiosk
 * mode it runs the automatic loading screen for the sale total. It then compares the amount
 * delivered with the total: a full payment closes the session and returns OK, a short payment
 * either cancels the sale or returns to the list, and a zero amount cancels. frmMain.Active stays
 * false while this runs and is set back to true on the exits after payment.
 */
using System.Windows.Forms;

using QuabeLor.Sige3.Pos;

using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Hardware.Money;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Strings;
using QuabeLor.Sige3.Business;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using System.Diagnostics;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
  class frmCarregamentoVendaDirecta {
    public static VendaDirectaResult Run(PosSession possession) {
      Debug.WriteLine("frmCarregamentoVendaDirecta.Run");

      bool Active = frmMain.Active;
      frmMain.Active = false;
      DocumentoPagamento documentopagamento = new DocumentoPagamento(Sige3AppBase.Database);
      // A missing session is created here; SessionCreate returns null outside kiosk mode, so the
      // check that follows ends the sale with CancelarVD in that case.
      if(frmMain.Session.MoneySession == null) {
        Debug.WriteLine("frmCarregamentoVendaDirecta.Sessão null");
        frmMain.Session.MoneySession = SessionCreate();
      }

      Debug.WriteLine("frmCarregamentoVendaDirecta.CriarSessão");
      if(frmMain.Session.MoneySession == null) {
        Debug.WriteLine("frmCarregamentoVendaDirecta.CriarSessão null");
        return new VendaDirectaResult(VendaDirectaResult.Result.CancelarVD);
      }

      // Only kiosk mode collects money here; in other modes the document created above is kept.
      switch(frmMain.Mode) {
        case Modos.kiosk: {
            Debug.WriteLine("frmCarregamentoVendaDirecta.Mode Kiosk");
            documentopagamento = frmCarregamentoAutomatico.Run(frmMain.Session.MoneySession
              , possession.Total.TotalComIVa, MioResources.Pagamento, null);
            frmMain.FCarregamentoauto = null;
  }
          break;
      }
      // The loading screen may return null, so a fresh document takes its place and ValorEntregue
      // can still be read below.
      if(documentopagamento == null) documentopagamento = new DocumentoPagamento(Sige3AppBase.Database);
      if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "valor=" + documentopagamento.ValorEntregue.ToString());
      Debug.WriteLine("frmCarregamentoVendaDirecta Total=" + documentopagamento.ValorEntregue.ToString());
      // Nothing delivered: the session's loaded total is reversed and the sale is cancelled.
      if(documentopagamento.ValorEntregue == 0) {
        if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "total is 0");
        Debug.WriteLine("frmCarregamentoVendaDirecta Total is 0");
        SessionCancel(frmMain.Session.MoneySession);
        frmMain.Active = true;
        return new VendaDirectaResult(VendaDirectaResult.Result.CancelarVD);
      }
      // Outside NewVision, the session's own running total overrides the amount on the document;
      // under NewVision the document's value stands.
      if(frmMain.Session.MoneySession != null && !Program.IsNewVision) documentopagamento.ValorEntregue = frmMain.Session.MoneySession.GetTotal();

      // Cleared on every path past this point; only the return-to-list branch sets it back to
      // true.
      frmMain.Session.ForceNewStart = false;
      possession.TotalCarregamentoPendente = documentopagamento.ValorEntregue;

      if(possession.TotalCarregamentoPendente > 0) {
        // Example: with a total of 10.00, a delivery of 10.00 or 12.00 takes this branch and 8.00
        // takes the else branch.
        if(possession.Total != null && possession.TotalCarregamentoPendente >= possession.Total.TotalComIVa) {
          if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "possession.TotalCarregamentoPendente >= possession.Total.TotalComIVa");
          if(documentopagamento.Modo != null)  frmMain.Session.DocumentoPagamento = documentopagamento;
          // Records the sale as a negative event for the amount delivered, then updates the
          // session.
          SessionClose(frmMain.Session.MoneySession, documentopagamento.ValorEntregue);
          frmMain.Active = true;
          return new VendaDirectaResult(VendaDirectaResult.Result.OK);
        }
        else {
          if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "possession.TotalCarregamentoPendente < possession.Total.TotalComIVa");
          // NewVision cancels a short payment without asking; otherwise the operator confirms, and
          // a No answer returns to the product list.
          if(Program.IsNewVision || frmMensagem.RunYesOrNo(MioResources.Confirmacao, MioResources.Deseja_cancelar_a_venda_) == DialogResult.Yes) {
            // The partial payment document is kept on the session only when a pending amount
            // exists and the document has a mode.
            if(frmMain.Session.TotalCarregamentoPendente > 0 && documentopagamento.Modo != null) frmMain.Session.DocumentoPagamento = documentopagamento;
            if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "SessionCancel(frmMain.Session.MoneySession)");
            SessionCancel(frmMain.Session.MoneySession);
            frmMain.Active = true;
            return new VendaDirectaResult(VendaDirectaResult.Result.CancelarVD);
          }
          else {
            frmMain.Session.ForceNewStart = true;
            frmMain.Active = true;
            if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "VendaDirectaResult.Result.VoltarLista");
            return new VendaDirectaResult(VendaDirectaResult.Result.VoltarLista);
          }
        }
      }
      else {
        if(Program.IsNewVision) NewHardwareLayer.NewHardware.Log("frmCarregamentoVendaDirecta.Run", "possession.TotalCarregamentoPendente <= 0");
        SessionCancel(frmMain.Session.MoneySession);
        frmMain.Active = true;
        return new VendaDirectaResult(VendaDirectaResult.Result.CancelarVD);
      }
    }

    /// <summary>
    /// Logs the session's current total as a test event, with no amount attached.
    /// </summary>
    static void SessionTest(MoneySession session) {
      if(session == null) return;
      MoneySession.AddEvent(session.ID, MioResources.Teste + " " + MioConv.ToStr(session.GetTotal()));
    }

    static void SessionCancel(MoneySession session) {
      if(session == null) return;
      // The event carries the negative of the loaded total, reversing everything taken in this
      // session.
      MoneySession.AddEvent(session.ID, MioResources.CarregamentoCancelado + " " + MioConv.ToStr(session.GetTotal()), -session.GetTotal());
    }

    static void SessionClose(MoneySession session, decimal valor) {
      if(session == null) return;
      MoneySession.AddEvent(session.ID, MioResources.VendaDirecta, -valor);
      session.Update();
    }

    static MoneySession SessionCreate() {
      // Returns null outside kiosk mode, which makes Run cancel.
      if(frmMain.Mode != Modos.kiosk) return null;
      return MoneySession.Create(frmMain.GetUtilizador(), frmMain.GetConta());
    }
  }
}
