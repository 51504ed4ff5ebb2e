/*
 * Shows a borderless white window, centred on the screen, with one label filling it. The label
 * shows the application type, optionally the product version, and a starting message.
 */
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Forms.SIGE3
{
    /// <summary>The window shown while the program starts.</summary>
    public class frmSplash : Form
    {
        public frmSplash(AplicacaoTipos aplicacao, bool mostrarVersao)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 200);
            BackColor = Color.White;
            Label l = new Label();
            l.Dock = DockStyle.Fill;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
            // For example, with mostrarVersao false the label has two lines, "SIGE3 " followed by
            // the application type, then "A iniciar..."; with true the assembly's product version
            // goes between them.
            l.Text = "SIGE3 " + aplicacao + (mostrarVersao ? "\n" + Application.ProductVersion : "") + "\nA iniciar...";
            Controls.Add(l);
        }
    }
}
