/*
 * Asks the given user for their numeric PIN in a modal form and reports whether it matched.
 * Keystrokes reach the form through an application-wide message filter, and buttons act as an
 * alternative. Digits are collected into pin and mirrored as asterisks both on screen and on the
 * main form's display. The PIN is checked on Enter, on OK, or as soon as the configured number of
 * digits has been typed. A wrong PIN clears the input and shows an error for three seconds, and
 * the third wrong PIN cancels the form. Run must remove the filter that InitPanels adds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using QuabeLor.Forms.Common;
using  QuabeLor.Business.Utilizadores;
using QuabeLor.Business;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Strings;
using System.Windows.Forms;
using QuabeLor.Utils;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Resources;
using QuabeLor.SIGE3.POS.App.Main2;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// Implements IMessageFilter so that typed characters are seen before any control handles them,
    /// whichever control has focus.
    /// </summary>
    public class frmValidacaoPIN : Form, IMessageFilter
    {
        private RoundFrame roundFrame3;
        private RoundFrame roundFrame1;
        private MioLabel lbTitulo;
        private fotografia panelUser;
        private MioLabel lbinfo;
        private System.Windows.Forms.Timer _tmrerro;
        /// <summary>
        /// Number of failed PIN attempts; it is never reset while the form is open.
        /// </summary>
        int contaerro = 0;
        /// <summary>
        /// Digits typed so far, kept in clear text until ValidaPin compares or hashes them.
        /// </summary>
        string pin = "";
        private MioLabel _infopin;
        frmMain _main;
        Utilizador _ut;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The fields must be assigned before InitPanels, because it reads _ut (photo, name,
        /// details) and _main.Display.
        /// </summary>
        public frmValidacaoPIN(frmMain fmain, Utilizador ut)
        {
            InitializeComponent();
            _main = fmain;
            _ut = ut;

            // These values replace the designer's 829x687 client size; the child controls are
            // positioned by hand for this size.
            this.Width = 530;
            this.Height = 450;

            InitPanels();
        }


        void InitPanels()
        {
            this.panelUser = new QuabeLor.Forms.SIGE3.fotografia();
            this.panelUser.cor_fundo_detalhe_1 = System.Drawing.Color.FromArgb(175, 188, 208);
            this.panelUser.cor_fundo_detalhe_2 = System.Drawing.Color.FromArgb(85, 115, 145);
            this.panelUser.cor_fundo_texto = System.Drawing.Color.White;
            this.panelUser.cor_texto = System.Drawing.Color.Empty;
            this.panelUser.cor_texto_detalhes = System.Drawing.Color.Black;
            this.panelUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5f, System.Drawing.FontStyle.Bold);
            this.panelUser.icone_imagem = null;
            // _ut is dereferenced here without a check, so a null user fails here even though
            // GetTextDetails tolerates null.
            this.panelUser.imagem = _ut.ImagemBmp;
            this.panelUser.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelUser.mostra_detalhes = true;
            this.panelUser.Name = "foto_actual";
            this.panelUser.opacidade = 100;
            this.panelUser.posicao_detalhe = QuabeLor.Forms.SIGE3.fotografia.posicao_detalhes.Navigate;
            this.panelUser.posicao_texto = QuabeLor.Forms.SIGE3.fotografia.posicoes_texto.Below;
            this.panelUser.Size = new System.Drawing.Size(485, 110);
            this.panelUser.TabIndex = 1;
            this.panelUser.tamanho_foto = new System.Drawing.SizeF(90F, 110F);
            this.panelUser.texto = null;
            this.panelUser.texto_detalhes = GetTextDetails();
            this.panelUser.utilizador = null;
            this.panelUser.Left = 20;
            this.panelUser.Top = 10;
            this.roundFrame3.Controls.Add(this.panelUser);

            MioLabel labelpin = new MioLabel();
            labelpin.Top = 150;
            labelpin.Left = 20;
            labelpin.AutoSize = true;
            labelpin.Text = MioResources.PIN + ":";
            labelpin.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.5f, System.Drawing.FontStyle.Bold);

            this.roundFrame3.Controls.Add(labelpin);

            _infopin = new MioLabel();
            _infopin.Top = 180;
            _infopin.Left = 20;
            _infopin.AutoSize =false;
            _infopin.Width = 485;
            _infopin.Height = 50;
            _infopin.Text = "";
            _infopin.BackColor = System.Drawing.Color.Red;
            _infopin.Font = new System.Drawing.Font("Microsoft Sans Serif", 50f, System.Drawing.FontStyle.Bold);

            this.roundFrame3.Controls.Add(_infopin);

            lbinfo = new MioLabel();
            lbinfo.Top = 240;
            lbinfo.Left = 20;
            lbinfo.AutoSize = true;
            lbinfo.Text = "";
            lbinfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 24f, System.Drawing.FontStyle.Bold);

            this.roundFrame3.Controls.Add(lbinfo);

            // Index 0 places Cancel at the far right and index 1 places OK to its left; see
            // NewBot2.
            NewBot2(0, MioResources.Cancel,
            QuabeLor.Resources.Resources.GetIcon("Cancel"),
            "Cancelar");
            NewBot2(1, MioResources.Ok,            QuabeLor.Resources.Resources.GetIcon("Ok"),
            "OK");

            // Puts the prompt with the user's name on the main form's display as well as on this
            // form.
            _main.Display.SetInsiraPin(_ut.Nome, 0);

            // From here every message in the application passes through PreFilterMessage until Run
            // removes the filter.
            Application.AddMessageFilter(this);

        }
        public bool PreFilterMessage(ref Message m)
        {
            Int32 wParam = m.WParam.ToInt32();
            // 258 is the Windows WM_CHAR message, so wParam is the character code of the typed
            // key.
            if (m.Msg == 258)
            {
                System.Diagnostics.Debug.WriteLine(wParam.ToString()+"|"+m.Msg.ToString());
                // Enter (13) validates whatever has been typed, even if fewer digits than
                // required.
                if (wParam == 13)
                {
                    if (ValidaPin())
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        RefreshLabelErro();
                    }
                    return false;
                }
                else if (wParam == 8)
                {
                    // Backspace (8) clears the whole PIN rather than the last digit.
                    pin = "";
                }
                else if (wParam >= 48 && wParam <= 57)
                    pin += ((char)wParam).ToString();

                RefreshLabel();
                // Reaching the configured length validates at once. For example, with a four-digit
                // setting, the fourth digit triggers ValidaPin without needing Enter.
                if (pin.Length == MioApplication.Params.NumeroAlgarismosPin)
                {
                    if (ValidaPin())
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        RefreshLabelErro();
                    }
                    return false;
                }


            }
            // Returning false in every branch lets the message continue to its normal target, so
            // the filter only observes keystrokes.
            return false;
        }
        /// <summary>
        /// Also cancels any pending error timer, so typing immediately replaces the error text. For
        /// example, pin "123" shows "***".
        /// </summary>
        void RefreshLabel()
        {
            tmrErro.Enabled = false;
            lbinfo.Text = "";
            _infopin.Text = "".PadLeft(pin.Length, '*');
            _main.Display.WL2(MioResources.InsiraPIN + " " + "".PadLeft(pin.Length, '*'));

        }
        void RefreshLabelErro()
        {
            // The counter increases before the check, so the third failure (contaerro == 3) closes
            // the form with Cancel; the first two start the 3-second error timer.
            contaerro++;
            pin = "";
            _main.Display.SetErroPin(_ut.Nome, 0);
            _infopin.Text = "";
            lbinfo.Text = MioResources.ErroPIN;
            if (contaerro == 3)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
            else
                tmrErro.Enabled = true;
        }
        /// <summary>
        /// The timer is created lazily on first use, with a 3000 ms interval and its Tick handler
        /// attached once.
        /// </summary>
        System.Windows.Forms.Timer tmrErro
        {
            get
            {
                if (_tmrerro != null)
                    return _tmrerro;
                _tmrerro = new Timer();
                _tmrerro.Interval = 3000;
                _tmrerro.Tick += new EventHandler(_tmrerro_Tick);
                return _tmrerro;
            }
        }

        /// <summary>
        /// The timer fires only once per error, then restores the normal asterisk view.
        /// </summary>
        void _tmrerro_Tick(object sender, EventArgs e)
        {
            _tmrerro.Enabled = false;
            RefreshLabel();
        }


        /// <summary>
        /// Builds the name, group and, for students with a class, class lines shown beside the
        /// photo. Each line ends in CRLF.
        /// </summary>
        string GetTextDetails()
        {
            if (_ut == null)
                return "";

            string s = MioResources.Nome + ": " + _ut.NomeCompleto + "\r\n";
            s += MioResources.Grupo + ": " + _ut.GrupoNome + "\r\n";
            if (_ut.IsAluno && _ut.Turma != null)
                s += MioResources.Turma + ": " + _ut.Turma.NomeAno + "\r\n";
            return s;
        }
        MioBotao NewBot2(int x, string texto, Icon icon, string tag)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Small;
            bot.Width = 65;
            bot.Height = 65;
            // Buttons are placed from the right edge in 75-pixel steps: x = 0 gives Left = width −
            // 75, and x = 1 gives Left = width − 150. With 65-pixel buttons, this leaves 10-pixel
            // gaps.
            bot.Left = (roundFrame3.Width - ((x + 1) * 75));
            bot.Top = roundFrame3.Height - 75;
            bot.BackgroundImage = Properties.Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Text = texto;
            bot.Tag = tag;
            roundFrame3.Controls.Add(bot);

            bot.Click += new EventHandler(bot_Click);
            return bot;
        }
        /// <summary>
        /// If the stored Pin equals the typed digits as they are, the stored value is replaced by
        /// the SHA-256 of the digits with the user's salt, and it is saved. A salt is created first
        /// if none exists. The final comparison is always made against the hash.
        /// </summary>
        bool ValidaPin()
        {
            if (_ut.Pin == pin)
            {
                if (string.IsNullOrEmpty(_ut.Salt))
                    _ut.Salt = Validacao.GenerateSalt();
                _ut.Pin = Validacao.CalculateSha256(pin, _ut.Salt);
                _ut.Update();
            }

            // On a hashed match this returns true; otherwise it returns false and the caller
            // counts a failed attempt.
            if (_ut.Pin == Validacao.CalculateSha256(pin, _ut.Salt))
                return true;

            return false;
        }
        void bot_Click(object sender, EventArgs e)
        {


            MioBotao b1 = (MioBotao)sender;
            // The action is chosen by the Tag string set in NewBot2, so the tags here must match
            // the ones passed there.
            switch ((string)b1.Tag)
            {


                case "OK":
                    if (ValidaPin())
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        RefreshLabelErro();
                    }
                    break;
                case "Cancelar":
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;



            }



        }
        /// <summary>
        /// The filter is removed in both branches after ShowDialog returns, so the closed form no
        /// longer intercepts keystrokes.
        /// </summary>
        internal static bool Run(frmMain fmain, Utilizador ut)
        {

            frmValidacaoPIN conf = new frmValidacaoPIN(fmain, ut);

            if (conf.ShowDialog() == DialogResult.OK)
            {
                Application.RemoveMessageFilter(conf);
                return true;
            }
            else
            {
                Application.RemoveMessageFilter(conf);
                return false;
            }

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
            this.roundFrame3 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.lbTitulo = new QuabeLor.Forms.Common.MioLabel();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame3
            // 
            this.roundFrame3.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.BorderTickness = 4F;
            this.roundFrame3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame3.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame3.Location = new System.Drawing.Point(0, 64);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Size = new System.Drawing.Size(829, 623);
            this.roundFrame3.TabIndex = 7;
            this.roundFrame3.Text = "roundFrame3";
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.lbTitulo);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(829, 64);
            this.roundFrame1.TabIndex = 6;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // lbTitulo
            // 
            this.lbTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitulo.AutoEllipsis = true;
            this.lbTitulo.DoNotTranslate = false;
            this.lbTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitulo.IsTranslated = false;
            this.lbTitulo.Location = new System.Drawing.Point(18, 14);
            this.lbTitulo.Name = "lbTitulo";
            this.lbTitulo.Size = new System.Drawing.Size(791, 31);
            this.lbTitulo.TabIndex = 0;
            this.lbTitulo.Text = "Validação de PIN";
            this.lbTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmValidacaoPIN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 687);
            this.Controls.Add(this.roundFrame3);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmValidacaoPIN";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
