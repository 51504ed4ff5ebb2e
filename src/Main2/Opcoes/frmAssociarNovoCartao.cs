/*
 * Shows a modal dialog that waits for a card on a serial card reader and saves that card's serial
 * on the given user's card record. Run opens the reader, shows the form and closes the reader once
 * the dialog returns. While the form is shown, a loop on the UI thread moves the progress bar one
 * step every 100 ms, which acts as a timeout of roughly 50 seconds (500 steps). The form closes
 * when the bar reaches its maximum, either by timing out or when a card read fills it at once; the
 * shared fim flag stops the loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Applications;
using QuabeLor.Forms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE3.Reports;
using QuabeLor.Strings;
using QuabeLor.Forms.Common;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Hardware.CardReaders;
using System.Threading;
using QuabeLor.Hardware;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{       
    public class frmAssociarNovoCartao : Form
    {
        Utilizador _ut;
        TWM3Legic tl;
        private RoundFrame Content;
        private ProgressBar pb;
        private CalteviaLabel calteviaLabel1;
        private CalteviaBotao btOK;
        private RoundFrame roundFrame1;
        private CalteviaLabel calteviaLabel5;
        int vtemp = 0;
        private bool fim = false;
        private System.ComponentModel.IContainer components = null;

        public frmAssociarNovoCartao(Utilizador ut)
        {
            InitializeComponent();

            calteviaLabel5.Text = CalteviaResources.Aproxime_o_cartao_do_leitor_2;
            btOK.Text = CalteviaResources.Fechar;
            _ut = ut;
            this.pb.Maximum = 500;
            this.Shown += frmAssociarNovoCartao_Shown;
        }

        /// <summary>
        /// Runs on the UI thread, so DoEvents is what lets button clicks and reader callbacks be
        /// handled between steps.
        /// </summary>
        private void frmAssociarNovoCartao_Shown(object sender, EventArgs e)
        {
            while (!this.fim)
            {
                CalteviaApplicationBase.DoEvents();
                System.Threading.Thread.Sleep(100);
                this.ActualizarPG(vtemp);
                this.vtemp++;
            }
        }

        private delegate void PGCenas(int qtd);
        /// <summary>
        /// A card read may come in off the UI thread, so the update is sent back through Invoke
        /// before the progress bar is touched.
        /// </summary>
        public void ActualizarPG(int qtd)
        {
            if (this.pb.InvokeRequired)
            {
                this.pb.Invoke(new PGCenas(this.ActualizarPG), new object[] { qtd });
            }
            else
            {
                this.pb.Value = qtd;
                CalteviaApplicationBase.DoEvents();
                if (this.pb.Value >= this.pb.Maximum)
                {
                    this.fim = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// ShowDialog blocks until the form closes, so the reader must be opened before it and
        /// closed after it.
        /// </summary>
        public static void Run(Utilizador ut)
        {
            frmAssociarNovoCartao f = new frmAssociarNovoCartao(ut);
            f.StartHardware();
            f.ShowDialog();
            f.StopHardware();
        }

        void StopHardware()
        {
            fim = true;
            if (tl!=null)
                tl.Close();
        }
        void StartHardware()
        {
            fim = false;
            // Vou buscar a porta correspondente
            tl = new TWM3Legic(CalteviaApplication.Params.PortaLegicCartao, true);
            tl.OnCardReaded += tl_OnCardReaded;
            tl.Open();
        }

        /// <summary>
        /// Reads without a serial are ignored; a read with a serial saves it and fills the bar,
        /// which closes the form.
        /// </summary>
        void tl_OnCardReaded(Card card)
        {
            if (card.HasSerial)
            {
                _ut.Cartao.Serial = card.Serial;
                _ut.Cartao.Update();
                ActualizarPG(pb.Maximum);
            }
        }

        private void btPesquisar_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The button's DialogResult closes the modal form, and fim ends the progress loop.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            fim = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Content = new RoundFrame();
            this.btOK = new CalteviaBotao();
            this.roundFrame1 = new RoundFrame();
            this.calteviaLabel5 = new CalteviaLabel();
            this.calteviaLabel1 = new CalteviaLabel();
            this.pb = new ProgressBar();
            this.Content.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Content
            // 
            this.Content.BackColor = SystemColors.Control;
            this.Content.BorderTickness = 4F;
            this.Content.Controls.Add(this.pb);
            this.Content.Controls.Add(this.calteviaLabel1);
            this.Content.Controls.Add(this.btOK);
            this.Content.Dock = DockStyle.Fill;
            this.Content.InnerBackColor = SystemColors.Control;
            this.Content.Location = new Point(0, 114);
            this.Content.Name = "Content";
            this.Content.Size = new Size(743, 145);
            this.Content.TabIndex = 19;
            this.Content.Text = "roundFrame2";
            // 
            // btOK
            // 
            this.btOK.CheckPermission = false;
            this.btOK.CommandID = 0L;
            this.btOK.CommandKey = "";
            this.btOK.DefaultButton = true;
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Enabled2 = true;
            this.btOK.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btOK.Formato = CalteviaBotao.Formatos.Quadrado;
            this.btOK.Hash = "Ok";
            this.btOK.Icone = null;
            this.btOK.IconKey = null;
            this.btOK.Image = null;
            this.btOK.ImageAlign = ContentAlignment.BottomCenter;
            this.btOK.IsTranslated = false;
            this.btOK.Location = new Point(620, 35);
            this.btOK.Name = "btOK";
            this.btOK.ShortcutText = "";
            this.btOK.ShowShortcut = false;
            this.btOK.Size = new Size(75, 75);
            this.btOK.TabIndex = 17;
            this.btOK.Text = "Fechar";
            this.btOK.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btOK.Tipo = CalteviaBotao.Tipos.Normal;
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.calteviaLabel5);
            this.roundFrame1.Dock = DockStyle.Top;
            this.roundFrame1.InnerBackColor = SystemColors.Control;
            this.roundFrame1.Location = new Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new Size(743, 114);
            this.roundFrame1.TabIndex = 18;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // calteviaLabel5
            // 
            this.calteviaLabel5.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.calteviaLabel5.AutoEllipsis = true;
            this.calteviaLabel5.DoNotTranslate = false;
            this.calteviaLabel5.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.calteviaLabel5.IsTranslated = false;
            this.calteviaLabel5.Location = new Point(18, 39);
            this.calteviaLabel5.Name = "calteviaLabel5";
            this.calteviaLabel5.Size = new Size(705, 31);
            this.calteviaLabel5.TabIndex = 0;
            this.calteviaLabel5.Text = "Associar cartão";
            this.calteviaLabel5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // calteviaLabel1
            // 
            this.calteviaLabel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.calteviaLabel1.AutoEllipsis = true;
            this.calteviaLabel1.DoNotTranslate = false;
            this.calteviaLabel1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.calteviaLabel1.IsTranslated = false;
            this.calteviaLabel1.Location = new Point(33, 52);
            this.calteviaLabel1.Name = "calteviaLabel1";
            this.calteviaLabel1.Size = new Size(147, 31);
            this.calteviaLabel1.TabIndex = 18;
            this.calteviaLabel1.Text = "Passe cartão no leitor:";
            this.calteviaLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pb
            // 
            this.pb.Location = new Point(186, 56);
            this.pb.Name = "pb";
            this.pb.Size = new Size(400, 23);
            this.pb.TabIndex = 19;
            // 
            // frmAssociarNovoCartao
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(743, 259);
            this.Controls.Add(this.Content);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssociarNovoCartao";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Content.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
