using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.Forms.NewForms
{
    /// <summary>Shows a control (keypad, keyboard ...) as a modal dialog.</summary>
    public class Dialog : Form
    {
        /// <summary>
        /// Opens a borderless window around <paramref name="controlo"/>, on <paramref name="fundo"/>,
        /// centred on the screen; the control ends it by setting its form's DialogResult.
        /// </summary>
        public static DialogResult ShowControl(Control controlo, Color fundo)
        {
            using (Form f = new Form())
            {
                f.FormBorderStyle = FormBorderStyle.None;
                f.StartPosition = FormStartPosition.CenterScreen;
                f.ShowInTaskbar = false;
                f.BackColor = fundo;
                f.Padding = new Padding(10);
                f.ClientSize = new Size(controlo.Width + 20, controlo.Height + 20);
                controlo.Location = new Point(10, 10);
                f.Controls.Add(controlo);
                f.KeyPreview = true;
                f.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        f.DialogResult = DialogResult.Cancel;
                    }
                };
                DialogResult r = f.ShowDialog();
                f.Controls.Remove(controlo);
                return r;
            }
        }
    }
}
