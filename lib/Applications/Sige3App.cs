using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Applications
{
    /// <summary>
    /// Starts a program: database, splash, login, the program's own start-up, then its main form.
    /// </summary>
    public abstract class Sige3App : Sige3AppBase
    {
        /// <summary>An error the program leaves unhandled on the UI thread goes to its own error screen (ShowError); a button asks for the operator's grant of its CommandKey.</summary>
        protected Sige3App()
        {
            // The error screen's answer is ignored; false is passed for Continue.
            Application.ThreadException += (s, e) => ((IMioAppForms)this).ShowError(e.Exception.Message, false);
            QuabeLor.Forms.Common.MioBotao.VerificaPermissao = accao => SecurityNS.Securities.CheckSecurity(QuabeLor.Types.Enums.ActionType.Execute, accao).Ok;
        }

        public static void Run(Sige3App app)
        {
            IMioAppForms forms = (IMioAppForms)app;
            Application.EnableVisualStyles();
            string cs = ConfigurationManager.ConnectionStrings["SIGE3"].ConnectionString;
            try
            {
                Connect(cs, ConfigurationManager.AppSettings["Posto"] ?? Environment.MachineName);
                IniciarServicosSubstitutos(cs);
                app.AfterUpdate(Application.ProductName);
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), EventLogEntryType.Error);
                MessageBox.Show(ex.Message, "SIGE3");
                return;
            }
            Form splash = forms.GetFormSplash();
            splash.Show();
            // Lets the splash paint before the modal login blocks this thread.
            Application.DoEvents();
            Form login = forms.GetFormLogin();
            DialogResult dr = login.ShowDialog();
            if (dr != DialogResult.OK)
            {
                splash.Close();
                return;
            }
            frmLogin fl = login as frmLogin;
            if (fl != null)
            {
                Info.Operator = new Operador(fl.Utilizador);
                Database.EntidadeActual = fl.Entidade;
            }
            Log("Login: " + Info.Operator.Nome);
            forms.DuringSplash();
            splash.Close();
            app.RunStartAfter();
            // RunStartAfter may stop the program; the main form is then never shown.
            if (app.IsStopped)
                return;
            Application.Run(forms.GetFormMain());
        }
    }
}
