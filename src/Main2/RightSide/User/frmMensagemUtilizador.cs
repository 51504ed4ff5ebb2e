using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Mensagens2;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.User
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;

    /// <summary>
    /// Shows one mandatory message full-size; confirming it marks the message read.
    /// </summary>
    class frmMensagemUtilizador : frmBase
    {
        MensagemDestino mesg;
        MensagemView mensagem;

        public frmMensagemUtilizador(MensagemDestino mesg)
            : base(MioResources.Mensagens)
        {
            this.mesg = mesg;
        }

        internal static void Run(MensagemDestino mesg)
        {
            // Saves and restores the main form's active state around the dialog, as the
            // mandatory-messages prompt does.
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmMensagemUtilizador frm = new frmMensagemUtilizador(mesg);
            frm.ShowDialog();
            frm.Dispose();
            frmMain.Active = active;
        }

        protected override void InitDesktop()
        {
            mensagem = new MensagemView();
            mensagem.Location = new Point(0, 0);
            mensagem.load(mesg);
            panelDesktop.Controls.Add(mensagem);
        }

        /// <summary>
        /// The message view fills the desktop after every resize.
        /// </summary>
        protected override void ResizeDesktop()
        {
            mensagem.Width = panelDesktop.Width;
            mensagem.Height = panelDesktop.Height;
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Confirmar, Resources.IconOk, new BotTag(botLida));
        }

        /// <summary>
        /// Only this button marks the message read, using the application clock. Closing the dialog
        /// any other way leaves it unread.
        /// </summary>
        private void botLida()
        {
            mesg.SetLida(Sige3AppBase.Now);
            Close();
        }
    }
}
