/*
 * Shows a full-desktop dialog with two centred buttons, one that creates a new Z listing and one
 * that opens frmPrint to print an existing one, plus a close button. Creating may first let the
 * user switch entity, and the entity that was active before the click is put back afterwards. Run
 * opens the form modally over the main form's desktop area and restores the main form's state when
 * it closes.
 */
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.ListagensZ {
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    internal class frmListagemZ : frmBase {
        /// <summary>
        /// Created in InitPanelBots and moved in ResizePanelBots, which dereferences it, so
        /// InitDesktop has to run before any ResizeDesktop call.
        /// </summary>
        private POSPanel panelBots;

        public frmListagemZ()
            : base(QuabeLor.Strings.MioResources.ListagensZ) {
        }

        protected override void InitDesktop() {
            InitPanelBots();
        }

        protected override void ResizeDesktop() {
            ResizePanelBots();
        }

        private void InitPanelBots() {
            panelBots = new POSPanel();
            NewBotao(panelBots, 0, 0, QuabeLor.Strings.MioResources.Nova, Resources.IconListagemZ, new BotTag(CreateClick, null), ((QuabeLor.Data.Sige3.secProfileAction)SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.NovaListagemZ).ActionName, 85);
            NewBotao(panelBots, 1, 0, QuabeLor.Strings.MioResources.Imprimir, Resources.IconPrint, new BotTag(PrintClick, null), ((QuabeLor.Data.Sige3.secProfileAction)SecurityNS.Securities.ComprasVendasCarregamentos.Listagens.PrintListagemZ).ActionName, 85);
            panelDesktop.Controls.Add(panelBots);
        }

        private void ResizePanelBots() {
            // Centres the panel in the desktop: with a desktop 800 wide and a panel 200 wide, Left
            // = (800 - 200) / 2 = 300, and Top works the same way with the heights.
            panelBots.Left = (panelDesktop.Width - panelBots.Width) / 2;
            panelBots.Top = (panelDesktop.Height - panelBots.Height) / 2;
        }

        protected override void AddBots() {
            NewBotao(QuabeLor.Strings.MioResources.Fechar, Resources.IconCancel, new BotTag(FecharClick, null));
        }

        private void CreateClick() {
            TimeOutOff();
            // Kept so the entity can be restored after Create, whichever entity the user picks
            // below.
            QuabeLor.Business.Entidades.Entidade ent = QuabeLor.Sige3.Business.Sige3AppBase.Database.EntidadeActual;
            // The choice is only offered when more than one entity exists and the main form is in
            // Normal mode; otherwise the listing is made for the current entity.
            if (QuabeLor.Sige3.Business.Sige3AppBase.Entidades.Count > 1 && frmMain.Mode == SIGE.POS.Modos.Normal) {
                frmChooseEntidade.MudarEntidadeSeNecessario(frmMain.Utilizador);
            }
            QuabeLor.Business.Documentos.ListagensZ.ListagemZResult res = QuabeLor.Business.Documentos.ListagensZ.ListagemZ.Create(true);
            QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(ent);
            // On failure, the result's ToString text is the warning the user sees.
            if (res.Ok) frmMensagem.Run(QuabeLor.Strings.MioResources.Processamento, QuabeLor.Strings.MioResources.ListagemZCriada);
            else frmMensagem.Run(QuabeLor.Strings.MioResources.Aviso, res.ToString());
            TimeOutOn();
        }

        private void PrintClick() {

            TimeOutOff();
            frmPrint.Run();
            TimeOutOn();
        }

        private void FecharClick() {
            Close();
        }

        internal static void Run() {
            // The previous Active value is restored at the end rather than forced to true, and the
            // main form's TimeOutOff and TimeOutOn calls bracket the whole dialog.
            bool mainActive = frmMain.Active;
            frmMain.Active = false;
            frmMain.fmain.TimeOutOff();
            frmListagemZ f1 = new frmListagemZ();
            f1.Padding = new Padding(10);
            f1.Location = frmMain.fmain.GetDesktopLocation();
            f1.Size = frmMain.fmain.GetDesktopSize();
            f1.TimeOutOn();
            f1.ShowDialog();
            f1.Close();
            f1.Dispose();
            frmMain.fmain.TimeOutOn();
            frmMain.Active = mainActive;
        }
    }
}
