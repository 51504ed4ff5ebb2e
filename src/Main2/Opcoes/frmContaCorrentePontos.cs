/*
 * Shows a user's points account, one grid row per movement with date, document number, place,
 * points gained and discounted, validity and balance. Run is the entry point: it clears
 * frmMain.Active, sizes the form over the main desktop area, shows it modally, then restores the
 * flag and disposes the form. The base grid form calls AddCols, LoadGrid and AddBots, and all of
 * them must agree on column order. While the form is visible, a one-second timer counts ticks and
 * closes the form once the configured timeout is reached, but only in TPV mode.
 */
using System;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business.Utilizadores;
using QuabeLor.SIGE3.POS.App.Properties;
using System.Windows.Forms;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Bonificacoes;
using QuabeLor.Business.EntregaIncrementals;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmContaCorrentePontos : frmBaseGrid
    {
        //---------------------------------------
        Utilizador ut;

        //---------------------------------------

        public frmContaCorrentePontos(Utilizador ut) : base(QuabeLor.Strings.MioResources.ContaCorrentePontos)
        {
            this.ut = ut;
            // Shown starts the idle countdown and FormClosing stops it, so the timer only runs
            // while the form is on screen.
            this.Shown += new EventHandler(frmContaCorrentePontos_Shown);
            this.FormClosing += new FormClosingEventHandler(frmContaCorrentePontos_FormClosing);
        }
        //-------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In simplified kiosk mode, except in the presentation mode, the form is widened so
            // its right edge meets frmMain.MainWidth, measured from its own Left.
            if (QuabeLor.Business.MioApplication.SIGE.POS.Params.KioskModoSimplificado)
                if (frmMain.Mode != QuabeLor.SIGE.POS.Modos.KioskModoApresentacao)
                    this.Width = frmMain.MainWidth - this.Left;
        }

        protected override void ChangeSelecion()
        {
            // Selection changes trigger the same RunTesters call that follows loading.
            this.RunTesters();
        }

        //---------------------
        void frmContaCorrentePontos_FormClosing(object sender, FormClosingEventArgs e)
        {
            TimeOutOff();
        }
        //---------------------
        void frmContaCorrentePontos_Shown(object sender, EventArgs e)
        {
            TimeOutOn();
        }
        //-------------------------------------------------------
        protected override void LoadGrid()
        {
            // The first cell stores the movement object itself, and the remaining cells follow the
            // order of the columns added in AddCols, from Data to Saldo.
            var queryobj = QuabeLor.Business.Bonificacoes.BonificacaoContaCorrenteList.GetByUser(ut);
            foreach (var bon in queryobj)
                this.grid.Rows.Add(new object[] {
                    bon,
                    bon.Data,
                    bon.InvoiceNo,
                    bon.Nome,
                    bon.PontosGanhos,
                    bon.pontosDescontados,
                    bon.ValidadeAsStr,
                    bon.Saldo,
                });
            this.RunTesters();
        }
        //-------------------------------------------------------
        protected override void AddCols()
        {
            // Column 0 holds the row's object and is the only column added with the false
            // argument; keep this order in step with the values in LoadGrid.
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Data, Gridx2.Align.Center);
            grid.AddCol(MioResources.Numero, Gridx2.Align.Left);
            grid.AddCol(MioResources.Local, Gridx2.Align.Right);
            grid.AddCol(MioResources.P_Ganho, Gridx2.Align.Right);
            grid.AddCol(MioResources.P_Descontado, Gridx2.Align.Right);
            grid.AddCol(MioResources.Validade, Gridx2.Align.Left);
            grid.AddCol(MioResources.Saldo, Gridx2.Align.Right);
        }
        protected override void ResizeColumns()
        {
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Fechar, Resources.IconCancel, new QuabeLor.SIGE3.POS.App.Components.BotTag(botOk));
        }

        private void botOk()
        {
            this.Close();
        }

        #region timeout
        System.Windows.Forms.Timer _timerTimeout;
        private System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                // The timer is created lazily on first access, so TimeOutOff in FormClosing still
                // works even if the form was never shown.
                if (_timerTimeout == null)
                {
                    this._timerTimeout = new System.Windows.Forms.Timer();
                    this._timerTimeout.Interval = 1000;
                    this._timerTimeout.Tick += new EventHandler(_timeout_Tick);
                }
                return (_timerTimeout);
            }
        }
        int timeout = 0;
        private void _timeout_Tick(object sender, EventArgs e)
        {
            // Outside TPV mode the counter never advances, so the form never closes on its own.
            if (frmMain.Mode != QuabeLor.SIGE.POS.Modos.TPV) return;
            timeout++;
            // With the 1000 ms interval each tick is about one second, so a Params.Timeout of 30
            // closes the form after roughly 30 seconds.
            if (timeout >= QuabeLor.Business.MioApplication.SIGE.POS.Params.Timeout)
            {
                TimeOutOff();
                botOk();
            }
        }
        void TimeOutOn()
        {
            timeout = 0;
            timerTimeout.Enabled = true;
        }
        void TimeOutOff()
        {
            timerTimeout.Enabled = false;
        }
        void TimeOutRestart()
        {
            timeout = 0;
        }
        #endregion timeout


        //************************************************************
        public static void Run(Utilizador ut)
        {
            // The previous frmMain.Active value is kept in tmpall and put back once the modal
            // dialog returns.
            var tmpall = frmMain.Active; frmMain.Active = false;
            frmContaCorrentePontos frm = new frmContaCorrentePontos(ut);
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();
            frm.TimeOutOff();
            frm.ShowDialog();
            frmMain.Active = tmpall;
            frm.TimeOutOn();
            frm.Close();
            frm.Dispose();
        }
    }
}
