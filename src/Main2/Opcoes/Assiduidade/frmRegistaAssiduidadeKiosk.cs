/*
 * Kiosk attendance screen: a full-desktop modal form with two large buttons that record an exit or
 * an entry for frmMain.Utilizador, with no card read or number entry. InitPanelDisplay builds the
 * buttons through NewBot, which positions them and hooks bot_Click, and bot_Click runs the BotTag
 * action stored in each Tag. Each action calls UtilizadorAcesso.RegisterAcesso at the configured
 * attendance point, shows success and closes the form.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.ControloAcessos.Results;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Resources;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using QuabeLor.Types.Enums2;
using MioBotao = QuabeLor.Forms.Common.MioBotao;

#endregion


namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Assiduidade
{
    internal class frmRegistaAssiduidadeKiosk : frmBase
    {
        private POSPanel panel;
        private POSPanel panelDisplay;

        private int botSize = 75;
        private int botMargin = 5;


        public frmRegistaAssiduidadeKiosk()
            : base(MioResources.Registo_de_assiduidade)
        {
        }

        private void botCancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void botOk()
        {
            DialogResult = DialogResult.OK;
            Close();
        }


        protected override void InitDesktop()
        {
            panel = new POSPanel();
            InitPanelDisplay();

            panelDisplay.Left = 0;
            // Fixed size: two 200-pixel buttons with a 5-pixel gap end at x = 405 and y = 200,
            // inside 440×210.
            panel.Width = 440;
            panel.Height = 210;

            panelDesktop.Controls.Add(panel);
            Top = 10;
            Left = 10;
        }
        protected override void ResizeDesktop()
        {
            // Centres the panel in the desktop area with integer division.
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
        }
        private void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();
            NewBot(panelDisplay, 0, 0, MioResources.Saida, QuabeLor.Resources.Resources.GetIcon("SemAcessoOut"), new BotTag(botSair, null));
            NewBot(panelDisplay, 1, 0, MioResources.Entrada, QuabeLor.Resources.Resources.GetIcon("ComAcessoIn"), new BotTag(botEntrar, null));
            panel.Controls.Add(panelDisplay);
        }

        /// <summary>
        /// Each kiosk button is a 200×200 image-and-text button on the light-blue background, in
        /// its default font family at 20 points.
        /// </summary>
        private MioBotao CreateBot(string texto, Icon icon)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Imagem_Texto;
            bot.Size = new Size(200, 200);
            bot.BackgroundImage = Properties.Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Text = texto;
            bot.Font = new Font(bot.Font.FontFamily, 20);
            return bot;
        }
        /// <summary>
        /// Stores the BotTag that bot_Click runs and an optional command key, empty by default.
        /// </summary>
        private MioBotao NewBot(POSPanel panelBots, int x, int y, string texto, Icon icon, BotTag tag, string key="")
        {
            MioBotao bot = NewBot(panelBots, x, y, texto, icon);
            bot.Tag = tag;
            bot.CommandKey = key;
            return bot;
        }
        private MioBotao NewBot(POSPanel panelBots, int x, int y, string texto, Icon icon)
        {
            MioBotao bot = CreateBot(texto, icon);
            panelBots.Controls.Add(bot);
            // Pitch is the button size plus botMargin, so cell (1, 0) starts at x = 205; the panel
            // then grows to cover the button.
            bot.Location = new Point(x * (bot.Width + botMargin), y * (bot.Height + botMargin));
            if (bot.Left + bot.Width > panelBots.Width) panelBots.Width = bot.Left + bot.Width;
            if (bot.Top + bot.Height > panelBots.Height) panelBots.Height = bot.Top + bot.Height;
            bot.Click += bot_Click;
            return bot;
        }

        /// <summary>
        /// Disables the button while its action runs, then re-enables it or takes Enabled from
        /// OnTester when one is set. Only a Tag whose exact type is BotTag is run; any other Tag
        /// leaves the button disabled.
        /// </summary>
        void bot_Click(object sender, EventArgs e)
        {
            MioBotao bot = (MioBotao)sender;
            bot.Enabled = false;
            if (bot.Tag != null && bot.Tag.GetType() == typeof(BotTag))
            {
                BotTag tag = (BotTag)bot.Tag;
                if (tag.OnClick != null) tag.OnClick();
                if (tag.OnTester != null) bot.Enabled = tag.OnTester();
                else bot.Enabled = true;
            }
        }

        protected override void AddBots()
        {
            // The footer holds only Cancel.
            NewBotao(MioResources.Cancel, QuabeLor.SIGE3.POS.App.Properties.Resources.IconCancel, new BotTag(botCancelar, null));
        }

        /// <summary>
        /// Registers AccessTypes.AssiduidadeOut for frmMain.Utilizador at RegistaAssiduidadePonto,
        /// then reports success and closes.
        /// </summary>
        private void botSair()
        {
            AccessResults results = new AccessResults(AccessResults.Results.AccessWithCard);
            AcessoPonto ponto = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
            UtilizadorAcesso.RegisterAcesso(frmMain.Utilizador, AccessTypes.AssiduidadeOut
                            , Sige3AppBase.Now, Sige3AppBase.Now, ponto.refAcessoLocal, false, results, MioResources.Registo_de_assiduidade
                            , "", 0, ponto, true);
            MsgBox.GoPOS(MsgTipo.Informacao, MioResources.Registo_efetuado_com_sucesso, MsgBots.Ok);
            Close();
        }
        /// <summary>
        /// Same as botSair with AccessTypes.AssiduidadeIn.
        /// </summary>
        private void botEntrar()
        {
            AccessResults results = new AccessResults(AccessResults.Results.AccessWithCard);
            AcessoPonto ponto = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
            UtilizadorAcesso.RegisterAcesso(frmMain.Utilizador, AccessTypes.AssiduidadeIn
                            , Sige3AppBase.Now, Sige3AppBase.Now, ponto.refAcessoLocal, false, results, "Registo de assiduidade"
                            , "", 0, ponto, true);
            MsgBox.GoPOS(MsgTipo.Informacao, MioResources.Registo_efetuado_com_sucesso, MsgBots.Ok);
            Close();
        }
        private void botCancelar()
        {
            Close();
        }

        /// <summary>
        /// Sizes the form to the main window's desktop area with 10 pixels of padding and shows it
        /// modally with frmMain.Active cleared, restoring the old value after disposal.
        /// </summary>
        internal static void Run()
        {
            bool saveActive = frmMain.Active;
            frmMain.Active = false;
            frmRegistaAssiduidadeKiosk frm = new frmRegistaAssiduidadeKiosk();
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();
            frm.ShowDialog();
            frm.Dispose();
            frmMain.Active = saveActive;
        }
    }
}
