/*
 * Drives the real main POS form, clicking its buttons and simulating card reads, to check what
 * accompanies a sale besides its product lines. The static constructor adds the cost centres and
 * pages once for the class. Each test then opens a form through Abrir or Mostrar, reads a card
 * with Cartao, and answers the dialogs it expects by registering handlers with Ecra.AoAbrir before
 * the click that brings them up. Results are read from the static frmMain.Session and from
 * database rows, and several tests reset parameters they changed before hiding the form.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.Forms.Common;
using QuabeLor.Hardware;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.EcolherProdutoAdicionais;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// O que acompanha uma venda no ecrã principal: autorização da compra, centro de custo, hora e
    /// observações da encomenda, talão de despesa, produtos adicionais e entrega parcial.
    /// </summary>
    public class VendaExtrasEcraTest
    {
        /// <summary>
        /// The shared connection Sige3AppBase holds, used both for setup rows and for checking what
        /// the screens wrote.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>
        /// O posto tem dois centros de custo: Direcção (página Gabinete, com o sumo) e Loja (página Bar,
        /// com o menu do dia); o café é adicional (página Extras).
        /// </summary>
        static VendaExtrasEcraTest()
        {
            // A static constructor runs once for the class, before the first test, so these rows
            // exist for every test and are never inserted twice.
            BaseDados.Ligar();
            Db.Execute("insert into centros_custo (codigo, nome) values ('CC02', 'Loja')");
            // Moves the existing Bar page to the new Loja centre, while Gabinete is added under
            // CC01.
            Db.Execute("update pos_paginas set centro_custo_id = (select id from centros_custo where codigo = 'CC02') where nome = 'Bar'");
            Db.Execute("insert into pos_paginas (nome, ordem, centro_custo_id) values ('Gabinete', 2, (select id from centros_custo where codigo = 'CC01'))");
            Db.Execute("insert into pos_pagina_produtos (pagina_id, produto_id, posicao) values ((select id from pos_paginas where nome = 'Gabinete'), (select id from produtos where codigo = 'SUMO'), 1)");
            Db.Execute("insert into pos_pagina_produtos (pagina_id, produto_id, posicao) values ((select id from pos_paginas where nome = 'Bar'), (select id from produtos where codigo = 'MENU'), 4)");
            // Extras has no cost centre; it serves only as the page of add-on products set in the
            // add-on test.
            Db.Execute("insert into pos_paginas (nome, ordem) values ('Extras', 3)");
            Db.Execute("insert into pos_pagina_produtos (pagina_id, produto_id, posicao) values ((select id from pos_paginas where nome = 'Extras'), (select id from produtos where codigo = 'CAFE'), 1)");
        }

        private static void Premir(string texto)
        {
            // First throws when no visible button has exactly this text, so a hidden or renamed
            // button fails the test at the click instead of being skipped.
            Todos(frmMain.fmain).OfType<Button>().First(b => b.Visible && b.Text == texto).PerformClick();
            Esperar(200);
        }

        private static void Cartao(string serial)
        {
            // Feeds the serial to the card readers as a manual read, the same path a presented
            // card takes, then waits longer than a click does.
            MioApplicationBase.Hardware.CardReaders.ReadManual(serial, true);
            Esperar(500);
        }

        private static int Documentos()
        {
            // Comparing the count before and after a sale shows whether closing it wrote a
            // document.
            return Convert.ToInt32(Db.Scalar("select count(*) from documentos"));
        }

        private static string[] Botoes()
        {
            // Only visible buttons are included, so the result shows which pages and products the
            // chosen cost centre leaves on screen.
            return Todos(frmMain.fmain).OfType<Button>().Where(b => b.Visible).Select(b => b.Text).ToArray();
        }

        /// <summary>O ecrã com o centro de custo escolhido e a página aberta.</summary>
        private static frmMain Abrir(string centro, string pagina)
        {
            Preparar(Modos.POS);
            frmMain f = Mostrar(new frmMain(MioApplication.SIGE.POS.Params.ModoInicial), null);
            // The cost centre is chosen before the page, because the page buttons on offer depend
            // on the centre.
            Premir(centro);
            Premir(pagina);
            return f;
        }

        /// <summary>
        /// The buyer needs authorization, and the authorizer gets an extra card, A1009. The first
        /// attempt presents the buyer's own card in the authorization form, which must not count.
        /// </summary>
        [Fact]
        public void CompraDeQuemPrecisaDeAutorizacaoSoFechaComCartaoDeQuemAutoriza()
        {
            using (frmMain f = Abrir("Loja", "Bar"))
            {
                Db.Execute("update utilizadores set requer_autorizacao_compra = true where nome = 'Ana'");
                Db.Execute("update utilizadores set pode_autorizar_compra = true where nome = 'Bruno'");
                Db.Execute("insert into cartoes (numero, serial, utilizador_id, bloqueado, estado, validade) values ('1009', 'A1009', (select id from utilizadores where nome = 'Bruno'), false, 1, '2030-12-31')");
                Cartao("A1001");
                Utilizador ana = frmMain.Utilizador;
                decimal saldo = Saldo(ana);
                int docs = Documentos();

                // Sem autorização (o cartão da própria Ana não serve) a venda não é cobrada.
                Premir("Café");
                bool aberto = false;
                // The handler is registered before Confirmar, which brings up the authorization
                // form. It records whether the form was visible and closes it, so the sale is
                // dropped: no session, no new document and an unchanged balance.
                Ecra.AoAbrir<frmUtilizadorQueAutoriza>(a =>
                {
                    Cartao("A1001");
                    aberto = a.Visible;
                    a.Close();
                });
                Premir("Confirmar");
                Assert.True(aberto);
                Assert.Null(frmMain.Session);
                Assert.Equal(docs, Documentos());
                Assert.Equal(saldo, Saldo(ana));

                // Second attempt: the authorizer's card in the form lets the sale close, charging
                // 0.70 and recording the authorizer on the document.
                Cartao("A1001");
                Premir("Café");
                Ecra.AoAbrir<frmUtilizadorQueAutoriza>(a => Cartao("A1009"));
                Premir("Confirmar");
                Esperar(300);
                Assert.Null(frmMain.Session);
                Assert.Equal(docs + 1, Documentos());
                Assert.Equal(saldo - 0.70m, Saldo(ana));
                Assert.Equal("Bruno", Db.Scalar("select u.nome from documentos d join utilizadores u on u.id = d.autorizado_por_id order by d.id desc limit 1"));
                Db.Execute("update utilizadores set requer_autorizacao_compra = false");
                f.Hide();
            }
        }

        [Fact]
        public void CentroDeCustoEscolhidoDeixaSoAsSuasPaginas()
        {
            // Choosing Direcção leaves only its Gabinete page on screen; Bar and its products
            // belong to Loja and must not show.
            using (frmMain f = Abrir("Direcção", "Gabinete"))
            {
                Assert.Contains("Gabinete", Botoes());
                Assert.DoesNotContain("Bar", Botoes());
                Assert.DoesNotContain("Café", Botoes());
                Cartao("A1001");
                Premir("Sumo de laranja");
                // The session opened by the product click takes the chosen cost centre.
                Assert.Equal("Direcção", frmMain.Session.CentroCusto.Descricao);
                // Cancelling leaves no session open for the next test.
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void EncomendaTakeawayFicaComAHoraEAsObservacoesPedidasNoFecho()
        {
            // Registers this computer as a takeaway post and the juice as a takeaway product, and
            // turns on the request for observations when a sale closes.
            Db.Execute("insert into takeaway_postos (posto_id, nome) values (@p0, 'Balcão')", Sige3AppBase.Info.Computer.ID);
            Db.Execute("insert into takeaway_produtos (produto_id, tipo) select id, 2 from produtos where codigo = 'SUMO'");
            Parametros.Set(Db, "PedirObservacoes", true);
            using (frmMain f = Abrir("Loja", "Bebidas"))
            {
                Cartao("A1001");
                Premir("Sumo de laranja");
                // Nested handlers: the question is answered Sim, the hour form that follows gets
                // 13 and 45 before it closes, and the observations form then gets its text and its
                // mioBotao2 button is pressed.
                Ecra.AoAbrir<frmMensagem>(m =>
                {
                    Ecra.AoAbrir<frmHoraEncomenda>(h =>
                    {
                        MioTextBox[] t = Todos(h).OfType<MioTextBox>().ToArray();
                        t[0].Text = "13";
                        t[1].Text = "45";
                        h.Close();
                    });
                    Todos(m).OfType<Button>().First(b => b.Text == "Sim").PerformClick();
                });
                Ecra.AoAbrir<frmObservacoes>(o =>
                {
                    Todos(o).OfType<TextBox>().First().Text = "Sem gelo";
                    Ecra.Premir(o, "mioBotao2");
                });
                Premir("Confirmar");
                Esperar(300);
                Assert.Null(frmMain.Session);
                Assert.Equal("Sem gelo", Db.Scalar("select obs from documentos order by id desc limit 1"));
                // The takeaway order holds the buyer's name, the observation, and today at 13:45
                // built from the two typed fields.
                Assert.Equal(new object[] { "Ana", "Sem gelo", DateTime.Today.AddHours(13).AddMinutes(45) },
                    Db.QueryRow("select nome, observacoes, data_entrega from takeaway_encomendas").ItemArray);
                Parametros.Set(Db, "PedirObservacoes", false);
                // Removes the takeaway order and post rows so other tests do not see this computer
                // as a takeaway post.
                Db.Execute("delete from takeaway_encomendas; delete from takeaway_postos");
                // Sets the private static _TakeawayPostos field to null through reflection, after
                // its rows are deleted, since no public member reaches it.
                typeof(frmMain).GetField("_TakeawayPostos", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                f.Hide();
            }
        }

        [Fact]
        public void EntregaParcialPeloCodigoEntregaAsUnidadesMarcadas()
        {
            Preparar(Modos.Consulta);
            // A partial delivery of 3 units is created for the holder. The barcode is then D, the
            // delivery id and D; for example, id 12 gives D12D.
            int entrega = Db.Insert("insert into entregas_incrementais (utilizador_id) values ((select id from utilizadores where nome = 'Ana')) returning id");
            Db.Execute("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'CAFE'), 3, 0.70)", entrega);
            Parametros.Set(Db, "FuncionamentoCodigoBarras", FuncionamentoCodigoBarras.ConsumoCB);
            using (frmMain f = Mostrar(new frmMain(Modos.Consulta), null))
            {
                int linhas = 0;
                Ecra.AoAbrir<frmEntregaParcial>(d =>
                {
                    DataGridView g = Todos(d).OfType<DataGridView>().First();
                    linhas = g.Rows.Count;
                    // Rows 0 and 2 are selected and delivered one at a time; the grid shows 3
                    // rows, so 2 of the 3 units end up delivered.
                    foreach (int i in new[] { 0, 2 })
                    {
                        g.ClearSelection();
                        g.Rows[i].Selected = true;
                        Todos(d).OfType<Button>().First(b => b.Text == "Entregar").PerformClick();
                    }
                    Todos(d).OfType<Button>().First(b => b.Text == "Confirmar").PerformClick();
                    Todos(d).OfType<Button>().First(b => b.Text == "Confirmar").PerformClick();
                    d.Close();
                });
                Entradas.Entregar("codigo", "D" + entrega + "D");
                Esperar(1200);
                Assert.Equal(3, linhas);
                Assert.Equal(2m, Db.Scalar("select entregue from entregas_incrementais_detalhes where entrega_id = @p0", entrega));
                // Opening the delivery leaves a session for its user, which is cancelled here.
                Assert.Equal("Ana", frmMain.Session.Utilizador.Nome);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void MenuVendidoLevaOsProdutosAdicionaisEscolhidos()
        {
            using (frmMain f = Abrir("Loja", "Bar"))
            {
                // Pointing PaginaProdutosAdicionais at the Extras page makes the menu sale bring
                // up the add-on form, where Café is picked. Café joins the session as the second
                // line, with a parent product.
                Parametros.Set(Db, "PaginaProdutosAdicionais", Convert.ToInt32(Db.Scalar("select id from pos_paginas where nome = 'Extras'")));
                Cartao("A1001");
                Ecra.AoAbrir<frmProdutosAdicionais>(a =>
                {
                    Todos(a).OfType<Button>().First(b => b.Visible && b.Text == "Café").PerformClick();
                    a.Close();
                });
                Premir("Menu do dia");
                Assert.Equal(new[] { "Menu do dia", "Café" }, frmMain.Session.Lines.Select(l => l.Produto.Descricao));
                Assert.NotNull(frmMain.Session.Lines[1].ParentProduct);
                Parametros.Set(Db, "PaginaProdutosAdicionais", 0);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        /// <summary>
        /// Nada no programa abre uma sessão Sessao nem marca o talão de despesa: o teste abre-a e
        /// marca-o, e o fecho segue pelo ecrã (dados pedidos no talão, documento com eles).
        /// </summary>
        [Fact]
        public void TalaoDeDespesaFechaComOsDadosPedidos()
        {
            using (frmMain f = Abrir("Loja", "Bar"))
            {
                frmMain.SessionOpen(PosSession.Modes.Sessao);
                frmMain.Session.TalaoDespesa = true;
                Premir("Café");
                // Only the name and entity fields are filled before OK; the other fields stay
                // empty.
                Ecra.AoAbrir<frmTalaoDespesa>(t =>
                {
                    Ecra.Achar(t, "tbUtNome").Text = "Rui";
                    Ecra.Achar(t, "tbEntNome").Text = "Escola";
                    Ecra.Premir(t, "btOK");
                });
                Premir("Confirmar");
                Esperar(300);
                Assert.Null(frmMain.Session);
                // The observation writes each field as a label and a value on its own line, so an
                // empty label with an empty value shows as a bare colon line between the name and
                // the entity.
                Assert.Equal("Nome: Rui\n: \nEntidade Nome: Escola\n", Db.Scalar("select obs from documentos order by id desc limit 1"));
                f.Hide();
            }
        }
    }
}
