/*
 * Shows the session total, and a second total when the session needs one, in large red labels
 * inside a box placed just above the bottom button panel. Each row lays a left-aligned caption and
 * a right-aligned value over the same spot. ResizePanel sizes the label box first and takes the
 * panel height from it, then hides the whole panel when there is no session or the session is a
 * budget.
 */
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;
using QuabeLor.Business.Pos;
using QuabeLor.Sige3.Pos;


namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.Grid
{
    class PanelTotais : POSPanel {
        private PanelRightSide parent;
        
        private POSPanel panelLabels;
        private Label label1;
        private Label label2;
        private Label labelTotal1;
        private Label labelTotal2;

        /// <summary>
        /// Height of each label row and the gap between the two rows.
        /// </summary>
        private int labelHeigth = 20;
        private int labelMargin = 2;

        public PanelTotais(PanelRightSide parent){
            this.parent = parent;
            InitPanel();

        }
        /// <summary>
        /// The labels are built before the panel is added to the parent and sized, because
        /// ResizePanel reads them.
        /// </summary>
        private void InitPanel(){
            this.SuspendLayout();
            this.drawBorderLine = true;
            InitPanelLabels();
            this.parent.Controls.Add(this);
            ResizePanel();
            this.ResumeLayout();
        }
        public void ResizePanel(){
            this.Width = this.parent.Width;
            ResizePanelLabels();
            // Adds 10 pixels of padding above and below: one row gives 20 + 20 = 40, and two rows
            // give 20 + 2 + 20 + 20 = 62.
            this.Height = this.panelLabels.Height + 20;
            this.Left = (this.parent.Width - this.Width)/2;
            this.Top = frmMain.ControlPanelBotsTop - this.Height - frmMain.Margin;
            this.Visible = frmMain.Session != null && frmMain.Session.Mode != PosSession.Modes.Orcamento;
        }
        public void RefreshPanel() {
            // Captions are rewritten on each refresh so the current language is used; label2 only
            // gets its colon here.
            label1.Text = MioResources.Total + ":";
            label2.Text = MioResources.TotalSub_ + ":";
            ResizePanel();

            if (frmMain.Session == null) return;

            // When the session needs a second total, the top row shows its first partial total
            // instead of the overall total.
            if (!frmMain.Session.NeedTotal2())
                labelTotal1.Text = frmMain.Session.TotalAsStr;
            else
                labelTotal1.Text     = frmMain.Session.Total1AsStr;
            
            labelTotal2.Text = frmMain.Session.Total2AsStr;
        }

        private void ResizePanelLabels() {
            this.panelLabels.SuspendLayout();
            this.panelLabels.Width = this.Width - 20;
            label1.Size = new Size(this.panelLabels.Width/2, this.labelHeigth);
            label2.Size = new Size(this.panelLabels.Width / 2, this.labelHeigth);
            // Value labels span the full width while captions take half, so each value lines up on
            // the right of its caption's row.
            labelTotal1.Size = new Size(this.panelLabels.Width, this.labelHeigth);
            labelTotal2.Size = new Size(this.panelLabels.Width, this.labelHeigth);

            label1.Location = new Point(0, 0);
            labelTotal1.Location = new Point(0, 0);
            label2.Location = new Point(0, labelHeigth + labelMargin);    
            labelTotal2.Location = new Point(0, labelHeigth + labelMargin);


            if (frmMain.Session != null && frmMain.Session.NeedTotal2())
                this.panelLabels.Height = label2.Top + label2.Height;
            else
                this.panelLabels.Height = label1.Top + label1.Height;

            // The second row shows only when the session needs a second total.
            label2.Visible = frmMain.Session != null && frmMain.Session.NeedTotal2();
            labelTotal2.Visible = label2.Visible;

            this.panelLabels.Location = new Point(10, 10);
            this.panelLabels.ResumeLayout();
        }
        private void InitPanelLabels() {
            this.SuspendLayout();
            this.panelLabels = new POSPanel();

            label1 = newLabel(ContentAlignment.MiddleLeft, MioResources.Total + ":");
            label2 = newLabel(ContentAlignment.MiddleLeft, MioResources.TotalSub_);

            labelTotal1 = newLabel(ContentAlignment.MiddleRight, "");
            labelTotal2 = newLabel(ContentAlignment.MiddleRight, "");

            this.Controls.Add(this.panelLabels);
            this.ResumeLayout();
        }
        /// <summary>
        /// Adds each label to panelLabels, so panelLabels must exist before this is called.
        /// </summary>
        private Label newLabel(ContentAlignment align, string texto) {
            Label label = new Label();
            label.AutoSize = false;
            label.BackColor = Color.Transparent;
            label.Font = new Font("Arial", 14F, FontStyle.Bold);
            label.ForeColor = Color.Red;
            label.TextAlign = align;
            label.Text = texto;
            this.panelLabels.Controls.Add(label);
            return label;
        }
    }
}
