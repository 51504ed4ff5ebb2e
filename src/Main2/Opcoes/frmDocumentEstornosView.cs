/*
 * Lists every line of a document's reversals (estornos) in a grid and shows two summed totals in a
 * panel at the bottom. InitTotals creates the panel and its two labels, ResizeDesktop positions
 * them through ResizeTotals, and LoadGrid fills both the rows and the label texts. Run opens the
 * view modally for one Documento, with frmMain.Active cleared for as long as the dialog is open.
 */
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;
using QuabeLor.Business.Documentos;
using QuabeLor.SIGE3.POS.App.Properties;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Business.Utilizadores;
using QuabeLor;
using QuabeLor.Business.Stocks;
using QuabeLor.Business.Produtos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmDocumentEstornosView : QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmBaseGrid
    {
        Documento doc;
        //-----------------------------------------

        POSPanel panelTotals;
        Label l1, l2;

        //-----------------------------------------

        public frmDocumentEstornosView(Documento doc)
            : base(doc.Descricao + " - " + doc.DataAsStr)
        {
            this.doc = doc;
            // totalsSize reserves 80 pixels at the bottom of the desktop, and ResizeTotals builds
            // its layout from this value.
            totalsSize = 80;
        }
        //-----------------------------------------
        protected override void InitTotals()
        {
            base.InitTotals();
            // l1 and l2 are created only here, and ResizeTotals and LoadGrid both depend on them
            // already existing.
            panelTotals = new POSPanel();
            panelTotals.drawBorderLine = true;
            this.panelDesktop.Controls.Add(panelTotals);
            //------------------


            l1 = new Label(); l2 = new Label();
            
            l1.TextAlign = ContentAlignment.MiddleRight;
            l2.TextAlign = ContentAlignment.MiddleRight;
            
            l1.Font = new Font("Arial", 12, FontStyle.Bold);
            l1.ForeColor = Color.Black;
            l2.Font = new Font("Arial", 12, FontStyle.Bold);
            l2.ForeColor = Color.Black;

            panelTotals.Controls.Add(l1);
            panelTotals.Controls.Add(l2);
        }
        //---------
        private void ResizeTotals()
        {
            this.panelTotals.Width = this.panelDesktop.Width;
            // Worked example with totalsSize 80: the panel is 70 pixels tall and its top sits 70
            // pixels above the desktop's bottom edge.
            this.panelTotals.Height = totalsSize - 10;
            this.panelTotals.Left = 0;
            this.panelTotals.Top = this.panelDesktop.Height - totalsSize + 10;

            this.l1.Left = 10; this.l2.Left = 10;
            this.l1.Width = this.panelTotals.Width - 20; this.l2.Width = this.panelTotals.Width - 20;
            // With a 70-pixel panel each label is (70 - 20) / 2 = 25 pixels tall; l1 sits at top
            // 10 and l2 at 70 - 10 - 25 = 35.
            this.l1.Height = (this.panelTotals.Height - 20) / 2;
            this.l2.Height = l1.Height;
            this.l1.Top = 10;
            this.l2.Top = this.panelTotals.Height - 10 - l2.Height;
        }
        //-----------------------------------------
        protected override void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Origem, Gridx2.Align.Left);
            grid.AddCol(MioResources.Qtd, Gridx2.Align.Right);
            grid.AddCol(MioResources.Descricao, Gridx2.Align.Left);
            grid.AddCol(MioResources.Total, Gridx2.Align.Right);
            grid.AddCol(MioResources.Sub, Gridx2.Align.Right);
        }
        protected override void ResizeColumns()
        {
            // Only the Origem, Qtd, Total and Sub columns get fixed widths, and the indices follow
            // the order used in AddCols; Descricao (index 3) is left unset.
            grid.Columns[1].Width = 100;
            grid.Columns[2].Width = 30;
            grid.Columns[4].Width = 50;
            grid.Columns[5].Width = 50;
        }
        protected override void LoadGrid()
        {
            decimal tt, tts;
            tt = 0; tts = 0;
            // ClearEstornos is called on the document before its Estornos collection is
            // enumerated.
            this.doc.ClearEstornos();
            foreach (var d in this.doc.Estornos)
            {
                foreach (var l in d.Linhas)
                {
                    // Print-type lines get no grid row.
                    if (l.Tipo == DocumentoLinhaTipos.Print)
                        continue;
                    grid.Rows.Add(new object[] {
                        l,
                        d.Descricao,
                        l.Quant,
                        l.Descricao,
                        l.Total1ComIvaAsStr,
                        l.Total2ComIvaAsStr
                    });
                }
                // The totals come from each reversal's own Totais and not from the rows shown, so
                // the values of skipped Print lines still count here.
                tt += d.Totais.Total1ComIva;
                tts += d.Totais.Total2ComIva;
            }
            // l1 shows the sum of Total1ComIva and l2 the sum of Total2ComIva across all
            // reversals; with no reversals both show 0.
            l1.Text = MioResources.Total + ": " + MioConv.ToStr(tt);
            l2.Text = MioResources.TotalSub_ + " " + MioConv.ToStr(tts);
        }
        //-----------------------------------------
        protected override void AddBots()
        {
            NewBotao(MioResources.Fechar, Resources.IconOk, new QuabeLor.SIGE3.POS.App.Components.BotTag(botOk));
        }
        protected override void ResizeDesktop()
        {
            base.ResizeDesktop();
            this.ResizeTotals();
        }


        private void botOk()
        {
            this.Close();
        }
        //---------------------------------------
        internal static void Run(Documento doc)
        {
            var tmpall = frmMain.Active; frmMain.Active = false;
            frmDocumentEstornosView frm = new frmDocumentEstornosView(doc);
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = tmpall;
        }
    }
}
