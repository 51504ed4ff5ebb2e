/*
 * Read-only dialog showing a document's lines in a grid, with total and subtotal labels below it.
 * LoadGrid adds each shown line with its quantity, description and two totals. It also checks the
 * document's reversals for non-voucher lines whose product matches one of its lines; if any match,
 * it adds a "Documento Estornado" row. When asked for and when reversals exist, a button opens
 * frmDocumentEstornosView for the same document. Run disables frmMain, shows the dialog modally,
 * then restores frmMain's active state.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using QuabeLor.Business.Documentos;
    using QuabeLor.Strings;
    using QuabeLor.SIGE3.POS.App.Components;
    using QuabeLor.SIGE3.POS.App.Main2;
    using System.Drawing;
    using System.Windows.Forms;

    internal class frmDocumentView : frmBaseGrid
    {
        /// <summary>
        /// Document shown; its lines fill the grid and its Totais fill the labels.
        /// </summary>
        private Documento doc;
        private POSPanel panelTotals;
        /// <summary>
        /// l1 shows the total and l2 the subtotal.
        /// </summary>
        private Label l1;
        private Label l2;
        /// <summary>
        /// Whether the "Ver Estornos" button may be offered.
        /// </summary>
        private bool _verestornos = false;

        public frmDocumentView(Documento doc, bool verestornos) : base(doc.Descricao + " - " + doc.DataAsStr)
        {
            this.doc = doc;
            // Space in pixels kept below the grid for the totals panel.
            totalsSize = 80;
            _verestornos = verestornos;
        }

        protected override void InitTotals()
        {
            base.InitTotals();
            panelTotals = new POSPanel();
            panelTotals.drawBorderLine = true;
            panelDesktop.Controls.Add(panelTotals);
            l1 = new Label();
            l2 = new Label();
            l1.TextAlign = ContentAlignment.MiddleRight;
            l2.TextAlign = ContentAlignment.MiddleRight;
            l1.Font = new Font("Arial", 12F, FontStyle.Bold);
            l1.ForeColor = Color.Black;
            l2.Font = new Font("Arial", 12F, FontStyle.Bold);
            l2.ForeColor = Color.Black;
            panelTotals.Controls.Add(l1);
            panelTotals.Controls.Add(l2);
        }

        /// <summary>
        /// With totalsSize 80, the panel is 70 px high and sits 70 px above the bottom. Each label
        /// is (70 - 20) / 2 = 25 px high; l1 is at top 10 and l2 at 70 - 10 - 25 = 35.
        /// </summary>
        private void ResizeTotals()
        {
            panelTotals.Width = panelDesktop.Width;
            panelTotals.Height = totalsSize - 10;
            panelTotals.Left = 0;
            panelTotals.Top = (panelDesktop.Height - totalsSize + 10);
            l1.Left = 10;
            l2.Left = 10;
            l1.Width = panelTotals.Width - 20;
            l2.Width = panelTotals.Width - 20;
            l1.Height = (panelTotals.Height - 20) / 2;
            l2.Height = l1.Height;
            l1.Top = 10;
            l2.Top = (panelTotals.Height - 10) - l2.Height;
        }

        /// <summary>
        /// Column 0 holds the DocumentoLinha itself; the others hold the shown values, in the order
        /// LoadGrid fills them.
        /// </summary>
        protected override void AddCols()
        {
            grid.AddCol(QuabeLor.Strings.MioResources.Obj, false);
            grid.AddCol(QuabeLor.Strings.MioResources.Qtd, Gridx2.Align.Right);
            grid.AddCol(QuabeLor.Strings.MioResources.Descricao, Gridx2.Align.Left);
            grid.AddCol(QuabeLor.Strings.MioResources.Total, Gridx2.Align.Right);
            grid.AddCol(QuabeLor.Strings.MioResources.Sub, Gridx2.Align.Right);
        }

        /// <summary>
        /// Fixes quantity and both total columns; the description column keeps its default width.
        /// </summary>
        protected override void ResizeColumns()
        {
            grid.Columns[1].Width = 30;
            grid.Columns[3].Width = 100;
            grid.Columns[4].Width = 100;
        }

        protected override void LoadGrid()
        {
            decimal total = 0;
            decimal total2 = 0;
            bool vouchereEstornado = false;
            // Called before Estornos is read below.
            doc.ClearEstornos();

            foreach (Documento doc_ in doc.Estornos)
            {
                foreach (DocumentoLinha doclins in doc_.Linhas)
                {
                    // Voucher lines are skipped; any other reversal line whose product matches a
                    // line here sets the flag. Both quantity branches set it, so a match counts
                    // whatever the quantities are.
                    if (doclins.Tipo != DocumentoLinhaTipos.Vale)
                    {
                        for (int i = 0; i < doc.Linhas.Count; i++)
                        {
                            if (doc.Linhas[i].refProduto == doclins.refProduto)
                            {
                                if (doc.Linhas[i].Quant >= doclins.Quant)
                                {
                                    vouchereEstornado = true;
                                }
                                else
                                {
                                    vouchereEstornado = true;
                                }
                            }
                        }
                    }
                }
            }

            foreach (DocumentoLinha dataline in doc.Linhas)
            {
                // Lines with product reference 0 are always shown; other lines only when their
                // quantity is positive.
                if (dataline.refProduto == 0 || (dataline.Quant > 0))
                    grid.Rows.Add(new object[] { dataline, dataline.Quant, dataline.Descricao, dataline.Total1ComIvaAsStr, dataline.Total2ComIvaAsStr });
            }

            if (vouchereEstornado)
                grid.Rows.Add(new object[] { null, "", "Documento Estornado", "", "" });

            // The labels use the document totals, not a sum of the shown rows.
            total = doc.Totais.Total1ComIva;
            total2 = doc.Totais.Total2ComIva;

            l1.Text = QuabeLor.Strings.MioResources.Total + ": " + MioConv.ToStr(total);
            l2.Text = QuabeLor.Strings.MioResources.TotalSub_ + " " + MioConv.ToStr(total2);
        }

        protected override void AddBots()
        {
            // Shown only when asked for and when the document has reversals; it needs the
            // document-view security action.
            if (_verestornos && doc.Estornos.Count >0)
                NewBotao(QuabeLor.Strings.MioResources.Ver_Estornos, QuabeLor.SIGE3.POS.App.Properties.Resources.IconDocumento, new BotTag(botView), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerDocumentos.ActionName, 85);
            NewBotao(QuabeLor.Strings.MioResources.Fechar, QuabeLor.SIGE3.POS.App.Properties.Resources.IconOk, new BotTag(botOk));
        }

        /// <summary>
        /// Needs a selected row, yet it opens the reversal view for the whole document.
        /// </summary>
        private void botView()
        {
            int selectedRowIndex = grid.SelectedRowIndex;
            if (selectedRowIndex < 0) return;
            frmDocumentEstornosView.Run(this.doc);
        }

        protected override void ResizeDesktop()
        {
            base.ResizeDesktop();
            ResizeTotals();
        }

        private void botOk()
        {
            Close();
        }

        /// <summary>
        /// Without the reversal button.
        /// </summary>
        internal static void Run(Documento doc)
        {
            Run(doc, false);
        }

        /// <summary>
        /// Unlike the entry form's Run, this always restores frmMain's earlier active state.
        /// </summary>
        internal static void Run(Documento doc, bool verestornos)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmDocumentView form = new frmDocumentView(doc, verestornos);
            form.ShowDialog();
            form.Close();
            form.Dispose();
            frmMain.Active = active;
        }
    }
}
