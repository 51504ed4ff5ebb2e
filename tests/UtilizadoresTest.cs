/*
 * Exercises user, card, account, message and permission logic directly against the database that
 * BaseDados.Ligar connects, with no screens involved. Every test reaches the data through the
 * static Sige3AppBase.Database, so rows one test writes are visible to the tests after it. Some
 * tests also change static application state such as the current operator, the current entity,
 * parameters or group flags; where that change sits inside a try, the finally block puts it back.
 * Cards are resolved through Ler, which wraps a serial in a ConnectCardResponse as a read card,
 * and accounts through Conta, which finds the user by name. Assertions check both the returned
 * objects and the stored rows, queried directly.
 */
using System;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.ControloAcessos.Results;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Pos;
using QuabeLor.Sige3.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using QuabeLor.Types.Enums2;
using QuabeLor.Utils;
using SecurityNS;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    public class UtilizadoresTest
    {
        /// <summary>
        /// The shared connection that Sige3AppBase holds, so every test and every helper works on
        /// the same data.
        /// </summary>
        private static Sige3Database Db
        {
            get { return Sige3AppBase.Database; }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so Ligar runs before every test rather than
        /// once for the class.
        /// </summary>
        public UtilizadoresTest()
        {
            BaseDados.Ligar();
        }

        /// <summary>
        /// Builds the response for a card read by serial, with null as the third argument and false
        /// as the last. An unknown serial still yields a response, with no user and type Other.
        /// </summary>
        private static ConnectCardResponse Ler(string serial)
        {
            return new ConnectCardResponse(Db, new Card(serial, LeituraInformacaoTipos.Lida), null, false);
        }

        /// <summary>
        /// Finds the user's id by name, then loads the user and takes its account. Each call reads
        /// afresh, which is why tests call Conta again to see the stored balance after an
        /// operation.
        /// </summary>
        private static UtilizadorConta Conta(string nome)
        {
            return Utilizador.GetByID(Db, Convert.ToInt32(Db.Scalar("select id from utilizadores where nome = @p0", nome))).Conta;
        }

        /// <summary>
        /// The fixture cards A1001 to A1004 each cover one case: a usable card, a blocked card, an
        /// expired card and a card whose holder is suspended.
        /// </summary>
        [Fact]
        public void CartaoIdentificaOTitularEBloqueadoExpiradoOuSuspensoSaoRecusados()
        {
            ConnectCardResponse bom = Ler("A1001");
            Assert.True(bom.Cartao.IsActivo);
            Assert.Equal("Ana", bom.Utilizador.Nome);
            Assert.Equal(1, bom.Utilizador.CartoesActivos.Count);
            Assert.False(bom.Utilizador.IsSuspenso(UtilizadorSuspensaoTipos.Total));

            ConnectCardResponse bloqueado = Ler("A1002");
            Assert.False(bloqueado.Cartao.IsActivo);
            Assert.Equal(CartaoEstados.Bloqueado, bloqueado.Cartao.Estado);

            ConnectCardResponse expirado = Ler("A1003");
            // Expiry is not part of IsActivo: the card stays active, and the date is checked
            // separately and only counts when ValidadeActiva is set.
            Assert.True(expirado.Cartao.IsActivo);
            Assert.True(expirado.Cartao.ValidadeActiva && expirado.Cartao.DataValidade < Sige3AppBase.Now);
            // Guards the check above: the good card's date must not already be past, or the expiry
            // case would prove nothing.
            Assert.False(bom.Cartao.DataValidade < Sige3AppBase.Now);

            ConnectCardResponse suspenso = Ler("A1004");
            Assert.True(suspenso.Utilizador.IsSuspenso(UtilizadorSuspensaoTipos.Total));
            Assert.True(suspenso.Utilizador.IsSuspenso(UtilizadorSuspensaoTipos.Acesso));
            // A total suspension also counts as an access suspension, and the suspended holder is
            // not marked as inside.
            Assert.False(suspenso.Utilizador.Acessos.IsIn());

            Assert.True(bom.Utilizador.PodeUserPOS);
            // PodeUserPOS is read again after the group row changes, so it must reflect the group
            // flag at call time rather than when the user was loaded. The finally block clears the
            // flag so other tests can still use the POS.
            Db.Execute("update grupos set bloqueia_pos = true where nome = 'Alunos'");
            try
            {
                Assert.False(bom.Utilizador.PodeUserPOS);
            }
            finally
            {
                Db.Execute("update grupos set bloqueia_pos = false where nome = 'Alunos'");
            }

            ConnectCardResponse desconhecido = Ler("ZZZ");
            Assert.Null(desconhecido.Utilizador);
            Assert.Equal(ConnectCardResponseTipo.Other, desconhecido.Tipo);
        }

        /// <summary>
        /// Uses a new account loaded with 3.00, so the result does not depend on balances left by
        /// other tests.
        /// </summary>
        [Fact]
        public void RequererDocumentoPagaDaContaEFicaPorLevantar()
        {
            // Sets user 1 as the current operator before a document is issued.
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Utilizador ut = VendasTest.NovaConta(3m).Utilizador;
            // Find returns null when the user's list has no request with that name, and the next
            // line would then throw.
            Requisicao req = RequisicaoList.GetByUtilizador(ut).Find(r => r.Nome == "Certificado de matrícula");
            Result r1 = req.Requerer(ut);
            Assert.True(r1.Ok, r1.Message);
            // On success, Dados carries the created request; the cast throws if it holds anything
            // else.
            RequisicaoUtilizador pedido = (RequisicaoUtilizador)r1.Dados;
            Assert.Equal(Sige3AppBase.Now.Date.AddDays(3), pedido.DataPrevistaEntrega);
            // Worked example: 3.00 loaded minus the 2.50 charged for the document leaves 0.50.
            Assert.Equal(0.50m, ut.Conta.SaldoInv);
            Assert.Equal(2.50m, Db.Scalar("select d.total from documentos d join requisicoes_utilizadores r on r.documento_id = d.id where r.id = @p0", pedido.ID));
            Assert.Equal(pedido.ID, RequisicaoUtilizadorList.SelectByUtilizadorNaoLevantadas(ut)[0].ID);

            // A second request for the same document by the same user is refused and adds no
            // pending entry.
            Assert.False(req.Requerer(ut).Ok);
            Assert.Single(RequisicaoUtilizadorList.SelectByUtilizadorNaoLevantadas(ut));
        }

        [Fact]
        public void GrupoDeAlunosRestricaoDoProgramaEEntidadePrincipal()
        {
            Utilizador ana = Ler("A1001").Utilizador;
            Assert.Equal(UtilizadorGrupoTipos.Alunos, ana.Grupos[0].Tipo);
            // The card type's stored name matches the enum member name, so lookups by name and by
            // number agree.
            Assert.Equal(CartaoTipos.RF.ToString(), CartaoTipoList.GetByTipo((int)CartaoTipos.RF).Nome);

            int posto = Sige3AppBase.Info.Computer.PostoID;
            // Three rows: application 7 on this post for group 2, application 7 on any post for
            // group 1, and application 8 on this post for group 1. Selecting application 7 for
            // this post must return the first two in that order and skip the third.
            Db.Execute("insert into restricoes_acesso_aplicacao (aplicacao, posto_id, grupo_id) values (7, @p0, 2), (7, null, 1), (8, @p0, 1)", posto);
            var l = new QuabeLor.Business.Config.AcessosPosto.RestricaoAcessoAplicacaoList(Db);
            l.SelectByAplicacaoPosto(7, posto);
            Assert.Equal(new[] { 2, 1 }, l.ConvertAll(r => r.refUtilizadorGrupo));
            // IndexOfID returns -1 when the group is not one of the user's, so this checks that
            // the user belongs to the first restricted group.
            Assert.NotEqual(-1, ana.Grupos.IndexOfID(l[0].refUtilizadorGrupo));

            // Switching entity changes the database's current entity for everything that follows,
            // so the original is kept here and restored in the finally block.
            Entidade original = Db.EntidadeActual;
            int outra = Db.Insert("insert into entidades (nome) values ('Outra') returning id");
            try
            {
                Sige3AppBase.MudarEntidade(Entidade.GetByID(Db, outra));
                // With EntidadePorDefeito unset, the call returns true and moves back to entity 1.
                Assert.True(Sige3AppBase.MudarEntidadeSeNecessarioPrincipal());
                Assert.Equal(1, Db.EntidadeActual.ID);
                // Escola.Get with no argument follows the current entity; passing an entity reads
                // that entity instead.
                Assert.Equal("Escola Exemplo", QuabeLor.Business.Config.Escola.Get().Nome);
                Assert.Equal("Outra", QuabeLor.Business.Config.Escola.Get(Entidade.GetByID(Db, outra)).Nome);
                // Once the parameter names the new entity, the same call moves to that entity
                // instead.
                Parametros.Set(Db, "EntidadePorDefeito", outra);
                Assert.True(Sige3AppBase.MudarEntidadeSeNecessarioPrincipal());
                Assert.Equal(outra, Db.EntidadeActual.ID);
            }
            finally
            {
                Parametros.Set(Db, "EntidadePorDefeito", null);
                Db.Execute("update entidades set activa = false where id = @p0", outra);
                Db.EntidadeActual = original;
            }
        }

        /// <summary>
        /// The user starts with no support allowance. The inserted row grants 3 units of the
        /// product from today, and selling one unit through a consumption session must leave a
        /// single allowance with 3 minus 1 = 2 units.
        /// </summary>
        [Fact]
        public void ArtigosDeApoioDescontamAsUnidadesLevadas()
        {
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            UtilizadorConta conta = VendasTest.NovaConta(10m);
            Utilizador ut = conta.Utilizador;
            Produto leite = VendasTest.NovoProduto("Leite escolar", 0.30m);
            Assert.Empty(ut.GetArtigosApoio().GetUtilizadorArtigosApoioListByUtilizador());
            Db.Execute("insert into artigos_apoio (utilizador_id, produto_id, quantidade, data_inicio) values (@p0, @p1, 3, current_date)", ut.ID, leite.ID);
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            s.AddProduct(leite, null);
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.Ok, true).Result);
            Assert.Single(ut.GetArtigosApoio().GetUtilizadorArtigosApoioListByUtilizador());
            Assert.Equal(2m, ut.GetArtigosApoio().GetSaldo(leite));
        }

        /// <summary>
        /// PostoFilterActive is read live: the same Operador object reports false with no
        /// operador_postos rows and true once a row exists for this computer.
        /// </summary>
        [Fact]
        public void OperadorSoEstaLimitadoAosPostosQueTem()
        {
            Operador o = new Operador(Utilizador.GetByID(Db, 1));
            Assert.False(o.PostoFilterActive);
            Db.Execute("insert into operador_postos (operador_id, posto_id) values (1, @p0)", Sige3AppBase.Info.Computer.ID);
            try
            {
                Assert.True(o.PostoFilterActive);
                Assert.Equal(Sige3AppBase.Info.Computer.ID, Assert.Single(QuabeLor.Business.Config.Operadores.Postos.OperadorPostoList.SelectByOperador(Db, o)).refPosto);
            }
            finally
            {
                // Deletes every operador_postos row, not only the one added here, so the table
                // ends empty.
                Db.Execute("delete from operador_postos");
            }
        }

        [Fact]
        public void CodigoLidoDeCartaoChegaComoCartaoOsOutrosComoQR()
        {
            // Clears any synchronization context on the test thread before the barcode listener
            // starts, so the listener cannot capture one.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var cartoes = new System.Collections.Generic.List<ConnectCardResponse>();
            var codigos = new System.Collections.Generic.List<string>();
            // Start takes the callback for codes that resolve to a card; a code that matches no
            // card is raised through OnQRCodeRead instead.
            global::BusinessLayer.BarcodeAcessos b = global::BusinessLayer.BarcodeAcessos.Start(cartoes.Add);
            b.OnQRCodeRead += codigos.Add;
            try
            {
                // A card serial, a bare card number and a code that matches no card. Only the
                // first two reach the card callback, in the order they are delivered.
                Entradas.Entregar("codigo", "A1001");
                Entradas.Entregar("codigo", "1004");
                Entradas.Entregar("codigo", "5601234567890");
                Assert.Equal(new[] { "Ana", "Carla" }, cartoes.ConvertAll(c => c.Utilizador.Nome));
                // A response built from this input carries a non-null peripheral.
                Assert.NotNull(cartoes[0].periferico);
                Assert.Equal(new[] { "5601234567890" }, codigos);
            }
            finally
            {
                // Removes the handler so codes delivered by later tests do not land in this list.
                b.OnQRCodeRead -= codigos.Add;
            }
        }

        /// <summary>
        /// Worked example: with a prior SaldoInv of 5.00, the top-up leaves SaldoInv at 15.00 and
        /// the stored Saldo at -15.00, because Saldo is the balance with its sign inverted.
        /// </summary>
        [Fact]
        public void CarregamentoSobeOSaldoEEscreveOSeuDocumento()
        {
            UtilizadorConta conta = Conta("Ana");
            decimal antes = conta.SaldoInv;
            ActionResult<Documento> r = conta.Carregamento(true, 10m, null);
            Assert.True(r.IsOk, r.Message);
            Assert.Equal(antes + 10m, conta.SaldoInv);
            Assert.Equal(-(antes + 10m), Conta("Ana").Saldo);
            // The document belongs to a series of type CR, and the same 10 appears as its total,
            // as the account movement and as the payment.
            Assert.Equal("CR", Db.Scalar("select s.tipo_documento from documentos d join series s on s.id = d.serie_id where d.id = @p0", r.Value.DocumentoID));
            Assert.Equal(10m, Db.Scalar("select total from documentos where id = @p0", r.Value.DocumentoID));
            Assert.Equal(10m, Db.Scalar("select valor from movimentos_conta where documento_id = @p0", r.Value.DocumentoID));
            Assert.Equal(10m, Db.Scalar("select valor from documento_pagamentos where documento_id = @p0", r.Value.DocumentoID));
            // No series may be left in error once the document is written.
            Assert.Equal(0, Db.PropertiesProvider.GetSerriesComErro());
            // A top-up of zero is refused.
            Assert.False(conta.Carregamento(true, 0m, null).IsOk);
        }

        /// <summary>
        /// Relies on the fixture account having a positive balance. After the return the balance is
        /// 0, so a second return reports SemSaldo and issues no document.
        /// </summary>
        [Fact]
        public void RetornarSaldoEsvaziaAContaEDepoisNaoHaSaldo()
        {
            UtilizadorConta conta = Conta("Bruno");
            Assert.True(conta.SaldoInv > 0);
            RetornarSaldoResult r = conta.RetornarSaldo(true, null);
            Assert.Equal(RetornarSaldoResult.Results.Ok, r.Result);
            Assert.Equal(0m, Conta("Bruno").SaldoInv);
            Assert.Equal("RS", Db.Scalar("select s.tipo_documento from documentos d join series s on s.id = d.serie_id where d.id = @p0", r.Documento.DocumentoID));
            Assert.Equal(RetornarSaldoResult.Results.SemSaldo, conta.RetornarSaldo(true, null).Result);
        }

        /// <summary>
        /// The first ProcessarCarregamentos call picks up the pending row and the second must not
        /// credit it again. The balance therefore rises by 5, not 10, and no pending row is left
        /// without a document.
        /// </summary>
        [Fact]
        public void CarregamentosPendentesSaoCreditadosUmaVez()
        {
            UtilizadorConta conta = Conta("Carla");
            decimal antes = conta.SaldoInv;
            Db.Execute("insert into carregamentos_pendentes (conta_id, valor) values (@p0, 5)", conta.ID);
            Assert.True(Sige3AppBase.ProcessarCarregamentos().IsOk);
            Assert.True(Sige3AppBase.ProcessarCarregamentos().IsOk);
            Assert.Equal(antes + 5m, Conta("Carla").SaldoInv);
            Assert.Equal(0L, Db.Scalar("select count(*) from carregamentos_pendentes where documento_id is null"));
        }

        /// <summary>
        /// The PIN is stored as a SHA-256 hash of its digits with the user's salt, so the test
        /// compares hashes rather than the plain PIN.
        /// </summary>
        [Fact]
        public void PinENifAlteradosGuardamSe()
        {
            Utilizador ana = Ler("A1001").Utilizador;
            Assert.Equal(ana.Pin, Validacao.CalculateSha256("1234", ana.Salt));
            ana.Pin = Validacao.CalculateSha256("4321", ana.Salt);
            ana.NContribuinte = "234567890";
            ana.RegistoNIF = EstadoNIF.FoiAlterado;
            // Update must save the PIN, the NIF and its registration state together. The re-read
            // user and the NIF lookup confirm what reached the database.
            Assert.True(ana.Update());
            Utilizador lida = Utilizador.GetByID(Db, ana.ID);
            Assert.NotEqual(lida.Pin, Validacao.CalculateSha256("1234", lida.Salt));
            Assert.Equal(lida.Pin, Validacao.CalculateSha256("4321", lida.Salt));
            Assert.Equal(EstadoNIF.FoiAlterado, lida.RegistoNIF);
            Assert.Equal("Ana", Utilizador.GetByNIF("234567890").Nome);
        }

        /// <summary>
        /// Moves through the states that decide CheckSecurity: operator 1, a temporary operator set
        /// by AlterarOperador, the default operator again, and no operator at all.
        /// </summary>
        [Fact]
        public void PermissaoEmFaltaRecusaAAccao()
        {
            Operador antes = Sige3AppBase.Info.Operator;
            try
            {
                Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
                // Operator 1 may return balances but lacks the permission to mark meals while
                // ignoring the rules.
                Assert.True(Securities.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo.ActionName).Ok);
                Assert.True(Securities.Utilizadores.PIN.Disponivel);
                Assert.False(Securities.CheckSecurity(ActionType.Utilizador, Securities.ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoesEDesmarcarSemTerEmContaAsRegras.ActionName).Ok);
                // AlterarOperador swaps in the card holder as operator, and that holder lacks the
                // return-balance permission. VoltarAOperadorPorDefeito goes back to the operator
                // held in Info.
                Securities.AlterarOperador(new Operador(Ler("A1001").Utilizador));
                Assert.False(Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo).Ok);
                Securities.VoltarAOperadorPorDefeito();
                Assert.True(Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo).Ok);
                // With no operator set, the check fails.
                Sige3AppBase.Info.Operator = null;
                Assert.False(Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.Documentos.RetornarSaldo).Ok);
            }
            finally
            {
                // Restores the operator and drops any temporary operator, even when an assertion
                // failed midway.
                Sige3AppBase.Info.Operator = antes;
                Securities.VoltarAOperadorPorDefeito();
            }
        }

        [Fact]
        public void NovoCartaoRecebeONumeroSeguinteENumeroRepetidoERecusado()
        {
            Utilizador bruno = Ler("A1002").Utilizador;
            // The test expects GetNextCardNumber to give 1005. The new card is created with expiry
            // turned off.
            Cartao c = new Cartao(Db) { CardNumber = Cartao.GetNextCardNumber(), ValidadeActiva = false };
            Assert.Equal(1005L, c.CardNumber);
            Assert.True(c.Atribuir(bruno, null));
            Utilizador lido = Utilizador.GetByID(Db, bruno.ID);
            // Reading the user again picks up the card just assigned as the user's current card.
            Assert.Equal(c.ID, lido.Cartao.ID);
            lido.Cartao.Serial = "B1005";
            Assert.True(lido.Cartao.Update());
            // After the serial change, the read path finds the holder by the new serial.
            Assert.Equal("Bruno", Ler("B1005").Utilizador.Nome);
            // Number 1001 is already in use, so assigning it fails and ErrorMsg gives the reason.
            Cartao repetido = new Cartao(Db) { CardNumber = 1001 };
            Assert.False(repetido.Atribuir(bruno, null));
            Assert.NotNull(repetido.ErrorMsg());
            c.Estado = CartaoEstados.Cartao_nao_activo;
            Assert.True(c.Update());
            Assert.Equal(CartaoEstados.Cartao_nao_activo, Cartao.GetBySerial(Db, "1005").Estado);
            // CartoesActivos on the user loaded before these changes must not contain the
            // deactivated card.
            Assert.DoesNotContain(bruno.CartoesActivos, x => x.ID == c.ID);
        }
    
        [Fact]
        public void PesquisaManualEncontraPorNomeProcessoETurma()
        {
            // SelectByNomes takes a SQL LIKE pattern, so the percent signs match any text before
            // and after the name part.
            Assert.Equal(new[] { "Ana" }, UtilizadorList.SelectByNomes("%silva%").ConvertAll(u => u.Nome).ToArray());
            Assert.Equal("Bruno", UtilizadorList.GetListaByProcesso(102)[0].Nome);
            Utilizador ana = Utilizador.GetByProcessoTipo(101, 0);
            UtilizadorList turma = UtilizadorList.SelectByTurmaComCartao(Db, ana.Turma);
            Assert.Contains(turma, u => u.Nome == "Carla");
            Assert.Equal("7º 7A", ana.Turma.NomeAno);
            Assert.Equal("Alunos", ana.GrupoNome);
            // The student group has no warehouses, while user 1's groups give exactly one.
            Assert.Empty(ana.Grupos.GetArmazens());
            Assert.Equal("Bar", Assert.Single(Utilizador.GetByID(Db, 1).Grupos.GetArmazens()).Nome);
            Assert.Equal("Cliente Final", Terceiro.GetByNIF("999999990").Nome);
            Db.Execute("insert into terceiros (nome, tipo) values ('Padaria Sol', 1), ('Frutas Lda', 1)");
            // The two suppliers are inserted in the reverse of the expected order, so the list
            // must come back sorted by name, and no other supplier may exist.
            Assert.Equal(new[] { "Frutas Lda", "Padaria Sol" }, TerceiroList.GetFornecedores().ConvertAll(t => t.Nome).ToArray());
            Assert.Equal("Bruno", Utilizador.GetByNIF("111111111").Nome);
            UtilizadorClasseList classes = new UtilizadorClasseList(Db);
            classes.SelectByPosto(Sige3AppBase.Info.Computer.ID);
            Assert.Equal(new[] { "Aluno", "Professor" }, classes.ConvertAll(c => c.Nome).ToArray());
        }

        /// <summary>
        /// Registers an attendance entry and then an exit at the same instant through the
        /// configured attendance point; IsIn follows the latest registration.
        /// </summary>
        [Fact]
        public void AssiduidadeRegistaEntradaESaida()
        {
            Utilizador carla = Ler("A1004").Utilizador;
            AcessoPonto ponto = MioApplication.SIGE.POS.Params.RegistaAssiduidadePonto;
            UtilizadorAcesso.RegisterAcesso(carla, AccessTypes.AssiduidadeIn, Sige3AppBase.Now, Sige3AppBase.Now, ponto.refAcessoLocal, false, new AccessResults(AccessResults.Results.AccessWithCard), "Registo de assiduidade", "", 0, ponto, true);
            Assert.True(carla.Acessos.IsIn());
            UtilizadorAcesso.RegisterAcesso(carla, AccessTypes.AssiduidadeOut, Sige3AppBase.Now, Sige3AppBase.Now, ponto.refAcessoLocal, false, new AccessResults(AccessResults.Results.AccessWithCard), "Registo de assiduidade", "", 0, ponto, true);
            Assert.False(carla.Acessos.IsIn());
            UtilizadorAcessoBusList l = new UtilizadorAcessoBusList(Db);
            l.SelectByUtilizadorDatas(carla.ID, Sige3AppBase.Now.AddDays(-1), Sige3AppBase.Now);
            // The range returns the two records with InOut values 9 and then 1, and the first
            // record carries the expected location name.
            Assert.Equal(new[] { 9, 1 }, l.ConvertAll(a => a.InOut).ToArray());
            Assert.Equal("Entrada principal", l[0].NomeLocal);
        }

        /// <summary>
        /// The list holds what was read at select time, so it is selected again after SetLida and
        /// after Delete before each check.
        /// </summary>
        [Fact]
        public void MensagemLidaEApagadaSaiDaCaixa()
        {
            Utilizador ana = Ler("A1001").Utilizador;
            MensagemDestinoList l = new MensagemDestinoList(Db);
            l.SelectByDestinatario(ana);
            MensagemDestino m = Assert.Single(l.AsGeneric);
            Assert.Equal("Secretaria", m.NomeDe);
            // Estado is non-empty while the message is unread and becomes empty once it is read.
            Assert.NotEqual("", m.Estado);
            m.SetLida(Sige3AppBase.Now);
            l.SelectByDestinatario(ana);
            Assert.Equal("", l[0].Estado);
            l[0].Delete();
            l.SelectByDestinatario(ana);
            Assert.Empty(l);
        }

        /// <summary>
        /// CalcularSaldos fills a running balance for each line, so the last line's SaldoUser must
        /// equal the account's current balance, including the 2.00 just loaded. The newest line's
        /// description starts with the top-up series code.
        /// </summary>
        [Fact]
        public void ExtractoSomaAteAoSaldoPontosIgnoramOsExpiradosEPedidosLevantadosSaem()
        {
            UtilizadorConta conta = Conta("Ana");
            conta.Carregamento(false, 2m, null);
            PlanoCCList extracto = PlanoCCList.SelectByUtilizador(Db, conta);
            extracto.CalcularSaldos();
            Assert.Equal(conta.SaldoInv, extracto[extracto.Count - 1].SaldoUser);
            Assert.StartsWith("CR2026/", extracto[extracto.Count - 1].Descricao);
            // The points and the pending request come from fixture data for the same holder.
            Assert.Equal(20, Ler("A1001").Utilizador.SaldoPontos);
            Assert.Equal("Certificado de matrícula", Assert.Single(RequisicaoUtilizadorList.SelectByUtilizadorNaoLevantadas(Ler("A1001").Utilizador)).Nome);
        }
    
        /// <summary>
        /// Adds an account with a balance of 7 for the same user under a new entity; switching to
        /// that entity must make this account the one in use.
        /// </summary>
        [Fact]
        public void MudarEntidadeMostraAsContasDessaEntidade()
        {
            Entidade antes = Db.EntidadeActual;
            int outra = Db.Insert("insert into entidades (nome) values ('Outra escola') returning id");
            Utilizador ana = Ler("A1001").Utilizador;
            int conta = Db.Insert("insert into contas (utilizador_id, entidade_id, saldo) values (@p0, @p1, 7) returning id", ana.ID, outra);
            try
            {
                UtilizadorConta primeira = ana.Conta;
                Assert.True(Sige3AppBase.MudarEntidade(Entidade.GetByID(Db, outra)));
                // With two entities, the account set last for the current one is the one in use.
                QuabeLor.SIGE3.POS.App.Main2.frmMain.SetConta(primeira, false);
                QuabeLor.SIGE3.POS.App.Main2.frmMain.SetConta(ana.Conta, false);
                Assert.Equal(conta, QuabeLor.SIGE3.POS.App.Main2.frmMain.GetConta().ID);
                // After RestartConta, the user's Conta resolves to the new entity's account, and
                // the user now belongs to two entities.
                QuabeLor.SIGE3.POS.App.Main2.frmMain.RestartConta();
                Assert.Equal(conta, ana.Conta.ID);
                Assert.Equal(2, ana.Entidades.Count);
                Assert.Equal(2, EntidadeList.GetAll().Count);
            }
            finally
            {
                Db.EntidadeActual = antes;
                Db.Execute("update entidades set activa = false where id = @p0", outra);
                Db.Execute("update contas set activa = false where id = @p0", conta);
            }
        }

        /// <summary>
        /// SelectObrigatoriasPorLer lists only mandatory messages that are still unread, so marking
        /// the only one as read empties the next selection.
        /// </summary>
        [Fact]
        public void MensagemObrigatoriaSoApareceAteSerLida()
        {
            Utilizador bruno = Ler("A1002").Utilizador;
            MensagemDestinoList l = new MensagemDestinoList(Db);
            l.SelectObrigatoriasPorLer(bruno);
            Assert.Equal("Regulamento", Assert.Single(l).Assunto);
            l[0].SetLida(Sige3AppBase.Now);
            l.SelectObrigatoriasPorLer(bruno);
            Assert.Empty(l);
        }
    
        /// <summary>
        /// Transfers to the Equitrac sector are capped by the balance: one more than the balance is
        /// refused, while 5 is accepted and deducted. Worked example with 8.00 before: the balance
        /// becomes 3.00 and, with 10.00 of credit, the balance including credit is 13.00, which
        /// equals 8.00 plus 5.00.
        /// </summary>
        [Fact]
        public void EquitracSoTransfereOQueHaNaContaEContaComoConsumo()
        {
            UtilizadorConta conta = Conta("Ana");
            decimal antes = conta.SaldoInv;
            SectorEquitrac sector = SectorEquitracList.GetAll()[0];
            Assert.False(conta.CarregaContaEquitrac(antes + 1, Sige3AppBase.Now, sector).IsOk);
            Assert.True(conta.CarregaContaEquitrac(5m, Sige3AppBase.Now, sector).IsOk);
            Assert.Equal(antes - 5m, Conta("Ana").SaldoInv);
            // GetConsumoDoDia counts the transfer as consumption; the exact value 5 assumes
            // nothing else was consumed on this account today.
            Assert.Equal(5m, conta.GetConsumoDoDia());
            // GetSaldoComCreditoInv adds Credito to the balance, so the credit set on this object
            // shows up in the next line.
            conta.Credito = 10m;
            Assert.Equal(antes + 5m, conta.GetSaldoComCreditoInv());
        }
    }
}
