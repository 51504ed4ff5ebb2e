/*
 * Lists the documents a user may cancel or correct, as a data-bound grid, and offers partial
 * correction, full correction, cancellation (reversal) and viewing. Buttons are enabled through
 * tester methods, which RunTesters re-evaluates after the buttons are added and on every selection
 * change. Cancellation checks a permission chosen by document type, then
 * frmMain.ExtornarDocumentosTest. Next it asks for confirmation, an optional payment mode and an
 * optional observation, and finally calls Documento.Extornar with the POS session date. Run
 * returns inCorrecao, which is set after a full correction or after a cancellation attempt, so the
 * caller knows the sale state may have changed.
 */
using System;
using QuabeLor.SIGE3.POS.App;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.SIGE3.POS.App.Components;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Types.Enums2;
using QuabeLor.Types.Enums;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE.POS;
using QuabeLor.Business.Stocks;
using QuabeLor.Business.Entidades;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class frmExtornos : frmBaseGrid
    {
        /// <summary>
        /// The user whose documents are listed; also refreshed (Refeicoes) after a cancellation.
        /// </summary>
        Utilizador ut;
        /// <summary>
        /// Read by Run after the form closes; stays false when the form is closed through Fechar or
        /// after a partial correction.
        /// </summary>
        bool inCorrecao;

        public frmExtornos(Utilizador ut) : base(Strings.CalteviaResources.Estornos)
        {
            this.ut = ut;
        }
        protected override void AddCols()
        {
            // The second argument binds each column to a Documento property by name, which works
            // because AutoGenerateColumns is turned off in LoadGrid.
            grid.AddCol(Strings.CalteviaResources.Data, "DataAsStr" , Gridx2.Align.Center);
            grid.AddCol(Strings.CalteviaResources.Documento, "Descricao", Gridx2.Align.Left);
            grid.AddCol(Strings.CalteviaResources.Posto, "PostoNome" , Gridx2.Align.Right);
            grid.AddCol(Strings.CalteviaResources.Total, "TotalComIva" , Gridx2.Align.Right);
            grid.AddCol(Strings.CalteviaResources.Valor, "ValorAEstornarAsStr" , Gridx2.Align.Right);
        }
        protected override void ResizeColumns()
        {
            // Indices follow AddCols: 0 date, 2 posto, 3 total, 4 amount to reverse.
            grid.Columns[0].Width = 80;
            grid.Columns[2].Width = 120;
            grid.Columns[3].Width = 120;
            grid.Columns[4].Width = 120;
        }
        protected override void LoadGrid()
        {
            DocumentoList d = Sige3.Pos.Pos.GetDocumentosParaAnular(ut, frmMain.Conta);
            // A document is removed only if it already has reversed lines and ValorAEstornar is
            // zero, and the remaining type and line-count clause also holds; documents with
            // nothing reversed yet always stay.
            d.RemoveAll(p =>
                p.LinhasExtornadas.Count > 0 &&
                p.ValorAEstornar == 0 &&
                (!(p.TipoDocumentoTipo == TiposDocumento.NotaDebito &&
                p.TipoDocumentoTipo == TiposDocumento.Transferencia &&
                p.TipoDocumentoTipo == TiposDocumento.RequisicaoInterna) ||
                !(p.Linhas.Count == p.LinhasExtornadas.Count)));


            // Without this the grid would add a column for every public property of Documento
            // besides the five declared ones.
            grid.AutoGenerateColumns = false;
            grid.DataSource = d;
            grid.Refresh();
        }
        protected override void AddBots()
        {
            // The partial-correction button exists only when PermiteCorrecaoParcialVenda is on,
            // and full correction is not offered on a takeaway POS.
            if (CalteviaApplication.SIGE.POS.Params.PermiteCorrecaoParcialVenda)
                NewBotao(
                    Strings.CalteviaResources.Correcao_parcial_venda,
                    Properties.Resources.IconExtornar,
                    new BotTag(
                        botCorrigirParcial,
                        botCorrigirTester),
                    SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.ParcialCorrigirVenda.ActionName,
                    85);
            if(!frmMain.IsPosTakeaway())
                NewBotao(
                    Strings.CalteviaResources.Correcao_venda,
                    Properties.Resources.IconExtornar,
                    new BotTag(botCorrigir),
                    SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.CorrigirVenda.ActionName,
                    85);
            NewBotao(
                Strings.CalteviaResources.Anular_documento,
                Properties.Resources.IconExtornar,
                new BotTag(botExtornar, frmMain.ExtornarDocumentosTest),
                SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName,
                85);
            NewBotao(
                Strings.CalteviaResources.VerDocumento,
                Properties.Resources.IconDocumento,
                new BotTag(botView),
                SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerDocumentos.ActionName,
                85);
            NewBotao(
                Strings.CalteviaResources.Fechar,
                Properties.Resources.IconOk,
                new BotTag(botOk));
            // Runs the testers once so buttons start with the right enabled state for the initial
            // selection.
            RunTesters();
        }
        protected override void ChangeSelecion()
        {
            RunTesters();
        }
        /// <summary>
        /// Negating "not any of these types" means this returns true when the type is one of the
        /// nine listed types or Pagamento. For example, FacturaRecibo gives true and NotaCredito
        /// gives false. A null document or TipoDocumento gives false.
        /// </summary>
        bool botCorrigirTester()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0 || grid.SelectedRows.Count == 0)
                return false;
            Documento doc = (Documento)grid.SelectedRows[0].DataBoundItem;
            if (doc == null)
                return false;
            if (doc.TipoDocumento == null)
                return false;
            if (!(doc.TipoDocumento.Tipo != TiposDocumento.NotaCreditoEmAberto &&
                doc.TipoDocumento.Tipo != TiposDocumento.DocumentoTransporte &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaPro_Forma &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaRecibo &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaReciboRecibo &&
                doc.TipoDocumento.Tipo != TiposDocumento.NotaDebito &&
                doc.TipoDocumento.Tipo != TiposDocumento.RequisicaoInterna &&
                doc.TipoDocumento.Tipo != TiposDocumento.FolhaExpedicao &&
                doc.TipoDocumento.Tipo != TiposDocumento.Transferencia)
                || doc.TipoDocumento.Tipo == TiposDocumento.Pagamento)
                return true;
            return false;
        }
        /// <summary>
        /// Same rule as botCorrigirTester, applied to a given document; botCorrigir uses it because
        /// its button has no tester.
        /// </summary>
        bool botCorrigirTester2(Documento doc)
        {
            if (doc == null)
                return false;
            if (doc.TipoDocumento == null)
                return false;
            if (
                !(doc.TipoDocumento.Tipo != TiposDocumento.NotaCreditoEmAberto &&
                doc.TipoDocumento.Tipo != TiposDocumento.DocumentoTransporte &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaPro_Forma &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaRecibo &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaReciboRecibo &&
                doc.TipoDocumento.Tipo != TiposDocumento.NotaDebito &&
                doc.TipoDocumento.Tipo != TiposDocumento.RequisicaoInterna &&
                doc.TipoDocumento.Tipo != TiposDocumento.FolhaExpedicao &&
                doc.TipoDocumento.Tipo != TiposDocumento.Transferencia)
                || doc.TipoDocumento.Tipo == TiposDocumento.Pagamento)
                return true;
            return false;
        }
        /// <summary>
        /// No type check happens here beyond the button's tester; after frmExtornarParcial returns,
        /// the main panels and user are refreshed and the form closes without setting inCorrecao.
        /// </summary>
        void botCorrigirParcial()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0 || grid.SelectedRows.Count == 0)
                return;
            Documento doc = (Documento)grid.SelectedRows[0].DataBoundItem;
            if (doc == null)
                return;
            doc.Linhas.FilterEstornados(doc.LinhasExtornadas);
            frmExtornarParcial.Run(doc);
            frmMain.RefreshPanels2();
            frmMain.RefreshUtilizador();
            Close();
        }
        void botCorrigir()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0 || grid.SelectedRows.Count == 0)
                return;
            Documento doc = (Documento)grid.SelectedRows[0].DataBoundItem;
            // Documents whose type fails the correction rule are ignored without a message.
            if (!botCorrigirTester2(doc))
                return;
            doc.Linhas.FilterEstornados(doc.LinhasExtornadas);
            // Already-reversed lines are filtered first so the correction only carries lines still
            // in effect.
            frmMain.CorrigirVenda(doc);
            inCorrecao = true;
            Close();
        }
        void botExtornar()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0 || grid.SelectedRows.Count == 0)
                return;
            Documento doc = (Documento)grid.SelectedRows[0].DataBoundItem;
            if (doc == null)
                return;
            // Each group of types needs a different permission: the first group needs AnularVD,
            // the second AnularExtorno, and any other type needs AnularDocumento. For example, a
            // NotaCredito is checked against AnularExtorno.
            switch (doc.TipoDocumentoTipo)
            {
                case TiposDocumento.FolhaExpedicao:
                case TiposDocumento.FacturaPro_Forma:
                case TiposDocumento.FacturaReciboRecibo:
                case TiposDocumento.FacturaRecibo:
                case TiposDocumento.DocumentoTransporte:
                case TiposDocumento.RecebimentoEfeitoPendente:
                case TiposDocumento.NotaCreditoEmAberto:
                case TiposDocumento.NotaDebito:
                case TiposDocumento.Pagamento:
                case TiposDocumento.Transferencia:
                case TiposDocumento.RequisicaoInterna:
                case TiposDocumento.FacturaContaCorrente:
                    if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Profile,
                        SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularVD.ActionName).Ok)
                    {
                        frmMensagem.Run(Strings.CalteviaResources.Erro, Strings.CalteviaResources.Nao_tem_permissoes_para_anular_este_documento);
                        return;
                    }
                    break;
                case TiposDocumento.NotaCredito:
                case TiposDocumento.EntradaOutros:
                case TiposDocumento.ObrasAdiantamento:
                case TiposDocumento.ObrasAdiantamentoEntrada:
                case TiposDocumento.ObrasTrabalhos:
                case TiposDocumento.ObrasTrabalhosDiario:
                case TiposDocumento.ObrasPagamento:
                case TiposDocumento.ObrasPagamentoSalarios:
                    if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Profile,
                        SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularExtorno.ActionName).Ok)
                    {
                        frmMensagem.Run(Strings.CalteviaResources.Erro, Strings.CalteviaResources.Nao_tem_permissoes_para_anular_este_documento);
                        return;
                    }
                    break;
                default:
                    if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Profile,
                        SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName).Ok)
                    {
                        frmMensagem.Run(Strings.CalteviaResources.Erro, Strings.CalteviaResources.Nao_tem_permissoes_para_anular_este_documento);
                        return;
                    }
                    break;
            }
          
                // This check applies to every type, on top of the per-type permission above.
                if (!frmMain.ExtornarDocumentosTest())
                {
                    frmMensagem.Run(Strings.CalteviaResources.Erro, Strings.CalteviaResources.Nao_tem_permissoes_para_anular_este_documento);
                    return;
                }
            

            if (frmMensagem.Run(
                Strings.CalteviaResources.Confirmacao,
                Strings.CalteviaResources.QuerEstornarDocumento,
                frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                Documento docAEmitir;
                DocumentoPagamento DocPa = null;

                // The Normal-mode requirement applies only to the first branch (FacturaRecibo or
                // FacturaReciboRecibo with IsFacturaRecibo). FacturaContaCorrente,
                // RecebimentoEfeitoPendente and ContaCorrente ask for a payment mode in any mode,
                // and so do FacturaRecibo and FacturaReciboRecibo when
                // CarregamentoFaturaSimplificada is set. Cancelling the picker aborts.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos &&
                    ((frmMain.Mode == SIGE.POS.Modos.Normal && 
                    ((doc.TipoDocumentoTipo == TiposDocumento.FacturaRecibo ||
                    doc.TipoDocumentoTipo == TiposDocumento.FacturaReciboRecibo) && doc.IsFacturaRecibo) ||
                    doc.TipoDocumentoTipo == TiposDocumento.FacturaContaCorrente ||
                    doc.TipoDocumentoTipo == TiposDocumento.RecebimentoEfeitoPendente ||
                     doc.TipoDocumentoTipo == TiposDocumento.ContaCorrente ||
                        (
                        (CalteviaApplication.SIGE.Params.Contabilidade.CarregamentoFaturaSimplificada &&
                        (doc.TipoDocumentoTipo == TiposDocumento.FacturaRecibo ||
                        doc.TipoDocumentoTipo == TiposDocumento.FacturaReciboRecibo))))))
                {
                    DocPa = frmModosPagamento.Run(doc.ValorAEstornar, doc.ValorAEstornar, false);
                    if (DocPa == null)
                    {
                        return;
                    }
                }

                string obs = "";

                // The keyboard is shown only when ObrigaObsCredito is set; cancelling it leaves
                // obs empty and the reversal still goes ahead.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ObrigaObsCredito)
                {
                    Keyboard kb = new Keyboard("");
                    if (Dialog.ShowControl(kb, BackColor) == DialogResult.OK)
                    {
                        obs = kb.ValorStr;
                    }
                }

                doc.Linhas.FilterEstornados(doc.LinhasExtornadas);

                // The reversal is dated with the POS session date rather than the clock.
                ExtornoResult eResult = doc.Extornar(true, out docAEmitir, frmMain.Session.GetPOSDate(), true, DocPa != null ? DocPa.AsList() : null);

                if (eResult.IsOk())
                {
                    // The observation is stored on the new document and saved with Update before
                    // printing, so the printout includes it.
                    if (!string.IsNullOrEmpty(obs))
                    {
                        docAEmitir.Obs = obs;
                        docAEmitir.Update();
                    }

                    frmMain.DocumentoPrint(docAEmitir);
                    frmMensagem.Run(
                        Strings.CalteviaResources.Sucesso,
                        Strings.CalteviaResources.OperacaoEfectuadaComSucesso);
                }
                else
                    frmMensagem.Run(Strings.CalteviaResources.Erro, eResult.ErrorMsg);
                // These run whether Extornar succeeded or failed, so the caller always sees
                // inCorrecao true after a confirmed attempt.
                ut.Refeicoes.Refresh();
                inCorrecao = true;
                Close();
            }
        }
        void botView()
        {
            int inx = grid.SelectedRowIndex;
            if (inx < 0)
                return;
            frmDocumentView.Run((Documento)grid.SelectedRows[0].DataBoundItem, true);
        }
        void botOk()
        {
            this.Close();
        }
        internal static bool Run(Utilizador ut)
        {
            // frmMain.Active is turned off while the dialog is open and restored to its previous
            // value afterwards.
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmExtornos f = new frmExtornos(ut);
            f.ShowDialog();
            f.Close(); f.Dispose();
            frmMain.Active = active;
            // inCorrecao is a plain field, so it is still readable after Dispose.
            return f.inCorrecao;
        }
    }
}
