using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Runs the shell (splash, login, start-up) with a plain main form, while the program's own
    /// Program.cs is not yet in the build.
    /// </summary>
    public class ShellProgram : Sige3App, IMioAppForms
    {
        Form _main;

        public static void Main(string[] args)
        {
            Run(new ShellProgram());
        }

        public override int Aplicacao { get { return 4; } }

        public Form GetFormSplash() { return new frmSplash(AplicacaoTipos.POS, true); }

        public Form GetFormLogin() { return new frmLogin(AplicacaoTipos.POS) { EntidadeVisible = true }; }

        public void DuringSplash()
        {
            _main = new Form { Text = "SIGE3 POS - " + Info.Computer.Nome + " - " + Info.Operator.Nome };
        }

        public Form GetFormMain() { return _main; }

        public bool ShowError(string Message, bool Continue)
        {
            MessageBox.Show(Message);
            return Continue;
        }
    }
}
