using System.Windows.Forms;
using QuabeLor.Multilanguage;

namespace QuabeLor.Forms.Common
{
    /// <summary>Label whose text is shown translated to the selected language unless DoNotTranslate.</summary>
    public class MioLabel : Label
    {
        /// <summary>The text is shown as given.</summary>
        public bool DoNotTranslate { get; set; }
        /// <summary>The text given is already in the selected language.</summary>
        public bool IsTranslated { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = DoNotTranslate || IsTranslated ? value : Translator.Translate(value); }
        }
    }

    /// <summary>Second name of MioLabel.</summary>
    public class CalteviaLabel : MioLabel { }
}
