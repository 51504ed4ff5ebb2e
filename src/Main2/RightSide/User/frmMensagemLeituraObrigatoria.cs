/*
 * Makes a user read their unread mandatory messages before going on. Run loads those messages; if
 * there are none it returns the empty list at once and shows no form. Otherwise it disables the
 * main form, shows this dialog modally and then restores the main form's previous Active value.
 * Ler closes with OK and Run returns the list. Cancel, or closing the dialog in any other way,
 * makes Run return null.
 */
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Utilizadores;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.User
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;

    /// <summary>
    /// Before a user is served, tells them of their unread mandatory messages. Run gives the
    /// messages to show (empty when there are none) or null when the user declines to read them,
    /// which cancels the login.
    /// </summary>
    class frmMensagemLeituraObrigatoria : frmBase
    {
        MensagemDestinoList lista;
        Label label;

        public frmMensagemLeituraObrigatoria(MensagemDestinoList lista)
            : base(MioResources.Mensagens)
        {
            this.lista = lista;
        }

        internal static MensagemDestinoList Run(Utilizador ut)
        {
            // Loads only the mandatory messages this user has not read yet.
            MensagemDestinoList l = new MensagemDestinoList(ut.Database);
            l.SelectObrigatoriasPorLer(ut);
            // An empty list, not null, so the caller can tell "nothing to read" apart from a
            // refusal.
            if (l.Count == 0) return l;

            // The earlier Active value is saved and restored after the dialog, rather than being
            // set to true, so a main form that was already inactive stays inactive.
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmMensagemLeituraObrigatoria frm = new frmMensagemLeituraObrigatoria(l);
            DialogResult res = frm.ShowDialog();
            frm.Dispose();
            frmMain.Active = active;
            // Only OK from Ler returns the list; any other result gives null.
            return res == DialogResult.OK ? l : null;
        }

        protected override void InitDesktop()
        {
            label = new Label();
            label.AutoSize = false;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font("Arial", 16F, FontStyle.Bold);
            // The count is fixed when the form is built, from the list passed to the constructor.
            label.Text = "Tem " + lista.Count + " mensagem(ns) de leitura obrigatória por ler.\r\nLeia-as para continuar.";
            panelDesktop.Controls.Add(label);
        }

        protected override void ResizeDesktop()
        {
            label.Location = new Point(0, 0);
            // The label covers the whole desktop panel, so the text stays centred after each
            // resize.
            label.Size = panelDesktop.Size;
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Ler, Resources.IconDocumento, new BotTag(botLer));
            NewBotao(MioResources.Cancel, Resources.IconCancel, new BotTag(botCancelar));
        }

        private void botLer()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void botCancelar()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
