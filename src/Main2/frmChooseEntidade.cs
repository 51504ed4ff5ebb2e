/*
 * Shows a modal grid of image buttons, one per entity, lets the user pick one, then switches the
 * application to it and refreshes the user's account. Run turns on an idle timeout on both the
 * main form and this dialog, and turns both off when the dialog ends. In published mode a
 * one-second timer counts ticks and closes the dialog when the configured limit is reached, which
 * makes Run return null. MudarEntidadeSeNecessario builds the list of choices, skips the dialog
 * when at most one remains, and reloads the user only when the switch succeeds.
 */
using QuabeLor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.Forms.Common;
using QuabeLor.Business.Entidades;
using QuabeLor.Business;
using QuabeLor.Business.Armazems;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmChooseEntidade : Form
    {
        int Buttons = 0;
        private FlowLayoutPanel fp;
        private Timer _timerTimeout; 
        int timeout = 0;
        public Entidade EntidadeSelected { get; private set; }

        public frmChooseEntidade(List<Entidade> entidades)
        {
            InitializeComponent();
            InitFlow();
            for (int a = 0; a < entidades.Count; a++)
            {
                AddButton(entidades[a]);
            }
            cLabel1.Text = QuabeLor.Strings.MioResources.Escolha_a_entidade;
            this.Text = QuabeLor.Strings.MioResources.Entidade;
        }

        private void InitFlow()
        {
            fp = new FlowLayoutPanel();
            fp.AutoSize = true;
            fp.Dock = DockStyle.Bottom;
            fp.Location = new Point(6, 6);
            fp.Margin = new Padding(20);
            fp.Size = new Size(191, 108);
            this.roundFrame2.Controls.Add(fp);
        }

        private void AddButton(Entidade p)
        {
            if (fp == null)
                return;
            if (fp.Controls.Count >= Buttons)
                Buttons++;
            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Width = 100;
            bot.Height = 100;
            bot.Image = p.ImagemBMP;
            bot.Text = p.Nome;
            bot.ForeColor = Color.Black;
            bot.Tag = p;
            fp.Controls.Add(bot);
            bot.Click += new EventHandler(bot_Click);
            // Three buttons give (2 + 3) * 6 + 3 * 100 = 330 pixels.
            this.Width = (2 + Buttons) * 6 + (Buttons) * 100; // distancia entre botões + padding frame
        }

        void bot_Click(object sender, EventArgs e)
        {
            MioBotaoPOS bot = sender as MioBotaoPOS;
            if (bot != null)
            {
                EntidadeSelected = bot.Tag as Entidade;
                if (EntidadeSelected != null)
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        public static Entidade Run(List<Entidade> entidades)
        {
            // Both timeouts are turned off on both return paths, so the main form's timeout
            // doesn't stay on after this dialog closes.
            frmMain.fmain.TimeOutOn();
            frmChooseEntidade f = new frmChooseEntidade(entidades);
            f.TimeOutOn(); 
            if (f.ShowDialog() == DialogResult.OK)
            {
                f.TimeOutOff();
                frmMain.fmain.TimeOutOff();
                return f.EntidadeSelected;
            }
            else
            {
                f.TimeOutOff();
                frmMain.fmain.TimeOutOff();
                return null;
            }
        }

        /// <summary>
        /// Created on first use with a one-second interval, so timeout counts seconds.
        /// </summary>
        private Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null)
                    return _timerTimeout;
                _timerTimeout = new Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += new EventHandler(_timeout_Tick);
                return _timerTimeout;
            }
        }

        void _timeout_Tick(object sender, EventArgs e)
        {
            // Outside published mode, ticks are ignored and the dialog never closes on its own.
            if (frmMain.Mode != QuabeLor.SIGE.POS.Modos.Published)
                return;
            timeout++;
            if (timeout < QuabeLor.Business.MioApplication.SIGE.POS.Params.Timeout)
                return;
            // Closing a modal form this way makes ShowDialog return a result other than OK, so Run
            // returns null.
            TimeOutOff();
            this.Close();
        }

        private void TimeOutOn()
        {
            timeout = 0;
            timerTimeout.Enabled = true;
        }

        private void TimeOutOff()
        {
            timerTimeout.Enabled = false;
        }
        private void TimeOutRestart()
        {
            timeout = 0;
        }


        public static QuabeLor.Business.Utilizadores.Utilizador MudarEntidadeSeNecessario(QuabeLor.Business.Utilizadores.Utilizador ut)
        {
            List<Entidade> entidades = null;
            // When a user is given and the per-user filter is on, only that user's entities are
            // offered; otherwise all entities are offered.
            if (ut != null && MioApplication.Params.FiltroEntidadesUtilizador)
                entidades = ut.Entidades;
            else
                entidades = EntidadeList.GetAll();

            // Entities whose ID is in the POS hide list are removed before counting.
            entidades.RemoveAll(p => MioApplication.SIGE.POS.Params.POSEscondeEntidades.Contains(p.ID));

            // With zero or one entity left there is nothing to choose, so the user is returned
            // unchanged.
            if (entidades.Count <= 1)
                return ut;
            Entidade en = frmChooseEntidade.Run(entidades);
            if (en == null)
                return ut;
            if (Sige3AppBase.MudarEntidade(en))
            {
                // After a successful switch with a live session, the user is reloaded by ID and
                // the session account is replaced by the reloaded user's account of the same type;
                // a failed switch returns the original user.
                if (ut != null && frmMain.Session != null)
                {
                    QuabeLor.Business.Utilizadores.Utilizador ut2 = QuabeLor.Business.Utilizadores.Utilizador.GetByID(ut.ID);
                    frmMain.Session.setSessionConta( ut2.GetConta(frmMain.Session.Conta.Tipo));
                    return ut2;
                }
            }
            return ut;
        }
    }
}
