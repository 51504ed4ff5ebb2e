using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.Forms.NewForms
{
    /// <summary>
    /// Base of the touch dialogs: borderless, centred on the screen, Esc cancels. ShowControl
    /// shows a control (keypad, keyboard ...) in one.
    /// </summary>
    public class Dialog : Form
    {
        public Dialog()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            KeyPreview = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Opens a dialog around <paramref name="controlo"/>, on <paramref name="fundo"/>; the
        /// control ends it by setting its form's DialogResult.
        /// </summary>
        public static DialogResult ShowControl(Control controlo, Color fundo)
        {
            using (Dialog f = new Dialog())
            {
                f.BackColor = fundo;
                f.ClientSize = new Size(controlo.Width + 20, controlo.Height + 20);
                controlo.Location = new Point(10, 10);
                f.Controls.Add(controlo);
                DialogResult r = f.ShowDialog();
                f.Controls.Remove(controlo);
                return r;
            }
        }
    }
}
