/*
 * Specializes frmBase so that its desktop is a single Gridx2 filled by a subclass: AddCols defines
 * the columns, LoadGrid fills the rows, ResizeColumns adapts the widths and ChangeSelecion reacts
 * to selection changes. The grid is built, translated and loaded before it is added to the
 * desktop, and by default the last row is then selected. The class keeps its own timeout timer,
 * whose public methods hide frmBase's members of the same names.
 */
using QuabeLor.Business;
using QuabeLor.SIGE3.POS.App.Components;
using System;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    abstract class frmBaseGrid : frmBase
    {

        protected Gridx2 grid;

        public frmBaseGrid(string title)
            : base(title)
        {
        }

        /// <summary>
        /// When true and rows exist, InitDesktop selects the last row after loading; subclasses
        /// must set it before the form loads.
        /// </summary>
        protected bool OrdemLista = true;


        protected override void InitDesktop()
        {
            grid = new Gridx2();

            grid.ChangeSelecion += new Gridx2._ChangeSelecion(grid_OnChangeSelecion);

            // Columns are added before translation so their headers are translated too.
            AddCols();
            

            grid.Location = new System.Drawing.Point(0, 0);


            Forms.FormBases.FormsTranslator.TranslateControls(grid);

            InitTotals();            

            // Rows are loaded before the grid joins panelDesktop, and the last row is selected
            // only after the load.
            LoadGrid();            

            panelDesktop.Controls.Add(grid);

            if(grid.Rows.Count>0 && OrdemLista)
                grid.ForceSelection(grid.RowCount - 1);

            grid.Refresh();
            
        }



        void grid_OnChangeSelecion()
        {
            ChangeSelecion();
        }

        protected virtual void ChangeSelecion()
        {

        }

        protected abstract void AddCols();

        protected virtual void InitTotals()
        {

        }

        /// <summary>
        /// Height in pixels reserved below the grid for the totals built in InitTotals; a value of
        /// 0 gives the grid the whole desktop height.
        /// </summary>
        protected int totalsSize = 0;
        protected override void ResizeDesktop()
        {

                        

            // Simplified kiosk sessions use frmMain.MainWidth - 20 instead of the desktop's width.
            if(QuabeLor.Business.MioApplication.SIGE.POS.Params.KioskModoSimplificado && frmMain.SessionMode == Sige3.Pos.PosSession.Modes.Simplified)
                grid.Width = frmMain.MainWidth - 20;
            else
                grid.Width = panelDesktop.Width;

            grid.Height = panelDesktop.Height - totalsSize;

            // Column widths are recomputed once the grid's size is final.
            ResizeColumns();

            
        }

        protected abstract void ResizeColumns();

        protected abstract void LoadGrid();




        /// <summary>
        /// Returns the first selected row's bound item as T, or null when nothing is selected or
        /// the item is not a T.
        /// </summary>
        public T GetSelectedAs<T>() where T : class
        {
            if (grid.SelectedRows.Count == 0)
                return null;
            return grid.SelectedRows[0].DataBoundItem as T;
        }

        public System.Windows.Forms.DataGridViewRow FirstSelectedRow
        {
            get
            {
                if (grid.SelectedRows.Count == 0)
                    return null;
                return grid.SelectedRows[0];
            }
        }




        //Timeout
        System.Windows.Forms.Timer _timerTimeout;


        /// <summary>
        /// This timer is separate from frmBase's; calls through a frmBaseGrid reference reach the
        /// members here, while frmBase's timer is released only by base.Dispose.
        /// </summary>
        private System.Windows.Forms.Timer timerTimeout
        {
            get
            {
                if (_timerTimeout != null)
                    return _timerTimeout;

                _timerTimeout = new System.Windows.Forms.Timer();
                _timerTimeout.Interval = 1000;
                _timerTimeout.Tick += new EventHandler(_timeout_Tick);
                return _timerTimeout;
            }
        }

        int timeout = 0;

        void _timeout_Tick(object sender, EventArgs e)
        {
            if (frmMain.Mode != QuabeLor.SIGE.POS.Modos.Kiosk)
                return;

            timeout++;

            if (timeout < QuabeLor.Business.MioApplication.SIGE.POS.Params.Timeout)
                return;

            TimeOutOff();
            this.Close();
        }

        public void TimeOutOn()
        {
            timeout = 0;
            timerTimeout.Enabled = true;
        }
        public void TimeOutOff()
        {
            timerTimeout.Enabled = false;
        }
        /// <summary>
        /// Must invocke when flick sensor 
        /// </summary>
        public void TimeOutRestart()
        {
            timeout = 0;
        }

        /// <summary>
        /// Releases this class's timer, then base.Dispose releases frmBase's timer and unregisters
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _timerTimeout != null)
            {
                _timerTimeout.Stop();
                _timerTimeout.Dispose();
                _timerTimeout = null;
            }
            base.Dispose(disposing);
        }





    }
}
