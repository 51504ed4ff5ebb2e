using Plugin;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Components;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business;
using System.Drawing.Drawing2D;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.POS.App.Business;
using QuabeLor;
using QuabeLor.Strings;
using QuabeLor.Data.Sige3;
using SecurityNS;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public class frmMensagem : Form
    {

        private Tipos tipo;
        private POSPanel panelTitle;
        private MioLabel title;
        private POSPanel panelMsg;
        private MioLabel msg;
        private POSPanel bots;
        private bool _autoTranslate = true;
        private System.Windows.Forms.Timer timeout;
        private int timeoutTime;
        private bool timeoutActive = true;

        public enum Tipos
        {
            none,
            Ok,
            YesNoCancel,
            YesNo,
            ShutdownWindowsCacel,
            ShutdownWindowsCacelLogout,
            ShutdownLogoutMinimizar,
            MinimizarLogoutWindows,
        }

        private System.ComponentModel.IContainer components = null;

        public frmMensagem()
        {
            InitializeComponent();
        }

        public frmMensagem(string title, string msg, Tipos tipo, bool timeout)
            : this()
        {
            timeoutActive = timeout;
            // Auto-close delay is 200 ms per message character, e.g. 25 characters give 5000 ms.
            // An empty message gives 0, which the Shown handler turns into 5000. A null message
            // throws here.
            timeoutTime = msg.Length * 200;
            this.tipo = tipo;
            this.BackColor = Color.Gainsboro;
            this.Width = 400;
            // Order matters. InitPanelMsg places its panel below panelTitle and sizes the message
            // label from panelTitle's width, so the title must be built first.
            InitTitle();
            InitPanelMsg();
            // Form height ends at the bottom of the message panel, whose height already includes
            // the buttons.
            this.Height = this.panelMsg.Top + this.panelMsg.Height;
            // Centred on the main screen, e.g. a main width of 1024 gives Left = (1024 - 400) / 2
            // = 312.
            this.Left = (frmMain.MainWidth - this.Width) / 2;
            this.Top = (frmMain.MainHeigth - this.Height) / 2;
            this.title.Text = title;
            this.msg.Text = msg;
            // The designer leaves the form disabled; it is enabled only once the panels and
            // buttons exist.
            this.Enabled = true;
            this.Shown += frmMensagem_Shown;
        }

        /// <summary>
        /// The setter pumps messages so a form from Open repaints the new text while the caller
        /// keeps working.
        /// </summary>
        public string TextMessage
        {
            get
            {
                // Returns an empty string while the label does not exist yet.
                return (this.msg == null ? "" : this.msg.Text);
            }
            set
            {
                if (this.msg != null)
                {
                    this.msg.Text = value;
                    MioApplication.DoEvents();
                }
            }
        }

        private void InitTitle()
        {
            this.panelTitle = new POSPanel();
            this.panelTitle.Location = new Point(0, 0);
            this.panelTitle.Width = this.Width;

            title = new MioLabel();
            title.AutoSize = false;
            title.BackColor = Color.Transparent;
            title.Location = new Point(10, 10);
            title.Width = panelTitle.Width - 20;
            title.Height = 30;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Font = new Font("Arial", 15, FontStyle.Bold);
            title.ForeColor = Color.FromArgb(50, 50, 50);
            panelTitle.Controls.Add(title);

            panelTitle.Height = title.Height + 20;
            panelTitle.drawBorderLine = true;
            this.Controls.Add(panelTitle);
        }

        private void InitPanelMsg()
        {
            this.panelMsg = new POSPanel();
            this.panelMsg.Location = new Point(0, panelTitle.Height + 2);
            this.panelMsg.Width = this.Width;


            msg = new MioLabel();
            msg.AutoSize = false;
            msg.BackColor = Color.Transparent;
            msg.Location = new Point(10, 10);
            // panelTitle has the form width of 400, so the label is 380 wide with 10 px margins.
            msg.Width = panelTitle.Width - 20;
            msg.Height = 50;
            msg.TextAlign = ContentAlignment.MiddleCenter;
            msg.Font = new Font("Arial", 10, FontStyle.Regular);
            msg.ForeColor = Color.Black;
            panelMsg.Controls.Add(msg);

            InitBots();
            this.panelMsg.Height = bots.Top + bots.Height + 10;
            panelMsg.drawBorderLine = true;
            this.Controls.Add(panelMsg);
        }

        private void InitBots()
        {
            this.bots = new POSPanel();
            this.bots.Height = 65;
            // AddBots widens the panel as buttons are added, so it must run before the panel is
            // centred.
            AddBots();
            // Five buttons give a width of 4 * 68 + 65 = 337, so Left = (400 - 337) / 2 = 31.
            this.bots.Left = (this.panelMsg.Width - this.bots.Width) / 2;
            this.bots.Top = this.msg.Top + this.msg.Height + 5;
            this.panelMsg.Controls.Add(bots);
        }

        private void AddBots()
        {
            // Ok, and any value without its own case, gets the single OK button.
            switch (tipo)
            {
                case Tipos.none:
                    break;
                case Tipos.ShutdownWindowsCacelLogout:
                    // The fifth argument is the security action name, which becomes the button's
                    // CommandKey. Cancel buttons get none.
                    this.NewBot(0, MioResources.Minimizar, Resources.minimizar, DialogResult.Yes, ((secProfileAction)Securities.Sistema.Sair.Minimizar).ActionName);
                    this.NewBot(1, MioResources.Windows, Resources.btn_MsgWindows, DialogResult.Ignore, ((secProfileAction)Securities.Sistema.Sair.Windows).ActionName);
                    this.NewBot(2, MioResources.Desligar, Resources.btn_MsgShutdown, DialogResult.Abort, ((secProfileAction)Securities.Sistema.Sair.Desligar).ActionName);
                    this.NewBot(3, MioResources.Logout, Resources.Logout, DialogResult.Retry, ((secProfileAction)Securities.Sistema.Sair.Logout).ActionName);                    
                    this.NewBot(4, MioResources.Cancel, Resources.btn_MsgCancel, DialogResult.Cancel);                    
                    break;

                case Tipos.ShutdownWindowsCacel:
                    this.NewBot(0, MioResources.Windows, Resources.btn_MsgWindows, DialogResult.Ignore, ((secProfileAction)Securities.Sistema.Sair.Windows).ActionName);
                    this.NewBot(1, MioResources.Desligar, Resources.btn_MsgShutdown, DialogResult.Abort, ((secProfileAction)Securities.Sistema.Sair.Desligar).ActionName);
                    this.NewBot(2, MioResources.Cancel, Resources.btn_MsgCancel, DialogResult.Cancel);
                    break;
                case Tipos.YesNoCancel:
                    this.NewBot(0, MioResources.Sim, Resources.btn_MsgYes, DialogResult.Yes);
                    this.NewBot(1, MioResources.Nao, Resources.btn_MsgNo, DialogResult.No);
                    this.NewBot(2, MioResources.Cancel, Resources.btn_MsgCancel, DialogResult.Cancel);
                    break;
                case Tipos.YesNo:
                    this.NewBot(0, MioResources.Sim, Resources.btn_MsgYes, DialogResult.Yes);
                    this.NewBot(1, MioResources.Nao, Resources.btn_MsgNo, DialogResult.No);
                    break;
                default:
                    this.NewBot(0, MioResources.Ok, Resources.btn_MsgOk, DialogResult.OK);
                    break;
            }
        }

        private void NewBot(int x, string texto, Icon icon, DialogResult result)
        {
            NewBot(x, texto, icon, result, "");
        }
        private void NewBot(int x, string texto, Icon icon, DialogResult result, String SecID)
        {
          
            MioBotao bot = new MioBotao();
            // An empty SecID leaves CommandKey at its default.
            if (SecID != "") bot.CommandKey = SecID;            
            bot.Formato = MioBotao.Formatos.bt50;
            bot.Size = new System.Drawing.Size(65, 65);
            bot.BackgroundImage = Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;            
            bot.Icone = icon;
            bot.Text = texto;
            // Buttons are 65 px wide with a 3 px gap, e.g. index 2 starts at 136.
            bot.Left = x * (65 + 3);
            bot.Top = 0;
            // The Tag holds the DialogResult that bot_Click hands back to the caller.
            bot.Tag = result;
            bot.Click += new EventHandler(bot_Click);
            if (this.bots.Width < bot.Left + bot.Width)
                this.bots.Width = bot.Left + bot.Width;
            this.bots.Controls.Add(bot);
        }

        private void bot_Click(object sender, EventArgs e)
        {
            MioBotao b = (MioBotao)sender;
            if (b == null) return;
            if (b.Tag == null) return;
            // Close is also needed for forms shown modelessly by Open.
            DialogResult = (DialogResult)b.Tag;
            this.Close();
        }

        public static bool AskForPrint()
        {
            frmMensagem form = new frmMensagem(MioResources.Impressao, MioResources.QuerImprimirDocumento_, Tipos.YesNo, false);
            form.TopMost = true;
            // Only Yes counts as a request to print; any other result means no printing.
            if (form.ShowDialog() == DialogResult.Yes)
                return true;
            return false;
        }

        private void frmMensagem_Shown(object sender, EventArgs e)
        {

            // 0 comes from an empty message or from the int overload of Run.
            if (timeoutTime == 0) timeoutTime = 5000;
            
            // The timer is created on Shown, so the countdown starts when the form is visible. It
            // only runs when timeoutActive is set.
            timeout = new System.Windows.Forms.Timer();
            timeout.Interval = timeoutTime;
            timeout.Tick += new EventHandler(timeout_Tick);
            timeout.Enabled = timeoutActive;
        }

        private void timeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timeout.Enabled = false;
            DialogResult = System.Windows.Forms.DialogResult.None;
            Close();
        }

        void timeout_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before closing so that it cannot tick a second time.
            timeout.Enabled = false;
            DialogResult = System.Windows.Forms.DialogResult.None;
            Close();
        }

        public static DialogResult Run(string title, string msg)
        {
            return Run(title, msg, Tipos.Ok);
        }

        public static DialogResult Run(string title, string msg, Tipos tipo)
        {
            return Run(title, msg, tipo, false);
        }

        public static DialogResult RunYesOrNo(string title, string msg)
        {
            // This overload always auto-closes, so a timed-out answer is never Yes.
            return Run(title, msg, Tipos.YesNo, true);
        }

        public static DialogResult RunYesOrNo(string title, string msg, bool timetout)
        {
            return Run(title, msg, Tipos.YesNo, timetout);
        }

        public static DialogResult RunAlreadyTranslatedMsg(string title, string msg, Tipos tipo)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            DialogResult ret = RunLocal(title, msg, tipo, false);
            frmMain.Active = active;
            return ret;
        }

        public static DialogResult Run(string title, string msg, Tipos tipo, bool timeout)
        {
            // frmMain.Active is turned off during the dialog and then restored to its earlier
            // value. Because the value is restored rather than forced back to true, nested calls
            // keep the outer state.
            bool active = frmMain.Active;
            frmMain.Active = false;
            DialogResult ret = RunLocal(title, msg, tipo, timeout);
            frmMain.Active = active;
            return ret;
        }

        public static DialogResult Run(string title, string msg, Tipos tipo, int timeout)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            DialogResult ret = RunLocal(title, msg, tipo, timeout);
            frmMain.Active = active;
            return ret;
        }

        public static DialogResult RunSaldo(string saldo)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            // The balance message closes itself after a delay based on its length.
            DialogResult ret = RunLocal(MioResources.Conta, MioResources.OSaldoSuaContaE_ + " " + saldo, Tipos.Ok, true);
            frmMain.Active = active;
            return ret;
        }

        private static DialogResult RunLocal(string title, string msg, Tipos tipo, bool timeout)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            frmMensagem frm = new frmMensagem(title, msg, tipo, timeout);
            DialogResult dr = frm.ShowDialog();
            // The form is closed before it is disposed; ShowDialog does not dispose it.
            frm.Close();
            frm.Dispose();
            frmMain.Active = active;
            return dr;
        }

        private static DialogResult RunLocal(string title, string msg, Tipos tipo, int timeout)
        {
            bool active = frmMain.Active;
            frmMain.Active = false;
            // The int overload always auto-closes.
            frmMensagem frm = new frmMensagem(title, msg, tipo, true);
            // This is set before Shown reads it, so it replaces the length-based delay. A value of
            // 0 still falls back to 5000.
            frm.timeoutTime = timeout;
            DialogResult dr = frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = active;
            return dr;
        }

        internal static frmMensagem Open(string title, string msg,
            bool timeout=false)
        {
            // Opens modeless with no buttons, so the caller must close it. DoEvents paints it
            // before the caller goes on.
            frmMensagem frm = new frmMensagem(title, msg, Tipos.none, timeout);
            frm.Show();
            MioApplication.DoEvents();
            return frm;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmMensagem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.DoubleBuffered = true;
            this.Enabled = false;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMensagem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmMensagem";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
