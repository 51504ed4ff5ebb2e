/*
 * Shows one MensagemDestino in a MensagemView control that fills the desktop panel, with a single
 * Close button. The constructor keeps the message in mesg, and InitDesktop loads it into the
 * control. Run clears frmMain.Active around ShowDialog and disposes the form afterwards.
 */
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System.Resources;
using System.Drawing;
using BusinessLayer;

using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Strings;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmMensagensView : frmBase
    {
        public frmMensagensView(MensagemDestino mesg)
            : base(MioResources.Mensagens)
        {
            this.mesg = mesg;
            
        }
        protected override void AddBots()
        {
            NewBotao(MioResources.Fechar, Resources.IconOk, new BotTag(botOk));
        }
        private void botOk()
        {
            Close();
        }
        internal static void Run(MensagemDestino mesg)
        {
            bool fres = frmMain.Active;
            frmMain.Active = false;
            frmMensagensView frm = new frmMensagensView(mesg);
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = fres;
        }

        /// <summary>
        /// Holds the message given to the constructor. InitDesktop passes it to MensagemView.load.
        /// </summary>
        MensagemDestino mesg;
        MensagemView mensagem;
        protected override void InitDesktop()
        {
            mensagem = new MensagemView();
            mensagem.Location = new Point(0,0);
            mensagem.load(mesg);
            panelDesktop.Controls.Add(mensagem);
        }

        /// <summary>
        /// Keeps the view the same size as panelDesktop whenever the desktop is resized.
        /// </summary>
        protected override void ResizeDesktop()
        {
            mensagem.Width = panelDesktop.Width;
            mensagem.Height = panelDesktop.Height;
        }

    }
}
