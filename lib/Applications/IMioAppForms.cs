using System.Windows.Forms;

namespace QuabeLor.Applications
{
    /// <summary>The forms a program gives the shell, in the order the shell shows them.</summary>
    public interface IMioAppForms
    {
        Form GetFormSplash();
        Form GetFormLogin();
        void DuringSplash();
        Form GetFormMain();
        bool ShowError(string Message, bool Continue);
    }

    /// <summary>A program that drives the terminal's hardware under a security name of its own.</summary>
    public interface ISige3Hardware
    {
        string SecurityName { get; }
    }
}
