/*
 * Drives frmMain through the EcraCliente helpers to check stock handling from the main screen. The
 * first test opens a stock entry from the options and adds a product by clicking its page and
 * product buttons. It then checks the warehouse quantity and the movement document. The second
 * test shows that a quantity changed straight in the database appears only after ActualizarStock.
 * The third reads a barcode with no session open and captures the product dialog. Dialogs are
 * answered by handlers registered with Ecra.AoAbrir before the action that opens them, and fixed
 * waits let the form process clicks and reads.
 */
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business.Stocks;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.Hardware;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.CodigoBarras;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Products;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.ProductPages;
using PageSelectorBotTag = QuabeLor.SIGE3.POS.App.Main2.PageSelector.BotTag;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Stock from the main screen: entry through the options, product information by barcode.</summary>
    public class StockEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>
        /// Returns the product's quantity in the warehouse assigned to this terminal, looking the
        /// product up by code.
        /// </summary>
        private static decimal Stock(string codigo)
        {
            return StockArmazem.Get(Db, ProdutosTest.Por(codigo).ID, Sige3AppBase.Info.Computer.refArmazem);
        }

        [Fact]
        public void EntradaDeStockPelasOpcoes()
        {
            // The options offer the stock entry in restaurant mode.
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.Restaurante)), null))
            {
                decimal antes = Stock("SAND");
                // Sets user 1 as operator before the options are opened.
                Sige3AppBase.Info.Operator = new QuabeLor.Business.Config.Operadores.Operador(QuabeLor.Business.Utilizadores.Utilizador.GetByID(Db, 1));
                // Both handlers are queued before frmOpcoes.Run: the first picks Stock among the
                // options, and the second fills in the document number and confirms the entry
                // details.
                Ecra.AoAbrir<frmOpcoes>(o => EcraCliente.Todos(o).OfType<MioBotao>().First(b => b.Text == QuabeLor.Strings.MioResources.Stock).PerformClick());
                Ecra.AoAbrir<frmEntradaStockDetalhes>(d =>
                {
                    Ecra.Achar(d, "tbNumero").Text = "ENC-9";
                    Ecra.Premir(d, "btConfirmar");
                });
                frmOpcoes.Run(null);
                EcraCliente.Esperar(300);
                // Confirming the entry leaves a session in IntoPos mode, into which products are
                // then added.
                Assert.Equal(QuabeLor.Sige3.Pos.PosSession.Modes.IntoPos, frmMain.Session.Mode);
                // Opens the products page through the page-selector button whose tag points to a
                // page of type produtos.
                EcraCliente.Todos(f).OfType<MioBotaoPOS>().First(b => b.Tag is PageSelectorBotTag && ((PageSelectorBotTag)b.Tag).Tipo == PageSelectorBotTag.Tipos.Page && ((PageSelectorBotTag)b.Tag).Page.Tipo == Page.Tipos.produtos).PerformClick();
                EcraCliente.Esperar(300);
                // Clicks the SAND button on the desktop panel; the single session line is that
                // product.
                EcraCliente.Todos(frmMain.PanelDesktop).OfType<MioBotaoPOS>().First(b => b.Tag is ProdutoBotTag && ((ProdutoBotTag)b.Tag).Prod != null && ((ProdutoBotTag)b.Tag).Prod.Produto.Codigo == "SAND").PerformClick();
                EcraCliente.Esperar(300);
                Assert.Single(frmMain.Session.Lines);
                frmMain.SessionOk();
                EcraCliente.Esperar(500);
                Assert.Null(frmMain.Session);
                // Closing the session adds one unit to the warehouse and records ENC-9 on the
                // newest entry movement.
                Assert.Equal(antes + 1, Stock("SAND"));
                Assert.Equal("ENC-9", Db.Scalar("select documento from stock_movimentos where tipo = 'Entrada' order by id desc limit 1"));
                f.Hide();
            }
        }

        [Fact]
        public void StockMexidoNoutroPostoSoApareceAoActualizar()
        {
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.POS)), "A1001"))
            {
                // The button is looked up again on each call, so every assertion sees it as
                // currently drawn.
                System.Func<MioBotaoPOS> sandes = () => EcraCliente.Todos(frmMain.PanelDesktop).OfType<MioBotaoPOS>().First(b => b.Visible && b.Text == "Sanduíche mista");
                Assert.NotEqual(QuabeLor.Strings.MioResources.Esgotado, sandes().Preco);
                // Another terminal sells the last sandwiches of this warehouse.
                Db.Execute("update stocks set quantidade = 0 where produto_id = @p0", ProdutosTest.Por("SAND").ID);
                // RefreshPanels alone still shows a price, so redrawing the panels does not reread
                // the stock.
                frmMain.RefreshPanels();
                Assert.NotEqual(QuabeLor.Strings.MioResources.Esgotado, sandes().Preco);
                // After ActualizarStock the button shows Esgotado in place of the price.
                frmMain.ActualizarStock();
                EcraCliente.Esperar(300);
                Assert.Equal(QuabeLor.Strings.MioResources.Esgotado, sandes().Preco);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void CodigoDeBarrasSemSessaoMostraOProduto()
        {
            // Codes are read in enquiry mode.
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.Consulta)), null))
            {
                string designacao = null;
                // Captures the designation label and then closes the dialog with OK.
                Ecra.AoAbrir<frmProdutoCB>(p =>
                {
                    designacao = Ecra.Achar(p, "ldesignacao").Text;
                    p.DialogResult = DialogResult.OK;
                });
                // Reading the barcode with no session open shows the product dialog and opens no
                // session.
                Entradas.Entregar("codigo", "5600000000028");
                EcraCliente.Esperar(1500);
                Assert.Equal("Sanduíche mista", designacao);
                Assert.Null(frmMain.Session);
                f.Hide();
            }
        }
    }
}
