/*
 * Touch keypad that keeps its value in _valor and mirrors it into a read-only text box through
 * Mudar. Keys, SetValor and the ABC keyboard all pass their input through Tecla's filters before
 * Mudar stores it. The NumpadType decides the separator key's caption and visibility, whether
 * letters are taken, NIF's nine-character cap and Decimal's two places. OK and X set the hosting
 * modal form's DialogResult, and the caller then reads ValorStr or Valor. A text box passed as
 * sender seeds the starting value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.Forms.NewForms.ToutchInterface
{
    /// <summary>
    /// Touch numeric keypad: digits, the decimal comma (ShowPoint), delete and clear; OK and
    /// Cancelar end the dialog that shows it. NumpadType sets what it takes: whole numbers,
    /// decimals, a 9-digit NIF, or digits and letters (the ABC key opens the keyboard).
    /// LimitaPin &gt; 0 limits the digits and hides them as a PIN.
    /// </summary>
    public class Numpad : UserControl
    {
        public enum NumpadType
        {
            /// <summary>
            /// Input and its four aliases are one value: digits only, with the separator key
            /// hidden.
            /// </summary>
            Input, Int = Input, Inteiro = Input, Num = Input, Numerico = Input,
            Decimal, Decimal_nSymbols, NIF, AlphaNumerico
        }

        private readonly NumpadType _tipo;
        private readonly TextBox _texto = new TextBox();
        private readonly Label _titulo = new Label();
        private readonly MioBotao _ponto, _cancelar, _mudar;
        private string _valor = "";
        private int _limitaPin;
        /// <summary>
        /// Handlers of OnChangeClick; while any is present, the ABC key raises them instead of
        /// opening the keyboard.
        /// </summary>
        private Sub<object> _onChange;

        public Numpad() : this(null, NumpadType.Input, "") { }

        public Numpad(object sender) : this(sender, NumpadType.Decimal, "") { }

        public Numpad(object sender, NumpadType tipo) : this(sender, tipo, "") { }

        public Numpad(NumpadType tipo, string titulo) : this(null, tipo, titulo) { }

        public Numpad(object sender, NumpadType tipo, string titulo)
        {
            _tipo = tipo;
            Size = new Size(245, 460);
            int y = 0;
            _titulo.Text = titulo ?? "";
            _titulo.TextAlign = ContentAlignment.MiddleCenter;
            _titulo.Font = new Font(FontFamily.GenericSansSerif, 12f);
            _titulo.Bounds = new Rectangle(0, 0, 245, 30);
            _titulo.Visible = _titulo.Text.Length > 0;
            Controls.Add(_titulo);
            // Without a title the text box moves to the top, and every later row is laid out from
            // y.
            y = _titulo.Visible ? 32 : 0;
            _texto.ReadOnly = true;
            _texto.TextAlign = HorizontalAlignment.Right;
            _texto.Font = new Font(FontFamily.GenericSansSerif, 20f);
            _texto.Bounds = new Rectangle(0, y, 245, 40);
            Controls.Add(_texto);
            y += 46;
            string[] teclas = { "7", "8", "9", "4", "5", "6", "1", "2", "3" };
            for (int i = 0; i < teclas.Length; i++)
            {
                Teclas.Nova(this, teclas[i], new Rectangle(i % 3 * 83, y + i / 3 * 70, 79, 66), Digito);
            }
            // Skips the 210 px digit grid. Without a title the separator, 0 and backspace row sits
            // at 256, the C, X, OK row at 326 and ABC at 380.
            y += 210;
            // Decimal_nSymbols uses '.' as its separator and every other type ','. Tecla reads the
            // separator from this key's caption.
            _ponto = Teclas.Nova(this, tipo == NumpadType.Decimal_nSymbols ? "." : ",", new Rectangle(0, y, 79, 66), Digito);
            _ponto.Visible = tipo == NumpadType.Decimal || tipo == NumpadType.Decimal_nSymbols;
            Teclas.Nova(this, "0", new Rectangle(83, y, 79, 66), Digito);
            Teclas.Nova(this, "←", new Rectangle(166, y, 79, 66), (s, e) => Mudar(_valor.Length > 0 ? _valor.Substring(0, _valor.Length - 1) : ""));
            y += 70;
            Teclas.Nova(this, "C", new Rectangle(0, y, 79, 50), (s, e) => Mudar(""), MioBotao.Tipos.Cinzento);
            _cancelar = Teclas.Nova(this, "X", new Rectangle(83, y, 79, 50), (s, e) => Teclas.Fechar(this, DialogResult.Cancel), MioBotao.Tipos.Cancelar);
            Teclas.Nova(this, "OK", new Rectangle(166, y, 79, 50), (s, e) => Teclas.Fechar(this, DialogResult.OK), MioBotao.Tipos.Ok);
            _mudar = Teclas.Nova(this, "ABC", new Rectangle(0, y + 54, 245, 40), Letras, MioBotao.Tipos.Informação);
            _mudar.Visible = tipo == NumpadType.AlphaNumerico;
            // Seeding comes last because Tecla needs _ponto; a sender that isn't a TextBoxBase is
            // ignored.
            TextBoxBase origem = sender as TextBoxBase;
            if (origem != null)
            {
                SetValor(origem.Text);
            }
        }

        /// <summary>The typed text.</summary>
        public string ValorStr { get { return _valor; } }

        /// <summary>The typed number (0 when empty or not a number).</summary>
        public decimal Valor
        {
            get
            {
                decimal d;
                // '.' is turned into ',' and parsed with pt-PT rules, where ',' is the decimal
                // separator. So 12.5 and 12,5 both give 12.5, and an empty value gives 0.
                return decimal.TryParse(_valor.Replace('.', ','), NumberStyles.Number, CultureInfo.GetCultureInfo("pt-PT"), out d) ? d : 0m;
            }
        }

        /// <summary>Most digits taken (0: no limit); the digits are shown as '*'.</summary>
        public int LimitaPin { get { return _limitaPin; } set { _limitaPin = value; Mudar(_valor); } }
        public bool ShowPoint { get { return _ponto.Visible; } set { _ponto.Visible = value; } }
        public bool ShowTextBox { get { return _texto.Visible; } set { _texto.Visible = value; } }

        /// <summary>Raised by the ABC key; subscribing shows that key (to switch to the keyboard).</summary>
        public event Sub<object> OnChangeClick
        {
            // Adding a handler shows ABC. Removing one hides it again only when no handlers remain
            // and the type isn't AlphaNumerico.
            add { _onChange += value; _mudar.Visible = true; }
            remove { _onChange -= value; _mudar.Visible = _onChange != null || _tipo == NumpadType.AlphaNumerico; }
        }

        /// <summary>Starts from this text (what a key would not accept is dropped).</summary>
        public void SetValor(string valor)
        {
            // Each character goes through Tecla, so the same filters apply: on an Input pad 12a3
            // becomes 123, and a NIF keeps at most nine digits.
            _valor = "";
            foreach (char c in valor ?? "")
            {
                Tecla(c.ToString());
            }
        }

        public void HideCancelar()
        {
            _cancelar.Visible = false;
        }

        /// <summary>Types <paramref name="tecla"/> as if its key were pressed.</summary>
        public void Tecla(string tecla)
        {
            string sep = _ponto.Text;
            bool digito = tecla.Length == 1 && char.IsDigit(tecla[0]);
            bool letra = _tipo == NumpadType.AlphaNumerico && tecla.Length == 1 && char.IsLetterOrDigit(tecla[0]);
            // Either separator key maps to this pad's separator. It is added once, and only while
            // the separator key is shown, which ShowPoint can also turn on.
            if (tecla == "," || tecla == ".")
            {
                if (ShowPoint && !_valor.Contains(sep))
                {
                    Mudar(_valor + sep);
                }
                return;
            }
            if (!digito && !letra)
            {
                return;
            }
            // NIF caps at 9 characters whatever LimitaPin says. Other types use LimitaPin, where 0
            // means no cap. A separator already typed counts toward the length.
            int max = _tipo == NumpadType.NIF ? 9 : _limitaPin;
            if (max > 0 && _valor.Length >= max)
            {
                return;
            }
            // Decimal allows two places. With 12,3 the separator is at 2 and 4 - 2 = 2, so 12,34
            // is accepted; then 5 - 2 = 3 refuses a third. Decimal_nSymbols has no such limit.
            if (_tipo == NumpadType.Decimal && _valor.Contains(sep) && _valor.Length - _valor.IndexOf(sep) > 2)
            {
                return;
            }
            // Letters are stored upper case.
            Mudar(_valor + tecla.ToUpperInvariant());
        }

        private void Digito(object sender, EventArgs e)
        {
            Tecla(((Control)sender).Text);
        }

        private void Letras(object sender, EventArgs e)
        {
            // A subscribed handler takes over the ABC key entirely.
            if (_onChange != null)
            {
                _onChange(this);
                return;
            }
            Keyboard k = new Keyboard(_valor);
            if (Dialog.ShowControl(k, BackColor) == DialogResult.OK)
            {
                // The keyboard's text is replayed through Tecla, so characters the pad doesn't
                // take are dropped and letters become capitals.
                SetValor(k.ValorStr);
            }
        }

        private void Mudar(string v)
        {
            _valor = v;
            // With a PIN limit the box shows one '*' per character, so 1234 shows as ****, while
            // _valor keeps the digits.
            _texto.Text = _limitaPin > 0 ? new string('*', v.Length) : v;
        }
    }
}
