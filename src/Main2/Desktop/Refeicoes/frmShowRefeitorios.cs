/*
 * Shows a modal picker with one large button per refeitorio, five per row, and returns the one the
 * user taps. Run skips empty lists, builds the form and starts a one-second tick counter. The
 * constructor creates one FlowLayoutPanel per row inside roundFrame2, grows the form height per
 * extra row and hands each item to its row, while AddButton widens the form to fit the widest row.
 * A tap stores the item in Selected and ends the dialog with OK; if the counter reaches
 * Params.Timeout first, the form closes and Run returns null.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Sige3.Pos;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business;
using QuabeLor.Forms.NewForms.CommonControls;
using System.Threading;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
    public class frmShowRefeitorios : Form
    {
        public PosRefeicoesRefeitorios Selected { get; private set; }
        List<FlowLayoutPanel> ListaFlow;
        /// <summary>
        /// Button count of the widest row so far, which drives the form width in AddButton.
        /// </summary>
        int Buttons = 0;

        /// <summary>
        /// Ticks, one per second, since TimeOutOn or TimeOutRestart.
        /// </summary>
        private int timeout = 0;

        /// <summary>
        /// Set by TimeOutOff so that a tick already queued does nothing.
        /// </summary>
        private bool _stop = false;
        private static object timerlock = new object();

        private RoundFrame roundFrame2;
        private RoundFrame roundFrame1;
        private CLabel cLabel1;
        private System.ComponentModel.IContainer components = null;

        public frmShowRefeitorios(List<object> lista)
        {
            InitializeComponent();
            // Rows = ceil(count / 5); 7 items give 2 rows, and each row past the first adds one
            // roundFrame2 height to the form.
            InitFlows(Math.Ceiling((double)(lista.Count / 5.00)));
            this.Height += roundFrame2.Height * (ListaFlow.Count - 1);

            int count = 0;
            // Each element is cast to PosRefeicoesRefeitorios, so any other type in the list
            // throws InvalidCastException. Item n, counted from 1, goes to row ceil(n / 5) - 1:
            // items 1 to 5 go to row 0, item 6 to row 1.
            foreach (PosRefeicoesRefeitorios p in lista)
            {
                count++;
                AddButton(p, ListaFlow[(int)Math.Ceiling((double)(count / 5.00)) - 1]);
            }

            cLabel1.Text = QuabeLor.Strings.MioResources.EscolhaRefeitorio;
        }

        /// <summary>
        /// Creates qtd bottom-docked, auto-sizing rows inside roundFrame2, each tagged with its row
        /// index.
        /// </summary>
        private void InitFlows(double qtd)
        {
            ListaFlow = new List<FlowLayoutPanel>();
            FlowLayoutPanel flow;

            for (int i = 0; i < qtd; i++)
            {
                flow = new FlowLayoutPanel();
                flow.AutoSize = true;
                flow.Dock = DockStyle.Bottom;
                flow.Location = new System.Drawing.Point(6, 6 + i * 130);
                flow.Margin = new System.Windows.Forms.Padding(20);
                flow.Size = new System.Drawing.Size(201, 128);
                flow.Tag = i;
                this.roundFrame2.Controls.Add(flow);

                ListaFlow.Add(flow);
            }
        }

        private void AddButton(PosRefeicoesRefeitorios p, FlowLayoutPanel flow2)
        {
            if (flow2 == null) return;

            // Counted before the add, so Buttons grows only when this row becomes the widest so
            // far; rows of 5 then 2 leave it at 5.
            if (flow2.Controls.Count >= Buttons)
                Buttons += 1;

            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Width = 120;
            bot.Height = 120;
            bot.Text = p.Nome;
            bot.Font = new Font(bot.Font.FontFamily, 13);
            bot.TextAlign = ContentAlignment.MiddleCenter;
            bot.ForeColor = Color.Black;
            // The Tag carries the item back to bot_Click.
            bot.Tag = p;

            flow2.Controls.Add(bot);
            bot.Click += new EventHandler(bot_Click);

            // The width fits the longest row, using a 6 px gap per button plus two edges, and 1 px
            // more so Mono's flow doesn't wrap a row that fills it exactly. Five buttons give
            // (2 + 5) * 6 + 5 * 120 + 1 = 643.
            this.Width = (2 + Buttons) * 6 + Buttons * 120 + 1;
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it, so a tap on a button with a valid item
        /// ends ShowDialog with OK.
        /// </summary>
        void bot_Click(object sender, EventArgs e)
        {
            MioBotaoPOS botao = (sender as MioBotaoPOS);
            if (botao != null)
            {
                this.Selected = botao.Tag as PosRefeicoesRefeitorios;

                if (this.Selected != null)
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Returns null for an empty list, on timeout, or on any close other than OK; the using
        /// block disposes the form and its timer once the dialog ends.
        /// </summary>
        public static PosRefeicoesRefeitorios Run(List<object> lista)
        {
            if (lista.Count == 0) return null;

            using (frmShowRefeitorios frm = new frmShowRefeitorios(lista))
            {
                frm.TimeOutOn();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    frm.TimeOutOff();
                    return frm.Selected;
                }
                else
                    return null;
            }
        }

        #region Timeout

        System.Windows.Forms.Timer _timerTimeout;

        /// <summary>
        /// Created on first use with a 1000 ms interval and wired to _timeout_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                if (_timerTimeout == null)
                {
                    _timerTimeout = new System.Windows.Forms.Timer();
                    _timerTimeout.Interval = 1000;
                    _timerTimeout.Tick += new EventHandler(_timeout_Tick);
                }

                return _timerTimeout;
            }
        }

        /// <summary>
        /// Disables the timer while counting and re-enables it only while the count is below
        /// Params.Timeout, so with a Timeout of 30 the 30th tick closes the form. Close runs
        /// outside the lock.
        /// </summary>
        void _timeout_Tick(object sender, EventArgs e)
        {
            timerTimeout.Enabled = false;

            lock (timerlock)
            {
                if (_stop)
                    return;

                timeout++;

                if (timeout < MioApplication.SIGE.POS.Params.Timeout)
                {
                    timerTimeout.Enabled = true;
                    return;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Resets the count and starts ticking; Run calls it before showing the dialog.
        /// </summary>
        public void TimeOutOn()
        {
            lock (timerlock)
            {
                _stop = false;
                timeout = 0;
                timerTimeout.Enabled = true;
            }
        }

        public void TimeOutOff()
        {
            lock (timerlock)
            {
                _stop = true;
                timerTimeout.Enabled = false;
            }
        }

        /// <summary>
        /// Restarts the countdown without stopping or starting the timer.
        /// </summary>
        internal void TimeOutRestart()
        {
            timeout = 0;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Besides the designer container, disposes the lazily created timer and the Font each
        /// button got in AddButton.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (_timerTimeout != null)
                    _timerTimeout.Dispose();
                if (ListaFlow != null)
                    foreach (FlowLayoutPanel flow in ListaFlow)
                        foreach (Control c in flow.Controls)
                            c.Font.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundFrame2 = new RoundFrame();
            this.roundFrame1 = new RoundFrame();
            this.cLabel1 = new CLabel(this.components);
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 68);
            this.roundFrame2.Margin = new System.Windows.Forms.Padding(20);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new System.Windows.Forms.Padding(6);
            this.roundFrame2.Size = new System.Drawing.Size(220, 130);
            this.roundFrame2.TabIndex = 6;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new System.Windows.Forms.Padding(7);
            this.roundFrame1.Size = new System.Drawing.Size(220, 68);
            this.roundFrame1.TabIndex = 5;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // cLabel1
            // 
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.ForeColor = System.Drawing.Color.Black;
            this.cLabel1.Location = new System.Drawing.Point(7, 7);
            this.cLabel1.Margin = new System.Windows.Forms.Padding(50);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(206, 54);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Escolher Refeitório";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmShowRefeitorios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 198);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmShowRefeitorios";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
