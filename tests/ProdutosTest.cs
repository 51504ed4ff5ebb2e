/*
 * Checks product rules against seeded data such as the products CAFE, SAND, SUMO and PASSE and a
 * page named Bar. The areas covered are start-page and meal parameters, prices per user class, the
 * cached photo list, and the stock, block and time-window checks for a sale. The tests also cover
 * stock moves with the cached stock figure, the Bar page, suspended table sales and cost centres.
 * Por is the shared lookup by product code, which other tests reach as ProdutosTest.Por.
 */
using System;
using QuabeLor.Business.CentroCustos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Restaurantes;
using QuabeLor.Business.SIGE3.POS.Paginas;
using QuabeLor.Business.VendasSuspensas;
using QuabeLor.Business.Stocks;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Products: price for the user's class and discounts; whether a product can be sold.</summary>
    public class ProdutosTest : EmTransacao
    {

        /// <summary>
        /// Looks the id up by code in SQL, then loads the product through Produto.GetByID.
        /// </summary>
        internal static tblProduto Por(string codigo)
        {
            return Produto.GetByID(Sige3AppBase.Database, Convert.ToInt32(Sige3AppBase.Database.Scalar("select id from produtos where codigo = @p0", codigo)));
        }

        [Fact]
        public void ParametrosEscolhemPaginaInicialRefeicoesEPasses()
        {
            var db = Sige3AppBase.Database;
            // finally resets PaginaInicial to 0 even when an assertion fails, because the test
            // opens by asserting that no start page is set.
            try
            {
                Assert.Null(QuabeLor.Business.MioApplication.SIGE.POS.Params.PaginaInicial);
                Parametros.Set(db, "PaginaInicial", -2);
                Assert.Equal(-2, QuabeLor.Business.MioApplication.SIGE.POS.Params.PaginaInicial.ID);
                int pagina = Convert.ToInt32(db.Scalar("select min(id) from pos_paginas"));
                Parametros.Set(db, "PaginaInicial", pagina);
                Assert.Equal(db.Scalar("select nome from pos_paginas where id = @p0", pagina), QuabeLor.Business.MioApplication.SIGE.POS.Params.PaginaInicial.Nome);

                int cc = Convert.ToInt32(db.Scalar("select min(id) from centros_custo"));
                Assert.True(QuabeLor.Business.MioApplication.SIGE.POS.Params.MostarRefeicoes(cc));
                // Turning off mostra_refeicoes hides meals for that cost centre only; cost centre
                // 0 still shows them.
                db.Execute("update centros_custo set mostra_refeicoes = false where id = @p0", cc);
                Assert.False(QuabeLor.Business.MioApplication.SIGE.POS.Params.MostarRefeicoes(cc));
                Assert.True(QuabeLor.Business.MioApplication.SIGE.POS.Params.MostarRefeicoes(0));

                // A pass made free by a 100% discount leaves the list only when asked.
                var passe = ProdutosTest.Por("PASSE");
                db.Execute("insert into produto_descontos (produto_id, percentagem) values (@p0, 100)", passe.ID);
                Assert.Contains(Pos.Bus.GetPassesListUtilizador(null, false, true), b => b.refProduto == passe.ID);
                Assert.DoesNotContain(Pos.Bus.GetPassesListUtilizador(null, true, true), b => b.refProduto == passe.ID);
            }
            finally
            {
                Parametros.Set(db, "PaginaInicial", 0);
            }
        }

        [Fact]
        public void PrecoPorClasseEDesconto()
        {
            // SAND reads 1.80 with VAT for class 0 and 1.50 without VAT for class 1; SUMO's 1.08
            // is read through its business object.
            Assert.Equal(1.80m, Por("SAND").GetPrecoProduto(null, null, 0).ValorComIva);
            Assert.Equal(1.50m, Por("SAND").GetPrecoProduto(null, null, 1).Valor);
            Assert.Equal(1.08m, Por("SUMO").GetBusiness().GetPrecoProduto(null, null, 0).Valor);
        }

        [Fact]
        public void FotosDosProdutos()
        {
            tblProduto cafe = Por("CAFE");
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(4, 3))
            using (System.IO.MemoryStream m = new System.IO.MemoryStream())
            {
                b.Save(m, System.Drawing.Imaging.ImageFormat.Png);
                Sige3AppBase.Database.Execute("update produtos set foto = @p1 where id = @p0", cafe.ID, m.ToArray());
            }
            // The photo list is cached: the new photo stays unseen until ForceRefreshImageList,
            // and the cleared one until LoadFotoList; width 4 comes from the 4 by 3 bitmap.
            Assert.Null(cafe.ImagemBmp);
            Produto.ForceRefreshImageList();
            Assert.Equal(4, cafe.ImagemBmp.Width);
            Sige3AppBase.Database.Execute("update produtos set foto = null where id = @p0", cafe.ID);
            Produto.LoadFotoList(Sige3AppBase.Database);
            Assert.Null(cafe.ImagemBmp);
        }

        [Fact]
        public void VendaComStockBloqueioEHorario()
        {
            tblProduto sand = Por("SAND");
            PosSession s = new PosSession(PosSession.Modes.Consumo);
            // SAND has 5 in stock, so 5 can be sold and 6 cannot.
            Assert.True(sand.GetBusiness().CanSell(null, null, 5, s).IsOk());
            Assert.Equal(ProdutoVendaResult.Results.ProdutoSemStock, sand.GetBusiness().CanSell(null, null, 6, s).Result);
            PosSessionProdutc linha = new PosSessionProdutc(sand, null) { PrecoUnitario = 1.8m };
            linha.SetQuant(4);
            s.Lines.Add(linha);
            // The cached check counts lines already in the session: 4 held plus 2 asked exceeds
            // the 5 in stock.
            Assert.Equal(ProdutoVendaResult.Results.ProdutoSemStock, sand.GetBusiness().CanSellCached(null, null, 2, s).Result);
            Assert.Equal(ProdutoVendaResult.Results.ProdutoStockMinimo, sand.GetBusiness().IsStockMinimo(4, s).Result);

            Sige3AppBase.Database.Execute("update produtos set pode_vender = false where id = @p0", sand.ID);
            Assert.Equal(ProdutoVendaResult.Results.ProdutoBloqueado, sand.GetBusiness().CanSell(null, null, 1, null).Result);
            // A selling window that opens an hour from now makes the product unsellable now; the
            // hours are cleared afterwards.
            Sige3AppBase.Database.Execute("update produtos set pode_vender = true, hora_inicio = localtime + interval '1 hour', hora_fim = localtime + interval '2 hours' where id = @p0", sand.ID);
            Assert.Equal(ProdutoVendaResult.Results.ProdutoNaoVendaveis, sand.GetBusiness().CanSell(null, null, 1, null).Result);
            Sige3AppBase.Database.Execute("update produtos set hora_inicio = null, hora_fim = null where id = @p0", sand.ID);
        }

        [Fact]
        public void TransferenciaDeStock()
        {
            var db = Sige3AppBase.Database;
            int sumo = Por("SUMO").ID;
            int bar = Sige3AppBase.Info.Computer.refArmazem;
            int cozinha = db.Insert("insert into armazens (nome, entidade_id) values ('Cozinha', 1) returning id");
            // Moving 4 from the terminal's store to a new one leaves 6 and 4; asking for 7 of the
            // 6 left throws and moves nothing.
            StockArmazem.Transferir(db, sumo, bar, cozinha, 4);
            Assert.Equal(6, StockArmazem.Get(db, sumo, bar));
            Assert.Equal(4, StockArmazem.Get(db, sumo, cozinha));
            Assert.Throws<InvalidOperationException>(() => StockArmazem.Transferir(db, sumo, bar, cozinha, 7));
            Assert.Equal(6, StockArmazem.Get(db, sumo, bar));

            // What this terminal moves is kept at once; what another moves, when Stock reads it.
            tblProduto p = Por("SUMO");
            StockArmazem.Movimentar(db, sumo, bar, 12, "Entrada", "Fornecedor 1/E7");
            // Worked numbers: 6 left after the transfer plus the 12 received gives 18.
            Assert.Equal(18, p.CachedStock);
            // This write bypasses StockArmazem, so even a freshly loaded product still reports 18
            // as CachedStock until Stock is read, which loads the 2 and updates the cache.
            db.Execute("update stocks set quantidade = 2 where produto_id = @p0 and armazem_id = @p1", sumo, bar);
            Assert.Equal(18, Por("SUMO").CachedStock);
            Assert.Equal(2, p.Stock);
            Assert.Equal(2, p.CachedStock);
        }
    
        [Fact]
        public void PaginaSalasECentrosDeCusto()
        {
            var db = Sige3AppBase.Database;
            POSPagina bar = POSPaginaList.SelectByPosto(db, Sige3AppBase.Info.Computer).Find(p => p.Nome == "Bar");
            // The Bar page holds CAFE, SAND and SUMO in that order, SAND with stock 5; once CAFE
            // is inactive, RefreshProdutos leaves two.
            Assert.Equal(new[] { "CAFE", "SAND", "SUMO" }, bar.Produtos.ConvertAll(p => p.Produto.Codigo));
            Assert.Equal(5, bar.Produtos[1].Stock);
            db.Execute("update produtos set activo = false where codigo = 'CAFE'");
            bar.RefreshProdutos();
            Assert.Equal(2, bar.Produtos.Count);

            RestauranteSala sala = RestauranteSalaList.GetByPosto(db, Sige3AppBase.Info.Computer)[0];
            // Table 3 starts with no active suspension; after the save it shows 7.5, and once
            // closed it is no longer active, with no other active suspension anywhere.
            Assert.Null(VendaSuspensaList.GetActivaByNumero(sala.ID, 3));
            VendaSuspensa vs = new VendaSuspensa(db) { refRestauranteSala = sala.ID, NumeroMesa = 3, DataHora = Sige3AppBase.Now, Total = 7.5m };
            vs.Gravar();
            Assert.Equal(7.5m, VendaSuspensaList.GetActivaByNumero(sala.ID, 3).Total);
            vs.Estado = VendaSuspensaEstados.Fechada;
            vs.Gravar();
            Assert.Empty(VendaSuspensaList.GetAllActiva());

            // The terminal's first cost centre in the seeded data is Direcção.
            Assert.Equal("Direcção", CentroCustoList.GetByPosto(Sige3AppBase.Info.Computer)[0].Descricao);
        }
    }
}
