/*
 * Shows a full-screen product page inside the desktop panel and hosts a PanelProdutos button grid
 * on it. The constructor adds the page to the desktop's controls and then builds the grid, sized
 * from the POS buttons-per-page parameters. RefreshPage attaches each product's discounts before
 * handing the list to the grid. A product chosen on the grid comes back through SelectedProduct
 * and is forwarded to the desktop.
 */
using QuabeLor.Business;
using QuabeLor.Business.Produtos.Desconto;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Hardware;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.SIGE3.Reports;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using QuabeLor.Utils;
using NewHardwareLayer;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Products
{
    internal class PageProductos : POSPanel, IPageBase, IPageProductos
    {
        private Desktop parent;
        private PanelProdutos panelProdutos;

        public PageProductos(Desktop parent)
        {
            this.parent = parent;
            InitPanel();
            // A zero in either parameter means no grid size is set, so a 7 by 6 grid is used.
            // Configured values are still clamped by PanelProdutos to 3–14 columns and 3–12 rows.
            if (QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaX == 0 || QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaY == 0)
                panelProdutos = new PanelProdutos(this, 7, 6);
            else
                panelProdutos = new PanelProdutos(this, QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaX,
                    QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.BotoesPorPaginaY);
        }

        public void Open()
        {
            Visible = true;
        }

        public void Close()
        {
            Visible = false;
        }
        private void InitPanel()
        {
            parent.Controls.Add(this);
        }

        /// <summary>
        /// The page fills the desktop area first, because the grid reads this page's Width and
        /// Height through IPageProductos when it resizes its buttons.
        /// </summary>
        internal void ResizePanel()
        {
            SuspendLayout();
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            panelProdutos.ResizePanel();
            ResumeLayout();

        }


        int IPageBase.Width
        {
            get => Width;
            set => Width = value;
        }

        int IPageBase.Height
        {
            get => Height;
            set => Height = value;
        }

        internal void RefreshPanel()
        {
            panelProdutos.RefreshBots();
        }

        internal void RefreshPage(QuabeLor.SIGE3.POS.App.ProductPages.Page page)
        {
            var prods = page.GetProducts();
            // All discount rows are read once with SelectAll and then split per product in memory.
            ProdutoDescontoList pdl = new ProdutoDescontoList(Sige3AppBase.Database);
            pdl.SelectAll();
            prods.ForEach(j => {
                if (j.Produto != null)
                {
                    // Each product gets a new list holding only the rows whose refProduto equals
                    // its ID, so a product without discounts ends up with an empty list. Entries
                    // with no Produto are left unchanged.
                    j.Produto._ProdutoDescontos = new ProdutoDescontoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                    j.Produto._ProdutoDescontos.AddRange(pdl.FindAll(v => v.refProduto == j.Produto.ID));
                }

            });
            panelProdutos.RefreshProducts(prods);
        }

        public void SelectedProduct(ProductPages.Product product)
        {
            parent.SelectedProduct(product);
        }

        Control.ControlCollection IPageProductos.Controls => Controls;

        int IPageProductos.Width
        {
            get => Width;
            set => Width = value;
        }

        int IPageProductos.Height
        {
            get => Height;
            set => Height = value;
        }
    }
}
