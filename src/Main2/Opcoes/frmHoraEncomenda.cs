/*
 * Shows a modal dialog that asks for an hour and a minute and returns them as a DateTime on
 * today's date. Run clears the main form's Active flag, shows the dialog and restores the flag. It
 * then reads the two text boxes through GetData before disposing the form. Each box starts at the
 * current hour or minute and takes only digits and backspace from the keyboard. The button beside
 * each box can instead fill it with the value returned by frmQuantidade.Run. GetData clamps both
 * values so the DateTime constructor gets valid parts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using System.Resources;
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
    /// <summary>
    /// Keeps the panel and both text boxes in fields, because ResizeDesktop and GetData use them
    /// after InitDesktop has built them.
    /// </summary>
    class frmHoraEncomenda : frmBase
    {
        POSPanel panel;
        MioTextBox hora;
        MioTextBox minuto;
        public frmHoraEncomenda()
            : base(MioResources.Indicar_hora_da_encomenda)
        {
        }
        /// <summary>
        /// Builds a fixed 650 x 350 panel holding the two input rows. ResizeDesktop later centres
        /// it in panelDesktop.
        /// </summary>
        protected override void InitDesktop()
        {
            panel = new POSPanel();
            panel.Width = 650;
            panel.Height = 350;
            InitPanel();
            panelDesktop.Controls.Add(panel);
        }
        /// <summary>
        /// Builds two rows at Top 35 (hour) and Top 65 (minute). Each row has a label at Left 10, a
        /// text box at Left 270 and a 35-pixel button at Left 390.
        /// </summary>
        private void InitPanel()
        {
            MioLabel l = new MioLabel();
            l.Text = MioResources.Hora;
            l.Top = 35;
            l.Font = new Font("Arial", 14);
            l.Left = 10;
            l.Width = 250;
            l.Height = 25;
            l.TextAlign = ContentAlignment.MiddleLeft;
            panel.Controls.Add(l);

            hora = new MioTextBox();
            hora.Top = 35;
            hora.Font = new Font("Arial", 12);
            hora.Left = 270;
            hora.Width = 110;
            hora.Text = DateTime.Now.Hour.ToString();
            
            MioBotao mb = new MioBotao();
            mb.Top = 35;
            mb.Left = 390;
            mb.Width = 35;
            mb.Height = 25;
            mb.Icone = Resources.IconAlterarQuantidade;
            mb.Click += new EventHandler(mb_Click);

            hora.KeyPress += new KeyPressEventHandler(tb_KeyPress);

            panel.Controls.Add(hora);
            panel.Controls.Add(mb);


            l = new MioLabel();
            l.Text = MioResources.Minuto;
            l.Top = 65;
            l.Font = new Font("Arial", 14);
            l.Left = 10;
            l.Width = 250;
            l.Height = 25;
            l.TextAlign = ContentAlignment.MiddleLeft;
            panel.Controls.Add(l);

            minuto = new MioTextBox();
            minuto.Top = 65;
            minuto.Font = new Font("Arial", 12);
            minuto.Left = 270;
            minuto.Width = 110;
            minuto.Text = DateTime.Now.Minute.ToString();

            MioBotao mb2 = new MioBotao();
            mb2.Top = 65;
            mb2.Left = 390;
            mb2.Width = 35;
            mb2.Height = 25;
            mb2.Icone = Resources.IconAlterarQuantidade;
            mb2.Click += new EventHandler(mb2_Click);

            minuto.KeyPress += new KeyPressEventHandler(tb_KeyPress);

            panel.Controls.Add(minuto);
            panel.Controls.Add(mb2);

        }
        /// <summary>
        /// Puts whatever frmQuantidade.Run returns into the hour box without a range check. GetData
        /// clamps the value when the dialog is read.
        /// </summary>
        private void mb_Click(object sender, EventArgs e)
        {
            hora.Text = frmQuantidade.Run().ToStr();
        }
        private void mb2_Click(object sender, EventArgs e)
        {
            minuto.Text = frmQuantidade.Run().ToStr();
        }

        /// <summary>
        /// Shared by both boxes: KeyChar 8 is backspace. Setting KeyChar to 0 drops any other
        /// non-digit key before it reaches the box.
        /// </summary>
        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
                e.KeyChar = (char)0;
        }
        /// <summary>
        /// Centres the panel. With a 1024 x 700 desktop, Left = (1024 - 650) / 2 = 187 and Top =
        /// (700 - 350) / 2 = 175.
        /// </summary>
        protected override void ResizeDesktop()
        {
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
        }
        protected override void AddBots()
        {
            NewBotao(MioResources.Fechar, Resources.IconOk, new BotTag(botOk));
        }
        private void botOk()
        {
            Close();
        }
        /// <summary>
        /// The previous Active value is saved and restored, not just set to true, so a dialog
        /// opened from another dialog leaves the caller's state as it found it.
        /// </summary>
        internal static DateTime Run()
        {
            bool fres = frmMain.Active;
            frmMain.Active = false;
            frmHoraEncomenda frm = new frmHoraEncomenda();
            frm.ShowDialog();
            frmMain.Active = fres;

            // GetData must run after ShowDialog returns and before Dispose, because it reads the
            // text boxes of this form instance.
            DateTime d = frm.GetData();
            frm.Close();
            frm.Dispose();
            return d;
        }

        private DateTime GetData() 
        {
            // testa se a hora inserida
            int h = hora.Text.ToInt();
            // Clamps out-of-range input: an hour of 27 becomes 23 and a minute of 75 becomes 59.
            if (h > 23) h = 23;
            if (h < 0) h = 0;
            int m = minuto.Text.ToInt();
            if (m > 59) m = 59;
            if (m < 0) m = 0;

            // Only the hour and minute come from the user. Seconds are fixed at 0 and the date is
            // taken from DateTime.Now.
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, h, m, 0);
        }
    }
}
