/*
 * Runs a full-screen kiosk panel on the main form that switches between a start view and a
 * PIN-entry view and passes terminal, printer and direct-sale button status on to them. When a PIN
 * is required, GetUtilizador shows the PIN view, and EsperarPin pumps the message loop until
 * FecharComPin or Cancelar sets a shared result. A one-second timer counts ticks and calls
 * Cancelar once the configured timeout is reached. A correct PIN still stored in plain text is
 * replaced with a salted SHA-256 hash and saved. Language, resize and refresh calls are passed
 * through to the child views.
 */
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Containers;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using QuabeLor.Utils;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.KioskUnicard
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public class KioskUnicard : MioPanel, IKiosk
    {
        private KioskUnicardStart _ucpainel;
        private KioskUnicardPin _ucpin;
        /// <summary>
        /// Number of one-second ticks since TimeOutOn or TimeOutRestart; it is compared with
        /// Params.Timeout.
        /// </summary>
        int timeout = 0;
        /// <summary>
        /// Set by TimeOutOff so that a tick already queued returns without counting or cancelling.
        /// </summary>
        bool _stop = false;
        ImpressoraStatus _StatusImpressora;
        bool _StatusBotaoVD;
        private frmMain main;
        private Timer _timerTimeout;
        /// <summary>
        /// Static, so one lock object is shared by every instance.
        /// </summary>
        private static readonly object timerlock = new object();



        public KioskUnicard(frmMain main)
        {
            this.main = main;
            InitPanel();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public void Hide()
        {
            Visible = false;
        }

        public void Show()
        {
            SetLinguagem("PT");
            Visible = true;
        }

        private void InitPanel()
        {
            Location = new Point(0, 0);
            main.Controls.Add(this);
            // Uses FundoQuiosque.jpg from the working directory only if it exists and loads as an
            // image; otherwise it uses the embedded resource.
            if (ExistImage("FundoQuiosque.jpg"))
                BackgroundImage = Image.FromFile("FundoQuiosque.jpg");
            else
                BackgroundImage = Resources.QuiosqueUnicard;

            BackgroundImageLayout = ImageLayout.Stretch;
            InitPanelDefault();
            // The panel shows only in kiosk mode, and frmMain.Active is set to the opposite of
            // that visibility.
            Visible = frmMain.Mode == Modos.QUIOSQUE;
            _ucpainel.Visible = true;
            _ucpin.Visible = false;
            frmMain.Active = !Visible;
            this.BringToFront();
            ResizePanel();
        }

        /// <summary>
        /// Null while a PIN is awaited; FecharComPin sets it to Ok with the typed PIN, and Cancelar
        /// sets it to an error. EsperarPin polls it.
        /// </summary>
        private Result<string> _respostapin;


        private void InitPanelDefault()
        {
            _ucpainel = new KioskUnicardStart(this);
            _ucpainel.Init();
            Controls.Add(_ucpainel);

            _ucpin = new KioskUnicardPin(this);
            _ucpin.Init();
            Controls.Add(_ucpin);
        }

        public TpaStatus StatusTpa
        {
            set
            {
                MioApplicationBase.Log("Kiosk unicard: "+value.ToString());
                _ucpainel.RefreshTpa(value);
                _ucpin.RefreshTpa(value);
            }
        }

        public ImpressoraStatus StatusImpressora
        {
            get { return _StatusImpressora; }
            set
            {
                _StatusImpressora = value;
                _ucpainel.RefreshImpressora(_StatusImpressora);
                _ucpin.RefreshImpressora(_StatusImpressora);
            }
        }

        public bool StatusBotaoVD
        {
            get
            {
                return _StatusBotaoVD;
            }
            set
            {
                _StatusBotaoVD = value;
                _ucpainel.RefreshBotaoVD(_StatusBotaoVD);
            }
        }

        /// <summary>
        /// Returns ut unchanged when no PIN is configured; otherwise returns null when the PIN is
        /// wrong, cancelled or timed out. The result and the typed digits are cleared first so an
        /// earlier answer cannot end the new wait at once.
        /// </summary>
        public Utilizador GetUtilizador(Utilizador ut)
        {
            if (MioApplication.SIGE.POS.Params.QuioqueComPIN)
            {
                _respostapin = null;
                _ucpin.NumeroPin = "";
                _ucpainel.Visible = false;
                _ucpin.Visible = true;
                if (!EsperarPin(ut))
                    ut = null;
                _ucpainel.Visible = true;
                _ucpin.Visible = false;
            }
            return ut;
        }

        private bool EsperarPin(Utilizador ut)
        {

            TimeOutOn();
            // Blocks the caller but pumps events every 200 ms, so the PIN view buttons and the
            // timeout tick can still run and set _respostapin.
            while (_respostapin == null)
            {
                MioApplicationBase.DoEvents();
                System.Threading.Thread.Sleep(200);
            }
            if (_respostapin.Ok)
            {
                // Accepts the PIN if it matches the stored value as plain text or if its SHA-256
                // with the user's salt equals the stored value.
                if (_respostapin.Value == ((tblUtilizador)ut).Pin || Validacao.CalculateSha256(_respostapin.Value, ((tblUtilizador)ut).Salt) == ((tblUtilizador)ut).Pin)
                {
                    // A plain-text match is rehashed with a salt, generated if none exists, and
                    // saved, so later checks go through the hash branch.
                    if (_respostapin.Value == ((tblUtilizador)ut).Pin)
                    {
                        if (string.IsNullOrEmpty(((tblUtilizador)ut).Salt))
                           ((tblUtilizador)ut).Salt = Validacao.GenerateSalt();
                        ((tblUtilizador)ut).Pin = Validacao.CalculateSha256(((tblUtilizador)ut).Pin,((tblUtilizador)ut).Salt);
                        ((tblUtilizador)ut).Update();
                    }
                    TimeOutOff();
                    return true;
                }
                else
                {
                    // Only resets the tick count; the timer keeps running.
                    TimeOutRestart();
                    frmMensagem.Run(MioResources.Erro, MioResources.PINIncorrecto, frmMensagem.Tipos.Ok, true);
                    return false;
                }
            }
            else
            {
                TimeOutRestart();
                return false;
            }
        }

        /// <summary>
        /// Created on first use with a 1000 ms interval, so timeout counts seconds.
        /// </summary>
        private Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null)
                    return _timerTimeout;

                _timerTimeout = new Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += _timeout_Tick;

                return _timerTimeout;
            }
        }

        private void _timeout_Tick(object sender, EventArgs e)
        {
            // Disabled at the start of each tick and re-enabled only while under the limit. With
            // Params.Timeout 30, the 30th tick makes timeout 30, so the timer stays off and
            // Cancelar runs.
            timerTimeout.Enabled = false;
            lock (timerlock)
            {
                if (_stop)
                    return;
                timeout++;
                if (timeout < MioApplication.SIGE.POS.Params.Timeout)
                {
                    timerTimeout.Enabled = true;
                    return;
                }
            }

            // Called outside the lock; it only sets an error result, which ends the EsperarPin
            // loop with false.
            Cancelar();
        }

        public void TimeOutOn()
        {
            lock (timerlock)
            {
                _stop = false;
                timeout = 0;
                timerTimeout.Enabled = true;
            }
        }

        public void TimeOutOff()
        {
            lock (timerlock)
            {
                _stop = true;
                timerTimeout.Enabled = false;
            }
        }

        /// <summary>
        /// Not locked, unlike TimeOutOn and TimeOutOff.
        /// </summary>
        internal void TimeOutRestart()
        {
            timeout = 0;
        }

        public void ResizePanel()
        {
            Width = frmMain.fmain.Width;
            Height = frmMain.fmain.Height;
            _ucpainel.Height = Height;
            // The views keep a fixed height-to-width ratio; a 1080-pixel height gives a width of
            // 483.
            _ucpainel.Width = (int)(Height / 2.236);
            _ucpainel.Left = 100;

            _ucpin.Height = Height;
            _ucpin.Width = (int)(Height / 2.236);
            _ucpin.Left = 100;
        }

        public void RefreshControl()
        {
            Refresh();
            _ucpainel.RefreshControl();
        }



        /// <summary>
        /// Returns true only if the file exists and Image.FromFile succeeds; any exception gives
        /// false.
        /// </summary>
        public static bool ExistImage(string p)
        {
            try
            {
                if (File.Exists(p))
                {
                    Image.FromFile(p);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal void SetLinguagem(string p)
        {
            // p is read as an IETF language tag, such as "PT" from Show.
            MioResources.Culture = CultureInfo.GetCultureInfoByIetfLanguageTag(p);
            RefreshControl();
        }


        internal void VendaDirecta()
        {
            // Direct sale is blocked only when the printer status is NOTOK; any other status lets
            // it through.
            if (StatusImpressora != ImpressoraStatus.NOTOK)
                frmMain.KIOSKVendaDirecta();
        }

        internal void Cancelar()
        {
            _respostapin = Result<string>.Error("");
        }

        internal void FecharComPin(string NumeroPin)
        {
            // Ends the EsperarPin wait with the entered PIN for checking.
            _respostapin = Result<string>.NewOk(NumeroPin);
            
        }

        internal void PrintLastDoc()
        {
            frmMain.PrintLastDoc();
        }

        internal void UserNewTeste()
        {
            main.UserNewTeste();
        }
    }
}
