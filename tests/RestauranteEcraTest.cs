/*
 * Drives the main form in restaurant mode. Mesa opens a table by its room and number, Premir adds
 * a product by its button text, and Facturar answers the invoicing dialogs with a given split and
 * a cash payment. The test first keeps table 3 open through the consultation, which prints the
 * bill without writing a document. It then pays one coffee alone and finally the rest, after which
 * no open table remains.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Restaurantes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.VendasSuspensas;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// O restaurante pelo ecrã principal: a mesa escolhida na sala recebe os produtos, a consulta de
    /// mesa imprime a conta e guarda a mesa, e a factura dividida factura parte e deixa o resto na
    /// mesa até a última parte a libertar.
    /// </summary>
    public class RestauranteEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>The cost centre when the terminal asks for one, then the room's button and the table.</summary>
        private static void Mesa(RestauranteSala sala, int numero)
        {
            // When a visible Direcção button is shown, that cost centre is picked first; otherwise
            // the step is skipped.
            Button centro = Todos(frmMain.PanelDesktop).OfType<Button>().FirstOrDefault(b => b.Visible && b.Text == "Direcção");
            if (centro != null) centro.PerformClick();
            Esperar(300);
            // The room button is matched by the room's TextoBotao. The table button is matched by
            // Sigla followed by the number, so a Sigla of M with table 3 gives M3.
            Todos(frmMain.fmain).OfType<MioBotaoPOS>().First(b => b.Text == sala.TextoBotao).PerformClick();
            Esperar(300);
            Todos(frmMain.PanelDesktop).OfType<Button>().First(b => b.Visible && b.Text == sala.Sigla + numero).PerformClick();
            Esperar(300);
        }

        private static void Premir(string texto)
        {
            Todos(frmMain.fmain).OfType<Button>().First(b => b.Visible && b.Text == texto).PerformClick();
            Esperar(100);
        }

        /// <summary>Na factura dividida passa para a direita (Tag "Right" ou "AllRight") a linha do produto, e confirma.</summary>
        private static void Dividir(frmFacturaDividida d, string tag, params string[] produtos)
        {
            // The source grid is the gridx inside the dialog's first PanelGridFactura.
            gridx origem = Todos(Todos(d).OfType<PanelGridFactura>().First()).OfType<gridx>().First();
            foreach (string p in produtos)
            {
                // The row is chosen by the description in its first cell; with duplicates, the
                // first match is taken.
                origem.SelectedRowIndex = origem.Rows.Cast<DataGridViewRow>().First(r => ((PosSessionProdutc)r.Cells[0].Value).Descricao == p).Index;
                // Clicks the button whose Tag equals tag, once per product.
                Todos(d).OfType<MioBotao>().First(b => b.Tag as string == tag).PerformClick();
            }
            Todos(d).OfType<MioBotao>().First(b => b.Tag as string == "OK").PerformClick();
        }

        private static void Facturar(Action<frmFacturaDividida> dividir)
        {
            Ecra.AoAbrir<frmFacturarRestaurante>(r =>
            {
                // The split and payment handlers are registered inside the invoicing form's
                // handler, before btFacturar brings them up. The payment picked is Numerário.
                Ecra.AoAbrir(dividir);
                Ecra.AoAbrir<frmModosPagamento>(m => Todos(m).OfType<Button>().First(b => b.Text == "Numerário").PerformClick());
                Ecra.Premir(r, "btFacturar");
            });
            // Ending the table's session is what brings up frmFacturarRestaurante.
            frmMain.SessionOk();
            Esperar(800);
        }

        [Fact]
        public void MesaGuardadaNaConsultaEFacturadaAosBocados()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.Restaurante)), null))
            {
                Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
                RestauranteSala sala = RestauranteSalaList.GetByPosto(Db, Sige3AppBase.Info.Computer)[0];
                // Prints land as files in this folder; the files already there are kept so that
                // only new prints are read.
                string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
                Directory.CreateDirectory(pasta);
                string[] antes = Directory.GetFiles(pasta);

                Mesa(sala, 3);
                // Opening a table puts the session in the suspended-sale building mode.
                Assert.Equal(PosSession.Modes.ConstrucaoVendaSuspensa, frmMain.Session.Mode);
                // Reading the card attaches its owner to the table.
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(500);
                Premir("Café");
                Premir("Café");
                Premir("Sanduíche mista");
                // The document count is taken before the consultation, to show that it writes
                // none.
                int docs = Convert.ToInt32(Db.Scalar("select count(*) from documentos"));
                Ecra.AoAbrir<frmFacturarRestaurante>(r => Ecra.Premir(r, "btConsulta"));
                frmMain.SessionOk();
                Esperar(500);
                Assert.Null(frmMain.Session);
                VendaSuspensa mesa = VendaSuspensaList.GetActivaByNumero(sala.ID, 3);
                // Two coffees at 0.70 and the sandwich total 3.20, which puts the sandwich at 3.20
                // − 1.40 = 1.80.
                Assert.Equal(3.20m, mesa.Total);
                // The table records user id 2, the owner of the card read.
                Assert.Equal(2, mesa.refUtilizador);
                Assert.Contains(Directory.GetFiles(pasta).Except(antes).Select(File.ReadAllText), t => t.Contains("Consulta de mesa 3") && t.Contains("Sanduíche mista") && t.Contains("Cliente: Ana"));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from documentos")) - docs);

                // Uma das duas bicas paga à parte; a outra e a sanduíche ficam na mesa.
                Mesa(sala, 3);
                // Reopened, the table has two lines: two coffees and one sandwich.
                Assert.Equal(new[] { 2.0, 1.0 }, frmMain.Session.Lines.Select(l => l.Quant));
                // One coffee is moved right and billed as 1 × 0.70 in cash (NU), which leaves 3.20
                // − 0.70 = 2.50 on the table.
                Facturar(d => Dividir(d, "Right", "Café"));
                Assert.Null(frmMain.Session);
                Assert.Equal(new object[] { 1.000m, 0.70m }, Db.QueryRow("select quantidade, total from documento_linhas order by id desc limit 1").ItemArray);
                Assert.Equal("NU", Db.Scalar("select modo from documento_pagamentos order by id desc limit 1"));
                Assert.Equal(2.50m, VendaSuspensaList.GetActivaByNumero(sala.ID, 3).Total);

                Mesa(sala, 3);
                // AllRight on both products bills all that is left, 0.70 + 1.80 = 2.50, after
                // which no table stays open.
                Facturar(d => Dividir(d, "AllRight", "Café", "Sanduíche mista"));
                Assert.Equal(2.50m, Db.Scalar("select sum(total) from documento_linhas where documento_id = (select max(id) from documentos)"));
                Assert.Empty(VendaSuspensaList.GetAllActiva());
                f.Hide();
            }
        }
    }
}
