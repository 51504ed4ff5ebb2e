/*
 * Lists cash sales that still have an amount to reverse, and lets the operator print one, view it,
 * or reverse it. The grid's first column holds the Documento object itself, and every button
 * handler reads the selected row's document back from it. A reversal follows these steps: confirm;
 * optionally pick a payment mode; if a CashDro client exists, pay cash out of it; run
 * Documento.Extornar; then open the drawer and print the new document. Run shows the form modally
 * and clears frmMain.Active while the form is open.
 */
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Types.Enums2;
using QuabeLor.Business.Hardware;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.Sige3.Business;
using QuabeLor.Data.Sige3;
using System.Windows.Forms;
using QuabeLor.Types.Enums;
using QuabeLor.Hardware.Ethernets.CashDro;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class frmExtornarVD : frmBaseGrid
    {
        public frmExtornarVD() 
            : base(Strings.CalteviaResources.EstornarVendaDinheiro)
        {
        }
        protected override void AddCols()
        {
            // Column 0 stores the Documento instance, not text; botDocPrint, botExtornar and
            // botView cast grid[0, inx].Value back to Documento, so this column must stay first.
            grid.AddCol(Strings.CalteviaResources.Obj, false);
            grid.AddCol(Strings.CalteviaResources.Data, Gridx2.Align.Center);
            grid.AddCol(Strings.CalteviaResources.Documento, Gridx2.Align.Left);
            grid.AddCol(Strings.CalteviaResources.Total, Gridx2.Align.Right);
            grid.AddCol(Strings.CalteviaResources.Valor, Gridx2.Align.Right);
        }
        protected override void ResizeColumns()
        {
            // Indices follow AddCols: 1 is the date, 3 the total and 4 the amount to reverse.
            grid.Columns[1].Width = 80;
            grid.Columns[3].Width = 120;
            grid.Columns[4].Width = 120;
        }
        protected override void LoadGrid()
        {
            DocumentoList dl;
            // When ExtornarSoDoPosto is set, only documents from this computer are listed;
            // otherwise documents from every posto are listed. Both queries take the ExtornarDias
            // parameter.
            if (CalteviaApplication.SIGE.POS.Params.ExtornarSoDoPosto)
                dl = DocumentoList.SelectVDByPostoNaoExtornadas(
                    Sige3AppBase.Database,
                    Sige3AppBase.Info.Computer,
                    CalteviaApplication.SIGE.POS.Params.ExtornarDias);
            else
                dl = DocumentoList.SelectVDByNaoExtornadas(
                    Sige3AppBase.Database,
                    CalteviaApplication.SIGE.POS.Params.ExtornarDias);
            foreach (Documento d in dl)
            {
                // A document that is already fully reversed (nothing left to reverse) is skipped,
                // so every listed row has something left to refund.
                if (d.ValorAEstornar > 0)
                    grid.Rows.Add(new object[] { 
                        d, 
                        d.DataAsStr, 
                        d.Descricao, 
                        d.Totais.TotalComIvaAsStr, 
                        d.ValorAEstornarAsStr});
            }
        }
        protected override void AddBots()
        {
            // BotTag pairs the click action with an optional tester; printing uses
            // botDocPrintTest, while reversing has no tester and checks the selection itself.
            NewBotao(
                Strings.CalteviaResources.Imprimir,
                Properties.Resources.IconPrint,
                new BotTag(botDocPrint, botDocPrintTest),
                SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.Imprimir.ActionName,
                85);
            NewBotao(
                Strings.CalteviaResources.Anular_documento,
                Properties.Resources.IconExtornar,
                new BotTag(botExtornar, null),
                SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularVD.ActionName,
                85);
            NewBotao(
                Strings.CalteviaResources.VerDocumento,
                Properties.Resources.IconDocumento,
                new BotTag(botView));
            NewBotao(Strings.CalteviaResources.Fechar,
                Properties.Resources.IconOk,
                new BotTag(botOk));
        }

        void botDocPrint()
        {
            // The tester runs again here, so a click can't reprint when CanReimprimir is off or no
            // row is selected.
            if (!botDocPrintTest())
                return;
            TimeOutOff();
            int inx = grid.SelectedRowIndex;
            Documento doc = (Documento)grid[0, inx].Value;
            frmMain.DocumentoPrint(doc);
            TimeOutOn();
        }
        bool botDocPrintTest()
        {
            // Reprinting is blocked globally by CanReimprimir before any selection is looked at.
            if (!CalteviaApplication.SIGE.POS.Params.CanReimprimir)
                return false;
            int inx = grid.SelectedRowIndex;
            if (inx < 0)
                return false;
            Documento doc = (Documento)grid[0, inx].Value;
            if (doc == null)
                return false;
            return true;
        }
        void botExtornar()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0)
                return;
            // Declining the confirmation leaves the document untouched.
            if (frmMensagem.Run(Strings.CalteviaResources.Confirmacao, Strings.CalteviaResources.QuerEstornarEstaVendaDinheiro, frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                Documento doc = (Documento)grid[0, inx].Value;
                Documento docAEmitir;
                DocumentoPagamento DocPa = null;

                // A payment mode is asked for only in Normal mode with payment modes active;
                // cancelling that dialog aborts before any cash is moved.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos
                    && frmMain.Mode == SIGE.POS.Modos.Normal)
                {
                    DocPa = frmModosPagamento.Run(doc.ValorAEstornar, doc.ValorAEstornar, true);
                    if (DocPa == null)
                    {
                        return;
                    }
                }

                // Already-reversed lines are filtered out of the document's lines before the
                // machine pays out and before Extornar runs.
                doc.Linhas.FilterEstornados(doc.LinhasExtornadas);
                Result<CashDroResult> cashDroResult = new Result<CashDroResult>();
                // The cash machine pays out only when there is something to refund, a CashDro
                // client exists, and either no payment mode was chosen or the chosen one is cash
                // (Numerario).
                if (doc.ValorAEstornar > 0 && frmMain.cashDroClient != null &&
                    (DocPa == null || DocPa.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                {
                    cashDroResult = frmCashDro.Run(CashDroOperationType.GiveMoney, doc.ValorAEstornar, false);

                    // On success, the amount the machine actually handed out is recorded as the
                    // amount delivered. On failure the form is closed and nothing is refunded.
                    if (cashDroResult.Ok)
                    { if (DocPa != null) DocPa.ValorEntregue = cashDroResult.Value.Total; }
                    else { frmMensagem.Run(Strings.CalteviaResources.Erro, cashDroResult.Message); this.Close(); return; }
                }
                // The chosen payment, if any, is passed as a one-item list; docAEmitir receives
                // the document that Extornar produces, which is then printed.
                var eResult = doc.Extornar(true, out docAEmitir, true, DocPa == null ? null : DocPa.AsList());
                if (eResult.IsOk())
                {
                    // This repeats the payout conditions, and the Value check limits the log line
                    // to runs where the machine returned a result, tying its OperationID to the
                    // new document's ID.
                    if (frmMain.cashDroClient != null &&
                        cashDroResult.Value != null && (DocPa == null || DocPa.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                        frmCashDro.LogInTextFile("Finish | OperationID: " + cashDroResult.Value.OperationID + " | DocumentoID: " + docAEmitir.DocumentoID);
                    frmMain.AbrirGaveta();
                    frmMain.DocumentoPrint(docAEmitir);
                    frmMensagem.Run(Strings.CalteviaResources.Sucesso, Strings.CalteviaResources.OperacaoEfectuadaComSucesso);
                    this.Close();
                }
                else
                {
                    // On failure the form closes without opening the drawer or printing.
                    frmMensagem.Run(Strings.CalteviaResources.Erro, eResult.ErrorMsg);
                    this.Close();
                }
            }
        }
        void botView()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0)
                return;
            frmDocumentView.Run((Documento)grid[0, inx].Value);
        }
        void botOk()
        {
            this.Close();
        }
        internal static void Run()
        {
            // The previous Active value is restored afterwards rather than forced to true, so
            // nesting this dialog keeps the caller's state.
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmExtornarVD f = new frmExtornarVD();
            f.ShowDialog();
            f.Close(); f.Dispose();
            frmMain.Active = active;
        }
    }
}
