using System.Collections.Generic;
using QuabeLor.Business;
using QuabeLor.Business.CentroCustos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.VendasSuspensas;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.CentrosCustos;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.EcolherProdutoAdicionais;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Products;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante;
using QuabeLor.SIGE3.POS.App.ProductPages;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop
{
    /// <summary>
    /// Área do ecrã principal acima do selector de páginas: mostra a página escolhida (produtos,
    /// ementas, refeições, autocarros, parque, restaurante, centros de custo) e passa as escolhas
    /// feitas nela ao frmMain. Cada página é criada na primeira utilização e reutilizada depois.
    /// </summary>
    public partial class Desktop : POSPanel
    {
        internal frmMain main;

        /// <summary>Páginas já criadas, para as fechar e redimensionar em conjunto.</summary>
        private readonly List<IPageBase> paginas = new List<IPageBase>();

        private PageProductos pageProductos;
        private PageMenus pageMenus;
        private PageBus pageBus;
        private PageParquePre pageParquePre;
        private PageParquePos pageParquePos;
        private PageRestaurante pageRestaurante;
        private PageCentroCusto pageCentroCusto;

        /// <summary>Altura do título das páginas em janela (frmPageBase).</summary>
        public static int PageTitleHeigth
        {
            get { return 60; }
        }

        internal Desktop(frmMain main)
        {
            this.main = main;
            main.GetPanelDesktop().Controls.Add(this);
            ResizePanel();
        }

        /// <summary>Ocupa o painel do ecrã principal desde a margem de cima até ao selector de páginas.</summary>
        internal void ResizePanel()
        {
            SuspendLayout();
            Left = frmMain.Margin;
            Top = frmMain.Margin;
            Width = main.GetPanelDesktop().Width - frmMain.Margin * 2;
            Height = System.Math.Max(0, frmMain.PageSelectorTop - frmMain.Margin - Top);
            if (pageProductos != null) pageProductos.ResizePanel();
            if (pageMenus != null) pageMenus.ResizePanel();
            if (pageBus != null) pageBus.ResizePanel();
            if (pageParquePre != null) pageParquePre.ResizePanel();
            if (pageParquePos != null) pageParquePos.ResizePanel();
            if (pageRestaurante != null) pageRestaurante.ResizePanel();
            if (pageCentroCusto != null) pageCentroCusto.ResizePanel();
            ResizePaginasOutras();
            ResumeLayout();
        }

        /// <summary>Dimensiona as páginas de outras partes (ex.: refeições) ao tamanho do desktop.</summary>
        private void ResizePaginasOutras()
        {
            foreach (IPageBase p in paginas)
            {
                if (p is PageProductos || p is PageMenus || p is PageBus || p is PageParquePre || p is PageParquePos || p is PageRestaurante || p is PageCentroCusto) continue;
                p.Width = Width;
                p.Height = Height;
            }
        }

        private void FecharPaginas()
        {
            foreach (IPageBase p in paginas) p.Close();
        }

        private T Criar<T>(ref T pagina, System.Func<T> nova) where T : class, IPageBase
        {
            if (pagina == null)
            {
                pagina = nova();
                paginas.Add(pagina);
            }
            return pagina;
        }

        /// <summary>
        /// Mostra a página do tipo de <paramref name="page"/>, carregada com o seu conteúdo.
        /// Sem página, o desktop fica vazio.
        /// </summary>
        internal void SelectPage(Page page)
        {
            FecharPaginas();
            if (page == null) return;
            switch (page.Tipo)
            {
                case Page.Tipos.produtos:
                case Page.Tipos.takeawayagenda:
                case Page.Tipos.takeawaybebidas:
                case Page.Tipos.takeawayacompanhamentos:
                    Criar(ref pageProductos, () => new PageProductos(this));
                    pageProductos.ResizePanel();
                    pageProductos.RefreshPage(page);
                    pageProductos.Open();
                    break;
                case Page.Tipos.MenuEmentas:
                    Criar(ref pageMenus, () => new PageMenus(this));
                    pageMenus.ResizePanel();
                    pageMenus.RefreshPage(page);
                    pageMenus.Open();
                    break;
                case Page.Tipos.refeicoes:
                    SelectPageRefeicoes(page);
                    ResizePaginasOutras();
                    break;
                case Page.Tipos.bus:
                    Criar(ref pageBus, () => new PageBus(this));
                    pageBus.ResizePanel();
                    pageBus.RefreshPage();
                    pageBus.Open();
                    break;
                case Page.Tipos.parquepre:
                    Criar(ref pageParquePre, () => new PageParquePre(this));
                    pageParquePre.ResizePanel();
                    pageParquePre.RefreshPage();
                    pageParquePre.Open();
                    break;
                case Page.Tipos.parquepos:
                    Criar(ref pageParquePos, () => new PageParquePos(this));
                    pageParquePos.ResizePanel();
                    pageParquePos.RefreshPage();
                    pageParquePos.Open();
                    break;
                case Page.Tipos.Restaurante:
                    Criar(ref pageRestaurante, () => new PageRestaurante(this));
                    pageRestaurante.ResizePanel();
                    pageRestaurante.RefreshPage(page);
                    pageRestaurante.Open();
                    break;
            }
        }

        /// <summary>
        /// Página de refeições: criada pela parte das refeições (Desktop.Refeicoes.cs), que a junta a
        /// <see cref="paginas"/> com <see cref="AdicionarPagina"/>.
        /// </summary>
        partial void SelectPageRefeicoes(Page page);

        /// <summary>Regista uma página criada fora deste ficheiro para ser fechada e dimensionada com as outras.</summary>
        internal void AdicionarPagina(IPageBase pagina)
        {
            if (!paginas.Contains(pagina)) paginas.Add(pagina);
        }

        /// <summary>Volta a testar os botões da página de produtos (stock, venda), sem a recarregar.</summary>
        internal void RefreshPanel()
        {
            if (pageProductos != null) pageProductos.RefreshPanel();
        }

        /// <summary>
        /// Limpa o desktop. Com centros de custo configurados no posto, mostra a escolha do centro
        /// de custo e esconde os botões das páginas até haver escolha.
        /// </summary>
        internal void ClearSelection()
        {
            FecharPaginas();
            CentroCustoList centros = frmMain.CentroCustos;
            if (centros == null || centros.Count == 0) return;
            frmMain.CentroCustoSelected = null;
            main.HideBotoes();
            Criar(ref pageCentroCusto, () => new PageCentroCusto(this));
            pageCentroCusto.ResizePanel();
            pageCentroCusto.Open();
        }

        /// <summary>Centro de custo escolhido na sua página: fecha-a e passa a escolha ao frmMain.</summary>
        internal void SetCentroCusto(CentroCusto c)
        {
            if (pageCentroCusto != null) pageCentroCusto.Close();
            frmMain.SetSentroCusto(c);
        }

        /// <summary>
        /// Produto escolhido numa página de produtos. Uma refeição ou menu vendido abre a página dos
        /// produtos adicionais (parâmetro PaginaProdutosAdicionais), cujos produtos vão com ela.
        /// </summary>
        internal void SelectedProduct(Product product)
        {
            frmMain.ProductSelected(product);
            if (product.ParentProduct == null && product.Produto != null && frmMain.Session != null
                && (product.Produto.Tipo == ProdutoTipos.Refeicao || product.Produto.Tipo == ProdutoTipos.Menu)
                && MioApplication.SIGE.POS.Params.PaginaProdutosAdicionais != null)
                using (frmProdutosAdicionais f = new frmProdutosAdicionais(new ProdutoInfoRefeicao())) f.ShowDialog();
        }

        /// <summary>
        /// Mesa escolhida na página do restaurante: abre a venda suspensa da mesa (nova, se a mesa
        /// está livre) como sessão de construção de venda suspensa.
        /// </summary>
        internal void SelectedMesa(RestauranteBot mesa)
        {
            VendaSuspensa vs = mesa.GetVendaSuspensa();
            if (vs.Nome == null) vs.Nome = mesa.Sigla + mesa.Numero;
            frmMain.SessionOpen(PosSession.Modes.ConstrucaoVendaSuspensa, vs);
        }
    }
}
