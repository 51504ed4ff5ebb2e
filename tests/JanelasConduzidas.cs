using System;
using System.Linq;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// A test that works the modal forms it opens from a timer, as the operator does; a failure on
    /// one closes it and fails the test when it ends.
    /// </summary>
    public abstract class JanelasConduzidas : IDisposable
    {
        protected Exception _erro;

        /// <summary>Once a new modal form is shown, does on it what the operator does (5 s at most).</summary>
        protected void Conduzir(Action<Form> accao)
        {
            Form[] antes = Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToArray();
            Timer t = new Timer { Interval = 100 };
            int n = 0;
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal && !antes.Contains(x));
                if (f == null && ++n < 50)
                    return;
                t.Stop();
                if (f == null)
                    return;
                try
                {
                    accao(f);
                }
                catch (Exception ex)
                {
                    _erro = _erro ?? ex;
                    f.DialogResult = DialogResult.Abort;
                }
            };
            t.Start();
        }

        public virtual void Dispose()
        {
            if (_erro != null)
                throw new Exception("Na janela: " + _erro.Message, _erro);
        }
    }
}
