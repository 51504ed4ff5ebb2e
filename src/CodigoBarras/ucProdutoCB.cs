using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Strings;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.Reports;
using QuabeLor.Business.Produtos;
using QuabeLor.SIGE3.POS.App.Info;
using System.Drawing;
using QuabeLor.Applications.Infos;
using QuabeLor;
using QuabeLor.SIGE3.POS.App.CodigoBarras;
using QuabeLor.Forms.Common;

namespace QuabeLor.SIGE3.POS.App.CodigoBarras
{
    public partial class ucProdutoCB : UserControl
    {
        POSPanel panel;
        Produto prod;


        [System.ComponentModel.Browsable(false)]
        internal POSPanel CalteviaPanel
        {
            set
            {
                // Assigning resizes at once, so the value must not be null: the resize reads its
                // Width and Height.
                panel = value;
                actualiza_area_trabalho();
            }
            get
            {
                return panel;
            }
        }

        public ucProdutoCB()
        {
            InitializeComponent();
            if (panel != null)
                actualiza_area_trabalho();

            //Alterar Labels
            this.calteviaLabel1.Text = CalteviaResources.Codigo + ":";
            this.lMeal2.Text = CalteviaResources.Designacao + ":";
            this.lSoup.Text = CalteviaResources.PrecoBase + ":";
            this.lstock1.Text = CalteviaResources.Stock + ":";
        }

        private void actualiza_area_trabalho()
        {
            Location = new Point(50, 0);
            // Width matches the panel and height is 200 pixels less, so a 1024x768 panel gives
            // 1024x568 at (50, 0).
            Size = new Size(panel.Width, panel.Height - 200);
        }

        public void ShowProduto(QuabeLor.Business.Produtos.Produto prod)
        {
            lcodigo.Text = prod.Codigo;
            ldesignacao.Text = prod.Descricao;
            lprecobase.Text = CalteviaConv.ToStr(prod.PrecoBase);

            // The stock labels start hidden in the designer and are shown only for products whose
            // stock is tracked.
            if (prod.ControlaStock)
            {
                lstock.Visible = true;
                lstock1.Visible = true;
                // Stock is read for this workstation.
                lstock.Text = CalteviaConv.ToStr(prod.GetStock(Sige3AppBase.Info.Computer));
            } 
        }
    }
}
