/*
 * Buys and returns deposits through the options form of a customer session opened on the main form
 * with card A1001. The constructor connects the database and sets user 1 as operator before each
 * test. One test buys a deposit through the options and checks both the deposit row and the debit
 * to the balance. The other orders a deposit in code, returns it to the account through the
 * options and checks the credit. Each test cancels the session and hides the main form at the end.
 */
using System.Linq;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Caucoes;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>A deposit bought through the options of the customer's session on the main screen.</summary>
    public class CaucoesEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>The operator holds the grant of the deposit buttons of the options.</summary>
        public CaucoesEcraTest()
        {
            BaseDados.Ligar();
            Sige3AppBase.Info.Operator = new QuabeLor.Business.Config.Operadores.Operador(Utilizador.GetByID(Db, 1));
        }

        /// <summary>
        /// Clicks the first enabled MioBotao with exactly this text anywhere under c. First throws
        /// when nothing matches, so a missing or disabled button fails the test.
        /// </summary>
        private static void Premir(System.Windows.Forms.Control c, string texto)
        {
            EcraCliente.Todos(c).OfType<MioBotao>().First(b => b.Text == texto && b.Enabled).PerformClick();
        }

        [Fact]
        public void CaucaoAdquiridaPelasOpcoes()
        {
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.POS)), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                decimal antes = EcraCliente.Saldo(u);
                // Both handlers are registered before frmOpcoes.Run opens the options form. The
                // deposit-product handler runs once the options button opens frmProdutoCaucao.
                Ecra.AoAbrir<frmOpcoes>(o => Premir(o, MioResources.AdquirirCaucao));
                Ecra.AoAbrir<frmProdutoCaucao>(p =>
                {
                    // Picks the first deposit button that has a product. Clicking it opens a
                    // message form, which the nested handler checks by type name and dismisses
                    // with its first button.
                    EcraCliente.Todos(p).OfType<CaucaoBot>().First(b => b.GetProduto() != null).PerformClick();
                    Ecra.AoAbrir<System.Windows.Forms.Form>(m =>
                    {
                        Assert.Equal("frmMsg", m.GetType().Name);
                        EcraCliente.Todos(m).OfType<MioBotao>().First().PerformClick();
                    });
                    Premir(p, MioResources.Confirmar);
                    // Closes the one open options form from inside this handler, so the test can
                    // continue past frmOpcoes.Run.
                    System.Windows.Forms.Application.OpenForms.OfType<frmOpcoes>().Single().Close();
                });
                frmOpcoes.Run(u);
                EcraCliente.Esperar(300);
                // The deposit row for this user records 5.00 delivered, and the balance falls by
                // the same 5.00.
                Assert.Equal(5.00m, Db.Scalar("select valor_entregue from caucoes where utilizador_id = @p0", u.ID));
                Assert.Equal(antes - 5.00m, EcraCliente.Saldo(u));
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void CaucaoDevolvidaParaAContaCreditaOSaldo()
        {
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.POS)), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                // Orders the first deposit for sale directly (Order(false)), so the customer has a
                // deposit to return. The balance is read only after this order, so the later check
                // measures just the return.
                CaucoesForSale caucoes = new CaucoesForSale(u, null);
                caucoes[0].Selected = true;
                Assert.True(caucoes.Order(false).Ok);
                decimal antes = EcraCliente.Saldo(u);
                object[] linha = null;
                EcraCliente.Conduzir(
                    EcraCliente.Passo(typeof(frmOpcoes), o => Premir(o, MioResources.DevolverCaucaoParaAConta)),
                    EcraCliente.Passo(typeof(frmEscolherCaucao), e =>
                    {
                        // Takes the last row of the only grid, selects it before Ok, and keeps its
                        // cell values so the test can assert that none of them is empty.
                        System.Windows.Forms.DataGridViewRow r = EcraCliente.Todos(e).OfType<System.Windows.Forms.DataGridView>().Single().Rows.Cast<System.Windows.Forms.DataGridViewRow>().Last();
                        r.Selected = true;
                        linha = r.Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => c.Value).ToArray();
                        Premir(e, "Ok");
                    }),
                    EcraCliente.Passo(typeof(System.Windows.Forms.Form), m => EcraCliente.Todos(m).OfType<MioBotao>().First().PerformClick()),
                    EcraCliente.Passo(typeof(frmOpcoes), o => o.Close()));
                // Pressing the main form's Opcoes button starts the chain of steps above, so it
                // must come after Conduzir.
                Premir(f, MioResources.Opcoes);
                Assert.Equal(antes + 5.00m, EcraCliente.Saldo(u));
                Assert.All(linha, v => Assert.False(string.IsNullOrEmpty(System.Convert.ToString(v))));
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
