/*
 * These tests drive the parking pages of the main screen with a read card. VenderNaPagina selects
 * a page, finds it among the desktop panel's children by type name, presses the product button
 * tagged with the given code, then presses the page's one plain MioBotao to confirm. The first
 * test sells the monthly fee, then charges an unpaid stay, checking the session line, the balance
 * and the parking rows after each SessionOk. The second test sets the parameters for the start
 * page before making the form, and checks only that the card read still opens a session.
 */
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.SIGE.POS;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>The parking pages on the main screen: the month paid in advance, the stays paid after.</summary>
    public class ParqueEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>Opens the page, presses the product's button and the confirm button, pays from the balance; gives the product button's text.</summary>
        private static string VenderNaPagina(Page.Tipos tipo, string nomePagina, string codigo)
        {
            frmMain.PanelDesktop.SelectPage(new Page(tipo));
            EcraCliente.Esperar(300);
            // Single fails if there is no panel child of that type name, or more than one.
            Control pagina = frmMain.PanelDesktop.Controls.Cast<Control>().Single(c => c.GetType().Name == nomePagina);
            Assert.True(pagina.Visible);
            MioBotaoPOS produto = EcraCliente.Todos(pagina).OfType<MioBotaoPOS>().First(b => ((IBotTag)b.Tag).Tag is Produto && ((Produto)((IBotTag)b.Tag).Tag).Codigo == codigo);
            produto.PerformClick();
            EcraCliente.Esperar(200);
            // The confirm button is taken to be the page's only MioBotao that is not a
            // MioBotaoPOS; Single fails if the page holds any other.
            EcraCliente.Todos(pagina).OfType<MioBotao>().Single(b => !(b is MioBotaoPOS)).PerformClick();
            EcraCliente.Esperar(300);
            return produto.Text;
        }

        [Fact]
        public void MensalidadeEEstadiasPagasNasPaginasDoParque()
        {
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.POS)), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                decimal antes = EcraCliente.Saldo(u);
                VenderNaPagina(Page.Tipos.parquepre, "PageParquePre", "PARQMES");
                // The session holds exactly one line of 25.00; SessionOk pays it from the balance
                // and clears the session.
                Assert.Equal(25.00m, frmMain.Session.Lines.Single().Total);
                frmMain.SessionOk();
                EcraCliente.Esperar(1000);
                Assert.Null(frmMain.Session);
                Assert.Equal(antes - 25.00m, EcraCliente.Saldo(u));
                Assert.Equal(1L, Db.Scalar("select count(*) from parque_mensalidades where utilizador_id = @p0", u.ID));

                // Post-paid: a stay of 2h20 to pay, 3 hours at 1.00 (Ana has 0.50 left: 10.00 more).
                Db.Execute("update contas set saldo = saldo + 10 where utilizador_id = @p0", u.ID);
                int pos = (int)Db.Scalar("select id from produtos where codigo = 'PARQPOS'");
                // The stay runs from 150 to 10 minutes ago, which is 140 minutes, or 2h20, charged
                // as 3 hours.
                Db.Execute("insert into acessos_parque (utilizador_id, produto_id, entrada, saida) values (@p0, @p1, localtimestamp - interval '150 minutes', localtimestamp - interval '10 minutes')", u.ID, pos);
                // The previous session has ended, so reading the card again opens a new session
                // for the same user.
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                EcraCliente.Esperar(500);
                // The button names the month of the stay it charges.
                Assert.EndsWith(" " + QuabeLor.Strings.MioConv.MonthToStr(Sige3AppBase.Now.Month), VenderNaPagina(Page.Tipos.parquepos, "PageParquePos", "PARQPOS"));
                Assert.Equal(3.00m, frmMain.Session.Lines.Single().Total);
                frmMain.SessionOk();
                EcraCliente.Esperar(1000);
                Assert.Null(frmMain.Session);
                // Spent 25.00 + 3.00 = 28.00, less the 10.00 added, gives antes − 18.00.
                Assert.Equal(antes - 18.00m, EcraCliente.Saldo(u));
                // Paying the stay marks it as paid, so no unpaid stay remains for the user.
                Assert.Equal(0L, Db.Scalar("select count(*) from acessos_parque where utilizador_id = @p0 and not pago", u.ID));
                f.Hide();
            }
        }

        /// <summary>The parking start page while the parking buttons are off (UsaParque): the card still opens the sale.</summary>
        [Fact]
        public void PaginaInicialDoParqueSemOsBotoesDoParque()
        {
            // Preparar gives a fresh database, so the parameters set next are in place before
            // frmMain is made with the mode it returned.
            Modos modo = EcraCliente.Preparar(Modos.POS);
            Parametros.Set(Db, "POSParqueShow", true);
            Parametros.Set(Db, "MostrarRefeicoes", false);
            Parametros.Set(Db, "PaginaInicial", -3);
            using (frmMain f = EcraCliente.Mostrar(new frmMain(modo), "A1001"))
            {
                // Even with the parking buttons off, reading the card opened a session, which is
                // then cancelled.
                Assert.NotNull(frmMain.Session);
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
