/*
 * Runs the POS application by handing a Program instance to the inherited Run, which drives the
 * splash, login and main-form hooks implemented here. The explicit IMioAppForms.DuringSplash loads
 * the product and user photo lists and builds the static main form that GetFormMain later returns,
 * so it has to run first. ShowError logs each error, then in Kiosk mode shows at most one message
 * form, which a five-second timer closes before resetting the kiosk screen; other modes use a
 * timed message box. StartAfter stops the application when the database reports document series
 * with errors, and otherwise starts the NewVision hardware link when this computer has one.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using QuabeLor.Applications;
using QuabeLor.Strings;
using QuabeLor.Types.Enums2;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Forms;
using QuabeLor.Business;
using System.Threading;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using NewHardwareLayer;
using QuabeLor.Business.Config;
using QuabeLor.Data.Sige3;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE.POS;

namespace QuabeLor.SIGE3.POS.App
{
    class Program: Sige3App, IMioAppForms, ISige3Hardware
    {
        static frmMain f2;
        frmMensagemKiosk fkiosk;
        [STAThread]
        static void Main(string[] Args)
        {
            Run(new Program());
        }

        public Form GetFormSplash()
        {
            return new frmSplash(AplicacaoTipos.POS, true);
        }

        public Form GetFormMain()
        {
            // Returns null if called before IMioAppForms.DuringSplash has built the form.
            return f2;
        }

        /// <summary>
        /// Calls made through the IMioAppForms interface reach the explicit DuringSplash below, not
        /// this empty public one.
        /// </summary>
        public void DuringSplash()
        {

        }

        public Form GetFormLogin()
        {
            frmLogin f = new frmLogin(AplicacaoTipos.POS);
            f.EntidadeVisible = true;
            return f;
        }

        #region IMioAppForms Members

        public override int Aplicacao
        {
            get { return 4; }
        }

        void IMioAppForms.DuringSplash()
        {
            QuabeLor.Business.Produtos.Produto.LoadFotoList(Database);
            Utilizador.LoadFotoList(Database);
            f2 = new frmMain(QuabeLor.Business.MioApplication.SIGE.POS.Params.ModoInicial);
        }

        /// <summary>
        /// Close timer for the kiosk message; a new one is created for each message ShowError
        /// displays, and _t_Elapsed reads it back.
        /// </summary>
        System.Timers.Timer _t;

        public bool ShowError(string Message, bool Continue)
        {
            MioApplicationBase.Log(Message, EventLogEntryType.Error);
            // In Kiosk mode the call always returns false; while a message form is still open,
            // later errors are only logged, not shown.
            if (frmMain.Mode == Modos.Kiosk)
            {
                if (fkiosk != null)
                {
                    return false;
                }

                fkiosk = new frmMensagemKiosk(Message);
                fkiosk.Show();
                // With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a
                // thread-pool thread, which is why CloseForm marshals itself onto the form's
                // thread.
                _t = new System.Timers.Timer(5000);
                _t.Elapsed += new System.Timers.ElapsedEventHandler(_t_Elapsed);
                _t.Enabled = true;
                return false;
            }
            else
            {
                // Other modes delegate to the timed error box, passing Continue through and
                // returning its result.
                return MsgBox.ShowErrorTemporizado("6|" + Message, Continue);
            }
        }

        public override void AfterUpdate(string nome)
        {
            // Reloads translations from the database and reselects the system language from
            // IdiomaSistema before the base update runs.
            QuabeLor.Multilanguage.Translator.FillFromDB();

            QuabeLor.Regional.RegionalSettings.SelectedLanguage = QuabeLor.Regional.RegionalSettings.FindBySigla(QuabeLor.Business.MioApplication.Params.IdiomaSistema);
            base.AfterUpdate(nome);
        }

        public override bool StartOnlyWhenNeeded()
        {
            return frmMain.Mode == Modos.Kiosk;
        }

        private delegate void FecharFormMensagem();

        private void _t_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Disabled first so the timer cannot fire again while the form is being closed.
            _t.Enabled = false;
            try
            {
                Application.DoEvents();
                Database.IgnoreError = true;
                DateTime dt = Now;
                Database.IgnoreError = false;
                CloseForm();
            }
            catch
            {
                // Any failure re-enables the timer, so closing is retried five seconds later.
                _t.Enabled = true;
            }
        }
        /// <summary>
        /// Fecha a janela de mensagem se esta não for chamada de uma thread secundária.
        /// </summary>
        private void CloseForm()
        {
           // Off the UI thread it goes to the else branch, which re-enters this method on the
           // form's thread through Invoke.
           if (fkiosk != null && !fkiosk.InvokeRequired)
           {
              if (frmCarregamentoAutomatico.Instance != null)
              {
                 frmCarregamentoAutomatico.Instance.Fechar();
              }
              
             fkiosk.Close();
              // Clearing the reference lets ShowError display the next kiosk message.
              fkiosk = null;
              // With an open session the purchase and session are cancelled; otherwise only the
              // panels are refreshed. Both paths return to the kiosk panel.
              if (frmMain.Session != null)
              {
                 frmMain.CancelCompra();
                 frmMain.SessionCancel();
                 frmMain.fmain.ActivaPainelKiosk();
              }
              else
              {
                 frmMain.RefreshPanels();
                 frmMain.RefreshPanels2();
                 frmMain.fmain.ActivaPainelKiosk();
              }
           }
           else if (fkiosk != null)
              fkiosk.Invoke(new FecharFormMensagem(this.CloseForm));
        }

        private static bool? _IsNewVision;
        public static bool IsNewVision
        {
            get
            {
                // Looked up once and cached for the rest of the process, so later hardware changes
                // are not seen.
                if (!_IsNewVision.HasValue)
                    _IsNewVision = (PostoHardwareList.GetNewVision(Info.Computer) != null);
                return _IsNewVision.Value;
            }
        }

        protected override void StartAfter()
        {
            object countInconsistentSeries = Database.PropertiesProvider.GetSerriesComErro();
            // A null or DBNull result counts as no errors; any other value must be a boxed int for
            // the unboxing cast to succeed.
            if (countInconsistentSeries != null && countInconsistentSeries != DBNull.Value && (int)countInconsistentSeries > 0)
            {
                frmMensagem.Run(MioResources.Erro, MioResources.ErroSistemaSerieDocumentoInconsistente, frmMensagem.Tipos.none, 3000);
                // The base start sequence is skipped, so the application stops after showing the
                // message.
                Stop();
            }
            else
            {
                base.StartAfter();
                // Queries the hardware list directly rather than through the cached IsNewVision;
                // the hardware layer is started on that record's port.
                PostoHardware ph = PostoHardwareList.GetNewVision(Info.Computer);
                if (ph != null)
                    NewHardware.Start(ph.Porta, "", false);
            }
        }

        #endregion

        public string SecurityName
        {
            get
            {
                // Chosen from the configured initial mode, not from the current frmMain.Mode.
                Modos m = QuabeLor.Business.MioApplication.SIGE.POS.Params.ModoInicial;
                if (m == Modos.Kiosk)
                    return "AppKiosk";
                else
                    return "AppPOS";
            }
        }
    }
}
