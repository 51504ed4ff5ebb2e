using System;
using System.Linq;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Acts as the user on the program's modal forms: waits for a form to show and works it.</summary>
    internal static class Ecra
    {
        /// <summary>When a form of type T is shown (by the call that follows), runs passo on it once.</summary>
        public static void AoAbrir<T>(Action<T> passo) where T : Form
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible);
                if (f == null) return;
                t.Stop();
                t.Dispose();
                passo(f);
            };
            t.Start();
        }

        /// <summary>The control of that name inside the form.</summary>
        public static Control Achar(Control f, string nome)
        {
            return f.Controls.Find(nome, true).First();
        }

        /// <summary>Presses the button of that name (as a click: only when it is shown).</summary>
        public static void Premir(Control f, string nome)
        {
            ((Button)Achar(f, nome)).PerformClick();
        }
    }
}
