using System;
using System.Windows.Forms;

namespace QuabeLor.Applications
{
    public abstract partial class MioApplicationBase
    {
        /// <summary>
        /// For device callbacks: true when the caller is on the forms' thread and may run the
        /// method itself; otherwise the method is queued on that thread and false is returned.
        /// </summary>
        public static bool Invoke(Delegate metodo, params object[] args)
        {
            Form f = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (f == null || !f.InvokeRequired) return true;
            f.BeginInvoke(metodo, args);
            return false;
        }
    }
}
