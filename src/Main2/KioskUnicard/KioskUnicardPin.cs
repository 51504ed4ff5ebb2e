/*
 * A touch-screen PIN pad: each digit label appends to NumeroPin, whose setter shows one asterisk
 * per digit in lNumero, while the X and OK labels hand control back to the parent control through
 * Cancelar or FecharComPin with the entered PIN. Init has to run before the two Refresh methods,
 * because it loads the status images they use and records whether a default TPA payment mode
 * exists, which RefreshTpa checks first. Those methods set visibility and swap images on pbMB and
 * pbImpressora. The Resize handler keeps the keypad and PIN label centred over the pin panel.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuabeLor.Business.Documentos;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.KioskUnicard
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public partial class KioskUnicardPin : UserControl
    {
        #region Class Variables
        /// <summary>
        /// Receives the cancel, OK, direct-sale and language calls made by the event handlers
        /// below.
        /// </summary>
        private KioskUnicard _parent;

        private Image _impressoraok;
        private Image _impressoraNotok;
        private Image _tpaok;
        private Image _tpaNotOk;

        /// <summary>
        /// Starts true; Init replaces it according to whether a default TPA exists.
        /// </summary>
        private bool _existemodopagamento = true;

        private string _NumeroPin;
        #endregion
        #region Construtors
        public KioskUnicardPin(KioskUnicard parent)
        {
            InitializeComponent();
            _parent = parent;
            this.Resize += new EventHandler(KioskUnicardPin_Resize);
            // Swaps the designer's logo for another resource when the application instance is not
            // in Unicard mode.
            if (!Sige3AppBase.Instance.IsUnicard)
                plogotipo.BackgroundImage = Resources.Logo_UnicardSIGE_Prancheta_2;
        }
        #endregion

        /// <summary>
        /// Sizes the keypad to about half the pin panel and centres it with small offsets; for a
        /// 451x577 panel, tpin becomes 220x284 at Left 225-110+3=118 and Top 288-142+11=157.
        /// </summary>
        void KioskUnicardPin_Resize(object sender, EventArgs e)
        {
            tpin.Width = (int)((float)ppin.Width / 2.05);
            tpin.Height = (int)((float)ppin.Height / 2.03);
            tpin.Left = (ppin.Width / 2 - tpin.Width / 2 + 3);
            tpin.Top = (ppin.Height / 2 - tpin.Height / 2 + 11);
            lNumero.Width = tpin.Width;
            // With a 577-pixel panel this gives a 49-pixel label, placed 20 pixels above the
            // keypad at Top 157-49-20=88.
            lNumero.Height = (int)((float)ppin.Height * 0.085);
            lNumero.Left = tpin.Left;
            lNumero.Top = tpin.Top - lNumero.Height - 20;
        }

        #region Internal Methods
        internal void Init()
        {
            _impressoraok = Resources.Impressoraok;
            _impressoraNotok = Resources.Impressoranotok;
            _tpaok = Resources.MBOK;
            _tpaNotOk = Resources.MBNotOK;

            pbImpressora.Visible = false;
            pbMB.Visible = false;
            lNumero.TextAlign = ContentAlignment.BottomCenter;

            // Only whether a default exists matters here; the returned mode is not kept.
            ModoPagamento defaultTPA = ModoPagamento.getDefaultTPA();
            if (defaultTPA != null)
                _existemodopagamento = true;
            else
                _existemodopagamento = false;
        }

        internal void RefreshTpa(TpaStatus status)
        {
            // With no default payment mode the TPA icon always shows not-OK, whatever status is
            // passed.
            if (!_existemodopagamento)
            {
                pbMB.Visible = true;

                pbMB.Invoke(new Sub(() =>
                {
                    pbMB.Image = _tpaNotOk;
                }));
                return;
            }

            switch (status)
            {
                case TpaStatus.Escondido:
                    pbMB.Visible = false;
                    return;

                case TpaStatus.OK:
                    pbMB.Visible = true;

                    pbMB.Invoke(new Sub(() =>
                    {
                        pbMB.Image = _tpaok;
                    }));
                    return;

                case TpaStatus.NOTOK:
                    pbMB.Visible = true;

                    pbMB.Invoke(new Sub(() =>
                    {
                        pbMB.Image = _tpaNotOk;
                    }));
                    return;
            }

            // Reached only for a status other than the three handled cases, which hides the icon.
            pbMB.Visible = false;
        }

        internal void RefreshImpressora(ImpressoraStatus status)
        {
            switch (status)
            {
                case ImpressoraStatus.Escondido:
                    pbImpressora.Visible = false;
                    break;
                case ImpressoraStatus.OK:
                    pbImpressora.Visible = true;
                    // In the OK case the image is set directly when the caller is already on the
                    // control's thread.
                    if (pbImpressora.InvokeRequired)
                    {
                        pbImpressora.Invoke(new Sub(() => pbImpressora.Image = _impressoraok));
                    }
                    else
                        pbImpressora.Image = _impressoraok;
                    break;
                case ImpressoraStatus.NOTOK:
                    pbImpressora.Visible = true;
                    pbImpressora.Invoke(new Sub(() =>
                    {
                        pbImpressora.Image = _impressoraNotok;
                    }));
                    break;
                default:
                    pbImpressora.Visible = false;
                    break;
            }
        }

        public void RefreshControl()
        {
            Refresh();
        }

        #endregion
        #region Properties

        public string NumeroPin
        {
            get { return _NumeroPin; }
            // Keeps the full PIN but displays only asterisks, so "123" shows as "***"; value must
            // not be null, since its Length is read.
            set
            {
                _NumeroPin = value;
                lNumero.Text = "".PadLeft(value.Length, '*');
            }
        }
        #endregion
        #region Events

        private void pVendaDirecta_Click(object sender, EventArgs e)
        {
            _parent.VendaDirecta();
        }

        private void plingua3_Click(object sender, EventArgs e)
        {
            // Switches resource culture to British English, then has the parent redraw.
            MioResources.Culture = new CultureInfo("en-GB");
            _parent.RefreshControl();
        }

        private void plingua2_Click(object sender, EventArgs e)
        {
            _parent.SetLinguagem("PT");
        }

        private void lNumero1_Click(object sender, EventArgs e)
        {
            // The append goes through the setter, so the masked display updates on every press.
            NumeroPin += "1";
        }

        private void lNumero2_Click(object sender, EventArgs e)
        {
            NumeroPin += "2";
        }

        private void lNumero3_Click(object sender, EventArgs e)
        {
            NumeroPin += "3";
        }

        private void lNumero4_Click(object sender, EventArgs e)
        {
            NumeroPin += "4";
        }

        private void lNumero5_Click(object sender, EventArgs e)
        {
            NumeroPin += "5";
        }

        private void lNumero6_Click(object sender, EventArgs e)
        {
            NumeroPin += "6";
        }

        private void lNumero7_Click(object sender, EventArgs e)
        {
            NumeroPin += "7";
        }

        private void lNumero8_Click(object sender, EventArgs e)
        {
            NumeroPin += "8";
        }

        private void lNumero9_Click(object sender, EventArgs e)
        {
            NumeroPin += "9";
        }

        private void lX_Click(object sender, EventArgs e)
        {
            _parent.Cancelar();
        }
        #endregion

        private void lNumero0_Click(object sender, EventArgs e)
        {
            NumeroPin += "0";
        }

        private void lOK_Click(object sender, EventArgs e)
        {
            // The PIN is passed as entered; nothing here clears it afterwards.
            _parent.FecharComPin(NumeroPin);
        }
    }
}
