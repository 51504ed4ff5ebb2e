/*
 * A borderless form that hosts a PageProductosAdicionais page above a close button. The
 * parameterised constructor chains to the default one, then sets the page's ParentProduct and
 * restyles the button. OnLoad sizes the form to frmMain.PanelDesktop and then asks the page to
 * resize.
 */
using QuabeLor.Forms.NewForms.ToutchInterface;
using System;
using System.Windows.Forms;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.EcolherProdutoAdicionais
{
    public partial class frmProdutosAdicionais : Form
    {
        public frmProdutosAdicionais()
        {
            InitializeComponent();
            // Open runs here, so when the parameterised constructor is used, Open runs before
            // ParentProduct is assigned.
            pageProductosAdicionais1.Open();
            this.BackColor = frmMain.fmain.BackColor;
            roundFrame1.InnerBackColor = frmMain.fmain.BackColor;           
        }

        /// <summary>
        /// The :this() call runs the designer setup and the colour copy first, so the assignments
        /// below replace the designer's button style and text.
        /// </summary>
        public frmProdutosAdicionais(Business.Produtos.Refeicoes.ProdutoInfoRefeicao parentProduct):this ()
        {
            pageProductosAdicionais1.ParentProduct = parentProduct;
            mioBotao1.Tipo = Forms.Common.MioBotao.Tipos.Outline;
            mioBotao1.Text = MioResources.Fechar;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The size is read at load time rather than at construction, and Resize follows so the
            // page lays out to the final size.
            this.Width = frmMain.PanelDesktop.Width;
            this.Height = frmMain.PanelDesktop.Height;
            this.Location = new System.Drawing.Point(20, 20);
            pageProductosAdicionais1.Resize();
        }
  

        private void mioBotaoPOS1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pageProductosAdicionais1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void roundFrame1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to mioBotao1.Click in the designer. The form has no control box or border, so this
        /// button is how it is closed.
        /// </summary>
        private void mioBotao1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
