/*
 * Builds and shows a borderless modal card with one day's menu. The card has header rows for date,
 * menu, period and refeitorio, then the Prato, Sopa, Sobremesa and Outros groups, each listing its
 * product names with the first product's allergens in red beside them. Run creates the form, whose
 * constructor builds a main panel half the size of the main window from three stacked sub-panels
 * (title, menu content, footer with a close button) and then centres itself. Content rows are laid
 * out top-down through the shared posY cursor, which each group advances by 20 px per component.
 * The form closes either from the close button or from a timer started when it is first shown.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Familias;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
    public class frmMenuEmenta2 : Form
    {
        #region Variavéis

        /// <summary>
        /// X position of the allergen column, set to half the main panel width in InitPanelMain
        /// before any content label is placed.
        /// </summary>
        private int alergenicosX;
        /// <summary>
        /// Created in the Shown handler, so it only exists once the form is visible.
        /// </summary>
        private System.Windows.Forms.Timer timeout;
        private Color fontColorRegular = Color.FromArgb(50, 50, 50);
        private int fontSizeRegular = 12;
        private int fontSizeSmall = 10;

        /// <summary>
        /// Vertical cursor for the component groups inside panelEmenta; it starts below the four
        /// header rows (y 10 to 70) and is advanced by AddComponentes, so each group heading must
        /// be placed before its AddComponentes call.
        /// </summary>
        private int posY = 110;

        private int botSize = 75;
        private int botMargin = 3;

        private MenuAgenda menuAgenda;

        POSPanel panelMain;
        POSPanel panelTitle;
        POSPanel panelEmenta;
        POSPanel panelFooter;

        MioLabel title;
        MioLabel mlData;
        MioLabel mlData2;
        MioLabel mlMenu;
        MioLabel mlMenu2;
        MioLabel mlPeriodo;
        MioLabel mlPeriodo2;
        MioLabel mlRefeitorio;
        MioLabel mlRefeitorio2;
        MioLabel mlPrato;
        MioLabel mlPratoComponente;
        MioLabel mlPratoAlergenico;
        MioLabel mlSopa;
        MioLabel mlSopaComponente;
        MioLabel mlSopaAlergenico;
        MioLabel mlSobremesa;
        MioLabel mlSobremesaComponente;
        MioLabel mlSobremesaAlergenico;
        MioLabel mlOutros;
        MioLabel mlOutrosComponente;
        MioLabel mlOutrosAlergenico;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Construtores

        public frmMenuEmenta2(MenuAgenda menuAgenda)
        {
            InitializeComponent();

            // Zeroed here and given its real value in InitPanelMain from the panel size.
            Width = 0;

            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.Gainsboro;
            StartPosition = FormStartPosition.Manual;

            this.menuAgenda = menuAgenda;

            InitPanelMain();

            // Centring needs the size set by InitPanelMain, so it must follow that call;
            // StartPosition Manual keeps these coordinates.
            Left = (frmMain.MainWidth - Width) / 2;
            Top = (frmMain.MainHeigth - Height) / 2;

            this.Shown+=new EventHandler(frmMenuEmenta2_Shown);
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Starts the auto-close countdown once the form is visible; Params.Timeout is taken as
        /// seconds, and a WinForms timer rejects an Interval below 1 ms, so the value has to be
        /// positive.
        /// </summary>
        void frmMenuEmenta2_Shown(object sender, EventArgs e)
        {
            timeout = new System.Windows.Forms.Timer();
            timeout.Tick += new EventHandler(timeout_Tick);
            timeout.Interval = MioApplication.SIGE.POS.Params.Timeout * 1000;
            timeout.Start();
        }

        /// <summary>
        /// Stops the timer first so it cannot fire again during closing, then closes with
        /// DialogResult None, which tells a timeout apart from the close button's Cancel.
        /// </summary>
        void timeout_Tick(object sender, EventArgs e)
        {
            timeout.Stop();
            DialogResult = System.Windows.Forms.DialogResult.None;
            Close();
        }

        /// <summary>
        /// ShowDialog blocks until the button or the timer closes the form, and its result is not
        /// used; a form shown modally is not disposed by closing, so Dispose releases it here.
        /// </summary>
        static public void Run(MenuAgenda menuAgenda)
        {
            frmMenuEmenta2 frm = new frmMenuEmenta2(menuAgenda);
            frmMain.fmain.TimeOutOn();
            DialogResult dr = frm.ShowDialog();

            frm.Close();
            frm.Dispose();
        }

        /// <summary>
        /// Builds the main panel at half the main window size; the three Init calls must come after
        /// panelMain exists, since each reads its width and adds its panel to it.
        /// </summary>
        void InitPanelMain()
        {
            panelMain = new POSPanel();
            panelMain.Width = frmMain.MainWidth / 2;
            panelMain.Height = frmMain.MainHeigth / 2;

            alergenicosX = panelMain.Width / 2;

            InitTitle();
            InitPanelEmenta();
            InitPanelFooter();

            // Stacks the panels with 10 px gaps. Example: with a 768 px main height the panel is
            // 384 high; the title sits at 10 with height 60, so content starts at 80 and is 184
            // high, and the footer starts at 274 and ends at 374.
            panelEmenta.Top = panelTitle.Top + panelTitle.Height + 10;
            panelFooter.Top = panelEmenta.Top + panelEmenta.Height + 10;

            panelMain.drawBorderLine = true;

            panelMain.Location = new System.Drawing.Point(0, 0);
            // The form takes the panel's size, which the constructor then uses to centre it.
            Width = panelMain.Width;
            Height = panelMain.Height;
            
            this.Controls.Add(panelMain);
        }

        /// <summary>
        /// Fills the content panel: label and value header rows at x 10 and x 120, then the four
        /// component groups stacked from posY.
        /// </summary>
        void InitPanelEmenta()
        {
            panelEmenta = new POSPanel();
            panelEmenta.Width = panelMain.Width - 20;
            panelEmenta.Height = panelMain.Height - 200;
            panelEmenta.Location = new Point(10, 10);



            mlData = NewLabel(ContentAlignment.BottomCenter, "Data:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            // Day/month/year, with the month written without a leading zero.
            mlData2 = NewLabel(ContentAlignment.BottomCenter, menuAgenda.Data.ToString("dd/M/yyyy"), fontSizeRegular, fontColorRegular, FontStyle.Regular);

            mlMenu = NewLabel(ContentAlignment.BottomCenter, "Menu:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            mlMenu2 = NewLabel(ContentAlignment.BottomCenter, menuAgenda.MenuNome, fontSizeRegular, fontColorRegular, FontStyle.Regular);

            mlPeriodo = NewLabel(ContentAlignment.BottomCenter, "Período:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            mlPeriodo2 = NewLabel(ContentAlignment.BottomCenter, menuAgenda.PeriodoNome, fontSizeRegular, fontColorRegular, FontStyle.Regular);

            mlRefeitorio = NewLabel(ContentAlignment.BottomCenter, "Refeitório:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            mlRefeitorio2 = NewLabel(ContentAlignment.BottomCenter, menuAgenda.RefeitoriosNome, fontSizeRegular, fontColorRegular, FontStyle.Regular);

            mlPrato = NewLabel(ContentAlignment.BottomCenter, "Prato:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            mlSopa = NewLabel(ContentAlignment.BottomCenter, "Sopa:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            mlSobremesa = NewLabel(ContentAlignment.BottomCenter, "Sobremesa:", fontSizeRegular, fontColorRegular, FontStyle.Bold);
            mlOutros = NewLabel(ContentAlignment.BottomCenter, "Outros:", fontSizeRegular, fontColorRegular, FontStyle.Bold);

            // Each heading takes the current posY, then AddComponentes places that group's labels
            // on the same row and moves posY down for the next group. Example: three pratos
            // starting at 110 move posY to 170 for the Sopa heading.
            mlPrato.Location = new Point(10, posY);
            AddComponentes(menuAgenda.Pratos, ref mlPratoComponente, ref mlPratoAlergenico);

            mlSopa.Location = new Point(10, posY);
            AddComponentes(menuAgenda.Sopas, ref mlSopaComponente, ref mlSopaAlergenico);

            mlSobremesa.Location = new Point(10, posY);
            AddComponentes(menuAgenda.Sobremesas, ref mlSobremesaComponente, ref mlSobremesaAlergenico);

            mlOutros.Location = new Point(10, posY);
            AddComponentes(menuAgenda.Outros, ref mlOutrosComponente, ref mlOutrosAlergenico);

            

            #region Estruturação e Adição dos Objetos

            mlData.Location = new Point(10, 10);            
            mlData2.Location = new Point(120, 10);

            mlMenu.Location = new Point(10, 30);
            mlMenu2.Location = new Point(120, 30);

            mlPeriodo.Location = new Point(10, 50);
            mlPeriodo2.Location = new Point(120, 50);

            mlRefeitorio.Location = new Point(10, 70);
            mlRefeitorio2.Location = new Point(120, 70);
            
            panelEmenta.Controls.Add(mlPeriodo);
            panelEmenta.Controls.Add(mlPeriodo2);
            panelEmenta.Controls.Add(mlMenu);
            panelEmenta.Controls.Add(mlMenu2);
            panelEmenta.Controls.Add(mlData);
            panelEmenta.Controls.Add(mlData2);
            panelEmenta.Controls.Add(mlRefeitorio);
            panelEmenta.Controls.Add(mlRefeitorio2);

            panelEmenta.Controls.Add(mlPrato);
            panelEmenta.Controls.Add(mlPratoComponente);
            panelEmenta.Controls.Add(mlPratoAlergenico);

            panelEmenta.Controls.Add(mlSopa);
            panelEmenta.Controls.Add(mlSopaComponente);
            panelEmenta.Controls.Add(mlSopaAlergenico);

            panelEmenta.Controls.Add(mlSobremesa);
            panelEmenta.Controls.Add(mlSobremesaComponente);
            panelEmenta.Controls.Add(mlSobremesaAlergenico);

            panelEmenta.Controls.Add(mlOutros);
            panelEmenta.Controls.Add(mlOutrosComponente);
            panelEmenta.Controls.Add(mlOutrosAlergenico);

            

            
            #endregion

            panelMain.Controls.Add(panelEmenta);
        }

        /// <summary>
        /// Dark title bar with the localized Ementa text centred; its height is the 40 px label
        /// plus 10 px above and below, so 60.
        /// </summary>
        void InitTitle()
        {
            panelTitle = new POSPanel();
            panelTitle.BackColorIn = Color.FromArgb(50, 50, 50);
            panelTitle.Width = panelMain.Width - 20;

            title = new MioLabel();
            title.AutoSize = false;
            title.BackColor = Color.Transparent;
            title.Location = new System.Drawing.Point(10, 10);
            title.Width = panelTitle.Width - 20;
            title.Height = 40;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Font = new Font("Arial", 13, FontStyle.Bold);
            title.ForeColor = Color.FromArgb(220, 220, 220);
            title.Text =QuabeLor.Strings.MioResources.Ementa;

            panelTitle.Controls.Add(title);

            panelTitle.Location = new Point(10, 10);
            panelTitle.Height = title.Height + 20;
            panelTitle.drawBorderLine = true;

            panelMain.Controls.Add(panelTitle);
        }

        /// <summary>
        /// Fixed 100 px footer holding only the close button; its Top is reset afterwards by
        /// InitPanelMain.
        /// </summary>
        void InitPanelFooter()
        {
            panelFooter = new POSPanel();
            panelFooter.Width = panelMain.Width - 20;
            panelFooter.Location = new System.Drawing.Point(10, 10);
            panelFooter.Height = 100;

            NewBot();

            panelMain.Controls.Add(panelFooter);
        }

        /// <summary>
        /// Square close button of botSize pixels, placed 100 px left of the footer's right edge.
        /// </summary>
        void NewBot()
        {
            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Size = new Size(botSize, botSize);
            bot.Image = Properties.Resources.POSButtonGold75;
            bot.Imagem_erro = QuabeLor.SIGE3.POS.App.Properties.Resources.ContaChoose_Cancel.ToBitmap();
            bot.Text =QuabeLor.Strings.MioResources.Fechar;
            bot.Left = panelFooter.Width - 100;
            bot.Top = 0;

            bot.Click += new EventHandler(bot_Click);

            panelFooter.Controls.Add(bot);
        }

        /// <summary>
        /// Close path from the button; Run does not look at which result ended the dialog.
        /// </summary>
        void bot_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Creates an auto-sizing Arial label on a transparent background so the panel colour shows
        /// through; every text label of the card except the title comes from here.
        /// </summary>
        MioLabel NewLabel(ContentAlignment align, string text, int fontSize,
            Color foreColor, FontStyle fontStyle = FontStyle.Regular)
        {
            MioLabel difButton = new MioLabel()
            {
                AutoSize = true,
                Text = text,
                TextAlign = align,
                Font = new Font("Arial", fontSize, fontStyle),
                BackColor = Color.Transparent,
                ForeColor = foreColor
            };
            return difButton;
        }

        /// <summary>
        /// Lays out one group. The first component creates the name label at x 120 and the allergen
        /// label at alergenicosX, both on the posY row; later components only append their name on
        /// a new line of that same label. The allergen label holds the first product's allergen
        /// text, or an empty string when GetByProduto returns null. On an empty list no labels are
        /// created, the ref fields keep their current value and posY does not move.
        /// </summary>
        void AddComponentes(QuabeLor.Business.Menus.MenuAgendaComponenteList macl, 
            ref MioLabel labelComponente, ref MioLabel labelAlergenico)
        {
            int count = 1;
            foreach (MenuAgendaComponente mac in macl)
            {
                ProdutoAlergenico prodAler = ProdutoAlergenico.GetByProduto(mac.refProduto);

                if (count > 1)
                {
                    labelComponente.Text += "\r\n" + mac.ProdutoNome;
                }
                else
                {
                    labelComponente = NewLabel(ContentAlignment.BottomCenter, mac.ProdutoNome,
                        fontSizeRegular, fontColorRegular, FontStyle.Regular);

                    labelComponente.Location = new Point(120, posY);

                    labelAlergenico = NewLabel(ContentAlignment.BottomCenter,
                        prodAler == null ? "" : prodAler.Alergenicos,
                        fontSizeSmall, Color.Red, FontStyle.Bold);

                    labelAlergenico.Location = new Point(alergenicosX, posY);
                }

                count++;
            }

            // Leaves 20 px per component so the next group starts below all appended names; four
            // components move posY by 80.
            posY += 20 * macl.Count;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container before the base Form disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }

        #endregion
    }
}
