using System.Windows.Forms;
using QuabeLor.Multilanguage;

namespace QuabeLor.Forms.FormBases
{
    /// <summary>Puts a form's texts in the current language.</summary>
    public static class FormsTranslator
    {
        /// <summary>Translates the Text of the control and of every control inside it.</summary>
        public static void TranslateControls(Control c)
        {
            if (!string.IsNullOrEmpty(c.Text))
                c.Text = Translator.Translate(c.Text);
            foreach (Control f in c.Controls)
                TranslateControls(f);
        }
    }
}
