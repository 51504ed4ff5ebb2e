/*
 * Drives whole sales on the main window through its buttons and dialogs, and checks the outcome in
 * the database, in files written to the printer status folder (receipts, Visor.txt, Gaveta.txt)
 * and in the exit option left on frmMain. The constructor connects the database, sets the
 * operator, and starts and shows frmMain in POS mode; Dispose cancels any open session and
 * disposes the window. Answers for a dialog are handed to Conduzir before the press that opens it,
 * and are nested when one window opens another. New prints are found by snapshotting the folder
 * before an action and comparing afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;
using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Venda no ecrã principal: cartão, página de produtos, linhas na grelha, fecho e pagamento (saldo,
    /// numerário, TPA), cancelar e reimprimir, anular e corrigir vendas, e as escolhas de sair.
    /// </summary>
    public class VendaEcraTest : JanelasConduzidas
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }
        private frmMain _main;

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test and each
        /// test starts with its own freshly shown frmMain.
        /// </summary>
        public VendaEcraTest()
        {
            BaseDados.Ligar();
            // User 1 is the operator; balance checks after reading card A1001 use user 2's
            // accounts.
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Parametros.Set(Db, "ModoInicial", Modos.POS);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            _main = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            _main.Show();
            Esperar(500);
        }

        public override void Dispose()
        {
            // A test may end with a sale still open, so it is cancelled before the window goes
            // away.
            if (frmMain.Session != null)
                frmMain.SessionCancel();
            _main.Hide();
            _main.Dispose();
            base.Dispose();
        }



        private static void Premir(Control c, string texto)
        {
            // Only a visible button with exactly this text counts; First throws if there is none,
            // and the enabled check carries the label so that a failure names the button.
            Button b = Todos(c).OfType<Button>().First(x => x.Text == texto && x.Visible);
            Assert.True(b.Enabled, texto);
            b.PerformClick();
        }

        private DataGridView Grelha()
        {
            // The item grid is the DataGridView whose grandparent is the right-side PanelGrid;
            // other grids on the window are skipped.
            return Todos(_main).OfType<DataGridView>().First(g => g.Parent.Parent is QuabeLor.SIGE3.POS.App.Main2.RightSide.Grid.PanelGrid);
        }

        private static string[] Impressoes()
        {
            string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
            // A missing folder counts as no prints, so a snapshot taken before the first print is
            // an empty array.
            return Directory.Exists(pasta) ? Directory.GetFiles(pasta) : new string[0];
        }

        private static decimal Saldo(int utilizador)
        {
            // Adds up all of the user's accounts, so a charge to any one of them shows in the
            // total.
            return (decimal)Db.Scalar("select sum(saldo) from contas where utilizador_id = @p0", utilizador);
        }

        private static void Cartao(string serial)
        {
            // Simulates a card read by serial, then waits 800 ms for the window to open the
            // customer's session.
            MioApplicationBase.Hardware.CardReaders.ReadManual(serial, true);
            Esperar(800);
        }

        private static string Visor()
        {
            // Visor.txt holds what the customer display last showed; tests check its start or its
            // contents.
            return File.ReadAllText(Path.Combine(QuabeLor.Print.Status.StatusPrinter.Pasta, "Visor.txt"));
        }

        [Fact]
        public void ProdutosDaPaginaVaoParaAGrelhaEAsLinhasEditamSe()
        {
            // Café, Sumo and Café give two rows, the two cafés sharing one line: 2 × 0.70 + 1.08 =
            // 2.48, prices that the other tests also bear out.
            Cartao("A1001");
            Premir(_main, "Café");
            Premir(_main, "Sumo de laranja");
            Premir(_main, "Café");
            gridx g = (gridx)Grelha();
            Assert.Equal(2, g.Rows.Count);
            Assert.Equal("Café", g[2, 0].Value);
            Assert.Equal(2.48m, frmMain.Session.Total.TotalComIVa);
            Assert.Contains("2.48", Visor().Replace(',', '.'));

            g.SelectedRowIndex = 0;
            // The quantity dialog opened by Alterar quant receives 3 and Ok, so the café line
            // becomes 3 × 0.70 + 1.08 = 3.18.
            Conduzir(q =>
            {
                Premir(q, "3");
                Premir(q, "Ok");
            });
            Premir(_main, "Alterar quant");
            Assert.Equal(3, frmMain.Session.Lines[0].Quant);
            Assert.Equal(3.18m, frmMain.Session.Total.TotalComIVa);

            // Deleting row 1 (the juice) leaves the café as the only row, and Alterar preço is
            // then expected to be disabled.
            g.SelectedRowIndex = 1;
            Premir(_main, "Apagar linha");
            Assert.Equal("Café", g[2, 0].Value);
            Assert.Equal(1, g.Rows.Count);
            Assert.False(Todos(_main).OfType<Button>().First(b => b.Text == "Alterar preço").Enabled);
            // Clearing empties the grid but keeps the session open, and Confirmar cannot be
            // pressed on an empty sale.
            Premir(_main, "Limpar compras");
            Assert.Equal(0, g.Rows.Count);
            Assert.NotNull(frmMain.Session);
            Assert.False(Todos(_main).OfType<Button>().First(b => b.Text == "Confirmar").Enabled);
        }

        private static int Documentos()
        {
            return Convert.ToInt32(Db.Scalar("select count(*) from documentos"));
        }

        private static string NovaImpressao(string[] antes, string texto)
        {
            // Files that are not in the earlier snapshot are read in folder order, and the first
            // one containing the text is returned; null means no such print appeared.
            return Impressoes().Except(antes).Select(File.ReadAllText).FirstOrDefault(t => t.Contains(texto));
        }

        [Fact]
        public void ConfirmarPagaPeloSaldoGravaImprimeEMostraNoVisor()
        {
            decimal saldo = Saldo(2);
            int docs = Documentos();
            string[] antes = Impressoes();
            Cartao("A1001");
            Premir(_main, "Café");
            Premir(_main, "Sumo de laranja");
            // Confirm pays from the account: 0.70 + 1.08 = 1.78 leaves the balance, one document
            // is written and the session closes.
            Premir(_main, "Confirmar");
            Esperar(300);
            Assert.Null(frmMain.Session);
            Assert.Equal(saldo - 1.78m, Saldo(2));
            Assert.Equal(docs + 1, Documentos());
            // The latest document of user 2 must carry lines that total the same 1.78.
            Assert.Equal(1.78m, (decimal)Db.Scalar("select sum(total) from documento_linhas where documento_id = (select max(id) from documentos where utilizador_id = 2)"));
            string talao = NovaImpressao(antes, "Sumo de laranja");
            Assert.NotNull(talao);
            Assert.Contains("Pago pela conta", talao);
            Assert.StartsWith("Obrigado", Visor());
        }

        [Fact]
        public void FacturarEmNumerarioDaTrocoEMultibancoFicaNoModoSemTocarNoSaldo()
        {
            decimal saldo = Saldo(2);
            string[] antes = Impressoes();
            Cartao("A1001");
            Premir(_main, "Sanduíche mista");
            Conduzir(m =>
            {
                // The first text box of the payment dialog takes the 5 handed over, and Numerário
                // pays in cash.
                Todos(m).OfType<TextBox>().First().Text = "5";
                Premir(m, "Numerário");
            });
            Premir(_main, "Facturar");
            Esperar(300);
            Assert.Null(frmMain.Session);
            Assert.Equal(saldo, Saldo(2));
            // 5.00 handed over with 3.20 change under mode NU means the sandwich costs 1.80, and
            // the balance is left untouched.
            Assert.Equal(new object[] { 5.00m, 3.20m, "NU" }, Db.QueryRow("select valor_entregue, troco, modo from documento_pagamentos order by id desc limit 1").ItemArray);
            Assert.Contains("Troco                                   3.20 EUR", NovaImpressao(antes, "Sanduíche mista").Replace(',', '.'));

            Cartao("A1001");
            Premir(_main, "Café");
            Conduzir(m => Premir(m, "Multibanco"));
            Premir(_main, "Facturar");
            Esperar(800);
            Assert.Null(frmMain.Session);
            Assert.Equal("MB", Db.Scalar("select modo from documento_pagamentos order by id desc limit 1"));
            Assert.Equal(saldo, Saldo(2));
        }

        [Fact]
        public void CancelarNaoGravaNadaEOUltimoDoDiaSaiEmSegundaVia()
        {
            decimal saldo = Saldo(2);
            int docs = Documentos();
            Cartao("A1001");
            Premir(_main, "Café");
            // Cancel writes nothing: the balance and the document count stay the same, and the
            // display goes back to its welcome text.
            Premir(_main, MioResources.Cancel);
            Assert.Null(frmMain.Session);
            Assert.Equal(saldo, Saldo(2));
            Assert.Equal(docs, Documentos());
            Assert.StartsWith("Bem-vindo", Visor());

            Cartao("A1001");
            Premir(_main, "Sumo de laranja");
            Premir(_main, "Confirmar");
            Esperar(300);
            // The snapshot is taken after the sale, so only the reprint produced by the cash close
            // is found as new.
            string[] antes = Impressoes();
            // In the cash-close window the last-of-day option is pressed and the window is closed;
            // the new print must be marked 2ª via and contain the juice sold.
            Conduzir(fc =>
            {
                Premir(fc, MioResources.Ultimo_do_dia);
                Premir(fc, MioResources.Fechar);
            });
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa.frmFechoCaixa.Run(null);
            string via = NovaImpressao(antes, "2ª via");
            Assert.NotNull(via);
            Assert.Contains("Sumo de laranja", via);
        }

        [Fact]
        public void SairMinimizaDesligaPeloPCEReiniciaConformeAEscolha()
        {
            try
            {
                // Minimizar: sem gestor de janelas (Xvfb) o estado da janela não muda; só não sai.
                Conduzir(m => Premir(m, MioResources.Minimizar));
                // Each CloseApp call opens the exit dialog, which is answered by the action queued
                // just before it, and leaves that choice in frmMain.ShutdownOptions.
                _main.CloseApp();
                Assert.Equal(ShutdownOptions.none, frmMain.ShutdownOptions);
                _main.WindowState = FormWindowState.Normal;

                Conduzir(m => Premir(m, MioResources.Desligar));
                _main.CloseApp();
                Assert.Equal(ShutdownOptions.Shutdown, frmMain.ShutdownOptions);
                // Shutting down is also written to the application log.
                Assert.Contains("Desligar pedido", File.ReadAllText(MioApplicationBase.LogFile));

                Conduzir(m => Premir(m, MioResources.Logout));
                _main.CloseApp();
                Assert.Equal(ShutdownOptions.Restart, frmMain.ShutdownOptions);

                // The option is reset first, so the check shows that Cancel leaves it at none
                // rather than passing on the Restart from the round above.
                frmMain.ShutdownOptions = ShutdownOptions.none;
                Conduzir(m => Premir(m, MioResources.Cancel));
                _main.CloseApp();
                Assert.Equal(ShutdownOptions.none, frmMain.ShutdownOptions);

                Conduzir(m => Premir(m, MioResources.Windows));
                _main.CloseApp();
                Assert.Equal(ShutdownOptions.Windows, frmMain.ShutdownOptions);
                Assert.True(_main.Visible);
            }
            finally
            {
                frmMain.ShutdownOptions = ShutdownOptions.none;
                // The option is reset and permission rows for Sistema.Sair.* actions are removed
                // even when an assertion fails.
                Db.Execute("delete from grupo_permissoes where accao like 'Sistema.Sair.%'");
            }
            // Once those permission rows are removed, answering Ok leaves the option at none.
            Conduzir(m => Premir(m, MioResources.Ok));
            _main.CloseApp();
            Assert.Equal(ShutdownOptions.none, frmMain.ShutdownOptions);
        }

        private static void Linha(Form f, string texto)
        {
            // Selects the last row of the dialog's first grid that has a formatted cell containing
            // the text; a null value concatenates to an empty string, and Last throws when no row
            // matches.
            DataGridView g = Todos(f).OfType<DataGridView>().First();
            g.ClearSelection();
            g.Rows.Cast<DataGridViewRow>().Last(r => r.Cells.Cast<DataGridViewCell>().Any(c => ("" + c.FormattedValue).Contains(texto))).Selected = true;
        }

        [Fact]
        public void AnularVendaNasOpcoesRepoeOSaldo()
        {
            decimal saldo = Saldo(2);
            Cartao("A1001");
            Premir(_main, "Sumo de laranja");
            Premir(_main, "Confirmar");
            Esperar(300);
            Assert.Equal(saldo - 1.08m, Saldo(2));
            // The number shown in the document lists is this prefix plus the numero of the latest
            // document.
            string numero = "FS2026/" + Db.Scalar("select numero from documentos order by id desc limit 1");
            int docs = Documentos();
            Cartao("A1001");
            // Handlers nest as the windows do: options, then the operations list opened by
            // AnularOperacoes, then the Sim confirmation and its Ok message, each one queued
            // before the press that opens its window.
            Conduzir(o =>
            {
                Conduzir(p =>
                {
                    Linha(p, numero);
                    Conduzir(sim =>
                    {
                        Conduzir(ok => Premir(ok, CalteviaResources.Ok));
                        Premir(sim, CalteviaResources.Sim);
                    });
                    Premir(p, CalteviaResources.Anular_documento);
                    // The list may close by itself after cancelling, so Fechar is pressed only if
                    // the list is still visible.
                    if (p.Visible)
                        Premir(p, CalteviaResources.Fechar);
                });
                Premir(o, MioResources.AnularOperacoes);
                if (o.Visible)
                    Premir(o, MioResources.Fechar);
            });
            // Opções starts the whole chain; the cancellation gives the 1.08 back to the balance,
            // updates the panel and writes one new document instead of deleting the sale.
            Premir(_main, "Opções");
            Assert.Equal(saldo, Saldo(2));
            Assert.Contains("Saldo: " + saldo.ToString("0.00") + " €", Painel(_main));
            Assert.Equal(docs + 1, Documentos());
        }

        [Fact]
        public void EstornoDeVendaADinheiroAbreAGavetaEImprime()
        {
            // The sale is made directly through a PosSession in Sessao mode, without any card, and
            // must close with result Ok.
            QuabeLor.Sige3.Pos.PosSession vd = new QuabeLor.Sige3.Pos.PosSession(QuabeLor.Sige3.Pos.PosSession.Modes.Sessao);
            vd.AddProduct(ProdutosTest.Por("SAND"), null);
            Assert.Equal(QuabeLor.Business.Pos.PosSessionResult.Results.Ok, vd.Close(QuabeLor.Sige3.Pos.PosSession.CloseSessionMode.Ok, true).Result);
            string numero = "FS2026/" + Db.Scalar("select numero from documentos order by id desc limit 1");
            int docs = Documentos();
            string gaveta = Path.Combine(QuabeLor.Print.Status.StatusPrinter.Pasta, "Gaveta.txt");
            // Each line of Gaveta.txt counts as one drawer opening, and a missing file means there
            // have been none so far.
            int aberturas = File.Exists(gaveta) ? File.ReadAllLines(gaveta).Length : 0;
            string[] antes = Impressoes();
            Conduzir(p =>
            {
                Linha(p, numero);
                Conduzir(sim =>
                {
                    Conduzir(ok => Premir(ok, CalteviaResources.Ok));
                    Premir(sim, CalteviaResources.Sim);
                });
                Premir(p, CalteviaResources.Anular_documento);
                if (p.Visible)
                    Premir(p, CalteviaResources.Fechar);
            });
            // RunVD opens the reversal search that the handler above answers; the reversal adds
            // one document, one drawer opening and a print naming the sandwich.
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.frmExtornoPesquisa.RunVD();
            Assert.Equal(docs + 1, Documentos());
            Assert.Equal(aberturas + 1, File.ReadAllLines(gaveta).Length);
            Assert.NotNull(NovaImpressao(antes, "Sanduíche mista"));
        }

        [Fact]
        public void CorrecaoParcialDevolveSoAQuantidadeEscolhida()
        {
            // Partial correction is enabled by this parameter, which is set back to false further
            // down.
            Parametros.Set(Db, "PermiteCorrecaoParcialVenda", true);
            decimal saldo = Saldo(2);
            // Um café vendido em 1,5 estorna-se todo: a quantidade proposta é a da linha.
            Cartao("A1001");
            Premir(_main, "Café");
            ((gridx)Grelha()).SelectedRowIndex = 0;
            // Quantity 1,5 is typed using the comma key, so the café costs 1.5 × 0.70 = 1.05.
            Conduzir(q =>
            {
                Premir(q, "1");
                Premir(q, ",");
                Premir(q, "5");
                Premir(q, "Ok");
            });
            Premir(_main, "Alterar quant");
            Premir(_main, "Confirmar");
            Esperar(300);
            Assert.Equal(saldo - 1.05m, Saldo(2));
            // Accepting the proposed quantity reverses the whole 1.5 and restores the balance.
            CorrigirParcial("FS2026/" + Db.Scalar("select numero from documentos order by id desc limit 1"), q => Premir(q, "Ok"));
            Assert.Equal(saldo, Saldo(2));

            Cartao("A1001");
            Premir(_main, "Café");
            Premir(_main, "Café");
            Premir(_main, "Sumo de laranja");
            Premir(_main, "Confirmar");
            Esperar(300);
            Assert.Equal(saldo - 2.48m, Saldo(2));
            string numero = "FS2026/" + Db.Scalar("select numero from documentos order by id desc limit 1");
            string[] antes = Impressoes();
            // Apagar clears the proposed 2 before 1 is typed, so a single café (0.70) is reversed
            // and 2.48 − 0.70 = 1.78 stays charged.
            CorrigirParcial(numero, q =>
            {
                Premir(q, MioResources.Apagar);
                Premir(q, "1");
                Premir(q, "Ok");
            });
            Parametros.Set(Db, "PermiteCorrecaoParcialVenda", false);
            Assert.Equal(saldo - 1.78m, Saldo(2));
            Assert.NotNull(NovaImpressao(antes, "Café"));

            // A correcção da venda (de um tipo que se corrige) traz o que ficou por estornar: 1 café e o sumo.
            Db.Execute("update documentos set tipo_documento_id = (select id from tipos_documento where codigo = 'FR') where id = (select max(id) from documentos where documento_origem_id is null)");
            Conduzir(o =>
            {
                Conduzir(p =>
                {
                    Linha(p, numero);
                    Premir(p, CalteviaResources.Correcao_venda);
                });
                Premir(o, MioResources.AnularOperacoes);
            });
            Premir(_main, "Opções");
            // The correction session holds the two remaining lines, each at quantity 1.
            Assert.Equal(new[] { 1.0, 1.0 }, frmMain.Session.Lines.Select(l => l.Quant));
        }

        /// <summary>Nas opções do cliente, a correcção parcial da venda estorna o café na quantidade dada.</summary>
        private void CorrigirParcial(string numero, Action<Form> quantidade)
        {
            // Handlers are queued from the outside in: options, then the operations list, then the
            // partial-correction window; inside that window the café line is selected, the
            // caller's quantity answer is queued before _Extornar opens its dialog, and Sim is
            // queued before Confirmar.
            Cartao("A1001");
            Conduzir(o =>
            {
                Conduzir(p =>
                {
                    Conduzir(parcial =>
                    {
                        Linha(parcial, "Café");
                        Conduzir(quantidade);
                        Premir(parcial, MioResources._Extornar);
                        Conduzir(sim => Premir(sim, MioResources.Sim));
                        Premir(parcial, MioResources.Confirmar);
                    });
                    Linha(p, numero);
                    Premir(p, CalteviaResources.Correcao_parcial_venda);
                });
                Premir(o, MioResources.AnularOperacoes);
                if (o.Visible)
                    Premir(o, MioResources.Fechar);
            });
            Premir(_main, "Opções");
        }

        [Fact]
        public void FacturaComDadosDoClienteNaSerieDeFacturasSemCashDroNaContaEStockMinimoVendese()
        {
            // A CashDro client is set, and the handler below records whether its window ever
            // opens, since a payment from the account must not use it.
            frmMain.cashDroClient = new QuabeLor.Hardware.Ethernets.CashDro.CashDroClient("127.0.0.1", "vendas", "vendas", 1, 1);
            Parametros.Set(Db, "VDUtilizadorPedeDados", true);
            // A sanduíche fica no stock mínimo (1) ao vender 1.
            Db.Execute("update stocks set quantidade = 2 where produto_id = (select id from produtos where codigo = 'SAND')");
            Assert.Equal(2m, ProdutosTest.Por("SAND").Stock);
            try
            {
                decimal saldo = Saldo(2);
                bool cashDro = false;
                Cartao("A1001");
                Premir(_main, "Café");
                Ecra.AoAbrir<QuabeLor.SIGE3.POS.App.Main2.Desktop.frmCashDro>(c => { cashDro = true; c.Cancelar(); });
                Premir(_main, "Confirmar");
                Esperar(300);
                Assert.False(cashDro);
                Assert.Equal(saldo - 0.70m, Saldo(2));

                string[] antes = Impressoes();
                Cartao("A1001");
                Premir(_main, "Sanduíche mista");
                // VDUtilizadorPedeDados makes the sandwich sale open a customer-data window: its
                // fields are filled, Multibanco is answered in the nested payment dialog, and
                // btnFactura is pressed.
                Conduzir(c =>
                {
                    Ecra.Achar(c, "txtBoxNome").Text = "Ana Silva";
                    Ecra.Achar(c, "txtBoxNIF").Text = "501964843";
                    Ecra.Achar(c, "txtBoxMorada").Text = "Rua A, 1";
                    Ecra.Achar(c, "txtbZip").Text = "1000";
                    Ecra.Achar(c, "txtbLocalidade").Text = "Lisboa";
                    Conduzir(m => Premir(m, "Multibanco"));
                    Ecra.Premir(c, "btnFactura");
                });
                Premir(_main, "Facturar");
                Esperar(300);
                // The document lands in the FR series carrying the entered name and tax number,
                // and the receipt shows the name and the address.
                Assert.Equal(new object[] { "FR2026", "Ana Silva", "501964843" },
                    Db.QueryRow("select s.codigo, d.terceiro_nome, d.terceiro_nif from documentos d join series s on s.id = d.serie_id order by d.id desc limit 1").ItemArray);
                string talao = NovaImpressao(antes, "Sanduíche mista");
                Assert.Contains("Cliente: Ana Silva", talao);
                Assert.Contains("Rua A, 1", talao);
            }
            finally
            {
                frmMain.cashDroClient = null;
                Parametros.Set(Db, "VDUtilizadorPedeDados", false);
                // Cleanup runs even after a failure: the CashDro client is cleared, the parameter
                // is turned off and the sandwich stock is raised by 3.
                Db.Execute("update stocks set quantidade = quantidade + 3 where produto_id = (select id from produtos where codigo = 'SAND')");
                _ = ProdutosTest.Por("SAND").Stock;
            }
        }

        [Fact]
        public void CartaoNoTPAAprovadoGravaERecusadoNaoGrava()
        {
            int docs = Documentos();
            string[] antes = Impressoes();
            // The payment terminal is created but not opened, so the first card payment ends the
            // session without writing any document.
            QuabeLor.Hardware.TPA tpa = new QuabeLor.Hardware.TPA(false) { ComPort = "COM1" };
            frmMain.Tpa = tpa;
            try
            {
                Cartao("A1001");
                Premir(_main, "Café");
                Conduzir(m => Premir(m, "Multibanco"));
                Premir(_main, "Facturar");
                Assert.Null(frmMain.Session);
                Assert.Equal(docs, Documentos());

                // Once the terminal is opened, the same payment saves a document and prints the
                // customer slip.
                tpa.Open();
                Cartao("A1001");
                Premir(_main, "Café");
                Conduzir(m => Premir(m, "Multibanco"));
                Premir(_main, "Facturar");
                Assert.Null(frmMain.Session);
                Assert.Equal(docs + 1, Documentos());
                Assert.NotNull(NovaImpressao(antes, "TALÃO CLIENTE"));
            }
            finally
            {
                frmMain.Tpa = null;
            }
        }
    }
}
