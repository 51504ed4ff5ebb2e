/*
 * Windows Forms screen that lists sales documents still open to reversal and lets the operator
 * reverse, correct, partially correct, print or view the selected one. It has two modes chosen by
 * _ut: Run passes a user and filters by that user and frmMain.Conta, while RunVD passes null and
 * searches cash-sale documents by station. The grid is filled by date through LoadGridByData or by
 * document number through LoadGridByNumero; both apply the ExtornarDias and ExtornarSoDoPosto
 * parameters and drop documents with nothing left to reverse. RunTesters re-evaluates button
 * availability on load and on every selection change, and each action works on the first selected
 * row's Documento. botCorrigir and botExtornarUtilizador set inCorrecao, which the static Run
 * methods return once the modal dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Data;
using QuabeLor.Business.Config.RedeSIGE;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business;
using QuabeLor.Forms.NewForms;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using SecurityNS;
using QuabeLor.Types;
using QuabeLor.Types.Enums;
using QuabeLor.Types.Enums2;
using System.Drawing;
using QuabeLor.Strings;
using QuabeLor.SIGE.POS;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using MsgRes = QuabeLor.Strings.CalteviaResources;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public class frmExtornoPesquisa:frmBase
    {
        /// <summary>
        /// Mode switch for the whole form: null means cash-sale mode (RunVD), otherwise user mode
        /// (Run). Button set, search queries, permission checks and the reversal path all branch on
        /// it.
        /// </summary>
        Utilizador _ut;

        #region Constructor

        /// <summary>
        /// Only stores the user and hooks Load; controls are built later when the base class calls
        /// InitDesktop and AddBots.
        /// </summary>
        public frmExtornoPesquisa(string titulo, Utilizador ut)
            : base(titulo)
        {
            this._ut = ut;
            Load += new EventHandler(frmExtornoPesquisa_Load);
        } 

        #endregion

        #region Props
        /// <summary>
        /// Controls created in InitTextBox and InitDesktop: date picker, number text box, result
        /// grid, search-by-number button and search-by-date button.
        /// </summary>
        CDateTime dp;
        CTextBox tb;
        Gridx2 grid;
        CButton cb;
        CButton cdata;

        #endregion

        #region Gestor      
        /// <summary>
        /// Builds the top search row first, then places the grid at y = 60, which is the same 60
        /// pixels ResizeDesktop subtracts from the grid height. Today's documents are loaded at
        /// once, so the grid is never empty of a data source when the form opens within the allowed
        /// day range.
        /// </summary>
        protected override void InitDesktop()
        {
            InitTextBox();
            grid = new Gridx2();
            AddCols();
            grid.Location = new Point(0, 60);
            // Selection changes re-run the button testers, because most testers depend on which
            // row is selected.
            grid.ChangeSelecion += new Gridx2._ChangeSelecion(grid_ChangeSelecion);
            LoadGridByData(DateTime.Now.Date);
            Top = 10;
            Left = 10;
            panelDesktop.Controls.Add(grid);
            grid.Refresh();
        }

        void grid_ChangeSelecion()
        {          
            RunTesters();
        }

        /// <summary>
        /// Lays the search row out left to right, each control's Left derived from the previous
        /// one's Left + Width. Example with a 60-pixel first label: text box at 10+60+10 = 80,
        /// search button at 80+120+10 = 210, day label at 210+50+30 = 290.
        /// </summary>
        private void InitTextBox()
        {
            CLabel lb = new CLabel();
            lb.Text = MsgRes.Numero;
            lb.Top = 10;
            lb.Left = 10;
            lb.Font = new System.Drawing.Font("Arial", 16F, FontStyle.Regular);
            panelDesktop.Controls.Add(lb);
            
            tb = new CTextBox();
            tb.Top = 0;
            tb.Left = lb.Left + lb.Width + 10;
            tb.Width = 120;
            // Double-clicking opens the on-screen keyboard (tb_DoubleClick) for touch terminals.
            tb.DoubleClick += new EventHandler(tb_DoubleClick);
            tb.Font = new System.Drawing.Font("Arial", 26F, FontStyle.Regular);
            panelDesktop.Controls.Add(tb);

            cb = new CButton();
            cb.Size = new Size(50, 50);
            cb.Top = tb.Top;
            cb.Icone = QuabeLor.Resources.Properties.Resources.find;
            cb.Left = tb.Left + tb.Width + 10;
            cb.Click += new EventHandler(cb_Click);
            panelDesktop.Controls.Add(cb);

            lb = new CLabel();
            lb.Text = MsgRes.Dia;
            lb.Top = 10;
            lb.Left = cb.Left + cb.Width + 30;
            lb.Font = new System.Drawing.Font("Arial", 16F, FontStyle.Regular);
            // AutoSize is set before Width is read on the next control, so the date picker starts
            // right after the label's actual text width.
            lb.AutoSize = true;
            panelDesktop.Controls.Add(lb);

            dp = new CDateTime();

            dp.Top = 5;
            dp.Left = lb.Left + lb.Width;
            dp.Width = 200;
            dp.Format = DateTimePickerFormat.Short;
            dp.Value = DateTime.Now;
            dp.Font = new System.Drawing.Font("Arial", 22F, FontStyle.Regular);
            panelDesktop.Controls.Add(dp);

            cdata = new CButton();
            cdata.Size = new Size(50, 50);
            cdata.Top = tb.Top;
            cdata.Icone = QuabeLor.Resources.Properties.Resources.find;
            cdata.Left = dp.Left + dp.Width+10;
            cdata.Click += new EventHandler(cdata_Click);
            panelDesktop.Controls.Add(cdata);
        }

        /// <summary>
        /// Loads by the picker's date with the time part dropped. If called off the grid's thread,
        /// the call is marshalled through Invoke with the date passed as the single argument.
        /// </summary>
        void cdata_Click(object sender, EventArgs e)
        {
            if (grid.InvokeRequired == true)
            {
                object[] args = {dp.Value.Date};
                grid.Invoke(new LoadGriddelegate(LoadGridByData), args);
            }
            else
                LoadGridByData(dp.Value.Date);
        }
    
        /// <summary>
        /// Delegate matching LoadGridByData, needed for the Invoke call in cdata_Click.
        /// </summary>
        private delegate void LoadGriddelegate(DateTime data);
        /// <summary>
        /// Fills the grid with the reversible documents of one day. If the day is older than
        /// ExtornarDias the method returns and the grid keeps whatever it showed before.
        /// </summary>
        private void LoadGridByData(DateTime dia)
        {
            // Whole days between now and midnight of the chosen day. Example: ExtornarDias = 2; a
            // day 3 days back gives 3 > 2 and is refused, while yesterday gives 1 (e.g. 1.6
            // truncated) and is allowed. A future day gives a negative value and passes.
            if ((int)(DateTime.Now - dia).TotalDays > CalteviaApplication.SIGE.POS.Params.ExtornarDias)
                return;

            DocumentoList dl;
            // User mode: documents of this user and the current main-form account that are not yet
            // reversed, optionally restricted to this PC's station.
            if (_ut != null)
            {
                if (CalteviaApplication.SIGE.POS.Params.ExtornarSoDoPosto == true)
                    dl = DocumentoList.SelectByUtilizadorNaoExtornadosContaPosto(_ut.Database, _ut, frmMain.Conta, dia, CalteviaApplication.PostoPC);
                else
                    dl = DocumentoList.SelectByUtilizadorNaoExtornadosConta(_ut.Database, _ut, frmMain.Conta, dia);

                dl.RemoveAll(p => p.ValorAEstornar == 0 && p.LinhasExtornadas.Count != 0 && (!(p.TipoDocumentoTipo == TiposDocumento.FacturaSimplificada && p.TipoDocumentoTipo == TiposDocumento.FacturaCarregamentoTelemovelSimplificada && p.TipoDocumentoTipo == TiposDocumento.FacturaCartaoSimplificada) || !(p.Linhas.Count == p.LinhasExtornadas.Count)));
            }
            else
            {
                // Cash-sale mode: station-only passes this PC's station, otherwise a newly
                // constructed Posto on the same database.
                if (CalteviaApplication.SIGE.POS.Params.ExtornarSoDoPosto == true)
                    dl = DocumentoList.SelectVDByPostoNaoExtornadas(Sige3AppBase.Database, CalteviaApplication.PostoPC, dia);
                else
                    dl = DocumentoList.SelectVDByPostoNaoExtornadas(Sige3AppBase.Database, new Posto(Sige3AppBase.Database), dia);
            }

            // Drops documents that already have reversed lines and no value left to reverse.
            dl.RemoveAll(p => p.ValorAEstornar == 0 && p.LinhasExtornadas.Count != 0);

            // Columns come only from AddCols; automatic generation would add every public property
            // of Documento.
            grid.AutoGenerateColumns = false;
            grid.DataSource = dl;
            grid.Refresh();
        }
        
        /// <summary>
        /// Delegate matching LoadGridByNumero, used by cb_Click's Invoke path.
        /// </summary>
        private delegate void LoadGridNumerdelegate(string numero);
        /// <summary>
        /// Searches by document number across several document types and filters the union. Text
        /// that is not an integer (empty, letters, overflow) returns without touching the grid.
        /// </summary>
        private void LoadGridByNumero(string num)
        {
            int ni = 0;
            if (!int.TryParse(num, out ni))
                return;

            DocumentoList dl = new DocumentoList(Sige3AppBase.Database);

            if (_ut != null)
            {
                // dl2 is reused as scratch for every type lookup; after each lookup its contents
                // are appended to dl, the result list.
                DocumentoList dl2 = new DocumentoList(Sige3AppBase.Database);

                // Debt-obligation receipts are searched only when the main form has an account
                // that is not of type Vazia, Virtual or CashDro.
                if (frmMain.Conta != null && frmMain.Conta.Tipo != ContaTipos.Vazia && frmMain.Conta.Tipo != ContaTipos.Virtual && frmMain.Conta.Tipo != ContaTipos.CashDro)
                {
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.RecObrigacaoDividaNormal, ni);
                    dl.AddRange(dl2);
                }

                // With ImprimeReciboVendaDinheiro on, only invoice-receipts are searched;
                // otherwise the stock and recipient adjustment invoices and the two simplified
                // invoice types are searched instead.
                if (CalteviaApplication.SIGE.Params.Documento.ImprimeReciboVendaDinheiro)
                {
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaRecibo, ni);
                    dl.AddRange(dl2);
                }
                else
                {
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.FactAcertoStock, ni);
                    dl.AddRange(dl2);
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.FactAcertoDestinatario, ni);
                    dl.AddRange(dl2);
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaSimplificada, ni);
                    dl.AddRange(dl2);
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaCartaoSimplificada, ni);
                    dl.AddRange(dl2);
                }

                // Simplified and card simplified invoices of SIGA accounts are dropped.
                if (CalteviaApplication.SIGE.Params.Integracoes.IntegracaoSIGAActiva == true)
                dl.RemoveAll(d => d.Conta != null && d.Conta.Tipo == ContaTipos.SIGA && (d.TipoDocumentoTipo == TiposDocumento.FacturaSimplificada || d.TipoDocumentoTipo == TiposDocumento.FacturaCartaoSimplificada));

                // Cut-off relative to the current time, not midnight. Example: ExtornarDias = 3 at
                // 14:00 on the 10th removes documents dated before 14:00 on the 7th. Zero or
                // negative disables this filter.
                if (CalteviaApplication.SIGE.POS.Params.ExtornarDias > 0)
                {
                    DateTime dt = DateTime.Now.AddDays(-1 * CalteviaApplication.SIGE.POS.Params.ExtornarDias);
                    dl.RemoveAll(p => p.Data < dt);
                }

                if (CalteviaApplication.SIGE.POS.Params.ExtornarSoDoPosto == true)
                {
                    dl.RemoveAll(p => p.refPosto != CalteviaApplication.PostoPC.ID);
                }

                // User mode keeps only documents issued by the form's user.
                dl.RemoveAll(p => p.refUtilizador != _ut.ID);
                dl.RemoveAll(p => p.LinhasExtornadas.Count != 0 && p.ValorAEstornar == 0 && (!(p.TipoDocumentoTipo == TiposDocumento.FacturaSimplificada && p.TipoDocumentoTipo == TiposDocumento.FacturaCarregamentoTelemovelSimplificada && p.TipoDocumentoTipo == TiposDocumento.FacturaCartaoSimplificada) || !(p.Linhas.Count == p.LinhasExtornadas.Count)));
            }
            else
            {
                DocumentoList dl2 = new DocumentoList(Sige3AppBase.Database);

                // In cash-sale mode each type gets its own IsFacturaRecibo filter before being
                // added. For the two adjustment types, documents whose flag equals
                // ImprimeReciboVendaDinheiro are removed: with the parameter true only non-receipt
                // adjustments stay, with it false only receipt adjustments stay.
                dl2.SelectRowByTipoNumero((int)TiposDocumento.FactAcertoStock, ni);
                dl2.RemoveAll(p => p.IsFacturaRecibo == CalteviaApplication.SIGE.Params.Documento.ImprimeReciboVendaDinheiro);
                dl.AddRange(dl2);
                dl2.SelectRowByTipoNumero((int)TiposDocumento.FactAcertoDestinatario, ni);
                dl2.RemoveAll(p => p.IsFacturaRecibo == CalteviaApplication.SIGE.Params.Documento.ImprimeReciboVendaDinheiro);
                dl.AddRange(dl2);
                // Normal invoices are kept only when they are not invoice-receipts; the three
                // simplified types below are kept only when they are.
                dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaNormal, ni);
                dl2.RemoveAll(p => p.IsFacturaRecibo);
                dl.AddRange(dl2);
                dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaSimplificada, ni);
                dl2.RemoveAll(p => !p.IsFacturaRecibo);
                dl.AddRange(dl2);
                dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaCartaoSimplificada, ni);
                dl2.RemoveAll(p => !p.IsFacturaRecibo);
                dl.AddRange(dl2);
                dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaCarregamentoTelemovelSimplificada, ni);
                dl2.RemoveAll(p => !p.IsFacturaRecibo);
                dl.AddRange(dl2);
                // FacturaRecibo documents are added unfiltered, and only when
                // ImprimeReciboVendaDinheiro is on.
                if (CalteviaApplication.SIGE.Params.Documento.ImprimeReciboVendaDinheiro == true)
                {
                    dl2.SelectRowByTipoNumero((int)TiposDocumento.FacturaRecibo, ni);
                    dl.AddRange(dl2);
                }

                if (CalteviaApplication.SIGE.POS.Params.ExtornarDias > 0)
                {
                    DateTime dt = DateTime.Now.AddDays(-1 * CalteviaApplication.SIGE.POS.Params.ExtornarDias);
                    dl.RemoveAll(p => p.Data < dt);
                }

                if (CalteviaApplication.SIGE.POS.Params.ExtornarSoDoPosto == true)
                {
                    dl.RemoveAll(p => p.refPosto != CalteviaApplication.PostoPC.ID);
                }
                dl.RemoveAll(p => p.LinhasExtornadas.Count != 0 && p.ValorAEstornar == 0 && (!(p.TipoDocumentoTipo == TiposDocumento.FacturaSimplificada && p.TipoDocumentoTipo == TiposDocumento.FacturaCarregamentoTelemovelSimplificada && p.TipoDocumentoTipo == TiposDocumento.FacturaCartaoSimplificada) || !(p.Linhas.Count == p.LinhasExtornadas.Count)));
            }
            // Final filter for both modes: any document with nothing left to reverse is removed.
            dl.RemoveAll(p => p.ValorAEstornar == 0);
            grid.AutoGenerateColumns = false;
            grid.DataSource = dl;
            grid.Refresh();
        }

        /// <summary>
        /// Opens the touch keyboard prefilled with the box text; only an OK result writes the typed
        /// value back.
        /// </summary>
        void tb_DoubleClick(object sender, EventArgs e)
        {
            Forms.NewForms.ToutchInterface.Keyboard kb = new Forms.NewForms.ToutchInterface.Keyboard((sender as CTextBox).Text);
            DialogResult dr = Dialog.ShowControl(kb, BackColor);
            if (dr == DialogResult.OK)
                (sender as CTextBox).Text = kb.ValorStr;
        }

        /// <summary>
        /// Same marshalling pattern as cdata_Click, passing the typed number text.
        /// </summary>
        void cb_Click(object sender, EventArgs e)
        {
            if (grid.InvokeRequired == true)
            {
                object[] args = { tb.Text };
                grid.Invoke(new LoadGridNumerdelegate(LoadGridByNumero), args);
            }
            else
                LoadGridByNumero(tb.Text);
        }
        #endregion        

        #region Book

        /// <summary>
        /// Registers the action buttons. BotTag pairs each action with an optional tester, and the
        /// string after it names the security action tied to the button; the correction buttons
        /// exist only in user mode, the partial one only when PermiteCorrecaoParcialVenda is set
        /// and the full one not on a takeaway POS.
        /// </summary>
        protected override void AddBots()
        {
            if (_ut != null)
            {
                if(CalteviaApplication.SIGE.POS.Params.PermiteCorrecaoParcialVenda)
                    NewBotao(MsgRes.Correcao_parcial_venda, Properties.Resources.IconExtornar, new BotTag(botCorrigirParcial, botCorrigirTester), Securities.ComprasVendasCarregamentos.Documentos.ParcialCorrigirVenda.ActionName, 85);

                if(!frmMain.IsPosTakeaway())
                    NewBotao(MsgRes.Correcao_venda, Properties.Resources.IconExtornar, new BotTag(botCorrigir), Securities.ComprasVendasCarregamentos.Documentos.CorrigirVenda.ActionName, 85);
            }
            NewBotao(MsgRes.Imprimir, Properties.Resources.IconPrint, new BotTag(botDocPrint, botDocPrintTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.Imprimir.ActionName, 85);
            NewBotao(MsgRes.Anular_documento, Properties.Resources.IconExtornar, new BotTag(botExtornar, ExtornarDocumentosTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName, 85);
            NewBotao(MsgRes.VerDocumento, Properties.Resources.IconDocumento, new BotTag(botView, BotViewTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerDocumentos.ActionName, 85);

            NewBotao(MsgRes.Fechar, Properties.Resources.IconOk, new BotTag(botOk));
        }

        /// <summary>
        /// Anular button availability: needs a selected row; user mode also requires frmMain's own
        /// reversal check, cash-sale mode needs nothing more.
        /// </summary>
        bool ExtornarDocumentosTest()
        {
            if (grid.SelectedRows.Count <= 0)
                return false;

            if (_ut != null)
                return frmMain.ExtornarDocumentosTest();

            return true;
        }

        /// <summary>
        /// Ver documento is available whenever a row is selected.
        /// </summary>
        bool BotViewTest()
        {
            if (grid.SelectedRows.Count <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Opens the partial-correction form for the selected document, then refreshes the main
        /// form's panels and user and closes this screen whatever the partial form did.
        /// </summary>
        private void botCorrigirParcial()
        {
            int row = grid.SelectedRowIndex;
            if (row < 0 || grid.SelectedRows.Count == 0)
                return;

            Documento doc = grid.SelectedRows[0].DataBoundItem as Documento;
            if (doc == null)
                return;

            //filtra para que possa deixar corrigir docs extornados parcialmente
            doc.Linhas.FilterEstornados(doc.LinhasExtornadas);

            frmExtornarParcial.Run(doc);

            frmMain.RefreshPanels2();
            frmMain.RefreshUtilizador();
            Close();
        }

        /// <summary>
        /// Full correction has no tester in its BotTag, so the type check runs here through
        /// botCorrigirTester2 before the sale is handed to frmMain.CorrigirVenda.
        /// </summary>
        private void botCorrigir()
        {
            int row = grid.SelectedRowIndex;
            if (row < 0 || grid.SelectedRows.Count == 0)
                return;

            Documento doc = grid.SelectedRows[0].DataBoundItem as Documento;
                if (!botCorrigirTester2(doc))
                    return;

            //filtra para que possa deixar corrigir docs extornados parcialmente
            doc.Linhas.FilterEstornados(doc.LinhasExtornadas);

            frmMain.CorrigirVenda(doc);
            // Tells the caller of Run that a correction is in progress.
            inCorrecao = true;
            Close();
        }

        /// <summary>
        /// Tester for partial correction: true only when the selected document's type is one of the
        /// types listed in the negated condition, or FacturaReciboCarregamentoTelemovel; a missing
        /// row, document or TipoDocumento gives false.
        /// </summary>
        private bool botCorrigirTester()
        {
            int row = grid.SelectedRowIndex;
            if (row < 0 || grid.SelectedRows.Count == 0)
                return false;

            Documento doc = grid.SelectedRows[0].DataBoundItem as Documento;
            if (doc == null)
                return false;

            if (doc.TipoDocumento == null)
                return false;

            if (!(doc.TipoDocumento.Tipo != TiposDocumento.NotaDebitoSimplificada && doc.TipoDocumento.Tipo != TiposDocumento.FactAcertoStock &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaNormal && doc.TipoDocumento.Tipo != TiposDocumento.FacturaSimplificada &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaCarregamentoTelemovelSimplificada && doc.TipoDocumento.Tipo != TiposDocumento.FacturaReciboCartao &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaCartaoSimplificada && (int)doc.TipoDocumento.Tipo != -35 &&
                doc.TipoDocumento.Tipo != TiposDocumento.FactAcertoDestinatario))
            
                return true;
                
            if (doc.TipoDocumento.Tipo == TiposDocumento.FacturaReciboCarregamentoTelemovel)
                return true;

            return false;
        }

        /// <summary>
        /// Same type rule as botCorrigirTester but for a document already taken from the grid; null
        /// document or type gives false.
        /// </summary>
        private bool botCorrigirTester2(Documento doc)
        {

            if (doc == null)
                return false;

            if (doc.TipoDocumento == null)
                return false;

            if (!(doc.TipoDocumento.Tipo != TiposDocumento.NotaDebitoSimplificada && doc.TipoDocumento.Tipo != TiposDocumento.FactAcertoStock &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaNormal && doc.TipoDocumento.Tipo != TiposDocumento.FacturaSimplificada &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaCartaoSimplificada && (int)doc.TipoDocumento.Tipo != -35 && doc.TipoDocumento.Tipo != TiposDocumento.FacturaReciboCartao &&
                doc.TipoDocumento.Tipo != TiposDocumento.FacturaCarregamentoTelemovelSimplificada && doc.TipoDocumento.Tipo != TiposDocumento.FactAcertoDestinatario))
                return true;

            if (doc.TipoDocumento.Tipo == TiposDocumento.FacturaReciboCarregamentoTelemovel)
                return true;

            return false;
        }

        /// <summary>
        /// Reprints the selected document, re-checking the tester first because the button action
        /// can run apart from RunTesters. The form timeout is switched off while printing.
        /// </summary>
        private void botDocPrint()
        {
            if (!botDocPrintTest())
                return;

            TimeOutOff();

            if (grid.SelectedRows.Count <= 0)
                return;

            Documento doc = grid.SelectedRows[0].DataBoundItem as Documento;

            frmMain.DocumentoPrint(doc);
            TimeOutOn();
        }

        /// <summary>
        /// Reprint needs the CanReimprimir parameter, a selected row and a Documento bound to it.
        /// </summary>
        bool botDocPrintTest()
        {
            if (!CalteviaApplication.SIGE.POS.Params.CanReimprimir)
                return false;

            if (grid.SelectedRows.Count <= 0)
                return false;

            Documento doc = grid.SelectedRows[0].DataBoundItem as Documento;
            if (doc == null)
                return false;

            return true;
        }

        /// <summary>
        /// Dispatches reversal by mode: no user means cash-sale reversal, otherwise the
        /// permission-checked user reversal.
        /// </summary>
        private void botExtornar()
        {
            if (_ut == null)
                botExtornarVD();
            else
                botExtornarUtilizador();
        }

        /// <summary>
        /// Cash-sale reversal after a Yes confirmation: optional payment mode, optional
        /// observations, optional CashDro payout, then Extornar creates the reversing document,
        /// which is printed. The form closes whether Extornar succeeds or fails.
        /// </summary>
        private void botExtornarVD()
        {
            if (grid.SelectedRows.Count == 0)
                return;

            if (frmMensagem.Run(MsgRes.Confirmacao, MsgRes.QuerEstornarEstaVendaDinheiro, frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                Documento docA = grid.SelectedRows[0].DataBoundItem as Documento;

                Documento docN;

                DocumentoPagamento modoPagamento = null;
                // Payment mode is asked only with ModosPagamentoActivos in Normal mode; cancelling
                // the picker aborts before anything is changed.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos && frmMain.Mode == Modos.Normal) 
                {
                    modoPagamento = frmModosPagamento.Run(docA.ValorAEstornar, docA.ValorAEstornar, true);
                    if (modoPagamento == null) 
                    {
                        return;
                    }
                }

                #region Obrigatorio Observações

                string obs = "";

                // When observations are mandatory the text is stored on the document even if the
                // keyboard is cancelled, in which case it is the empty string.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ObrigaObsCredito == true)
                {
                    Keyboard kb = new Keyboard("", false, MsgRes.NotaCredito_observacoes);
                    if (Dialog.ShowControl(kb, this.BackColor) == DialogResult.OK)
                        obs = kb.ValorStr;
                    docA.ObservacoesExtornoTemp = obs;
                }

                #endregion

                #region CashDro

                Result<CashDroResult> result = new Result<CashDroResult>();

                // CashDro payout runs before the reversal and only for a positive amount with a
                // connected client and either no payment mode or a cash one. A failed payout shows
                // the message and aborts; a successful one sets ValorEntregue to the machine's
                // total.
                if(docA.ValorAEstornar > 0)
                 if (frmMain.cashDroClient != null && ( modoPagamento == null || modoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                    {
                        if(docA.TipoDocumentoTipo == TiposDocumento.RecObrigacaoDividaNormal)
                            result = frmCashDro.Run(CashDroOperationType.Withdraw, docA.ValorAEstornar, true);
                        else
                            result = frmCashDro.Run(CashDroOperationType.Withdraw, docA.ValorAEstornar, false);


                        if (result.Ok == true)
                        {
                            if (modoPagamento != null)
                                modoPagamento.ValorEntregue = result.Value.Total;
                        }
                        else
                        {
                            frmMensagem.Run(MsgRes.Erro, result.Message);
                            return;
                        }
                    }

                #endregion     
           
                // Filters already-reversed lines out of the document so only the remaining lines
                // are reversed.
                docA.Linhas.FilterEstornados(docA.LinhasExtornadas);
                ExtornoResult result2 = docA.Extornar(true, out docN, true, modoPagamento == null ? null : modoPagamento.AsList());
                if (result2.IsOk())
                {

                    // result.Value is set only when a CashDro payout ran, so the log line pairs
                    // the machine operation with the new document's ID only in that case.
                    if (frmMain.cashDroClient != null && result.Value != null && ( modoPagamento == null || modoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                        frmCashDro.LogInTextFile("Finish | OperationID: " + result.Value.OperationID + " | DocumentoID: " + docN.DocumentoID);

                    frmMain.AbrirGaveta();

                    frmMain.DocumentoPrint(docN);
                    frmMensagem.Run(MsgRes.Sucesso, MsgRes.OperacaoEfectuadaComSucesso);
                    Close();
                }
                else
                {
                    frmMensagem.Run(MsgRes.Erro, result2.ErrorMsg);
                    Close();
                }
            }
        }

        /// <summary>
        /// User-mode reversal. The required permission depends on the document type group, then
        /// frmMain's reversal check must also pass before asking for confirmation.
        /// </summary>
        private void botExtornarUtilizador()
        {
            int row = grid.SelectedRowIndex;
            if (row < 0 || grid.SelectedRows.Count == 0)
                return;

            Documento docA = grid.SelectedRows[0].DataBoundItem as Documento;
            if (docA == null)
                return;

            switch (docA.TipoDocumentoTipo)
            {
                // Sale-type documents need the AnularVD permission.
                case TiposDocumento.FacturaNormal:
                case TiposDocumento.FactAcertoDestinatario:
                case TiposDocumento.FactAcertoStock:
                case TiposDocumento.FacturaReciboCartao:
                case TiposDocumento.RecObrigacaoDividaNormal:
                case TiposDocumento.NotaDebitoSimplificada:
                case TiposDocumento.FacturaSimplificada:
                case TiposDocumento.FacturaReciboCarregamentoTelemovel:
                case TiposDocumento.FacturaCarregamentoTelemovelSimplificada:
                case TiposDocumento.FacturaCartaoSimplificada:
                case TiposDocumento.ExtornoFacturaCartaoSimplificada:
                    if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Action01, Securities.ComprasVendasCarregamentos.Documentos.AnularVD.ActionName).Ok)
                    {
                        frmMensagem.Run(MsgRes.Erro, MsgRes.Nao_tem_permissoes_para_anular_este_documento);
                        return;
                    }
                    break;

                // Reversal and credit-note type documents need AnularExtorno.
                case TiposDocumento.ExtornoNotaCreditoSimplificada:
                case TiposDocumento.ExtornoRecObrigacaoDividaNormal:
                case TiposDocumento.ExtornoFacturaReciboCartao:
                case TiposDocumento.ExtornoFacturaNormal:
                case TiposDocumento.NotaCreditoNormal:
                case TiposDocumento.NotaCreditoSimplificada:
                case TiposDocumento.FacturaCartao:
                case TiposDocumento.FacturaCarregamentoTelemovel:
                    if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Action01, Securities.ComprasVendasCarregamentos.Documentos.AnularExtorno.ActionName).Ok)
                    {
                        frmMensagem.Run(MsgRes.Erro, MsgRes.Nao_tem_permissoes_para_anular_este_documento);
                        return;
                    }
                    break;
                // Any other type falls back to the general AnularDocumento permission.
                default:
                    if (!Sige3AppBase.Instance.CheckSecurity(ActionType.Action01, Securities.ComprasVendasCarregamentos.Documentos.AnularDocumento.ActionName).Ok)
                    {
                        frmMensagem.Run(MsgRes.Erro, MsgRes.Nao_tem_permissoes_para_anular_este_documento);
                        return;
                    }
                    break;
            }

            if (!frmMain.ExtornarDocumentosTest())
            {
                frmMensagem.Run(MsgRes.Erro, MsgRes.Nao_tem_permissoes_para_anular_este_documento);
                return;
            }

            if (frmMensagem.Run(MsgRes.Confirmacao, MsgRes.QuerEstornarDocumento, frmMensagem.Tipos.YesNo) == DialogResult.Yes)
            {
                Documento docN;
                DocumentoPagamento modoPagamento = null;
                // By && / || precedence, the payment picker opens when modes are active and the
                // document is a receipt-type adjustment in Normal mode, a debt receipt or a
                // FacturaRecibo; or, independently of active modes, when
                // CarregamentoFaturaSimplificada is on and the document is either adjustment type.
                if (CalteviaApplication.SIGE.Params.Contabilidade.ModosPagamentoActivos &&
                      (frmMain.Mode == Modos.Normal && (docA.TipoDocumentoTipo == TiposDocumento.FactAcertoStock || docA.TipoDocumentoTipo == TiposDocumento.FactAcertoDestinatario) && docA.IsFacturaRecibo ||
                      docA.TipoDocumentoTipo == TiposDocumento.RecObrigacaoDividaNormal ||
                      docA.TipoDocumentoTipo == TiposDocumento.FacturaRecibo) ||
                    CalteviaApplication.SIGE.Params.Contabilidade.CarregamentoFaturaSimplificada && (docA.TipoDocumentoTipo == TiposDocumento.FactAcertoStock || docA.TipoDocumentoTipo == TiposDocumento.FactAcertoDestinatario))
                {
                    modoPagamento = frmModosPagamento.Run(docA.ValorAEstornar, docA.ValorAEstornar, false);
                    if (modoPagamento == null)
                    {
                        return;
                    }
                }

                #region Obrigatorio Observações

                string obs = "";

                if (CalteviaApplication.SIGE.Params.Contabilidade.ObrigaObsCredito == true)
                {
                    Keyboard kb = new Keyboard("", false, MsgRes.NotaCredito_observacoes);
                    if (Dialog.ShowControl(kb, this.BackColor) == DialogResult.OK)
                        obs = kb.ValorStr;
                    docA.ObservacoesExtornoTemp = obs;
                }

                #endregion

                // Here reversed lines are filtered before the CashDro step, and the payout is
                // limited to invoice-receipt documents.
                docA.Linhas.FilterEstornados(docA.LinhasExtornadas);
                Result<CashDroResult> result = new Result<CashDroResult>();

                if (docA.ValorAEstornar > 0)
                    if (frmMain.cashDroClient != null && docA.IsFacturaRecibo && (modoPagamento == null || modoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                    {
                        result = frmCashDro.Run(CashDroOperationType.Withdraw, docA.ValorAEstornar, false);

                        if (result.Ok == true)
                        {
                            if (modoPagamento != null)
                                modoPagamento.ValorEntregue = result.Value.Total;
                        }
                        else
                        {
                            frmMensagem.Run(MsgRes.Erro, result.Message);
                            return;
                        }
                    }

                // Unlike the cash-sale path, this reversal is dated with the session's POS date.
                ExtornoResult result2 = docA.Extornar(true, out docN, frmMain.Session.GetPOSDate(), true, modoPagamento == null ? null : modoPagamento.AsList(), true);
                if (result2.IsOk())
                {
                    if (frmMain.cashDroClient != null && result.Value != null && (modoPagamento == null || modoPagamento.Modo.TipoEnum == ModoPagamentoTipos.Numerario))
                        frmCashDro.LogInTextFile("Finish | OperationID: " + result.Value.OperationID + " | DocumentoID: " + docN.DocumentoID);

                    frmMain.DocumentoPrint(docN);
                    frmMensagem.Run(MsgRes.Sucesso, MsgRes.OperacaoEfectuadaComSucesso);
                }
                else
                    frmMensagem.Run(MsgRes.Erro, result2.ErrorMsg);

                // Runs after success or failure: the user's meal data is refreshed, inCorrecao is
                // set and the form closes.
                _ut.Refeicoes.Refresh();
                inCorrecao = true;
                Close();
            }
        }

        /// <summary>
        /// Opens a read-only view of the selected document; a row bound to something other than a
        /// Documento is passed as null.
        /// </summary>
        private void botView()
        {
            if (grid.SelectedRows.Count == 0)
                return;

            frmDocumentView.Run(grid.SelectedRows[0].DataBoundItem as Documento);
        }

        private void botOk()
        {
            Close();
        }

        #endregion

        #region UI

        /// <summary>
        /// Grid fills the panel below the 60-pixel search row; the first two columns get fixed
        /// widths, so they depend on the column order in AddCols.
        /// </summary>
        protected override void ResizeDesktop()
        {
            grid.Width = panelDesktop.Width;
            grid.Height = panelDesktop.Height - 60;
            grid.Columns[0].Width = 90;
            grid.Columns[1].Width = 200;
        }

        #endregion

        #region Util

        /// <summary>
        /// Read by Run and RunVD after the dialog closes; in this form it is set by botCorrigir and
        /// botExtornarUtilizador.
        /// </summary>
        public bool inCorrecao { get; set; }

        /// <summary>
        /// Bound property names are strings, so they must match Documento property names; column
        /// order fixes the indices used in ResizeDesktop.
        /// </summary>
        protected void AddCols()
        {
            grid.AddCol(MsgRes.Obj, false);
            grid.AddCol(MsgRes.Data, "DataAsStr", Gridx2.Align.Center);
            grid.AddCol(MsgRes.Documento, "Descricao", Gridx2.Align.Left);
            grid.AddCol(MsgRes.Total, "TotalComIva", Gridx2.Align.Right);
            grid.AddCol(MsgRes.Valor, "ValorAEstornarAsStr", Gridx2.Align.Right);
        } 
        #endregion

        #region Run

        /// <summary>
        /// Gera um frm especifico para estornar vendas a dinheiro
        /// </summary>
        /// <returns></returns>
        internal static bool RunVD()
        {
            // The main form is marked inactive while this modal dialog is open and its previous
            // state is restored afterwards. inCorrecao is still readable after Dispose because it
            // is a plain auto-property.
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmExtornoPesquisa frm = new frmExtornoPesquisa(MsgRes.EstornarVendaDinheiro, null);
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = active;
            return frm.inCorrecao;
        }

        /// <summary>
        /// User-mode entry point: same modal pattern as RunVD, with the user enabling the
        /// correction buttons and the per-user filters.
        /// </summary>
        internal static bool Run(Utilizador ut)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmExtornoPesquisa frm = new frmExtornoPesquisa(MsgRes.Estornos, ut);
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = active;
            return frm.inCorrecao;
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmExtornoPesquisa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(378, 287);
            this.Name = "frmExtornoPesquisa";
            this.Load += new System.EventHandler(this.frmExtornoPesquisa_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Evaluates the button testers once the form is shown, before any selection change.
        /// </summary>
        private void frmExtornoPesquisa_Load(object sender, EventArgs e)
        {
            RunTesters();
        }
    }
}
