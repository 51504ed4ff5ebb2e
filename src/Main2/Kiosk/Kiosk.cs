/*
 * Kiosk waiting screen that covers the main form. It asks for the card, shows the TPA and printer
 * states in the footer, and shows a direct-sale button when that is switched on and the printer
 * allows it. The status setters may be called off the screen thread, so their control updates go
 * through Invocar. The panel starts visible only in Kiosk mode, and frmMain.Active is set to the
 * opposite of that.
 */
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Containers;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using QuabeLor.Strings;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Kiosk
{
    /// <summary>
    /// Ecrã de espera do quiosque simples: pede o cartão, mostra o estado do TPA e da impressora
    /// e, quando há venda directa, o botão que a abre.
    /// </summary>
    public class Kiosk : MioPanel, IKiosk
    {
        /// <summary>
        /// The form this panel is added to; ResizePanel takes its size from it.
        /// </summary>
        private readonly frmMain main;
        private readonly Label lApresente = new Label();
        private readonly Label lTpa = new Label();
        private readonly Label lImpressora = new Label();
        private readonly Button bVendaDirecta = new Button();
        /// <summary>
        /// The last printer state and button switch are kept so that each setter can combine its
        /// new value with the other one when it decides whether the button shows.
        /// </summary>
        private ImpressoraStatus _statusImpressora;
        private bool _statusBotaoVD;

        public Kiosk(frmMain main)
        {
            this.main = main;
            Location = new Point(0, 0);
            BackColor = Color.White;
            lApresente.Text = CalteviaResources.ApresenteCartao.ToUpper();
            lApresente.TextAlign = ContentAlignment.MiddleCenter;
            lApresente.Font = new Font("Microsoft Sans Serif", 28F, FontStyle.Bold);
            lTpa.AutoSize = true;
            lImpressora.AutoSize = true;
            bVendaDirecta.Text = CalteviaResources.EscolhaVendaDireta;
            bVendaDirecta.Visible = false;
            bVendaDirecta.Click += (s, e) => VendaDirecta();
            Controls.AddRange(new Control[] { lApresente, lTpa, lImpressora, bVendaDirecta });
            main.Controls.Add(this);
            Visible = frmMain.Mode == Modos.Kiosk;
            // Set after Visible so that frmMain is inactive whenever the kiosk screen is shown at
            // start.
            frmMain.Active = !Visible;
            BringToFront();
            ResizePanel();
        }

        /// <summary>Estado do TPA, mostrado no rodapé.</summary>
        public TpaStatus StatusTpa
        {
            set
            {
                QuabeLor.Applications.MioApplicationBase.Log("Kiosk: " + value);
                Invocar(() =>
                {
                    // Escondido hides the label; every other value except OK shows the error text.
                    lTpa.Visible = value != TpaStatus.Escondido;
                    lTpa.Text = "TPA: " + (value == TpaStatus.OK ? "OK" : MioResources.Erro);
                });
            }
        }

        /// <summary>Estado da impressora; sem impressora não há venda directa.</summary>
        public ImpressoraStatus StatusImpressora
        {
            get { return _statusImpressora; }
            set
            {
                _statusImpressora = value;
                Invocar(() =>
                {
                    lImpressora.Visible = value != ImpressoraStatus.Escondido;
                    lImpressora.Text = "Impressora: " + (value == ImpressoraStatus.OK ? "OK" : MioResources.Erro);
                    // Here the button shows only when it is switched on and the printer is OK.
                    bVendaDirecta.Visible = _statusBotaoVD && value == ImpressoraStatus.OK;
                });
            }
        }

        public bool StatusBotaoVD
        {
            get { return _statusBotaoVD; }
            set
            {
                _statusBotaoVD = value;
                // This setter only rules out NOTOK, so any other printer state, including
                // Escondido, lets the button show.
                Invocar(() => bVendaDirecta.Visible = value && _statusImpressora != ImpressoraStatus.NOTOK);
            }
        }

        public new void Show()
        {
            Visible = true;
            BringToFront();
        }

        public new void Hide()
        {
            Visible = false;
        }

        public void ResizePanel()
        {
            Width = main.Width;
            Height = main.Height;
            // For a 1024x768 form the message starts at y 256, the button at (362, 376), and both
            // footer labels sit at y 708.
            lApresente.SetBounds(0, Height / 3, Width, 80);
            bVendaDirecta.SetBounds(Width / 2 - 150, Height / 3 + 120, 300, 80);
            lTpa.Location = new Point(20, Height - 60);
            lImpressora.Location = new Point(200, Height - 60);
        }

        public void RefreshControl()
        {
            Refresh();
        }

        /// <summary>O quiosque simples não pede PIN: o utilizador do cartão segue.</summary>
        public Utilizador GetUtilizador(Utilizador ut)
        {
            // The card's user is returned unchanged.
            return ut;
        }

        /// <summary>Corre a acção na linha do ecrã (os estados chegam de temporizadores).</summary>
        private void Invocar(Action accao)
        {
            // Before a handle exists, InvokeRequired can't be used, so the action runs on the
            // caller's thread. BeginInvoke queues it without waiting.
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(accao);
            }
            else
            {
                accao();
            }
        }

        private void VendaDirecta()
        {
            // The printer is checked again on click, so a NOTOK state reached after the button was
            // shown blocks the sale.
            if (StatusImpressora != ImpressoraStatus.NOTOK)
            {
                frmMain.KIOSKVendaDirecta();
            }
        }
    }
}
