/*
 * Checks desktop pieces that need no running main form. The barcode product control must show a
 * product's code, name and price with the stock label hidden. The parking product lists must be
 * pre-paid or post-paid for a customer, with post-paid stays offered as one entry or one per
 * month. The class derives from EmTransacao.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.SIGE3.POS.Paginas;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.CodigoBarras;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>The desktop's pieces in the build: product information by barcode, the parking lists, the page and bus data they show.</summary>
    public class DesktopTest : EmTransacao
    {
        private static string Texto(Control c, string nome)
        {
            // Searches the control tree recursively by name and returns the first match's text.
            // Indexing with [0] throws when no control has that name.
            return c.Controls.Find(nome, true)[0].Text;
        }

        [Fact]
        public void InformacaoDoProdutoPorCodigoDeBarras()
        {
            tblProduto p = ProdutosTest.Por("PARQMES");
            using (ucProdutoCB uc = new ucProdutoCB())
            {
                uc.ShowProduto(p);
                Assert.Equal("PARQMES", Texto(uc, "lcodigo"));
                Assert.Equal("Parque - mensalidade", Texto(uc, "ldesignacao"));
                // The expected text goes through MioConv.ToStr, so it follows the same number
                // format as the control.
                Assert.Equal(QuabeLor.Strings.MioConv.ToStr(25.00m), Texto(uc, "lprecobase"));
                Assert.False(uc.Controls.Find("lstock", true)[0].Visible);
            }
        }

        [Fact]
        public void ParquePrePagoEPosPagoDoCliente()
        {
            Utilizador u = RefeicoesTest.NovoCliente(30);
            ProdutoList pre = ProdutoParqueLista.GetLista(u, ProdutoTipos.IPARQUE__MENSALIDADE);
            Assert.Contains(pre, p => p.Codigo == "PARQMES");
            Assert.DoesNotContain(pre, p => p.Codigo == "PARQPOS");

            // Post-paid: offered only for stays to pay; by month when so configured, one entry per month.
            tblProduto pos = ProdutosTest.Por("PARQPOS");
            // The new customer has no parking stays yet, so no post-paid entry is offered.
            Assert.Empty(ProdutoParqueLista.GetLista(u, ProdutoTipos.IPARQUE__POSPAGO));
            Sige3Database db = Sige3AppBase.Database;
            // First day of the previous month. The two stays below last 9:00 to 11:00 on that day
            // and 9:00 to 10:00 one month earlier.
            DateTime mesPassado = new DateTime(Sige3AppBase.Now.Year, Sige3AppBase.Now.Month, 1).AddMonths(-1);
            db.Execute("insert into acessos_parque (utilizador_id, produto_id, entrada, saida) values (@p0, @p1, @p2, @p3)", u.ID, pos.ID, mesPassado.AddHours(9), mesPassado.AddHours(11));
            db.Execute("insert into acessos_parque (utilizador_id, produto_id, entrada, saida) values (@p0, @p1, @p2, @p3)", u.ID, pos.ID, mesPassado.AddMonths(-1).AddHours(9), mesPassado.AddMonths(-1).AddHours(10));
            // Without the monthly parameter, both stays give a single post-paid entry.
            Assert.Single(ProdutoParqueLista.GetLista(u, ProdutoTipos.IPARQUE__POSPAGO));
            Parametros.Set(db, "ParquePosPagoMensal", true);
            try
            {
                ProdutoList mensal = ProdutoParqueLista.GetLista(u, ProdutoTipos.IPARQUE__POSPAGO);
                // With the monthly parameter there are two entries, oldest month first. Both carry
                // the same product ID and differ only in MesPosPago.
                Assert.Equal(new[] { mesPassado.AddMonths(-1), mesPassado }, mensal.Select(p => p.MesPosPago));
                Assert.All(mensal, p => Assert.Equal(pos.ID, p.ID));
                // Each month's entry charges that month's stay only (2 hours at 1.00).
                Assert.Equal(2.00m, pos.GetBusiness().GetPrecoParquePorPagar(u.ParquePorPagar.GetByProduto(mensal[1])).Valor);
            }
            finally
            {
                // Resets the parameter in finally, so later tests see it false even when an
                // assertion fails.
                Parametros.Set(db, "ParquePosPagoMensal", false);
            }
        }
    }
}
