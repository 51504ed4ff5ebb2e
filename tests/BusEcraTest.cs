/*
 * Drives the bus page of the main screen in POS mode for the card A1001. It picks the first
 * enabled pass and then its 30-day period, confirms, and pays the session. It then checks the
 * single 20.00 line, a balance lower by that amount, and exactly one sold pass for the customer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>The bus page on the main screen: card read, pass and period pressed, sale confirmed and paid.</summary>
    public class BusEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void PasseMensalVendidoNaPaginaDosAutocarros()
        {
            using (frmMain f = EcraCliente.Mostrar(new frmMain(EcraCliente.Preparar(Modos.POS)), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                // The balance is read before any click, so the final check measures only this
                // sale.
                decimal antes = EcraCliente.Saldo(u);
                frmMain.PanelDesktop.SelectPage(new Page(Page.Tipos.bus));
                EcraCliente.Esperar(300);
                // Single fails if the desktop holds no PageBus control or more than one.
                Control pagina = frmMain.PanelDesktop.Controls.Cast<Control>().Single(c => c.GetType().Name == "PageBus");
                Assert.True(pagina.Visible);
                EcraCliente.Todos(pagina).OfType<MioBotaoPOS>().First(b => ((IBotTag)b.Tag).Tag is BusPasse && b.Enabled).PerformClick();
                EcraCliente.Esperar(200);
                EcraCliente.Todos(pagina).OfType<MioBotaoPOS>().First(b => ((IBotTag)b.Tag).Tag is BusPeriodoPasse && ((BusPeriodoPasse)((IBotTag)b.Tag).Tag).diasValidade == 30).PerformClick();
                EcraCliente.Esperar(200);
                // The only plain MioBotao on the page is pressed after the period, and only after
                // it does the session hold one line.
                EcraCliente.Todos(pagina).OfType<MioBotao>().Single(b => !(b is MioBotaoPOS)).PerformClick();
                EcraCliente.Esperar(300);
                Assert.Equal(20.00m, frmMain.Session.Lines.Single().Total);
                frmMain.SessionOk();
                EcraCliente.Esperar(1000);
                // Once SessionOk has run and the wait is over, the session is gone; the balance
                // and the sold pass are then read from the database.
                Assert.Null(frmMain.Session);
                Assert.Equal(antes - 20.00m, EcraCliente.Saldo(u));
                Assert.Equal(1L, Db.Scalar("select count(*) from bus_passes_vendidos where utilizador_id = @p0", u.ID));
                f.Hide();
            }
        }
    }
}
