/*
 * Lists meal statistics for one period and day at the canteen linked to this computer, with
 * columns for product, marked and served counts. InitDesktop finds the canteen and builds the
 * period combo, the date picker and the search button. It then adds the grid columns and loads
 * today's figures. The search button reloads for the picked date, keeping the period, day and list
 * in fields. The print button later passes those same fields to frmImprimirEstatistica.Print. Run
 * clears frmMain.Active around the modal dialog.
 */
using System;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.SIGE3.POS.App.Components;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System.Windows.Forms;
using System.Resources;
using BusinessLayer;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Print;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.Strings;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Media;
using System.Resources;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using BusinessLayer;
using Newtonsoft.Json;
using Debug = System.Diagnostics.Debug;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public partial class frmListarEstatistica : frmBase
    {
        CDateTime dp;
        CComboBox cp;

        Gridx2 grid;
        /// <summary>
        /// Used with grid.Invoke to call LoadGridByData on the grid's thread when the search click
        /// arrives from another thread.
        /// </summary>
        delegate void LoadGriddelegate(DateTime data);
        delegate void LoadGridNumerdelegate(string numero);
        Refeitorio _r=null;
        CButton cdata;
        /// <summary>
        /// Hold the filter of the last load, so printing matches what the grid shows even if the
        /// combo or date picker has changed since.
        /// </summary>
        Periodo _selectedp;DateTime _selecteddia;
        /// <summary>
        /// Holds the list bound to the grid. It stays null until a load runs with a canteen set.
        /// </summary>
        RefeicaoEstatisticas2List _Lst;
        public frmListarEstatistica(string titulo)
            : base(titulo)
        {

        }

        protected override void InitDesktop()
        {
            // Uses the first canteen linked to this computer. With none, _r stays null and the
            // grid stays empty.
            var rlist = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            if (rlist.Count > 0) _r = rlist[0];

            // InitTextBox must run before InitCombo because it creates cp, which InitCombo binds.
            InitTextBox();
            InitCombo();

            grid = new Gridx2();
            AddCols();
            grid.Location = new System.Drawing.Point(0, 60);
            grid.ChangeSelecion += new Gridx2._ChangeSelecion(grid_ChangeSelecion);

            // The first load uses today's date and whichever period the combo holds after its
            // DataSource was set.
            LoadGridByData(System.DateTime.Now.Date);

            this.Top = 10;
            this.Left = 10;
            panelDesktop.Controls.Add(grid);
            grid.Refresh();
        }

        /// <summary>
        /// The combo shows each period's Nome and carries its ID as the value. LoadGridByData reads
        /// the whole Periodo object back through GetSelected.
        /// </summary>
        private void InitCombo()
        {
            this.cp.DisplayMember = "Nome";
            this.cp.ValueMember = "ID";
            this.cp.DataSource = ProdPeriodoList.GetAll();

        }

        void grid_ChangeSelecion()
        {
            RunTesters();
            
        }

        /// <summary>
        /// Lays out the header row left to right. Each control's Left is the previous control's
        /// Left + Width plus a gap, so changing one width shifts everything after it.
        /// </summary>
        private void InitTextBox()
        {
            CLabel l = new CLabel();
            l.Text = MioResources.Periodo;
            l.Top = 10;
            l.Left = 10;
            l.Font = new Font("Arial", 16, FontStyle.Regular);
            panelDesktop.Controls.Add(l);

            cp = new CComboBox();
            cp.Top = 0;
            cp.Left = l.Left + l.Width + 10;
            cp.Width = 220;
            cp.Font = new Font("Arial", 26, FontStyle.Regular);
            panelDesktop.Controls.Add(cp);
      
            l = new CLabel();
            l.Text = MioResources.Dia;
            l.Top = 10;
            l.Left = cp.Left + cp.Width + 30;
            l.Font = new Font("Arial", 16, FontStyle.Regular);
            l.AutoSize = true;
            panelDesktop.Controls.Add(l);

            
            dp = new CDateTime();
            dp.Top = 5;
            dp.Left = l.Left + l.Width ;
            dp.Width = 200;
            dp.Format = DateTimePickerFormat.Short;
            dp.Value = DateTime.Now;
            dp.Font = new Font("Arial", 22, FontStyle.Regular);
            panelDesktop.Controls.Add(dp);

            cdata = new CButton();
            cdata.Size = new Size(50, 50);
            cdata.Top = cp.Top;
            cdata.Icone = QuabeLor.Resources.Properties.Resources.find;
            cdata.Left = dp.Left + dp.Width + 10;
            cdata.Click += new EventHandler(cdata_Click);
            panelDesktop.Controls.Add(cdata);

           
        }

        /// <summary>
        /// Passes only the date part of the picker, so the time of day never affects the query.
        /// </summary>
        void cdata_Click(object sender, EventArgs e)
        {
            if (grid.InvokeRequired)
            {
                grid.Invoke(new LoadGriddelegate(LoadGridByData), new object[] { dp.Value.Date });
            }
            else
                LoadGridByData(dp.Value.Date);
        }

        /// <summary>
        /// Period and day are stored before the canteen check, so they record the request even when
        /// no canteen exists and nothing is loaded.
        /// </summary>
        void LoadGridByData(DateTime dia)
        {
            _selectedp = cp.GetSelected<Periodo>();
            _selecteddia = dia;
            if (_r == null)
                return;
            _Lst= new RefeicaoEstatisticas2List(Sige3AppBase.Database);
            _Lst.SelectByDiaRefeitorio(_selecteddia,_selectedp,_r.ID);
            // With AutoGenerateColumns off, only the columns from AddCols appear, bound by the
            // property names given there.
            grid.AutoGenerateColumns = false;
            grid.DataSource = _Lst;
            grid.Refresh();
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Detalhes, Resources.detalhe_insc, new BotTag(botDetalhes));
            // The print button pairs the action with botDocPrintTest and a security action name.
            NewBotao(MioResources.Imprimir, Resources.IconPrint, new BotTag(botDocPrint,botDocPrintTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.Imprimir.ActionName);
            NewBotao(MioResources.Fechar, Resources.IconOk, new BotTag(botOk));
        }
        private void botDocPrint()
        {
            // Repeats the test before printing, so an empty grid never reaches
            // frmImprimirEstatistica.Print.
            if (!botDocPrintTest())
                return;

            frmImprimirEstatistica.Print(_Lst, _r, _selectedp, _selecteddia);
        }
        private bool botDocPrintTest()
        {
            // Nothing to print with an empty grid.
            if (grid.Rows.Count <= 0)
                return false; 

            return true;
        }
        private void botOk()
        {
             Close();
       }

        protected override void  ResizeDesktop()
        {
            grid.Width = panelDesktop.Width;
            // Subtracts 60 to match the grid's Top of 60 set in InitDesktop, so the grid ends at
            // the panel's bottom edge.
            grid.Height = panelDesktop.Height - 60;
            grid.Columns[0].Width = 200;

        }


        #region DATAGRID
        protected void AddCols()
        {
            // Unlike the other columns, the first is added with no bound property name.
            // ResizeDesktop sets its width to 200.
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Produto, "Produto", Gridx2.Align.Center);
            grid.AddCol(MioResources.Marcadas, "Marcadas", Gridx2.Align.Right);
            grid.AddCol(MioResources.ServidasTotal, "Servidas", Gridx2.Align.Right);





        }
        #endregion

        /// <summary>
        /// Always returns true, whatever the user does in the dialog.
        /// </summary>
        internal static bool Run()
        {
            bool fres = frmMain.Active;
            frmMain.Active = false;
            frmListarEstatistica f = new frmListarEstatistica(MioResources.Estatistica);
            f.ShowDialog();
            f.Close();
            f.Dispose();
            frmMain.Active = fres;
            return true;
        }
    }
}
