/*
 * Sells and consumes the daily menu through the main POS form's menu page and the options screen.
 * Each test checks the customer's balance, the document lines written and the printed receipt.
 * PrepararMenu sets up the fixture shared by both tests. Each test runs twice: first for a class
 * that charges the menu whole, then after a menus_registo_consumo_prato row switches class 1 to
 * course-by-course registration. Prints are found by diffing the status printer folder against a
 * list taken before the sale.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Os menus pelo ecrã principal: o menu do dia vendido com os componentes escolhidos na página
    /// dos menus, e o menu marcado consumido nas opções com o extra facturado.
    /// </summary>
    public class MenusEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        private static Button Botao(Control c, string texto)
        {
            // Only visible buttons count, so a hidden button with the same text on another page is
            // skipped.
            return Todos(c).OfType<Button>().First(b => b.Visible && b.Text == texto);
        }

        private static void Premir(Control c, string texto)
        {
            Botao(c, texto).PerformClick();
            Esperar(200);
        }

        /// <summary>Ana é aluna (de uma classe que ainda não regista os menus prato a prato), e o menu do dia tem um sumo como bebida.</summary>
        private static Modos PrepararMenu()
        {
            Modos modo = Preparar(Modos.POS);
            // Empties per-course registration and puts the customer in class 1, so each test
            // starts with menus charged whole.
            Db.Execute("delete from menus_registo_consumo_prato");
            Db.Execute("update utilizadores set classe_id = 1 where nome = 'Ana'");
            // Adds a drink component of tipo 3 to every menu agenda row, but only when no tipo 3
            // component exists yet. Repeated runs therefore add no duplicate.
            Db.Execute("insert into menus_agenda_componentes (menu_agenda_id, tipo, descricao, produto_id) select id, 3, 'Sumo', (select id from produtos where codigo = 'SUMO') from menus_agenda where not exists (select 1 from menus_agenda_componentes where tipo = 3)");
            return modo;
        }

        private static string[] Impressos(string[] antes)
        {
            // Returns the contents of files added to the print folder since antes was taken.
            return Directory.GetFiles(QuabeLor.Print.Status.StatusPrinter.Pasta).Except(antes).Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void MenuVendidoComOsComponentesEscolhidos()
        {
            Modos modo = PrepararMenu();
            Parametros.Set(Db, "RefeicoesComponentes", true);
            using (frmMain f = Mostrar(new frmMain(modo), "A1001"))
            {
                Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
                Utilizador ana = frmMain.Utilizador;
                decimal saldo = Saldo(ana);
                Directory.CreateDirectory(QuabeLor.Print.Status.StatusPrinter.Pasta);
                string[] antes = Directory.GetFiles(QuabeLor.Print.Status.StatusPrinter.Pasta);

                frmMain.PanelDesktop.SelectPage(new Page(Page.Tipos.MenuEmentas));
                Esperar(300);
                // O prato é obrigatório: sem ele o menu não se adiciona.
                Assert.False(Botao(frmMain.PanelDesktop, "Adicionar").Enabled);
                Premir(frmMain.PanelDesktop, "Frango assado");
                Premir(frmMain.PanelDesktop, "Sumo de laranja");
                Premir(frmMain.PanelDesktop, "Adicionar");
                // With per-course registration off, the chosen dish and juice fold into one Menu
                // do dia line.
                Assert.Equal(new[] { "Menu do dia" }, frmMain.Session.Lines.Select(l => l.Produto.Descricao));
                Premir(f, "Confirmar");
                Esperar(500);
                Assert.Null(frmMain.Session);
                // The menu is charged 3.00 to the account. The last document line carries the menu
                // agenda id and its period.
                Assert.Equal(saldo - 3.00m, Saldo(ana));
                Assert.Equal(new object[] { 3.00m, Db.Scalar("select id from menus_agenda"), Db.Scalar("select periodo_id from menus_agenda") },
                    Db.QueryRow("select total, menu_agenda_id, periodo_id from documento_linhas order by id desc limit 1").ItemArray);
                Assert.Contains(Impressos(antes), t => t.Contains("Menu do dia"));

                // Uma classe que regista o menu prato a prato leva os componentes escolhidos em linhas suas.
                Db.Execute("insert into menus_registo_consumo_prato (utilizador_classe_id) values (1)");
                // The card is read again because the confirmed sale ended with no session open.
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(500);
                frmMain.PanelDesktop.SelectPage(new Page(Page.Tipos.MenuEmentas));
                Esperar(300);
                Premir(frmMain.PanelDesktop, "Frango assado");
                Premir(frmMain.PanelDesktop, "Sumo de laranja");
                Premir(frmMain.PanelDesktop, "Adicionar");
                // Totals are formatted with the invariant culture, so the comparison does not
                // depend on the decimal separator. The juice now has its own 1.08 line beside the
                // 3.00 menu.
                Assert.Equal(new[] { "Menu do dia 3.00", "Sumo de laranja 1.08" }, frmMain.Session.Lines.Select(l => l.Produto.Descricao + " " + l.Total.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        /// <summary>Nas opções, Consumo: escolhe os componentes do menu marcado e confirma.</summary>
        private static void Consumir(frmMain f, params string[] escolhas)
        {
            // The handlers are nested and registered before Opções is pressed. The options handler
            // arms the consumption handler and then presses Consumo. After the choices and
            // mioBotao1 are pressed, the options form is closed.
            Ecra.AoAbrir<frmOpcoes>(o =>
            {
                Ecra.AoAbrir<frmConsumoMenu>(c =>
                {
                    foreach (string e in escolhas) Premir(c, e);
                    Ecra.Premir(c, "mioBotao1");
                    o.Close();
                });
                Premir(o, "Consumo");
            });
            Premir(f, "Opções");
            Esperar(500);
        }

        private static string[] LinhasDoUltimo()
        {
            // Formats each line as descricao;total;menu_agenda_id using the invariant culture. A
            // null menu id becomes an empty string, hence the trailing semicolon in the expected
            // values.
            return Db.Query("select descricao, total, menu_agenda_id from documento_linhas where documento_id = (select max(id) from documentos) order by id")
                .Rows.Cast<System.Data.DataRow>().Select(r => string.Join(";", r.ItemArray.Select(x => Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
        }

        [Fact]
        public void MenuMarcadoConsumidoEOExtraFacturado()
        {
            Modos modo = PrepararMenu();
            using (frmMain f = Mostrar(new frmMain(modo), "A1001"))
            {
                Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
                Utilizador ana = frmMain.Utilizador;
                // Books one meal per menu agenda row for the customer. It runs again later so the
                // second consumption also has a booking.
                string marcar = "insert into refeicoes (utilizador_id, produto_id, periodo_id, data_refeicao) select @p0, m.produto_id, a.periodo_id, a.data from menus_agenda a join menus m on m.id = a.menu_id";
                object menu = Db.Scalar("select id from menus_agenda");
                Db.Execute(marcar, ana.ID);
                decimal saldo = Saldo(ana);
                Directory.CreateDirectory(QuabeLor.Print.Status.StatusPrinter.Pasta);
                string[] antes = Directory.GetFiles(QuabeLor.Print.Status.StatusPrinter.Pasta);

                // Sem extras o menu marcado é consumido numa factura a zero.
                Consumir(f, "Frango assado", "Sumo de laranja");
                // count(consumida) counts only non-null values, so 1 means one booking marked
                // consumed.
                Assert.Equal(1L, Db.Scalar("select count(consumida) from refeicoes"));
                Assert.Equal(saldo, Saldo(ana));
                // Take(2) compares only the menu line and the dish line, both at zero.
                Assert.Equal(new[] { "Menu do dia;0.00;" + menu, "Frango assado;0.00;" }, LinhasDoUltimo().Take(2));
                Assert.Equal("RM2026", Db.Scalar("select s.codigo from documentos d join series s on s.id = d.serie_id order by d.id desc limit 1"));

                // Os alunos passam a registar o menu prato a prato: fora o prato, o que escolhem é vendido.
                Db.Execute("insert into menus_registo_consumo_prato (utilizador_classe_id) values (1)");
                Db.Execute(marcar, ana.ID);
                Consumir(f, "Frango assado", "Sumo de laranja");
                Assert.Equal(2L, Db.Scalar("select count(consumida) from refeicoes"));
                // With per-course registration, the dish stays free and the juice is sold at 1.08,
                // leaving exactly two lines.
                Assert.Equal(saldo - 1.08m, Saldo(ana));
                Assert.Equal(new[] { "Sumo de laranja;1.08;" + menu, "Frango assado;0.00;" }, LinhasDoUltimo());
                Assert.Contains(Impressos(antes), t => t.Contains("Sumo de laranja") && t.Contains("Frango assado"));
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
