using System.Windows.Forms;
using QuabeLor.Multilanguage;

namespace QuabeLor.Forms
{
    /// <summary>Helpers shared by the program's forms.</summary>
    public static class FormBases
    {
        /// <summary>Puts a control's texts (and those of its children and grid columns) in the selected language.</summary>
        public static class FormsTranslator
        {
            public static void TranslateControls(Control controlo)
            {
                if (controlo == null)
                    return;
                controlo.Text = Translator.Translate(controlo.Text);
                DataGridView grid = controlo as DataGridView;
                if (grid != null)
                    foreach (DataGridViewColumn c in grid.Columns)
                        c.HeaderText = Translator.Translate(c.HeaderText);
                foreach (Control c in controlo.Controls)
                    TranslateControls(c);
            }
        }
    }
}
