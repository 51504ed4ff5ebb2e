/*
 * Modal message boxes built in code: every public MsgBox method funnels into Mostrar, which
 * creates a frmMsg, shows it with ShowDialog and disposes it. frmMsg lays out an icon, the message
 * and MioBotao buttons in a large borderless touch layout or a smaller dialog layout. The buttons'
 * DialogResult closes it. An optional timer sets a result by itself after the given milliseconds,
 * counting only from when the form is shown. frmWriteText reuses the touch Keyboard inside
 * Dialog.ShowControl to ask for a line of text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

namespace QuabeLor.Forms
{
    /// <summary>Kind of message (sets the icon and title); several names of one kind are aliases.</summary>
    public enum MsgTipo
    {
        /// <summary>
        /// Aliases share the underlying value, so a switch on MsgTipo treats Info, Mail or Data
        /// exactly as Informacao.
        /// </summary>
        Informacao, Info = Informacao, Message = Informacao, Mail = Informacao, Data = Informacao,
        Alerta, Alert = Alerta, Atencao = Alerta, Aviso = Alerta, Warning = Alerta,
        Erro, Invalid = Erro,
        Confirmacao, Ok = Confirmacao,
        Question, YesNo = Question, Chave = Question
    }

    /// <summary>Buttons of a message; combine with |.</summary>
    [Flags]
    public enum MsgBots
    {
        Ok = 1, Yes = 2, No = 4
    }

    /// <summary>
    /// Modal messages: GoPOS in the touch size, Go in the normal size. A time limit (ms) closes
    /// the message by itself with OK when it has only OK, otherwise with No.
    /// </summary>
    public static class MsgBox
    {
        public static DialogResult GoPOS(MsgTipo tipo, string mensagem)
        {
            return Mostrar(tipo, mensagem, MsgBots.Ok, 0, true);
        }

        public static DialogResult GoPOS(MsgTipo tipo, string mensagem, MsgBots bots)
        {
            return Mostrar(tipo, mensagem, bots, 0, true);
        }

        public static DialogResult GoPOS(MsgTipo tipo, string mensagem, MsgBots bots, int tempo)
        {
            return Mostrar(tipo, mensagem, bots, tempo, true);
        }

        public static DialogResult GoPOSError(string mensagem)
        {
            return Mostrar(MsgTipo.Erro, mensagem, MsgBots.Ok, 0, true);
        }

        /// <summary>The exception's message (and the inner one's).</summary>
        public static DialogResult GoPOSError(Exception e)
        {
            // When present, the inner exception's message goes on its own line; deeper inner
            // exceptions are not included.
            return GoPOSError(e.InnerException == null ? e.Message : e.Message + "\r\n" + e.InnerException.Message);
        }

        public static DialogResult Go(MsgTipo tipo, string mensagem, MsgBots bots)
        {
            return Mostrar(tipo, mensagem, bots, 0, false);
        }

        /// <summary>OK message that closes by itself after <paramref name="segundos"/> seconds.</summary>
        public static DialogResult Go(MsgTipo tipo, string mensagem, int segundos)
        {
            // Seconds become the milliseconds the timer uses; 0 means no timer.
            return Mostrar(tipo, mensagem, MsgBots.Ok, segundos * 1000, false);
        }

        public static DialogResult ShowError(string mensagem)
        {
            return Mostrar(MsgTipo.Erro, mensagem, MsgBots.Ok, 0, false);
        }

        public static DialogResult ShowInfo(string mensagem)
        {
            return Mostrar(MsgTipo.Informacao, mensagem, MsgBots.Ok, 0, false);
        }

        /// <summary>
        /// Error given as "seconds|text", closed after those seconds. With <paramref name="continuar"/>
        /// it offers OK (go on) and Sair; returns true when the program is to go on (OK, or the time
        /// ran out and <paramref name="continuar"/>).
        /// </summary>
        public static bool ShowErrorTemporizado(string mensagem, bool continuar)
        {
            int segundos = 0;
            // Only a '|' after at least one character counts. For 5|Falha the wait is 5 seconds
            // and the shown text is Falha. A leading '|', no '|', or a prefix that isn't an
            // integer leaves the whole text shown and the wait at 0, since TryParse sets 0 on
            // failure, so nothing closes the box by itself.
            int p = mensagem == null ? -1 : mensagem.IndexOf('|');
            if (p > 0 && int.TryParse(mensagem.Substring(0, p), out segundos))
            {
                mensagem = mensagem.Substring(p + 1);
            }
            // With continuar the No button stands for Sair, and okNoFim makes a timeout end as OK.
            DialogResult r = Mostrar(MsgTipo.Erro, mensagem, continuar ? MsgBots.Ok | MsgBots.No : MsgBots.Ok, segundos * 1000, false, continuar);
            // Without continuar this is false whatever was pressed.
            return continuar && r != DialogResult.No;
        }

        private static DialogResult Mostrar(MsgTipo tipo, string mensagem, MsgBots bots, int tempo, bool pos, bool okNoFim = false)
        {
            // A null message becomes empty text; the using disposes the form, and with it the
            // timer, as soon as ShowDialog returns.
            using (frmMsg f = new frmMsg(tipo, mensagem ?? "", bots, tempo, pos, okNoFim))
            {
                return f.ShowDialog();
            }
        }

        /// <summary>The message window.</summary>
        private class frmMsg : Form
        {
            private readonly Timer _timer = new Timer();

            public frmMsg(MsgTipo tipo, string mensagem, MsgBots bots, int tempo, bool pos, bool okNoFim)
            {
                float fonte = pos ? 16f : 10f;
                // The touch layout uses larger buttons and font: 150x70 at 16 pt against 90x32 at
                // 10 pt.
                int bw = pos ? 150 : 90, bh = pos ? 70 : 32;
                FormBorderStyle = pos ? FormBorderStyle.None : FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                MinimizeBox = MaximizeBox = false;
                ShowInTaskbar = false;
                TopMost = true;
                Text = Titulo(tipo);
                ClientSize = pos ? new Size(640, 300) : new Size(420, 170);
                BackColor = pos ? Color.White : SystemColors.Control;
                PictureBox pb = new PictureBox { Image = Icone(tipo).ToBitmap(), SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(16, 16, 48, 48) };
                // The message fills the space right of the icon and above the button row, e.g.
                // 548x190 in the 640x300 touch layout.
                Label l = new Label { Text = mensagem, Font = new Font(FontFamily.GenericSansSerif, fonte), Bounds = new Rectangle(76, 16, ClientSize.Width - 92, ClientSize.Height - bh - 40) };
                Controls.Add(pb);
                Controls.Add(l);
                // Buttons are added right to left from 16 px inside the right edge: No first, then
                // Yes, then OK, each left of the previous one.
                int x = ClientSize.Width - 16;
                if ((bots & MsgBots.No) != 0)
                {
                    x = Botao(MioResources.Nao, DialogResult.No, MioBotao.Tipos.Cancelar, x, bw, bh, fonte);
                }
                if ((bots & MsgBots.Yes) != 0)
                {
                    x = Botao(MioResources.Sim, DialogResult.Yes, MioBotao.Tipos.Ok, x, bw, bh, fonte);
                }
                // A bots value of 0 still gets an OK button, so the box has a button to close it.
                if ((bots & MsgBots.Ok) != 0 || bots == 0)
                {
                    x = Botao(MioResources.Ok, DialogResult.OK, MioBotao.Tipos.Ok, x, bw, bh, fonte);
                }
                if (tempo > 0)
                {
                    // Only a plain OK box, or okNoFim, times out as OK. Any box with Yes or No,
                    // such as Yes|No, times out as No, and so does OK|No without okNoFim.
                    DialogResult fim = bots == MsgBots.Ok || okNoFim ? DialogResult.OK : DialogResult.No;
                    _timer.Interval = tempo;
                    // The timer stops itself before setting DialogResult, which closes the modal
                    // form, so it fires once.
                    _timer.Tick += (s, e) => { _timer.Stop(); DialogResult = fim; };
                    // Starting on Shown counts the time from when the box is visible, not from
                    // construction.
                    Shown += (s, e) => _timer.Start();
                }
            }

            private int Botao(string texto, DialogResult r, MioBotao.Tipos tipo, int direita, int w, int h, float fonte)
            {
                MioBotao b = new MioBotao { Text = texto, Tipo = tipo, DialogResult = r, IsTranslated = true };
                b.Font = new Font(FontFamily.GenericSansSerif, fonte, FontStyle.Bold);
                // Each button sits 16 px above the bottom edge. The return value is its left edge
                // less a 10 px gap, which becomes the next button's right edge. Touch example: No
                // spans 474 to 624, then Yes 314 to 464.
                b.Bounds = new Rectangle(direita - w, ClientSize.Height - h - 16, w, h);
                Controls.Add(b);
                return direita - w - 10;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _timer.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Confirmacao and Question share one title; every kind other than Alerta, Erro and
            /// those two gets the information title.
            /// </summary>
            private static string Titulo(MsgTipo t)
            {
                switch (t)
                {
                    case MsgTipo.Alerta: return MioResources.Aviso;
                    case MsgTipo.Erro: return MioResources.Erro;
                    case MsgTipo.Confirmacao:
                    case MsgTipo.Question: return MioResources.Confirmacao;
                }
                return MioResources.Informacao;
            }

            /// <summary>
            /// Confirmacao falls through to the information icon, unlike Question.
            /// </summary>
            private static Icon Icone(MsgTipo t)
            {
                switch (t)
                {
                    case MsgTipo.Alerta: return SystemIcons.Warning;
                    case MsgTipo.Erro: return SystemIcons.Error;
                    case MsgTipo.Question: return SystemIcons.Question;
                }
                return SystemIcons.Information;
            }
        }
    }

    /// <summary>Asks for a text on the touch keyboard.</summary>
    public static class frmWriteText
    {
        /// <summary>The text typed from <paramref name="texto"/>; <paramref name="texto"/> itself when cancelled.</summary>
        public static string Run(string texto)
        {
            NewForms.ToutchInterface.Keyboard k = new NewForms.ToutchInterface.Keyboard(texto);
            // The keyboard's text is returned only on OK; cancelling, including Esc in the Dialog,
            // gives back the starting text.
            return NewForms.Dialog.ShowControl(k, SystemColors.Control) == DialogResult.OK ? k.ValorStr : texto;
        }
    }
}
