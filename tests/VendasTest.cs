/*
 * Drives the point-of-sale engine end to end against a live database: each test builds its own
 * account, products or till state with direct SQL inserts. It then runs a session, refund, till
 * operation or listing, and reads rows back to check balances, stock, till totals and the links
 * between documents. The constructor connects and sets the current operator before each test.
 * NovaConta, NovoProduto, Vender and Saldo build the inputs and reread the stored balance. Tests
 * share one database, so some first flush pending work (a Z listing, an open till) or restore a
 * changed series row in a finally block, so later tests find the state they expect.
 */
using System;
using QuabeLor.Business;
using QuabeLor.Business.Bonificacoes;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Hardware.Money;
using QuabeLor.Business.Documentos.ListagensZ;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Types.Enums;
using QuabeLor.SIGE3.Reports.FechoCaixa2;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos.CashDro;
using QuabeLor.Hardware;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.SIGE3.Reports.ListagemZ;
using QuabeLor.Business.Stocks;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Sales, refunds, the till and the listings, through the sale engine and the database.</summary>
    public class VendasTest
    {
        /// <summary>
        /// Shortcut to the application's shared database; every query and insert in the tests goes
        /// through it.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>
        /// xUnit builds a new instance for each test, so the connection and the operator are set
        /// before every test; the operator comes from the user with ID 1, whose row must already
        /// exist.
        /// </summary>
        public VendasTest()
        {
            BaseDados.Ligar();
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
        }

        /// <summary>
        /// Creates a customer user and an account holding the given opening balance, and returns
        /// the account as read back from the database.
        /// </summary>
        internal static UtilizadorConta NovaConta(decimal saldo)
        {
            // The user row is written first because the account insert needs its ID; Insert hands
            // back the id from the returning clause.
            int u = Db.Insert("insert into utilizadores (nome, entidade_id) values ('Cliente', 1) returning id");
            return UtilizadorConta.GetByID(Db.Insert("insert into contas (utilizador_id, entidade_id, saldo) values (@p0, 1, @p1) returning id", u, saldo));
        }

        internal static Produto NovoProduto(string nome, decimal preco)
        {
            // Every product made here has iva 23; the sales listing test relies on it when it
            // checks amounts without tax.
            return Produto.GetByID(Db, Db.Insert("insert into produtos (nome, preco, iva) values (@p0, @p1, 23) returning id", nome, preco));
        }

        /// <summary>
        /// Sells the given products on the account in Consumo mode, fails the test unless the close
        /// returns Ok, and returns the saved document. The same product passed twice becomes one
        /// line of quantity 2.
        /// </summary>
        private static Documento Vender(UtilizadorConta conta, params Produto[] produtos)
        {
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            foreach (Produto p in produtos) s.AddProduct(p, null);
            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Ok, true);
            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            return r.Doc;
        }

        static decimal Saldo(UtilizadorConta conta)
        {
            // Rereads the account by ID so the balance comes from the database, not from the copy
            // the test already holds.
            return UtilizadorConta.GetByID(conta.ID).SaldoInv;
        }

        [Fact]
        public void VendaPelaContaGravaDocumentoEBaixaSaldo()
        {
            UtilizadorConta conta = NovaConta(10);
            Produto sumo = NovoProduto("Sumo", 2.50m);
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            s.AddProduct(sumo, null);
            s.AddProduct(sumo, null);
            // Two adds of the same product merge into one line: 2 × 2.50 = 5.00, which the balance
            // of 10 covers.
            Assert.Single(s.Lines);
            Assert.Equal(5.00m, s.GetTotal());
            Assert.True(s.TemSaldoSuficiente());

            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Ok, true);

            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            Documento doc = Documento.GetByID(Db, r.Doc.ID);
            Assert.Single(doc.Linhas);
            Assert.Equal(2, doc.Linhas[0].Quant);
            Assert.Equal(5.00m, doc.Totais.TotalComIva);
            Assert.Equal(conta.ID, doc.refConta);
            // 10 − 5.00 leaves 5.00, and the account movements tied to this document sum to the
            // negative of the sale.
            Assert.Equal(5.00m, Saldo(conta));
            Assert.Equal(-5.00m, Convert.ToDecimal(Db.Scalar("select sum(valor) from movimentos_conta where documento_id = @p0", doc.ID)));
            // No document series may be reported in error after the sale is written.
            Assert.Equal(0, Db.PropertiesProvider.GetSerriesComErro());
            // The new sale must be the day's last document for this computer, and the day's first
            // can't come after it.
            Assert.Equal(doc.ID, Documento.GetUltimodoDia(Sige3AppBase.Info.Computer.ID, Sige3AppBase.Now).ID);
            Assert.True(Documento.GetPrimeirodoDia(Sige3AppBase.Info.Computer.ID, Sige3AppBase.Now).ID <= doc.ID);
        }

        [Fact]
        public void VendaRecusadaComSaldoCurtoNaoGravaNada()
        {
            UtilizadorConta conta = NovaConta(1);
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            s.AddProduct(NovoProduto("Tosta", 2.50m), null);
            // 1 is less than 2.50, so the session reports the balance as short before it is
            // closed.
            Assert.False(s.TemSaldoSuficiente());
            // The document count is taken before the close so the test can show that nothing was
            // written.
            object antes = Db.Scalar("select count(*) from documentos");

            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Ok, true);

            Assert.Equal(PosSessionResult.Results.Insuficiente, r.Result);
            Assert.Equal(AnaliseSaldoResult.Results.Insuficiente, r.AnaliseSaldoResult.Result);
            Assert.Equal(antes, Db.Scalar("select count(*) from documentos"));
            // The refused close leaves the balance of 1 untouched.
            Assert.Equal(1m, Saldo(conta));
        }

        [Fact]
        public void DevolucaoCreditaAContaESemSerieNadaSeGrava()
        {
            UtilizadorConta conta = NovaConta(0);
            PosSession dev = new PosSession(PosSession.Modes.Devolucao, conta);
            dev.AddProduct(NovoProduto("Iogurte", 0.80m), null);
            // A refund on an empty account: Close returns no sale (Doc is null) but a reversal
            // document whose type has sign −1, and 0 + 0.80 is credited.
            PosSessionResult r = dev.Close(PosSession.CloseSessionMode.Devolucao, true);
            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            Assert.Null(r.Doc);
            Assert.Equal(-1, r.DocExtorno.TipoDocumento.Sinal);
            Assert.Equal(0.80m, Saldo(conta));

            // Clearing the configuration of series FS2026 makes the next sale fail with
            // SerieDocumentoNaoConfigurada, and the balance must stay at 0.80.
            Db.Execute("update series set tipo_configuracao = null where codigo = 'FS2026'");
            try
            {
                PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
                s.AddProduct(NovoProduto("Fruta", 0.50m), null);
                Assert.Equal(PosSessionResult.Results.SerieDocumentoNaoConfigurada, s.Close(PosSession.CloseSessionMode.Ok, true).Result);
                Assert.Equal(0.80m, Saldo(conta));
            }
            finally
            {
                // Restored in finally so that later tests, which share the database, can still
                // sell on this series even if an assertion above fails.
                Db.Execute("update series set tipo_configuracao = 1 where codigo = 'FS2026'");
            }
        }

        [Fact]
        public void CancelarOuSessaoVaziaNaoGravaDocumento()
        {
            PosSession s = new PosSession(PosSession.Modes.Consumo, NovaConta(10));
            // Closing a session with no lines returns no document.
            Assert.Null(s.Close(PosSession.CloseSessionMode.Ok, true).Doc);
            s.AddProduct(NovoProduto("Agua", 1m), null);
            // Voltar closes with result Ok but writes no document even though a line was added.
            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Voltar, true);
            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            Assert.Null(r.Doc);
        }

        [Fact]
        public void EstornoTotalRepoeSaldoESoSeFazUmaVez()
        {
            UtilizadorConta conta = NovaConta(10);
            Documento venda = Vender(conta, NovoProduto("Bolo", 3m), NovoProduto("Cafe", 1m));
            // 10 − 3 − 1 = 6.
            Assert.Equal(6m, Saldo(conta));

            Documento estorno;
            // Reversing the whole sale: the new document points back to the sale, carries both
            // lines and gives the 4 back, 6 + 4 = 10.
            ExtornoResult r = Documento.GetByID(Db, venda.ID).Extornar(true, out estorno, true);

            Assert.True(r.IsOk(), r.ErrorMsg);
            Assert.Equal(venda.ID, estorno.refDocumentoOrigem);
            Assert.Equal(2, estorno.Linhas.Count);
            Assert.Equal(10m, Saldo(conta));
            Assert.Equal(0m, Documento.GetByID(Db, venda.ID).ValorAEstornar);
            Assert.Equal(0, Db.PropertiesProvider.GetSerriesComErro());
            // A second reversal of the same sale is refused, since nothing is left to reverse, and
            // the out document comes back null.
            Assert.False(Documento.GetByID(Db, venda.ID).Extornar(true, out estorno, true).IsOk());
            Assert.Null(estorno);
        }

        [Fact]
        public void EstornoParcialSoRepoeAsSuasLinhasEOSeuStock()
        {
            UtilizadorConta conta = NovaConta(20);
            Produto sandes = NovoProduto("Sandes", 2.50m);
            // Stock control is switched on by SQL so the sale moves stock; 5 units enter the
            // computer's warehouse first.
            Db.Execute("update produtos set controla_stock = true where id = @p0", sandes.ID);
            int armazem = Sige3AppBase.Info.Computer.refArmazem;
            StockArmazem.Movimentar(Db, sandes.ID, armazem, 5, "Entrada");
            // A fresh copy and the original object of the same product both count as sandes: 20 −
            // 2 × 2.50 − 1 = 14, and stock goes from 5 to 3.
            Documento venda = Vender(conta, Produto.GetByID(Db, sandes.ID), sandes, NovoProduto("Agua", 1m));
            Assert.Equal(14m, Saldo(conta));
            Assert.Equal(3m, StockArmazem.Get(Db, sandes.ID, armazem));

            Documento doc = Documento.GetByID(Db, venda.ID);
            // The sandes line is cloned and cut to quantity 1, and the document is left holding
            // only that line, so just one sandes is reversed.
            DocumentoLinha umaSandes = doc.Linhas.Find(l => l.refProduto == sandes.ID).Clone();
            umaSandes.Quant = 1;
            doc.Linhas.Clear();
            doc.Linhas.Add(umaSandes);
            Documento estorno;
            Assert.True(doc.Extornar(true, out estorno, false).IsOk());

            // 14 + 2.50 = 16.50, stock goes back up to 4, and what is left to reverse is 6 − 2.50
            // = 3.50 (one sandes and the water).
            Assert.Equal(16.50m, Saldo(conta));
            Assert.Equal(4m, StockArmazem.Get(Db, sandes.ID, armazem));
            Assert.Single(estorno.Linhas);
            Assert.Equal(3.50m, Documento.GetByID(Db, venda.ID).ValorAEstornar);

            // Only one sandwich is left to refund: two are refused and nothing moves.
            umaSandes.Quant = 2;
            Assert.False(doc.Extornar(true, out estorno, false).IsOk());
            Assert.Equal(16.50m, Saldo(conta));
        }

        [Fact]
        public void EstornoMontadoPeloChamadorLigaSeAsLinhasEAoQueFaltaEstornar()
        {
            Produto caucao = NovoProduto("Caução tabuleiro", 3m);
            Documento venda = Vender(NovaConta(10), caucao, caucao);
            Documento original = Documento.GetByID(Db, venda.ID);
            Documento estorno = new Documento(Db);
            // The reversal is built by hand, in today's reversal series and for the sale's user,
            // with one of the two deposits of 3.
            estorno.FillUtilizador(MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.POSExtorno), Sige3AppBase.Now, original.Utilizador);
            estorno.Linhas.AddNormal(caucao, 1, 3m);

            // InsertAndIntegrateExtorno ties the hand-built line to the original sale line and
            // lowers what is left to reverse from 6 to 3.
            Assert.True(estorno.InsertAndIntegrateExtorno(true, original, true).IsOk());

            Assert.Equal(original.Linhas[0].ID, Documento.GetByID(Db, estorno.ID).Linhas[0].refLinhaOrigem);
            Assert.Equal(3m, Documento.GetByID(Db, venda.ID).ValorAEstornar);
            Documento demais = new Documento(Db);
            demais.FillUtilizador(estorno.Serie, Sige3AppBase.Now, original.Utilizador);
            demais.Linhas.AddNormal(caucao, 2, 3m);
            // Two more at 3 would reverse 6 against the 3 left, so the insert is refused and the
            // document keeps ID 0, meaning no row was written.
            Assert.False(demais.InsertAndIntegrateExtorno(true, Documento.GetByID(Db, venda.ID), true).IsOk());
            Assert.Equal(0, demais.ID);
        }

        [Fact]
        public void CorrecaoEstornaAVendaEGravaANovaNumaSoOperacao()
        {
            UtilizadorConta conta = NovaConta(20);
            Produto sandes = NovoProduto("Sandes mista", 2.50m);
            // 20 − 5 = 15 after the first sale.
            Documento venda = Vender(conta, sandes, sandes);
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            // The stored sale's lines are loaded into a new session; removing one sandes and then
            // closing turns the close into a correction.
            s.AddLinesDoc(Documento.GetByID(Db, venda.ID), false);
            s.ObsEstorno = "Só levou uma";
            s.RemoveProduct(sandes);

            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Ok, true);

            // One close reverses the whole sale, marked as a correction with ObsEstorno as its
            // notes, and writes a new sale of the remaining 2.50: 15 + 5 − 2.50 = 17.50.
            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            Assert.Equal(venda.ID, r.DocExtorno.refDocumentoOrigem);
            Assert.True(r.DocExtorno.Correcao);
            Assert.Equal("Só levou uma", Documento.GetByID(Db, r.DocExtorno.ID).Obs);
            Assert.Equal(2.50m, r.Doc.Totais.TotalComIva);
            Assert.Equal(17.50m, Saldo(conta));
            Assert.Equal(0m, Documento.GetByID(Db, venda.ID).ValorAEstornar);
        }

        [Fact]
        public void VendaEmDinheiroEntraNaCaixaEEstornoSai()
        {
            Plano caixa = MioApplication.SIGE.Params.Caixa;
            decimal antes = caixa.Saldo;
            // Venda mode has no account, so the payment comes from the DocumentoPagamento set
            // below: 10 in cash for a total of 4.
            PosSession s = new PosSession(PosSession.Modes.Venda);
            s.AddProduct(NovoProduto("Menu", 4m), null);
            s.DocumentoPagamento = new DocumentoPagamento(Db) { Modo = ModoPagamento.GetByTipo(Db, ModoPagamentoTipos.Dinheiro), ValorEntregue = 10 };

            PosSessionResult r = s.Close(PosSession.CloseSessionMode.OkVD, true);

            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            // 10 − 4 = 6 in change, and only the 4 of the sale is added to the till.
            Assert.Equal(6m, r.Doc.Pagamentos[0].Troco);
            Assert.Equal(antes + 4m, caixa.Saldo);
            // Until it is reversed, the sale is listed among this computer's unreversed VD
            // documents.
            Assert.Contains(DocumentoList.SelectVDByPostoNaoExtornadas(Db, Sige3AppBase.Info.Computer, 0), d => d.ID == r.Doc.ID);
            Documento estorno;
            Assert.True(r.Doc.Extornar(true, out estorno, true).IsOk());
            Assert.Equal(antes, caixa.Saldo);
            // The till statement since the last closing gives the sale +4 and its reversal −4, and
            // the running balance after the reversal is 4 below the one after the sale.
            DocumentoList extracto = DocumentoList.SelectSemFechoCaixaData(Db, caixa, Sige3AppBase.Now);
            extracto.CalcularSaldosCaixa();
            Assert.Equal(4m, extracto.Find(d => d.ID == r.Doc.ID).ValorCaixa);
            Assert.Equal(-4m, extracto.Find(d => d.ID == estorno.ID).ValorCaixa);
            Assert.Equal(extracto.Find(d => d.ID == r.Doc.ID).SaldoCaixa - 4m, extracto.Find(d => d.ID == estorno.ID).SaldoCaixa);
            Assert.DoesNotContain(DocumentoList.SelectVDByPostoNaoExtornadas(Db, Sige3AppBase.Info.Computer, 0), d => d.ID == r.Doc.ID);
        }

        [Fact]
        public void AberturaLevantamentoEFechoDaoOSaldoContado()
        {
            Plano caixa = MioApplication.SIGE.Params.Caixa;
            Operador op = Sige3AppBase.Info.Operator;
            // A till left open by an earlier test is closed first, with its current balance passed
            // as the expected one, so the opening below starts from a closed till.
            if (caixa.IsInCaixaAberta())
                Assert.True(FechoCaixa.Executa(true, caixa, 0, caixa.Saldo, Sige3AppBase.Now, op, null, false, "", null).Ok);

            // The closed balance from before this test, needed to check the statement's last
            // running balance.
            decimal fechadoAntes = caixa.SaldoCaixaFechado;
            // Opening leaves a float of 20 in the till.
            decimal saldo = caixa.Saldo;
            // A plan movement of 20 − saldo lands the till on exactly 20 whatever it held; a
            // balance of 3, say, gives a movement of 17.
            Db.Execute("insert into movimentos_plano (plano_id, valor, descricao) values (@p0, @p1, 'Fundo')", caixa.ID, 20 - saldo);
            FechoCaixaResult abertura = FechoCaixa.ExecutaAbertura(true, caixa, Sige3AppBase.Now, op, 0);
            Assert.True(abertura.Ok);
            Assert.True(caixa.IsInCaixaAberta());
            // Opening also opens the plan with code TPA01, and a second opening is refused with
            // CaixaAberta.
            Assert.True(Plano.GetByID(Db, Convert.ToInt32(Db.Scalar("select id from planos where codigo = 'TPA01'"))).IsInCaixaAberta());
            Assert.Equal(FechoCaixaResult.Results.CaixaAberta, FechoCaixa.ExecutaAbertura(true, caixa, Sige3AppBase.Now, op, 0).Result);

            PosSession s = new PosSession(PosSession.Modes.Venda);
            s.AddProduct(NovoProduto("Prato", 7.50m), null);
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.OkVD, true).Result);
            // 20 + 7.50 = 27.50.
            Assert.Equal(27.50m, caixa.Saldo);

            // A withdrawal takes what came in above the float.
            FechoCaixaResult levantamento = FechoCaixa.ExecutaLevantamento(caixa, Sige3AppBase.Now, op);
            Assert.True(levantamento.Ok);
            // 27.50 − 20 = 7.50 is taken out.
            Assert.Equal(7.50m, levantamento.FechoCaixa.Valor);
            Assert.Equal(20m, caixa.Saldo);

            // Closing: counted 1 note of 20; 5 stay in the till; a stale balance is refused.
            FechoCaixaNumerarioList contagem = new FechoCaixaNumerarioList(Db);
            FechoCaixaNumerario nota = new FechoCaixaNumerario(Db);
            // InsertMoney takes value and count as text; the card slip below writes its value with
            // a comma as decimal separator.
            nota.InsertMoney("20", "1", FechoCaixaNumerarioTipos.Moeda);
            contagem.Add(nota);
            FechoCaixaNumerario talaoMB = new FechoCaixaNumerario(Db);
            talaoMB.InsertMoney("12,40", "1", FechoCaixaNumerarioTipos.Multibanco);
            contagem.Add(talaoMB);
            // The caller passes 19 as the balance it saw while the till holds 20, so the closing
            // is refused with SaldoAlterado.
            Assert.Equal(FechoCaixaResult.Results.SaldoAlterado, FechoCaixa.Executa(true, caixa, 5, 19, Sige3AppBase.Now, op, contagem, false, "", null).Result);
            // Counted 20 with 5 kept: Valor = 20 − 5 = 15, leaving a balance of 5.
            FechoCaixaResult fecho = FechoCaixa.Executa(true, caixa, 5, caixa.Saldo, Sige3AppBase.Now, op, contagem, false, "SB1", Sige3AppBase.Info.Computer);

            Assert.True(fecho.Ok, fecho.ToString());
            Assert.Equal(20m, fecho.FechoCaixa.Contado);
            Assert.Equal(15m, fecho.FechoCaixa.Valor);
            Assert.Equal(5m, caixa.Saldo);
            Assert.False(caixa.IsInCaixaAberta());
            Assert.Equal(5m, caixa.SaldoCaixaFechado);
            // Reading the closing back from the plan's closings checks that the counted cash and
            // the card slip were stored by type.
            FechoCaixa lido = FechoCaixaList.GetByPlanoFechos(caixa).FindLast(f => f.ID == fecho.FechoCaixa.ID);
            Assert.Equal(20m, lido.Numerario.GetValor());
            Assert.Equal(12.40m, lido.Numerario.GetValor(FechoCaixaNumerarioTipos.Multibanco));
            // With the till closed, a withdrawal is refused.
            Assert.Equal(FechoCaixaResult.Results.CaixaFechada, FechoCaixa.ExecutaLevantamento(caixa, Sige3AppBase.Now, op).Result);

            // The closing's statement: every movement since the previous closing, its own included.
            PlanoCCList extracto = lido.ContaCorrente;
            // The sale brings +7.50 with its document and the withdrawal −7.50 with none; the last
            // movement is the closing's −15, with a running balance of 5 minus the balance closed
            // before.
            Assert.Contains(extracto, m => m.Valor == 7.50m && m.Documento != null);
            Assert.Contains(extracto, m => m.Valor == -7.50m && m.Documento == null);
            Assert.Equal(-15m, extracto[extracto.Count - 1].Valor);
            Assert.Equal(5m - fechadoAntes, extracto[extracto.Count - 1].SaldoUser);
        }

        [Fact]
        public void CarregamentoERetornoDeSaldoPassamPelaCaixaPelaListagemZEPelaListagemDeVendas()
        {
            Plano caixa = MioApplication.SIGE.Params.Caixa;
            // Creating a Z listing first takes in any documents left by other tests, so the
            // listing below counts only this test's two.
            ListagemZ.Create(true);
            UtilizadorConta conta = NovaConta(0);
            decimal antes = caixa.Saldo;

            // A load of 10 paid with 20 in cash: 10 in change, and the receipt lists a single
            // document, the load itself.
            ActionResult<Documento> c = conta.Carregamento(true, 10m, new DocumentoPagamento(Db) { Modo = ModoPagamento.GetByTipo(Db, ModoPagamentoTipos.Dinheiro), ValorEntregue = 20 }.AsList());
            Assert.True(c.IsOk, c.Message);
            Assert.Equal(10m, c.Value.Pagamentos[0].Troco);
            Assert.Equal(c.Value.ID, Assert.Single(c.Value.ReciboDocumentos).Documento.ID);
            Assert.Equal(antes + 10m, caixa.Saldo);
            Assert.Equal(10m, Saldo(conta));
            // Returning the balance pays the 10 back out of the till and empties the account.
            RetornarSaldoResult r = conta.RetornarSaldo(true, null);
            Assert.Equal(RetornarSaldoResult.Results.Ok, r.Result);
            Assert.Equal(antes, caixa.Saldo);
            Assert.Equal(0m, Saldo(conta));

            DocumentoList extracto = DocumentoList.SelectSemFechoCaixaData(Db, caixa, Sige3AppBase.Now);
            Assert.Equal(10m, extracto.Find(d => d.ID == c.Value.ID).ValorCaixa);
            Assert.Equal(-10m, extracto.Find(d => d.ID == r.Documento.ID).ValorCaixa);
            ListagemZResult z = ListagemZ.Create(true);
            // +10 − 10 = 0 over the two documents.
            Assert.Equal(0m, z.ListagemZ.Total);
            Assert.Equal(2, z.ListagemZ.Documentos.Count);
            // Today's sales listing is expected to show the load in group 2 and the return in
            // group 3.
            ListagemVendasResult lv = ListagemVendasList.NovaListagem(null, Sige3AppBase.Now, Sige3AppBase.Now);
            Assert.Contains(lv.ListagemVendas[2], l => l.Descricao == "Carregamento");
            Assert.Contains(lv.ListagemVendas[3], l => l.Descricao == "Retorno de saldo");
        }

        [Fact]
        public void AnularListaAsVendasDoClienteMasNaoOsCarregamentos()
        {
            UtilizadorConta conta = NovaConta(20);
            Documento venda = Vender(conta, NovoProduto("Sumo", 1.10m));
            ActionResult<Documento> carregamento = conta.Carregamento(true, 5m, null);
            Assert.True(carregamento.IsOk, carregamento.Message);

            // Only the sale is offered for annulment, whether the account or null is passed; the
            // load is also absent from the unreversed VD list.
            Assert.Equal(venda.ID, Assert.Single(Pos.GetDocumentosParaAnular(conta.Utilizador, conta)).ID);
            Assert.Equal(venda.ID, Assert.Single(Pos.GetDocumentosParaAnular(conta.Utilizador, null)).ID);
            Assert.DoesNotContain(DocumentoList.SelectVDByPostoNaoExtornadas(Db, Sige3AppBase.Info.Computer, 0), d => d.ID == carregamento.Value.ID);
            Documento estorno;
            Assert.True(venda.Extornar(true, out estorno, true).IsOk());
            // Once reversed, the sale is no longer offered.
            Assert.Empty(Pos.GetDocumentosParaAnular(conta.Utilizador, conta));
        }

        [Fact]
        public void LinhaDeOrcamentoTemOPrecoDaRequisicao()
        {
            Produto papel = NovoProduto("Papel", 3m);
            PosSession s = new PosSession(PosSession.Modes.Orcamento);
            PosSessionProdutc linha = s.AddProduct(papel, null);
            // Without a requisition, GetCusto gives the product's price of 3, formatted N2 in the
            // same culture as the expected value.
            Assert.Equal(3m.ToString("N2"), linha.GetCusto(s.DocumentoRequisicao));
            s.DocumentoRequisicao = new Documento(Db);
            // A requisition line for the same product at 2.40 takes over the price; the quantity
            // of 10 plays no part in the check.
            s.DocumentoRequisicao.Linhas.Add(new DocumentoLinha(Db) { Produto = papel, Quant = 10, PrecoUnitario = 2.40m });
            Assert.Equal(2.40m.ToString("N2"), linha.GetCusto(s.DocumentoRequisicao));
        }

        [Fact]
        public void ListagemZEListagemDeVendasSomamOsDocumentosDoDia()
        {
            ListagemZ.Create(true);
            // The flush above leaves nothing, so a second listing right after it returns
            // SemDocumentos.
            Assert.Equal(ListagemZResult.Results.SemDocumentos, ListagemZ.Create(true).Result);
            UtilizadorConta conta = NovaConta(50);
            Produto pao = NovoProduto("Pao Z", 0.50m);
            // 0.50 × 2 + 1.20 = 2.20, taken from a balance of 50.
            Documento venda = Vender(conta, pao, pao, NovoProduto("Leite Z", 1.20m));
            Documento estorno;
            Documento v = Documento.GetByID(Db, venda.ID);
            // Removing the bread lines from the reread sale leaves only the milk, so only 1.20 is
            // reversed.
            v.Linhas.RemoveAll(l => l.refProduto == pao.ID);
            Assert.True(v.Extornar(true, out estorno, false).IsOk());

            ListagemZResult z = ListagemZ.Create(true);

            Assert.True(z.Ok, z.ToString());
            // 2.20 − 1.20 = 1.00 over the sale and its reversal.
            Assert.Equal(1.00m, z.ListagemZ.Total);
            Assert.Equal(2, z.ListagemZ.Documentos.Count);
            Assert.Contains(ListagemZList.SelectByPosto(Db, Sige3AppBase.Info.Computer), l => l.ID == z.ListagemZ.ID);

            ListagemVendasResult lv = ListagemVendasList.NovaListagem(null, Sige3AppBase.Now, Sige3AppBase.Now.AddDays(-1));
            Assert.True(lv.Ok);
            ListagemVendasLinha paes = lv.ListagemVendas[0].Find(l => l.Descricao == "Pao Z");
            Assert.Equal(2, paes.Quant);
            // With iva 23 read as a percentage, the bread's 1.00 / 1.23 rounds to 0.81 and the
            // milk's 1.20 / 1.23 to 0.98.
            Assert.Equal(0.81m, Math.Round(paes.TotalSemIva, 2));
            Assert.Equal(0.98m, Math.Round(lv.ListagemVendas[1].Find(l => l.Descricao == "Leite Z").TotalSemIva, 2));
        }

        [Fact]
        public void PontosCompramDescontoAteAoSaldoDePontos()
        {
            UtilizadorConta conta = NovaConta(10);
            // The customer is given 150 points, and the discounts on offer are those that 150
            // points can buy.
            Db.Execute("insert into movimentos_pontos (utilizador_id, pontos) values (@p0, 150)", conta.refUtilizador);
            BonificacaoDescontoList bons = BonificacaoDescontoList.SelectDisponiveis(Db, 150);
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            s.AddProduct(NovoProduto("Pizza", 4m), null);

            // Adding the first available discount twice uses 100 points and brings the pizza from
            // 4 down to 3.
            s.AddBonificado(bons);
            s.AddBonificado(bons);

            Assert.Equal(100, s.GetPontosDesconto());
            Assert.Equal(100, s.GetPontosBonificado(bons[0].ID));
            Assert.Equal(3m, s.GetTotal());
            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Ok, true);
            Assert.Equal(PosSessionResult.Results.Ok, r.Result);
            Assert.Equal(3m, r.Doc.Totais.TotalComIva);
            // 10 − 3 = 7 left on the account and 150 − 100 = 50 points left.
            Assert.Equal(7m, Saldo(conta));
            Assert.Equal(50, BonificacaoDescontoList.GetSaldoPontos(Db, conta.refUtilizador));
            // Clearing the discounts brings the discount value back to 0.
            s.ClearBonificado(true);
            Assert.Equal(0m, s.GetValorDesconto());
        }

        [Fact]
        public void ValeEPagoEmDinheiroPelaCaixaUmaSoVez()
        {
            Plano caixa = MioApplication.SIGE.Params.Caixa;
            Documento vale = new Documento(Db);
            // The voucher is a document for a third party in the POSAutoFT series, with one line
            // of 5 typed as Vale.
            vale.FillTerceiro(MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.POSAutoFT), Sige3AppBase.Now, new QuabeLor.Business.Terceiros.Terceiro(Db) { Nome = "Encarregado", NIF = "123456789" });
            vale.Linhas.AddValor("Vale de devolução", 5m).Tipo = DocumentoLinhaTipos.Vale;
            Assert.True(vale.InsertAndIntegrate().IsOk());
            Assert.Contains(DocumentoList.SelectValesNaoExtornados(Db), d => d.ID == vale.ID);
            decimal antes = caixa.Saldo;

            Documento pago;
            // Reversing the voucher pays its 5 out of the till, carries the third party's name
            // onto the payout and takes the voucher off the unreversed list.
            Assert.True(Documento.GetByID(Db, vale.ID).Extornar(true, out pago, true).IsOk());

            Assert.Equal(antes - 5m, caixa.Saldo);
            Assert.Equal("Encarregado", pago.TerceiroNome);
            Assert.DoesNotContain(DocumentoList.SelectValesNaoExtornados(Db), d => d.ID == vale.ID);
        }

        [Fact]
        public void PedidoMBWayFicaPendenteAteOServicoOPagar()
        {
            // A GUID keeps the transaction ID unique across runs on the same database.
            DocumentoAPI pedido = new DocumentoAPI(Db) { TransactionID = "T-" + Guid.NewGuid(), Telemovel = "910000000", Valor = 500, Estado = "001", Tipo = TiposDocumentoMBWay.PEDIDO_PAGAMENTO };
            pedido.InsertRow();
            DocumentoAPI lido = new DocumentoAPI(Db);
            Assert.True(lido.Select(pedido.ID));
            Assert.Equal("001", lido.Estado);
            // The test expects the stored row to read back with state 001 and type Pagamento.
            Assert.Equal(TiposDocumentoMBWay.Pagamento, lido.Tipo);

            // The payment service's answer: paid, tied to the sale's document.
            Documento venda = Vender(NovaConta(10), NovoProduto("Lanche", 5m));
            // The service's answer is written to the same row: a new state, its time and the sale
            // it paid.
            pedido.Estado = "000";
            pedido.DataEstado = Sige3AppBase.Now;
            pedido.refDocumento = venda.ID;
            pedido.Update();

            lido.Select(pedido.ID);
            Assert.Equal("000", lido.Estado);
            Assert.Equal(venda.ID, lido.refDocumento);
            // DocumentoMovimento finds the row by transaction ID and returns null for an unknown
            // one.
            Assert.Equal(pedido.ID, DocumentoAPI.DocumentoMovimento(pedido.TransactionID).ID);
            Assert.Null(DocumentoAPI.DocumentoMovimento("nenhuma"));
        }

        [Fact]
        public void ImpressoesSaoEscritasComoTextoNaPasta()
        {
            UtilizadorConta conta = NovaConta(10);
            Documento venda = Vender(conta, NovoProduto("Croissant", 1.30m), NovoProduto("Galao", 0.90m));
            // Print writes the ticket as a text file and returns its path, which must lie inside
            // the status printer folder.
            string talao = System.IO.File.ReadAllText(PrintTicket2.Print(Documento.GetByID(Db, venda.ID)));
            Assert.StartsWith(System.IO.Path.GetFullPath(QuabeLor.Print.Status.StatusPrinter.Pasta), System.IO.Path.GetFullPath(PrintTicket2.Print(venda)));
            Assert.Contains("Escola Exemplo", talao);
            Assert.Contains(venda.Descricao, talao);
            Assert.Contains("Croissant", talao);
            // Dots become commas so the amounts match whatever decimal separator is printed: 1.30
            // + 0.90 = 2.20 in total and 10 − 2.20 = 7.80 left on the account.
            Assert.Contains("2,20", talao.Replace('.', ','));
            Assert.Contains("7,80", talao.Replace('.', ','));

            ListagemZResult z = ListagemZ.Create(true);
            Assert.True(z.Ok);
            Assert.Contains("Galao", System.IO.File.ReadAllText(ListagemZTicket.Print(z.ListagemZ)));

            // The change receipt has a shortfall of 1, which must be printed as 1,00 under Troco
            // em falta.
            string troco = System.IO.File.ReadAllText(PrintTroco.Print(new QuabeLor.Print.ReportSettings(), new CashDroResult { OperationID = 77, Valor = 5, Total = 10, Troco = 4, TrocoEmFalta = 1 }));
            Assert.Contains("Troco em falta", troco);
            Assert.Contains("1,00", troco.Replace('.', ','));
            // A pending load of 3.25 must appear in the offline export, and processing the pending
            // loads must then succeed.
            Db.Execute("insert into carregamentos_pendentes (conta_id, valor) values (@p0, 3.25)", conta.ID);
            Assert.Contains("3,25", System.IO.File.ReadAllText(PrintOffline.Print(new QuabeLor.Print.ReportSettings(null, false, QuabeLor.Print.SettingsTipos.Export))).Replace('.', ','));
            Assert.True(Sige3AppBase.ProcessarCarregamentos().IsOk);
        }

        [Fact]
        public void EventosDaSessaoDeDinheiroGuardamOAparelhoESomam()
        {
            UtilizadorConta conta = NovaConta(0);
            MoneySession s = MoneySession.Create(conta.Utilizador, conta);
            s.Eventos.Add(s.ID, HardwareTipos.InicioSessao, 0M, 0M, "Início de sessão");
            // Each event stores the running total from before it: 0, then 10 before the −2.5, so
            // the session total comes to 7.5.
            s.Eventos.Add(s.ID, HardwareTipos.LeitorNotas, s.GetTotal(), 10m);
            s.Eventos.Add(s.ID, HardwareTipos.DispensadorMoedas, s.GetTotal(), -2.5m);

            Assert.Equal(7.5m, s.GetTotal());
            MoneySessionEventoList eventos = s.Eventos;
            Assert.Equal(3, eventos.Count);
            Assert.Equal(HardwareTipos.LeitorNotas, eventos[1].Aparelho);
            // An event added without a description takes the device's name.
            Assert.Equal("DispensadorMoedas", eventos[2].Descricao);
            Assert.Equal(10m, eventos[2].TotalAnterior);
            // Deleting the events brings the total back to 0, so the total is worked out from the
            // stored events.
            eventos.ForEach(e => e.Delete());
            Assert.Equal(0m, s.GetTotal());

            // A load made for the session is attached and saved as its documento_id; an ordinary
            // sale, by contrast, has no receipt documents.
            s.Documento = conta.Carregamento(false, 7.5m, null).Value;
            s.Update();
            Assert.Equal(s.Documento.ID, Db.Scalar("select documento_id from money_sessions where id = @p0", s.ID));
            Assert.Empty(Vender(conta, NovoProduto("Bolo", 1m)).ReciboDocumentos);
        }

        [Fact]
        public void RequisicoesPorFecharSaoAsQueNenhumDocumentoRespondeu()
        {
            // A document type, its series and three documents are written by SQL; the third names
            // the second as its origin, so only the first is left unanswered.
            int tipo = Db.Insert("insert into tipos_documento (codigo, nome, tipo) values ('RQ', 'Requisição interna', 28) returning id");
            int serie = Db.Insert("insert into series (tipo_documento, codigo, entidade_id, tipo_documento_id) values ('RQ', 'RQ2026', 1, @p0) returning id", tipo);
            int aberta = Db.Insert("insert into documentos (serie_id, numero, total, tipo_documento_id, terceiro_nome) values (@p0, 1, 0, @p1, 'Fornecedor A') returning id", serie, tipo);
            int fechada = Db.Insert("insert into documentos (serie_id, numero, total, tipo_documento_id, terceiro_nome) values (@p0, 2, 0, @p1, 'Fornecedor B') returning id", serie, tipo);
            Db.Insert("insert into documentos (serie_id, numero, total, documento_origem_id) values (@p0, 3, 0, @p1) returning id", serie, fechada);
            // The series' last number is set to 3 to match the three rows written.
            Db.Execute("update series set ultimo_numero = 3 where id = @p0", serie);

            DocumentoList l = DocumentoList.SelectRequisicoesPorFechar(Db);

            Assert.Equal(aberta, Assert.Single(l).ID);
        }
    }
}
