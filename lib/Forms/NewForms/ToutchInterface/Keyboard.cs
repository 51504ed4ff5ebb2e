/*
 * On-screen keyboard hosted in a modal form, typically through Dialog.ShowControl. Its letter,
 * digit and symbol keys append their own caption to a text box. The shift key rewrites the
 * captions of single-letter keys between upper and lower case. OK and X end the surrounding dialog
 * through Teclas.Fechar, and the caller then reads ValorStr.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.Forms.NewForms.ToutchInterface
{
    /// <summary>
    /// Touch keyboard (digits, letters with Ç, punctuation, space, shift); OK and Cancelar end the
    /// dialog that shows it. TextIsPassword hides what is typed.
    /// </summary>
    public class Keyboard : UserControl
    {
        private readonly TextBox _texto = new TextBox();
        private bool _maiusculas;

        public Keyboard(string valor) : this(valor, false, "") { }

        /// <param name="maiusculas">Starts with capitals.</param>
        /// <param name="titulo">Text shown above the keys.</param>
        public Keyboard(string valor, bool maiusculas, string titulo)
        {
            Size = new Size(860, 430);
            Label l = new Label { Text = titulo ?? "", Bounds = new Rectangle(0, 0, 860, 28), Font = new Font(FontFamily.GenericSansSerif, 12f) };
            Controls.Add(l);
            _texto.Font = new Font(FontFamily.GenericSansSerif, 20f);
            _texto.Bounds = new Rectangle(0, 30, 860, 40);
            _texto.Text = valor ?? "";
            Controls.Add(_texto);
            // Four rows of ten characters each, on an 86 px pitch with 82 px keys, starting at y
            // 76 and going down in 70 px steps.
            string[] linhas = { "1234567890", "qwertyuiop", "asdfghjklç", "zxcvbnm,.-" };
            for (int y = 0; y < linhas.Length; y++)
            {
                for (int x = 0; x < linhas[y].Length; x++)
                {
                    // Typing copies the clicked key's current Text, so the shift state only has to
                    // change the captions.
                    Teclas.Nova(this, linhas[y][x].ToString(), new Rectangle(x * 86, 76 + y * 70, 82, 66), (s, e) => Tecla(((Control)s).Text));
                }
            }
            // The fifth row starts at 356, under the four character rows.
            int b = 76 + 4 * 70;
            Teclas.Nova(this, "⇧", new Rectangle(0, b, 120, 66), (s, e) => Maiusculas = !_maiusculas, MioBotao.Tipos.Cinzento);
            Teclas.Nova(this, " ", new Rectangle(124, b, 370, 66), (s, e) => Tecla(" "));
            Teclas.Nova(this, "←", new Rectangle(498, b, 100, 66), (s, e) => { if (_texto.Text.Length > 0) { _texto.Text = _texto.Text.Substring(0, _texto.Text.Length - 1); } }, MioBotao.Tipos.Cinzento);
            Teclas.Nova(this, "X", new Rectangle(602, b, 126, 66), (s, e) => Teclas.Fechar(this, DialogResult.Cancel), MioBotao.Tipos.Cancelar);
            Teclas.Nova(this, "OK", new Rectangle(732, b, 126, 66), (s, e) => Teclas.Fechar(this, DialogResult.OK), MioBotao.Tipos.Ok);
            // Runs after every key exists, so the starting case reaches all the letter keys, which
            // are created lower case.
            Maiusculas = maiusculas;
        }

        /// <summary>The typed text.</summary>
        public string ValorStr { get { return _texto.Text; } }

        public bool TextIsPassword { get { return _texto.UseSystemPasswordChar; } set { _texto.UseSystemPasswordChar = value; } }

        private bool Maiusculas
        {
            set
            {
                _maiusculas = value;
                foreach (Control c in Controls)
                {
                    // Only single-character letter captions change, leaving digits, ',', '.', '-'
                    // and the two-letter OK key as they are; 'ç' is a letter and follows shift.
                    if (c is MioBotao && c.Text.Length == 1 && char.IsLetter(c.Text[0]))
                    {
                        c.Text = value ? c.Text.ToUpperInvariant() : c.Text.ToLowerInvariant();
                    }
                }
            }
        }

        /// <summary>Types <paramref name="tecla"/> as if its key were pressed.</summary>
        public void Tecla(string tecla)
        {
            _texto.Text += tecla;
        }
    }
}
