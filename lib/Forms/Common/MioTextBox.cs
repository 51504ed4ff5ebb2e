using System;
using System.Globalization;
using System.Windows.Forms;

namespace QuabeLor.Forms.Common
{
    /// <summary>
    /// Text box that accepts only what its DataType allows: any text, whole numbers, or numbers
    /// with DecimalPlaces decimals. With HasSearchDelay, TextChanged is raised once typing pauses.
    /// </summary>
    public class MioTextBox : TextBox
    {
        public enum DataTypes { Text, Texto = Text, String = Text, Integer, Numeric }

        private readonly Timer _atraso = new Timer { Interval = 500 };

        public MioTextBox()
        {
            DecimalPlaces = 2;
            HourFormat = "HH:mm";
            _atraso.Tick += (s, e) => { _atraso.Stop(); base.OnTextChanged(EventArgs.Empty); };
        }

        public DataTypes DataType { get; set; }
        public int DecimalPlaces { get; set; }
        /// <summary>Format of times typed in the box.</summary>
        public string HourFormat { get; set; }
        public bool HasSearchDelay { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || DataType == DataTypes.Text)
            {
                return;
            }
            char sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            bool ok = char.IsDigit(e.KeyChar) || (e.KeyChar == '-' && SelectionStart == 0 && !Text.Contains("-"));
            if (DataType == DataTypes.Numeric && DecimalPlaces > 0 && (e.KeyChar == ',' || e.KeyChar == '.') && Text.IndexOf(sep) < 0)
            {
                e.KeyChar = sep;
                ok = true;
            }
            int p = Text.IndexOf(sep);
            if (ok && char.IsDigit(e.KeyChar) && p >= 0 && SelectionStart > p && Text.Length - p - 1 >= DecimalPlaces && SelectionLength == 0)
            {
                ok = false;
            }
            e.Handled = !ok;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!HasSearchDelay)
            {
                base.OnTextChanged(e);
                return;
            }
            _atraso.Stop();
            _atraso.Start();
        }
    }

    /// <summary>Second name of MioTextBox.</summary>
    public class CalteviaTextBox : MioTextBox { }

    /// <summary>Combo box; ShowSearchToolTip shows the typed search text as a tooltip.</summary>
    public class CalteviaComboBox : ComboBox
    {
        private readonly ToolTip _tip = new ToolTip();
        private string _procura = "";

        public bool ShowSearchToolTip { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!ShowSearchToolTip)
            {
                return;
            }
            _procura = e.KeyChar == '\b' ? (_procura.Length > 0 ? _procura.Substring(0, _procura.Length - 1) : "") : _procura + e.KeyChar;
            _tip.Show(_procura, this, 0, Height, 2000);
        }
    }

    /// <summary>Radio button (shown as a toggle button by the callers).</summary>
    public class CalteviaRadioButton : RadioButton { }
}
