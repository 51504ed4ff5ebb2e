using System.Windows.Forms;
using QuabeLor.Multilanguage;

namespace QuabeLor.Forms.FormBases
{
    /// <summary>Translates the texts of a control and of all controls inside it into the program's language.</summary>
    public static class FormsTranslator
    {
        public static void TranslateControls(Control control)
        {
            if (control == null) return;
            if (!string.IsNullOrEmpty(control.Text)) control.Text = Translator.Translate(control.Text);
            foreach (Control c in control.Controls) TranslateControls(c);
        }
    }
}
