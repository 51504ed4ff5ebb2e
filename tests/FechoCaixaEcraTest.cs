/*
 * Integration tests for the till close screen, reached from the main form. Each test walks the
 * modal chain Options, Fecho de caixa and then a sub-screen, using nested Conduzir calls. The
 * constructor puts the till into a known state: any open session is closed, the float is set to 50
 * and 30 of sales are added, so the tests check figures derived from a balance of 80. Results are
 * read from fechos_caixa rows, from the till balance, and from new files in the status printer
 * folder compared against a list taken before the action. Dispose tears down the main form and
 * then lets the base class rethrow any failure caught inside a driven modal form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;
using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// The till from the main form (restaurant layout): Options, then Fecho de caixa, then the
    /// withdrawal above the float, and the close with the coins and notes counted.
    /// </summary>
    public class FechoCaixaEcraTest : JanelasConduzidas
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }
        private frmMain _main;
        private Plano _caixa;

        public FechoCaixaEcraTest()
        {
            BaseDados.Ligar();
            // The same operator object is passed explicitly to the close and opening calls below.
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Parametros.Set(Db, "ModoInicial", Modos.Restaurante);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            _main = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            _main.Show();
            Esperar(500);
            _caixa = MioApplication.SIGE.Params.Caixa;
            // A session left open by an earlier run is closed first, so the opening below starts a
            // fresh one. The call must report Ok or the fixture fails.
            if (_caixa.IsInCaixaAberta())
                Assert.True(FechoCaixa.Executa(true, _caixa, 0, _caixa.Saldo, Sige3AppBase.Now, Sige3AppBase.Info.Operator, null, false, "", null).Ok);
            // Adds 50 minus the current balance as a movement, bringing the balance to 50 whatever
            // was left before. For example, a balance of 12.30 gets a movement of 37.70.
            Db.Execute("insert into movimentos_plano (plano_id, valor, descricao) values (@p0, @p1, 'Fundo')", _caixa.ID, 50m - _caixa.Saldo);
            // The opening only runs when the till is not already open, because || short-circuits.
            Assert.True(_caixa.IsInCaixaAberta() || FechoCaixa.ExecutaAbertura(true, _caixa, Sige3AppBase.Now, Sige3AppBase.Info.Operator, 0).Ok);
            // These 30 of sales on top of the 50 float give a balance of 80. The levantamento of
            // 30, the counted close of 80 and the voucher payment (75 = 80 − 5) are all reckoned
            // from it.
            Db.Execute("insert into movimentos_plano (plano_id, valor, descricao) values (@p0, 30, 'Vendas')", _caixa.ID);
        }

        /// <summary>
        /// Permission action key for voucher payment. The permission test deletes it and puts it
        /// back.
        /// </summary>
        private const string PagarVales = "ComprasVendasCarregamentos.Documentos.POSReturnVale";

        /// <summary>
        /// Cancels any open sale session and disposes the main form before base.Dispose.
        /// base.Dispose throws if a driven form recorded an error, so the form is gone even when
        /// the test fails that way.
        /// </summary>
        public override void Dispose()
        {
            frmMain.SessionCancel();
            _main.Hide();
            _main.Dispose();
            base.Dispose();
        }



        /// <summary>
        /// Fails with the button's text as the message when the button is disabled. First throws if
        /// no button carries that text. PerformClick on a button that opens a modal form only
        /// returns once that form closes.
        /// </summary>
        private static void Premir(Control c, string texto)
        {
            Button b = Todos(c).OfType<Button>().First(x => x.Text == texto);
            Assert.True(b.Enabled, texto);
            b.PerformClick();
        }

        /// <summary>Options on the right-side panel, Fecho de caixa, then the till screen driven by accao.</summary>
        private void NoEcraDaCaixa(Action<Form> accao)
        {
            // Each driver is registered before the click that opens its form, because that click
            // blocks while the form is shown. The Options driver is armed here, and the Opcoes
            // click comes last, at the end of the method.
            Conduzir(opcoes =>
            {
                // This driver is registered inside the Options driver, so its snapshot of modal
                // forms already includes Options. It therefore waits for the till screen opened
                // next.
                Conduzir(fc =>
                {
                    accao(fc);
                    // accao may close the till screen itself. Fechar is pressed only if the screen
                    // is still showing, so Premir never searches a closed form.
                    if (fc.Visible)
                        Premir(fc, MioResources.Fechar);
                });
                Premir(opcoes, MioResources.Fecho_de_caixa);
                // Runs once the till screen has closed, because the Fecho de caixa click above
                // blocks until then.
                Premir(opcoes, MioResources.Fechar);
            });
            Premir(_main, MioResources.Opcoes);
        }

        /// <summary>
        /// Print jobs appear as files in the status printer folder. Tests diff the list before and
        /// after an action to find the new ones, and a missing folder counts as no files.
        /// </summary>
        private static string[] Impressoes()
        {
            string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
            return Directory.Exists(pasta) ? Directory.GetFiles(pasta) : new string[0];
        }

        [Fact]
        public void LevantamentoTiraOQueExcedeOFundoEImprimeOTalao()
        {
            Parametros.Set(Db, "FechoCaixaAutomatico", true);
            string[] antes = Impressoes();
            NoEcraDaCaixa(fc => Premir(fc, MioResources.Levantamento));
            // With FechoCaixaAutomatico on, the withdrawal takes the 30 above the float of 50. It
            // is recorded as the fechos_caixa row of tipo 1.
            Assert.Equal(30m, Convert.ToDecimal(Db.Scalar("select valor from fechos_caixa where plano_id = @p0 and tipo = 1", _caixa.ID)));
            Assert.Equal(50m, _caixa.Saldo);
            Assert.NotEmpty(Impressoes().Except(antes));
        }

        [Fact]
        public void ExtratoAcabaNoSaldoDaCaixaComAberturaELevantamento()
        {
            Parametros.Set(Db, "FechoCaixaAutomatico", true);
            string fim = null;
            NoEcraDaCaixa(fc =>
            {
                Premir(fc, MioResources.Levantamento);
                // Armed inside the till-screen driver before Ver_extrato is pressed. Its snapshot
                // includes the till screen, so it picks up the statement that opens next.
                Conduzir(ext =>
                {
                    DataGridView g = Todos(ext).OfType<DataGridView>().First();
                    // The last cell of the last row is read as a string. It is compared with the
                    // balance formatted N2 in the current culture.
                    fim = (string)g[g.ColumnCount - 1, g.RowCount - 1].Value;
                    Premir(ext, MioResources.Fechar);
                });
                Premir(fc, MioResources.Ver_extrato);
            });
            Assert.Equal(_caixa.Saldo.ToString("N2"), fim);
        }

        [Fact]
        public void ListagemDeVendasSomaOsTotaisDosDocumentos()
        {
            // The sale below runs through a PosSession directly: a 1.10 product paid with 2 in
            // cash. Closing the session must return Ok.
            Parametros.Set(Db, "ModoInicial", Modos.POS);
            PosSession s = new PosSession(PosSession.Modes.Venda);
            s.AddProduct(Produto.GetByID(Db, Db.Insert("insert into produtos (nome, preco, iva) values ('Queijada', 1.10, 23) returning id")), null);
            s.DocumentoPagamento = new DocumentoPagamento(Db) { Modo = ModoPagamento.GetByTipo(Db, ModoPagamentoTipos.Dinheiro), ValorEntregue = 2 };
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.OkVD, true).Result);
            string[] antes = Impressoes();
            NoEcraDaCaixa(fc =>
            {
                Conduzir(l =>
                {
                    Todos(l).OfType<DataGridView>().First().Rows[0].Selected = true;
                    Premir(l, CalteviaResources.Imprimir);
                    Premir(l, CalteviaResources.Fechar);
                });
                Premir(fc, MioResources.Listagem_vendas);
            });
            // The listing ends with the total with VAT.
            Assert.Contains(1.10.ToString("N2"), File.ReadAllLines(Impressoes().Except(antes).Single()).Last(x => x.Trim() != ""));
        }

        [Fact]
        public void FechoComNumerarioContadoDeixaOFundoEscolhido()
        {
            // With FechoCaixaIdentificar on, the close passes through a question, the count of
            // notes and coins, the choice of float, a done screen and a print prompt. The Conduzir
            // calls nest in that order, each armed before the button that opens its form.
            Parametros.Set(Db, "FechoCaixaIdentificar", true);
            string[] antes = Impressoes();
            NoEcraDaCaixa(fc =>
            {
                Conduzir(pergunta =>
                {
                    Conduzir(contagem =>
                    {
                        Conduzir(fundo =>
                        {
                            Conduzir(feito =>
                            {
                                Conduzir(imprimir => Premir(imprimir, MioResources.Sim));
                                // The done screen's first button is clicked whatever its text. The
                                // print-prompt driver is armed just before that click.
                                Todos(feito).OfType<Button>().First().PerformClick();
                            });
                            // The float to keep is typed with a comma decimal separator.
                            Todos(fundo).OfType<TextBox>().First().Text = "20,50";
                            Premir(fundo, MioResources.Confirmar);
                        });
                        Assert.Contains(Todos(contagem).OfType<Label>(), l => l.Text == "20€");
                        // Four notes of 20 are typed into the box tagged 20, giving a count of 80
                        // that matches the balance.
                        Todos(contagem).OfType<TextBox>().First(t => (string)t.Tag == "20").Text = "4";
                        Premir(contagem, MioResources.Confirmar);
                    });
                    Premir(pergunta, MioResources.Sim);
                });
                Premir(fc, MioResources.FecharCaixa);
            });
            Assert.False(_caixa.IsInCaixaAberta());
            System.Data.DataRow r = Db.QueryRow("select id, contado, valor, saldo_final from fechos_caixa where plano_id = @p0 and tipo = 3", _caixa.ID);
            // The close counted 80 and withdrew 59.50 (80 − 20.50), leaving 20.50 as the final
            // balance.
            Assert.Equal(new[] { 80m, 59.50m, 20.50m }, new[] { (decimal)r["contado"], (decimal)r["valor"], (decimal)r["saldo_final"] });
            // One numerario row is expected, for the single denomination given a count.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from fechos_caixa_numerario where fecho_caixa_id = @p0", r["id"])));
            Assert.Equal(20.50m, _caixa.Saldo);
            Assert.NotEmpty(Impressoes().Except(antes));
        }

        /// <summary>Options, Pagamento vales: the voucher chosen is paid out from the till and the refund printed.</summary>
        [Fact]
        public void FechoSemCaixaDefinidaSoAvisa()
        {
            Parametros.Set(Db, "FechoCaixaAutomatico", false);
            Parametros.Set(Db, "CarregamentoSocial", true);
            // Deactivates the till plan so the close has no till to act on. The finally block
            // reactivates it and turns CarregamentoSocial off even when the driven close fails.
            Db.Execute("update planos set activo = false where id = @p0", _caixa.ID);
            bool avisou = false;
            try
            {
                NoEcraDaCaixa(fc =>
                {
                    Conduzir(m =>
                    {
                        avisou = Todos(m).OfType<Label>().Any(l => l.Text == MioResources.Nao_tem_caixa_definida);
                        // Cancel dismisses the warning, and the test then checks the till stayed
                        // open.
                        m.DialogResult = DialogResult.Cancel;
                    });
                    Premir(fc, MioResources.FecharCaixa);
                });
            }
            finally
            {
                Db.Execute("update planos set activo = true where id = @p0", _caixa.ID);
                Parametros.Set(Db, "CarregamentoSocial", false);
            }
            Assert.True(avisou);
            Assert.True(_caixa.IsInCaixaAberta());
        }

        [Fact]
        public void ValePagoDaCaixaPelasOpcoes()
        {
            // Inserts a voucher document of 5 on this terminal with one line of tipo 3. Paying it
            // out takes 5 from the balance of 80, leaving 75.
            int vale = Db.Insert("insert into documentos (numero, posto_id, total) values (1, @p0, 5) returning id", Sige3AppBase.Info.Computer.ID);
            Db.Execute("insert into documento_linhas (documento_id, ordem, descricao, preco, total, tipo) values (@p0, 1, 'Vale', 5, 5, 3)", vale);
            string[] antes = Impressoes();
            Conduzir(opcoes =>
            {
                Conduzir(vales =>
                {
                    // Armed before Anular_documento so it answers the confirmation question that
                    // follows.
                    Conduzir(pergunta => Premir(pergunta, MioResources.Sim));
                    DataGridView g = Todos(vales).OfType<DataGridView>().First();
                    // Puts the current cell on the first row before Anular_documento is pressed.
                    g.CurrentCell = g.Rows[0].Cells[1];
                    Premir(vales, MioResources.Anular_documento);
                });
                Premir(opcoes, MioResources.PagamentoVales);
                Premir(opcoes, MioResources.Fechar);
            });
            Premir(_main, MioResources.Opcoes);
            Assert.Equal(75m, _caixa.Saldo);
            Assert.NotEmpty(Impressoes().Except(antes));
        }

        /// <summary>The till screen's title strip is tall enough for its title (a label shorter than its text is left blank).</summary>
        [Fact]
        public void TituloDaPaginaCabeNaFaixa()
        {
            bool cabe = false;
            NoEcraDaCaixa(fc =>
            {
                // Finds the title label by its text, which equals the Opcoes resource.
                // PreferredHeight is the height WinForms needs to show that text.
                Label titulo = Todos(fc).OfType<Label>().First(l => l.Text == MioResources.Opcoes);
                cabe = titulo.Height >= titulo.PreferredHeight;
            });
            Assert.True(cabe);
        }

        /// <summary>Options without the grant of Pagamento vales: the button is off from the moment it shows.</summary>
        [Fact]
        public void PagamentoValesSemPermissaoNaoSePrime()
        {
            // Removes every group's grant for voucher payment. The finally block reinserts the
            // grant for group 1 only.
            Db.Execute("delete from grupo_permissoes where accao = @p0", PagarVales);
            bool activo = true;
            try
            {
                Conduzir(opcoes =>
                {
                    // Reads the MioBotao's Activo flag, not Enabled, as soon as Options opens.
                    activo = Todos(opcoes).OfType<QuabeLor.Forms.Common.MioBotao>().First(x => x.Text == MioResources.PagamentoVales).Activo;
                    Premir(opcoes, MioResources.Fechar);
                });
                Premir(_main, MioResources.Opcoes);
            }
            finally
            {
                Db.Execute("insert into grupo_permissoes (grupo_id, accao) values (1, @p0)", PagarVales);
            }
            Assert.False(activo);
        }

        /// <summary>Pagamento vales with the till below the voucher: Anular documento is off from the moment the list opens.</summary>
        [Fact]
        public void ValeAcimaDoSaldoDaCaixaNaoSePagaAoAbrir()
        {
            // A movement of −76.50 drops the balance from 80 to 3.50, below the voucher of 5
            // inserted next.
            Db.Execute("insert into movimentos_plano (plano_id, valor, descricao) values (@p0, -76.50, 'Vendas')", _caixa.ID);
            int vale = Db.Insert("insert into documentos (numero, posto_id, total) values (2, @p0, 5) returning id", Sige3AppBase.Info.Computer.ID);
            Db.Execute("insert into documento_linhas (documento_id, ordem, descricao, preco, total, tipo) values (@p0, 1, 'Vale', 5, 5, 3)", vale);
            bool activo = true;
            Conduzir(opcoes =>
            {
                Conduzir(vales =>
                {
                    // Read as soon as the list opens, before any row is chosen.
                    activo = Todos(vales).OfType<Button>().First(x => x.Text == MioResources.Anular_documento).Enabled;
                    Premir(vales, MioResources.Fechar);
                });
                Premir(opcoes, MioResources.PagamentoVales);
                Premir(opcoes, MioResources.Fechar);
            });
            Premir(_main, MioResources.Opcoes);
            Assert.False(activo);
        }
    }
}
