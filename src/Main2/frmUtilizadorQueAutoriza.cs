/*
 * Shows a borderless dialog that waits for a card to be read and returns the user who authorises
 * the sale. The constructor registers lercartao as the card-reader callback and starts a timer
 * that animates the progress bar. OnClosing stops the timer and removes the callback. Each card
 * read is checked in a fixed order, and any failed check shows a two-second message while the
 * dialog stays open for another card. Run shows the dialog modally and returns the accepted user,
 * or null when the dialog is cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Forms.Common;
using QuabeLor.Business;
using QuabeLor.Utils;
using QuabeLor.Forms;
using QuabeLor.Sige3.Business;
using QuabeLor;
using QuabeLor.Applications;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// frmUtilizadorQueAutoriza
    /// </summary>
    public class frmUtilizadorQueAutoriza : Dialog
    {
        /// <summary>
        /// Layout controls created in InitializeComponent: a top frame holds the prompt label, the
        /// middle frame holds the progress bar, and the bottom frame holds the cancel button.
        /// </summary>
        private RoundFrame roundFrame1;
        private CLabel cLabel1;
        private RoundFrame roundFrame2;
        private ProgressBar Progress;
        private RoundFrame roundFrame3;
        private MioBotao mioBotao1;

        /// <summary>
        /// Utilizador
        /// </summary>
        public Utilizador Utilizador { get; set; }

        /// <summary>
        /// timer1
        /// </summary>
        Timer timer1 = new Timer();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// frmUtilizadorQueAutoriza
        /// </summary>
        public frmUtilizadorQueAutoriza()
        {
            InitializeComponent();
            // Each tick, every 500 ms, moves the bar forward by 20.
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);
            // From here on, every card read calls lercartao until OnClosing disconnects it, so the
            // two calls must stay paired.
            Sige3AppBase.Instance.CardReadersConnect(lercartao);
            timer1.Start();
        }
        /// <summary>
        /// timer1_Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer1_Tick(object sender, EventArgs e)
        {
            // The bar wraps to empty instead of clamping at its maximum. With the default Maximum
            // of 100, the values are 0, 20, 40, 60, 80, 100 and then 0 again, because 100 + 20 >
            // 100. A full cycle takes six ticks, which is three seconds.
            if (Progress.Value + 20 > Progress.Maximum)
                Progress.Value = 0;
            else
                Progress.Value += 20;
        }
        /// <summary>
        /// OnClosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Removing the handler here stops a late card read from setting Utilizador or closing
            // a form that is already shutting down.
            timer1.Stop();
            Sige3AppBase.Instance.CardReadersDisConnect(lercartao);
        }

        /// <summary>
        /// lercartao
        /// </summary>
        /// <param name="resp"></param>
        void lercartao(ConnectCardResponse resp)
        {
            // A null response is ignored silently, and the dialog keeps waiting.
            if (resp == null) return;
            // The checks run in order and only the first failing one shows a message. A blocked
            // card is reported before the user is even looked at, and the card's state is appended
            // to the text.
            if (resp.Cartao != null && !resp.Cartao.IsActivo)
            {
                MsgBox.GoPOS(MsgTipo.Atencao, MioResources.CartaoBloquear + resp.Cartao.Estado.ToString(), MsgBots.Ok, 2000);
            }
            else if (resp.Utilizador == null)
            {
                MsgBox.GoPOS(MsgTipo.Atencao, MioResources.Leitura_invalida + " " + MioResources.TenteNovamente, MsgBots.Ok, 2000);
            }
            else if (!resp.Utilizador.PodeAutorizarCompra)
            {
                MsgBox.GoPOS(MsgTipo.Atencao, MioResources.UtilizadorSemPermissao, MsgBots.Ok, 2000);
            }
            else if (resp.Cartao != null && resp.Cartao.ValidadeActiva && MioCompare.Dates(resp.Cartao.DataValidade, Sige3AppBase.Now) > 0)
            {
                MsgBox.GoPOS(MsgTipo.Atencao, MioResources.CartaoValidadeExpirada, MsgBots.Ok, 2000);
            }
            else if (resp.Utilizador != null && resp.Utilizador.IsSuspenso(UtilizadorSuspensaoTipos.Acesso) && !resp.Utilizador.Acessos.IsIn())
            {
                MsgBox.GoPOS(MsgTipo.Atencao, MioResources.UtilizadorSuspenso, MsgBots.Ok, 2000);
            }
            else
            {
                // The user is stored before DialogResult is set, so Run can read it after
                // ShowDialog returns OK.
                Utilizador = resp.Utilizador;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Run
        /// </summary>
        /// <returns></returns>
        public static Utilizador Run()
        {
            frmUtilizadorQueAutoriza conf = new frmUtilizadorQueAutoriza();

            // The cancel button's DialogResult is Cancel, so pressing it makes Run return null.
            if (conf.ShowDialog() == DialogResult.OK)
                return conf.Utilizador;

            return null;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
            this.Progress = new System.Windows.Forms.ProgressBar();
            this.roundFrame1.SuspendLayout();
            this.roundFrame2.SuspendLayout();
            this.roundFrame3.SuspendLayout();
            this.SuspendLayout();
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
            this.roundFrame1.Size = new System.Drawing.Size(501, 84);
            this.roundFrame1.TabIndex = 0;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Controls.Add(this.Progress);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 84);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Size = new System.Drawing.Size(501, 135);
            this.roundFrame2.TabIndex = 1;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // cLabel1
            // 
            this.cLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.Location = new System.Drawing.Point(0, 0);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(501, 84);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Apresente o cartão do utilizador que autoriza a venda";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 3F;
            this.roundFrame3.Controls.Add(this.mioBotao1);
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(0, 219);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(501, 90);
            this.roundFrame3.TabIndex = 2;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // mioBotao1
            // 
            this.mioBotao1.CheckPermission = false;
            this.mioBotao1.CommandID = ((long)(0));
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = false;
            this.mioBotao1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Normal;
            this.mioBotao1.Hash = "Cancel";
            this.mioBotao1.Icone = null;
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = null;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new System.Drawing.Point(405, 10);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new System.Drawing.Size(84, 71);
            this.mioBotao1.TabIndex = 0;
            this.mioBotao1.Text = "Cancelar";
            this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Write;
            this.mioBotao1.UseVisualStyleBackColor = true;
            // 
            // Progress
            // 
            this.Progress.Location = new System.Drawing.Point(30, 36);
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(443, 52);
            this.Progress.TabIndex = 0;
            // 
            // frmUtilizadorQueAutoriza
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 309);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmUtilizadorQueAutoriza";
            this.Text = "frmUtilizadorQueAutoriza";
            this.roundFrame1.ResumeLayout(false);
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
