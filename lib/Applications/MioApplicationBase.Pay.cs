using System;
using System.Windows.Forms;

namespace QuabeLor.Applications
{
    public abstract partial class MioApplicationBase
    {
        /// <summary>
        /// For device callbacks: true when the caller is on the forms' thread and may run the
        /// method itself; otherwise the method is queued on that thread and false is returned. A number
        /// passed for a parameter of another numeric type (0 for a byte) is converted to it.
        /// </summary>
        public static bool Invoke(Delegate metodo, params object[] args)
        {
            Form f = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (f == null || !f.InvokeRequired) return true;
            System.Reflection.ParameterInfo[] tipos = metodo.Method.GetParameters();
            for (int i = 0; i < args.Length && i < tipos.Length; i++)
                if (args[i] is IConvertible && tipos[i].ParameterType.IsPrimitive) args[i] = Convert.ChangeType(args[i], tipos[i].ParameterType);
            f.BeginInvoke(metodo, args);
            return false;
        }
    }
}
