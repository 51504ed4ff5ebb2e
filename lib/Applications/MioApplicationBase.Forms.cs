using System.Collections.Generic;
using System.Windows.Forms;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Applications
{
    public abstract partial class MioApplicationBase
    {
        private static readonly Stack<Form> _forms = new Stack<Form>();

        /// <summary>Set while the program closes itself: forms close without their checks.</summary>
        public static bool ForceClosing { get; set; }

        /// <summary>Set by a job that wants its steps written to the log file.</summary>
        public static bool DebugInFile { get; set; }

        /// <summary>A purchase may move to the normal account when the chosen account is short.</summary>
        public static bool PermiteTransferencia
        {
            get { return Parametros.Get("PermiteTransferencia", true); }
        }

        /// <summary>The forms open over the main form, newest on top.</summary>
        public static void AddForm(Form f)
        {
            _forms.Push(f);
        }

        /// <summary>Forgets the newest form added.</summary>
        public static void RemoveForm()
        {
            if (_forms.Count > 0)
                _forms.Pop();
        }

        public static Form FormActual
        {
            get { return _forms.Count > 0 ? _forms.Peek() : null; }
        }
    }
}
