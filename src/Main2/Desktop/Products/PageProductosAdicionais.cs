/*
 * Shows a page of add-on products on the desktop panel with a fixed 7 by 5 PanelProdutos grid.
 * Each call to Open makes the page visible and reloads its products from the page named by the
 * PaginaProdutosAdicionais parameter, attaching per-product discounts on the way. A product picked
 * on the grid is stamped with ParentProduct before it is passed on to the desktop.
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
    internal class PageProductosAdicionais : POSPanel, IPageBase, IPageProductos
    {
        private Desktop parent;
        private PanelProdutos panelProdutos;
        /// <summary>
        /// Copied onto every product selected from this page. If the caller never sets it, it stays
        /// null.
        /// </summary>
        public ProdutoInfoRefeicao ParentProduct { get; set; }
        public PageProductosAdicionais():base()
        {
            // Without a desktop argument, the page attaches to frmMain.PanelDesktop.
            parent = frmMain.PanelDesktop;
            InitPanel();
            panelProdutos = new PanelProdutos(this, 7, 5);
        }

        public PageProductosAdicionais(Desktop parent) : base()
        {
            this.parent = parent;
            InitPanel();
            panelProdutos = new PanelProdutos(this, 7, 5);
        }

        public void Open()
        {
            Visible = true;
            // The product list and its discounts are rebuilt on every Open, so changes to that
            // page appear the next time the panel opens.
            RefreshPage(new ProductPages.Page(QuabeLor.Business.CalteviaApplication.SIGE.POS.Params.PaginaProdutosAdicionais));

        }

        public void Close()
        {
            Visible = false;
        }
        private void InitPanel()
        {
            if (!CalteviaEnv.InDesignMode) parent.Controls.Add(this);
        }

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

        public void RefreshPanel()
        {
            panelProdutos.RefreshBots();
        }

        /// <summary>
        /// Unlike ResizePanel, this only re-lays the grid's buttons against the page's current size
        /// and does not stretch the page to the desktop.
        /// </summary>
        public void Resize()
        {
            panelProdutos.ResizePanel();
        }

        internal void RefreshPage(QuabeLor.SIGE3.POS.App.ProductPages.Page page)
        {
            var prods = page.GetProducts() ;
            // One SelectAll of the discount table feeds all products. Each product with a Produto
            // then gets a fresh list filtered to rows whose refProduto equals its ID.
            ProdutoDescontoList pdl = new ProdutoDescontoList(Sige3AppBase.Database);
            pdl.SelectAll();
            prods.ForEach(j => {
                if (j.Produto != null)
                {
                    j.Produto._ProdutoDescontos = new ProdutoDescontoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                    j.Produto._ProdutoDescontos.AddRange(pdl.FindAll(v => v.refProduto == j.Produto.ID));
                }
                
            });
            panelProdutos.RefreshProducts(prods);
        }

        public void SelectedProduct(ProductPages.Product product)
        {
            // The parent link is written before forwarding so the desktop receives it. A null
            // ParentProduct overwrites any earlier value on the product with null.
            product.ParentProduct = ParentProduct;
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
