/*
 * Shows a total box for deposits: an orange total label with a red insufficient-balance label
 * placed to its left. Each setter updates its label and then re-runs ResizePanel. ResizePanel
 * widens the box to fit both labels and re-anchors it to the parent's bottom-right corner.
 */
using QuabeLor.SIGE3.POS.App.Components;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    internal class PanelTotalCaucao : POSPanel
    {
        private Control _parent;
        private Label l;
        private Label l2;

        internal PanelTotalCaucao(Control parent)
        {
            this._parent = parent;

            this.drawBorderLine = true;

            l = new Label();
            l.Font = new Font(l.Font.FontFamily, 24, FontStyle.Bold);
            l.ForeColor = Color.FromArgb(255, 100, 0);
            l.AutoSize = true;
            this.Controls.Add(l);

            l.Text = MioResources.Total + ": 0.00€";

            l2 = new Label();
            l2.Text = "";
            l2.Font = new Font(l2.Font.FontFamily, 24, FontStyle.Bold);
            l2.ForeColor = Color.FromArgb(255, 0, 0);
            l2.AutoSize = true;
            this.Controls.Add(l2);

            this.Height = l.Height + 20;
            this.Width = l2.Width + l.Width + 40;
        }
        internal void ResizePanel()
        {
            l2.Location = new Point(10, 10);
            l.Location = new Point(10 + l2.Width, 10);
            this.Width = l2.Width + l.Width + 40;
            this.Left = _parent.Width - this.Width;
            this.Top = _parent.Height - this.Height;
        }
        internal void SetTotal(decimal total)
        {
            this.l.Text = MioResources.Total + ": " + MioConv.ToStr(total);
            ResizePanel();
        }
        /// <summary>
        /// A zero amount clears the warning text, so the autosized red label shrinks and the total
        /// label moves back toward the left edge.
        /// </summary>
        internal void SetSaldoInsuficiente(decimal total)
        {
            if (total == decimal.Zero) this.l2.Text = "";
            else this.l2.Text = MioResources.Saldo_insuficiente + ": " + MioConv.ToStr(total);
            ResizePanel();
        }
    }
}
