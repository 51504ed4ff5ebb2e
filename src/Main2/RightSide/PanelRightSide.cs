/*
 * Builds and lays out the right-hand column of the main form. It docks itself into the given
 * panel, then creates a background image panel, the button, totals and grid panels and the user
 * panel, each of which attaches itself here. ResizePanel sizes the column from the main form's
 * button panel and has each child re-lay itself out. The Get methods give children their siblings'
 * positions, falling back when a sibling is missing or hidden. Refresh calls and the tester run go
 * to whichever children exist.
 */
using System.Collections.Generic;
using QuabeLor.SIGE3.POS.App.Main2.RightSide.User;
using QuabeLor.SIGE3.POS.App.Main2.RightSide.Grid;
using QuabeLor.SIGE3.POS.App.Main2.RightSide.Botoes;
using QuabeLor.Forms.Containers;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Sige3.Business;
using static QuabeLor.Business.MioApplication.SIGE.POS;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide
{
    class PanelRightSide:POSPanel
    {
        frmMain main;
        PanelUser panelUser;
        PanelGrid panelGrid;
        PanelTotais panelTotais;
        PanelBotoes panelBotoes;
        POSPanel panelBackImage;

        public PanelRightSide(frmMain main, MioPanel p)
        {
            this.main = main;
            this.InitPanel(p);
        }

        internal frmMain GetMain()
        {
            return this.main;
        }

        internal void RunTester()
        {
            // Each child is skipped if it has not been created.
            if (this.panelBotoes != null)
                this.panelBotoes.RunTester();

            if (this.panelGrid != null)
                this.panelGrid.RunTester();
        }

        private void InitPanel(MioPanel p)
        {
            this.SuspendLayout();
            
            p.Controls.Add(this);
            this.Dock = DockStyle.Fill;

            // The background image is added before the other children, and ResizePanelBackImage
            // also sends it to the back.
            this.InitPanelBackImage();

            this.panelBotoes = new PanelBotoes(this);
            this.panelTotais = new PanelTotais(this);
            this.panelGrid = new PanelGrid(this);
            this.InitPanelUser();

            this.ResumeLayout();
        }


        #region LayoutPainel
        internal void ResizePanel()
        {
            this.SuspendLayout();
            this.Width = this.main.GetPanelButtons().Width;
            // Height leaves room for the top margin and the status bar, and Top is set to that
            // margin.
            this.Height = this.main.GetPanelButtons().Height - frmMain.Margin - frmMain.StatusBarHeigth;
            this.Left = 0;
            this.Top = frmMain.Margin;

            this.panelBotoes.RefreshPanel();
            this.panelTotais.ResizePanel();
            this.panelUser.ResizePanel();
            this.panelGrid.ResizePanel();
            // The background image is sized last because it reads the button panel's height and
            // the user panel's position after they are laid out.
            this.ResizePanelBackImage();
            this.ResumeLayout();
        }

        internal void RefreshPanel()
        {
            this.SuspendLayout();
            this.panelBotoes.RefreshPanel();
            this.RefreshPanel2();
        }

        internal void RefreshPanel2()
        {
            this.SuspendLayout();
            this.panelTotais.RefreshPanel();
            this.panelGrid.RefreshPanel();
            // Passing false resumes without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }

        internal void RefreshUtilizador()
        {
            this.panelUser.RefreshPanel();
            if (frmMain.fmain.KioskSimples != null)
                frmMain.fmain.KioskSimples.RefreshUser();
        }

        public void HideBackImage()
        {
            this.panelBackImage.Visible = false;
        }

        public void ShowBackImage()
        {
            this.panelBackImage.Visible = true;
        }

        private void InitPanelBackImage()
        {
            this.SuspendLayout();

            this.panelBackImage = new POSPanel();
            // Unicard or simplified kiosk mode uses the alternate background.
            if (Sige3AppBase.Instance.IsUnicard || Params.KioskModoSimplificado)
                this.panelBackImage.BackgroundImage = global::QuabeLor.SIGE3.POS.App.Properties.Resources.UNIPanelRightBack;
            else
                this.panelBackImage.BackgroundImage = global::QuabeLor.SIGE3.POS.App.Properties.Resources.PanelRightBack;

            this.panelBackImage.BackgroundImageLayout = ImageLayout.Center;
            this.Controls.Add(this.panelBackImage);



            this.ResumeLayout();
        }

        private void ResizePanelBackImage()
        {
            this.SuspendLayout();

            this.panelBackImage.Top = 0;
            // The image fills what is left above the buttons, and below the user panel when that
            // is shown. Example: Height 700, buttons 200 high and a visible user panel 80 high
            // ending at 80 give Top 80 and height 420.
            int alt = this.Height - this.panelBotoes.Height;
            
            if (this.panelUser.Visible)
            {
                this.panelBackImage.Top = this.panelUser.Bottom;
                alt -= this.panelUser.Height;
            }

            this.panelBackImage.Width = this.Width;
            this.panelBackImage.Height = alt;
            this.panelBackImage.SendToBack();
            // The image is shown only when there is no session.
            this.panelBackImage.Visible = frmMain.Session == null;
            this.ResumeLayout();
        }

        private void InitPanelUser()
        {
            // Any existing user panel is removed before a new one is made.
            if (panelUser != null)
                this.Controls.Remove(panelUser);

            this.panelUser = new PanelUser(this);
        }
        #endregion LayoutPainel

        #region Layout (agora usaremos Getters, Setter chato :)

        internal int GetPanelBotsTop()
        {
            if (this.panelBotoes == null)
                return 0;
              
            return this.panelBotoes.Top;
        }

        internal int GetPanelTotaisTop()
        {


            // A missing or hidden totals panel falls back to the button panel's top.
            if (this.panelTotais == null)
                return this.GetPanelBotsTop();

            if (!this.panelTotais.Visible)
                return this.GetPanelBotsTop();
 
            return this.panelTotais.Top;
        }

        internal int GetPanelUserBottom()
        {
            // Returns 0 when the user panel is absent or hidden.
            if (this.panelUser == null)
                return 0;

            if (!this.panelUser.Visible)
                return 0;

            return this.panelUser.Bottom;
        }
        #endregion Layout

        public void SelectFirstRow()
        {
            if (this.panelGrid == null)
                return;

            this.panelGrid.SelectFirstRow();
        }

        public void SelectLastRow()
        {
            if (this.panelGrid == null)
                return;

            this.panelGrid.SelectLastRow();
        }
    }
}
