/*
 * Bottom panel of the bus page. A large grey label shows the details of the current choice or the
 * last sale error. A square button in its lower right corner sells the chosen item through
 * frmMain. The panel sits under the periods panel and takes its width and left edge from it.
 */
using QuabeLor.Business;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class PanelBusConfirm
    {
        PageBus _parent;
        POSPanel panel;
        Label label;
        MioBotao bot;

        public PanelBusConfirm(PageBus parent)
        {
            _parent = parent;
            InitPanel();
        }

        private void InitPanel()
        {
            panel = new POSPanel();
            panel.drawBorderLine = true;
            _parent.Controls.Add(panel);
            InitLabel();
            InitBotao();
        }
        private void InitLabel()
        {
            label = new Label();
            label.AutoSize = false;
            label.Location = new Point(10, 10);
            label.Font = new Font("Arial", 30, FontStyle.Bold);
            label.ForeColor = Color.Gray;
            panel.Controls.Add(label);
        }
        private void InitBotao()
        {
            bot = new MioBotao();
            bot.Tipo = MioBotao.Tipos.Button;
            bot.Formato = MioBotao.Formatos.Horizontal;
            bot.Size = new Size(75, 75);
            bot.BackgroundImage = Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            panel.Controls.Add(bot);
            bot.Click += bot_Click;
        }


        /// <summary>
        /// Nothing is sold while no user is loaded.
        /// </summary>
        private void bot_Click(object sender, EventArgs e)
        {
            if (GetUtilizador() != null) DoSell();
        }

        /// <summary>
        /// Sells a period on its own, or a zone together with the selected pass; with neither
        /// selected the label is cleared. A failed sale leaves its error message in the label, and
        /// a successful one clears it.
        /// </summary>
        private void DoSell()
        {

            BusVendaResult rvr = new BusVendaResult(BusVendaResult.Results.Ok);
            BusPeriodoPasse periodo = new BusPeriodoPasse(Sige3.Business.Sige3AppBase.Database);
            BusZona zona = new BusZona(Sige3.Business.Sige3AppBase.Database);
            if (_parent.IsSelectedPeriodo())
            {
                periodo = GetPeriodo();
                rvr = frmMain.SellBus(periodo);
            }
            else if (_parent.IsSelectedZona())
            {
                zona = GetZona();
                rvr = frmMain.SellBus(GetPasse(), zona);
            }
            else
            {
                label.Text = "";
                return;
            }

            if (rvr != null && !rvr.IsOk())
            {
                label.Text = rvr.GetErrorMsg();
                return;
            }
            label.Text = "";

        }

        private BusZona GetZona()
        {
            return _parent.GetZona();
        }

        private PosSession GetPosSession()
        {
            return frmMain.Session;
        }



        private Utilizador GetUtilizador()
        {
            return _parent.GetUtilizador();
        }

        private BusPeriodoPasse GetPeriodo()
        {
            return _parent.GetPeriodo();
        }


        private BusPasse GetPasse()
        {
            return _parent.GetPasse();
        }

        /// <summary>
        /// Leaves a 10 pixel gap above and below. With a page 800 high and the periods panel ending
        /// at 500, the panel starts at 510 and is 280 high, ending at 790. The button is placed
        /// before the label because the label's width depends on the button's left edge.
        /// </summary>
        public void Resize()
        {
            panel.Width = _parent.panelBusPeriodos.MioPanel.Width;
            panel.Height = _parent.Height - _parent.panelBusPeriodos.MioPanel.Bottom - 20;
            panel.Left = _parent.panelBusPeriodos.MioPanel.Left;
            panel.Top = _parent.panelBusPeriodos.MioPanel.Bottom + 10;
            ResizeBotao();
            ResizeLabel();
        }

        private void ResizeLabel()
        {
            // Starting at 10, the label ends 10 pixels left of the button and 10 pixels above the
            // panel's bottom.
            label.Width = bot.Left - 10;
            label.Height = panel.Height - 20;
        }
        private void ResizeBotao()
        {
            bot.Left = panel.Width - bot.Width - 10;
            bot.Top = panel.Height - bot.Height - 10;
        }

        internal void Refresh()
        {
        }

        /// <summary>
        /// Detail text uses a 20 point font, smaller than the 30 point font the label starts with.
        /// </summary>
        internal void SetInfo(string mensagem)
        {
            label.Font = new Font("Arial", 20, FontStyle.Bold);
            label.Text = mensagem;
        }
    }
}
