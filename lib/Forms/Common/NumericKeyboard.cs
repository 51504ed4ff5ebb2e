/*
 * Embeddable numeric keypad: a title label, a text box and MioBotao keys made through Teclas.Nova,
 * whose click handlers add to or trim the text box or raise OnCancelar and OnConfirmar. The host
 * then reads Texto. The keys only raise events and close no form, so the host decides what confirm
 * and cancel mean. ButtonsBGImage is copied onto the keys present when it is set.
 * NumericKeyBoardSearch adds one more key below the others in its own constructor, after the base
 * keys are laid out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.NewForms.ToutchInterface;

namespace QuabeLor.Forms.Common
{
    /// <summary>
    /// Numeric keypad embedded in a panel (not a dialog): Confirmar and Cancelar raise
    /// OnConfirmar / OnCancelar; Texto is what was typed. ButtonsBGImage is drawn on the keys.
    /// </summary>
    public class NumericKeyboard : UserControl
    {
        private readonly Label _titulo = new Label();
        /// <summary>
        /// Protected so subclasses can reach the typed text directly; each digit key appends here
        /// and the backspace key trims it.
        /// </summary>
        protected readonly TextBox _texto = new TextBox();
        private Image _bg;

        public event EventHandler OnConfirmar;
        public event EventHandler OnCancelar;

        public NumericKeyboard()
        {
            Size = new Size(260, 420);
            _titulo.Bounds = new Rectangle(0, 0, 260, 26);
            _titulo.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(_titulo);
            _texto.Bounds = new Rectangle(0, 28, 260, 40);
            _texto.Font = new Font(FontFamily.GenericSansSerif, 20f);
            _texto.TextAlign = HorizontalAlignment.Right;
            Controls.Add(_texto);
            string t = "7894561230";
            for (int i = 0; i < 10; i++)
            {
                // Keys 0 to 8 fill a 3-by-3 grid in reading order: index 4, the '5', lands at
                // column 1, row 1, so at 88,142. Index 9, the '0', is placed by hand in the middle
                // of the fourth row at 88,278.
                int x = i == 9 ? 1 : i % 3, y = i == 9 ? 3 : i / 3;
                // The handler reads the clicked key's own Text, so one lambda serves all ten
                // digits.
                Teclas.Nova(this, t[i].ToString(), new Rectangle(x * 88, 74 + y * 68, 84, 64), (s, e) => Tecla(((Control)s).Text));
            }
            // Backspace takes the fourth-row slot right of '0'; the length check makes it do
            // nothing on an empty text.
            Teclas.Nova(this, "←", new Rectangle(176, 74 + 3 * 68, 84, 64), (s, e) => { if (_texto.Text.Length > 0) { _texto.Text = _texto.Text.Substring(0, _texto.Text.Length - 1); } });
            Teclas.Nova(this, "X", new Rectangle(0, 350, 128, 64), (s, e) => { if (OnCancelar != null) { OnCancelar(this, EventArgs.Empty); } }, MioBotao.Tipos.Cancelar);
            Teclas.Nova(this, "OK", new Rectangle(132, 350, 128, 64), (s, e) => { if (OnConfirmar != null) { OnConfirmar(this, EventArgs.Empty); } }, MioBotao.Tipos.Ok);
        }

        /// <summary>
        /// An empty or null title hides the label.
        /// </summary>
        public string Titulo { get { return _titulo.Text; } set { _titulo.Text = value; _titulo.Visible = !string.IsNullOrEmpty(value); } }
        public string Texto { get { return _texto.Text; } set { _texto.Text = value; } }

        /// <summary>Background image of every key.</summary>
        public Image ButtonsBGImage
        {
            get { return _bg; }
            set
            {
                _bg = value;
                // Only MioBotao children get the image, so the title and text box keep theirs.
                // Keys added after this setter runs keep their own background.
                foreach (Control c in Controls)
                {
                    if (c is MioBotao)
                    {
                        c.BackgroundImage = value;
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

    /// <summary>NumericKeyboard with a search key that raises OnSearchClick.</summary>
    public class NumericKeyBoardSearch : NumericKeyboard
    {
        public delegate void SearchClick();
        public event SearchClick OnSearchClick;

        public NumericKeyBoardSearch()
        {
            Height = 470;
            Teclas.Nova(this, "?", new Rectangle(0, 418, 260, 48), (s, e) => { if (OnSearchClick != null) { OnSearchClick(); } }, MioBotao.Tipos.Informação);
        }
    }
}
