/*
 * Checks parts of the main screen without opening a form: the customer display text, the rules on
 * mixing meal sales with other items, the takeaway ticket, the Cashlogy status colours, and stock
 * entry into this terminal's warehouse. The class derives from EmTransacao, so each test runs
 * inside a transaction opened in the constructor and rolled back in Dispose. Parameter changes and
 * stock rows made here therefore disappear after each test. Display and printer output is read
 * back from files in StatusPrinter.Pasta.
 */
using System;
using System.Drawing;
using System.IO;
using QuabeLor.Applications;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Takeaways;
using QuabeLor.Data.Sige3;
using QuabeLor.Print.Status;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.Reports.Takeaways;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Peças do ecrã principal: visor do cliente, páginas bloqueadas pela venda, talão takeaway, estado do Cashlogy.</summary>
    public class EcraPrincipalTest : EmTransacao
    {
        private static string Visor()
        {
            // The display's content is read from Visor.txt, so each call returns whatever was
            // written last.
            return File.ReadAllText(Path.Combine(StatusPrinter.Pasta, "Visor.txt"));
        }

        [Fact]
        public void VisorDoClienteMostraOProdutoOTotalEVoltaAEsperaNoCancelamento()
        {
            PosDisplay2 visor = new PosDisplay2(MioApplicationBase.Hardware.Displays);
            visor.Open();
            // Opening the display shows the waiting prompt before any sale exists.
            Assert.Contains("Apresente o cartao", Visor());
            PosSession s = new PosSession(PosSession.Modes.Consumo);
            s.AddProduct(ProdutosTest.Por("CAFE"), null);
            PosSessionProdutc sumo = s.AddProduct(ProdutosTest.Por("SUMO"), null);
            // Only the juice is sent to the display, yet the coffee is also in the session. So the
            // second line's total covers both products, while the first line carries the juice's
            // own total.
            visor.AddProduct(sumo, s, null);
            string[] linhas = Visor().Split('\n');
            Assert.StartsWith("Sumo de laranja", linhas[0]);
            Assert.EndsWith(sumo.TotalAsStr, linhas[0]);
            // The first line must be exactly 20 characters long, starting with the product name
            // and ending with the line total.
            Assert.Equal(20, linhas[0].Length);
            Assert.EndsWith(s.TotalAsStr, linhas[1]);
            visor.SessionCancel();
            Assert.StartsWith("Bem-vindo", Visor());
        }

        [Fact]
        public void VendaExclusivaDeRefeicoesBloqueiaAsOutrasPaginasEParqueSoUmaVez()
        {
            Sige3Database db = Sige3AppBase.Database;
            PosSession refeicao = new PosSession(PosSession.Modes.Consumo);
            refeicao.AddProduct(ProdutosTest.Por("ALMOCO"), null);
            PosSession cafe = new PosSession(PosSession.Modes.Consumo);
            cafe.AddProduct(ProdutosTest.Por("CAFE"), null);
            // While the parameter is still off, both kinds of mixing are allowed.
            Assert.True(refeicao.PodeAdicionarProduto());
            Assert.True(cafe.PodeAdicionarRefeicao());
            Parametros.Set(db, "POSVendaRefeicoesExclusivo", true);
            try
            {
                // With POSVendaRefeicoesExclusivo on, a session that holds a meal refuses other
                // products and passes but still accepts meals. A session that holds a coffee
                // refuses meals.
                Assert.False(refeicao.PodeAdicionarProduto());
                Assert.False(refeicao.PodeAdicionarPasses());
                Assert.True(refeicao.PodeAdicionarRefeicao());
                Assert.False(cafe.PodeAdicionarRefeicao());
                Assert.True(cafe.PodeAdicionarProduto());
            }
            finally
            {
                // The parameter is turned off again so that the parking check below runs with it
                // off.
                Parametros.Set(db, "POSVendaRefeicoesExclusivo", false);
            }
            Assert.True(cafe.PodeAdicionarParque());
            cafe.AddProduct(ProdutosTest.Por("PARQMES"), null);
            // After PARQMES is added, the same session refuses another parking item, so parking is
            // allowed once per sale.
            Assert.False(cafe.PodeAdicionarParque());
        }

        [Fact]
        public void TalaoDaEncomendaTakeawaySaiNaImpressora()
        {
            // ID 77 appears in the ticket's file name. The delivery time must then appear in
            // day-month-year hour:minute form.
            TakeawayEncomendas e = new TakeawayEncomendas(Sige3AppBase.Database) { ID = 77, Nome = "Ana Sousa", Observacoes = "Sem cebola", DataEntrega = new DateTime(2026, 3, 2, 12, 30, 0) };
            Assert.True(TalaoEncomenda.Print(e, null, false));
            // The last file that matches *Takeaway_77.txt is read.
            string[] f = Directory.GetFiles(StatusPrinter.Pasta, "*Takeaway_77.txt");
            Assert.NotEmpty(f);
            string talao = File.ReadAllText(f[f.Length - 1]);
            Assert.Contains("Ana Sousa", talao);
            Assert.Contains("02-03-2026 12:30", talao);
            Assert.Contains("Sem cebola", talao);
            // Printing with a null order returns false.
            Assert.False(TalaoEncomenda.Print(null, null, true));
        }

        [Fact]
        public void EstadoDoCashlogyVermelhoAmareloVerde()
        {
            using (CashlogyStatusPanel p = new CashlogyStatusPanel())
            {
                // A new panel starts red. Each StatusUpdate is followed by RefreshPanel before the
                // colour is read: (true, false) gives yellow, and (true, true) gives light green
                // with the OK text in the first child control.
                Assert.Equal(Color.Red, p.BackColor);
                p.StatusUpdate(true, false);
                p.RefreshPanel();
                Assert.Equal(Color.Yellow, p.BackColor);
                p.StatusUpdate(true, true);
                p.RefreshPanel();
                Assert.Equal(Color.LightGreen, p.BackColor);
                Assert.Equal("Cashlogy: OK", p.Controls[0].Text);
            }
        }
    
        [Fact]
        public void EntradaDeStockPoeOsProdutosNoArmazemDoPostoECancelarNaoMexe()
        {
            Sige3Database db = Sige3AppBase.Database;
            // Stock is read for the warehouse set on the current computer's record.
            int armazem = Sige3AppBase.Info.Computer.refArmazem;
            tblProduto sand = ProdutosTest.Por("SAND");
            decimal antes = QuabeLor.Business.Stocks.StockArmazem.Get(db, sand.ID, armazem);
            PosSession cancelada = new PosSession(PosSession.Modes.IntoPos);
            cancelada.AddProduct(sand, null);
            // Closing with Voltar returns Ok but leaves the stock unchanged.
            Assert.Equal(PosSessionResult.Results.Ok, cancelada.Close(PosSession.CloseSessionMode.Voltar, false).Result);
            Assert.Equal(antes, QuabeLor.Business.Stocks.StockArmazem.Get(db, sand.ID, armazem));

            // In IntoPos mode with EntradaDocumento set, closing normally gives no document and
            // raises stock by the quantity, so stock becomes antes + 3. The supplier reference is
            // stored on the newest Entrada movement.
            PosSession entrada = new PosSession(PosSession.Modes.IntoPos) { EntradaDocumento = "Fornecedor A / ENC-7" };
            entrada.AddProduct(sand, null).SetQuant(3);
            PosSessionResult r = entrada.Close(PosSession.CloseSessionMode.Normal, false);
            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            Assert.Null(r.Doc);
            Assert.Equal(antes + 3, QuabeLor.Business.Stocks.StockArmazem.Get(db, sand.ID, armazem));
            Assert.Equal("Fornecedor A / ENC-7", db.Scalar("select documento from stock_movimentos where produto_id = @p0 and tipo = 'Entrada' order by id desc limit 1", sand.ID));
        }
    }
}
