/*
 * Builds the bottom row of the right-hand column: four buttons placed in an inner panel, each with
 * a BotTag holding its click action and its tester. RefreshPanel sizes the row from the parent
 * column and the current button height, anchors it to the bottom, and then runs the testers. Every
 * click goes through bot_Click, which calls the tag's action. Facturar and Confirmar share one
 * tester, so both are enabled in the same cases.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.Botoes
{
    /// <summary>
    /// Bottom row of the right-hand column: options, cancel the sale, invoice and confirm. Each
    /// button has a tester that enables it only when its action can run on the current session.
    /// </summary>
    class PanelBotoes : POSPanel
    {
        private PanelRightSide parent;
        private POSPanel panelBots;

        /// <summary>
        /// Only a starting value; RefreshPanel recalculates it from the panel width.
        /// </summary>
        private int botWidth = 65;
        private int botMargin = 3;

        public PanelBotoes(PanelRightSide parent)
        {
            this.parent = parent;
            InitPanel();
        }

        private void InitPanel()
        {
            this.SuspendLayout();
            this.drawBorderLine = true;
            this.panelBots = new POSPanel();

            // RefreshPanel places buttons by their index in panelBots.Controls, so the order of
            // these calls is their order from left to right.
            NewBot(MioResources.Opcoes, Properties.Resources.MainOpcoes, new BotTag(OpcoesClick, OpcoesTest));
            NewBot(MioResources.Cancel, Properties.Resources.IconCancelarCompra, new BotTag(CancelarClick, CancelarTest));
            // Facturar uses ConfirmarTest, the same tester as Confirmar.
            NewBot(MioResources.Facturar, Properties.Resources.IconMoney, new BotTag(FacturarClick, ConfirmarTest));
            NewBot(MioResources.Confirmar, Properties.Resources.IconOk, new BotTag(ConfirmarClick, ConfirmarTest));

            this.Controls.Add(this.panelBots);
            this.parent.Controls.Add(this);
            RefreshPanel();
            this.ResumeLayout();
        }

        /// <summary>Places the row at the bottom of the column and re-runs the testers.</summary>
        internal void RefreshPanel()
        {
            this.SuspendLayout();
            this.Width = this.parent.Width;
            // The 20 extra pixels give a 10 pixel margin above the buttons (panelBots.Top) and 10
            // below.
            this.Height = AlturaBotoes() + 20;
            this.Left = 0;
            // Keeps the row flush with the bottom of the parent column.
            this.Top = this.parent.Height - this.Height;

            int botCount = this.panelBots.Controls.Count;
            // Example: Width 300 with 4 buttons and a 3 pixel margin gives (300 - 20 - 9) / 4 = 67
            // by integer division; panelBots is then 4 * 67 + 9 = 277 wide and is centred at Left
            // (300 - 277) / 2 = 11. Math.Max stops a negative width when the column is very
            // narrow.
            botWidth = Math.Max(0, (this.Width - 20 - this.botMargin * (botCount - 1)) / botCount);
            for (int i = 0; i < botCount; i++)
            {
                Control bot = this.panelBots.Controls[i];
                bot.Left = i * (botWidth + this.botMargin);
                bot.Top = 0;
                bot.Width = botWidth;
                bot.Height = AlturaBotoes();
            }
            this.panelBots.Width = botCount * botWidth + (botCount - 1) * this.botMargin;
            this.panelBots.Height = AlturaBotoes();
            this.panelBots.Left = (this.Width - this.panelBots.Width) / 2;
            this.panelBots.Top = 10;
            RunTester();
            this.ResumeLayout();
        }

        /// <summary>Button height: the main form's (taller in the simplified kiosk) while a session is open.</summary>
        private static int AlturaBotoes()
        {
            // 85 pixels while no session is open; otherwise the main form decides.
            return frmMain.Session == null ? 85 : frmMain.GetHeightBotoes();
        }

        /// <summary>Enables each button by its tester; all are off while the main form is inactive.</summary>
        internal void RunTester()
        {
            foreach (Control c in this.panelBots.Controls)
            {
                BotTag tag = c.Tag as BotTag;
                // While the main form is inactive every button is disabled, whatever its tester
                // says.
                bool enabled = frmMain.Active;
                if (enabled && tag != null && tag.OnTester != null)
                    enabled = tag.OnTester();
                c.Enabled = enabled;
            }
        }

        private MioBotao NewBot(string texto, System.Drawing.Icon icon, BotTag tag)
        {
            MioBotao botao = new MioBotao();
            botao.Formato = MioBotao.Formatos.SoIcone;
            botao.BackgroundImage = Properties.Resources.POSButtonLightBlue;
            botao.BackgroundImageLayout = ImageLayout.Stretch;
            botao.Icone = icon;
            botao.Text = texto;
            botao.Tag = tag;
            botao.Click += new EventHandler(bot_Click);
            this.panelBots.Controls.Add(botao);
            return botao;
        }

        private void bot_Click(object sender, EventArgs e)
        {
            BotTag tag = ((Control)sender).Tag as BotTag;
            // A button without a tag or click action does nothing.
            if (tag == null || tag.OnClick == null) return;
            tag.OnClick();
        }

        private void OpcoesClick()
        {
            frmOpcoes.Run(frmMain.Utilizador);
        }

        private bool OpcoesTest()
        {
            return true;
        }

        private void CancelarClick()
        {
            frmMain.SessionCancel();
        }

        private bool CancelarTest()
        {
            // There is a sale to cancel only while a session is open.
            return frmMain.Session != null;
        }

        private void FacturarClick()
        {
            frmMain.SessionOkVD();
        }

        private void ConfirmarClick()
        {
            frmMain.SessionOk();
        }

        /// <summary>A session with lines can be closed.</summary>
        private bool ConfirmarTest()
        {
            // Session is checked for null before Lines is read.
            return frmMain.Session != null && frmMain.Session.Lines.Count > 0;
        }
    }
}
