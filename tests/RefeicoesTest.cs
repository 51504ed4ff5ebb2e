/*
 * Tests meal booking, consumption and cancellation against the application database, checking the
 * balance, documents and result codes at each step. NovoCliente creates a customer whose account
 * holds a given balance; the forms tests use it too, and Saldo reads that balance back. A booking
 * debits the account and writes a document, and a meal is consumed once and only on its own day.
 * Cancelling refunds through a credit note tied to the booking, and an escalão price rule changes
 * what the balance can pay. The class derives from EmTransacao.
 */
using System;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Meals: book (document and account debit), consume once, cancel with refund.</summary>
    public class RefeicoesTest : EmTransacao
    {

        /// <summary>A new customer with an account holding saldo.</summary>
        internal static Utilizador NovoCliente(decimal saldo)
        {
            // Inserts the user and then its account, both in entidade 1. The user is then reloaded
            // by id so the returned object comes from the stored rows.
            var db = Sige3AppBase.Database;
            int id = db.Insert("insert into utilizadores (nome, entidade_id) values ('Aluno', 1) returning id");
            db.Execute("insert into contas (utilizador_id, entidade_id, saldo) values (@p0, 1, @p1)", id, saldo);
            return Utilizador.GetByID(db, id);
        }

        static decimal Saldo(Utilizador u)
        {
            // Reads the balance straight from contas, not from an object held in memory. The cast
            // needs a non-null decimal result.
            return (decimal)Sige3AppBase.Database.Scalar("select saldo from contas where utilizador_id = @p0", u.ID);
        }

        [Fact]
        public void MarcarConsumirEAnular()
        {
            Utilizador u = NovoCliente(10);
            // The canteens come from this station's configuration, and the next line checks that
            // the first one is its first canteen point.
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            Assert.Equal(refeitorios[0].ID, Sige3AppBase.Info.Computer.PontosRefeitorio[0].ID);
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            var almocoProd = ProdutosTest.Por("ALMOCO");
            DateTime agora = Sige3AppBase.Now;

            // Books today's lunch. Every Comprar call in this file passes the same flags and
            // quantity 1, so only the canteens, period, product and date differ.
            RefeicaoVendaResult venda = u.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, agora, true, false, null, 1, false);
            Assert.True(venda.IsOk(), venda.GetErrorMsg());
            // A balance of 10.00 less the 2.50 lunch leaves 7.50, and the booking document totals
            // 2.50.
            Assert.Equal(7.50m, Saldo(u));
            Assert.Equal(2.50m, (decimal)Sige3AppBase.Database.Scalar("select total from documentos where id = @p0", ((Documento)venda.Documento).ID));
            // Booking the same lunch again gives JaMarcada, and MENU in the same period gives
            // FrequenciaInvalida.
            Assert.Equal(RefeicaoVendaResult.Results.JaMarcada, u.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, agora, true, false, null, 1, false).Result);
            Assert.Equal(RefeicaoVendaResult.Results.FrequenciaInvalida, u.Refeicoes.Comprar(false, refeitorios, almoco, ProdutosTest.Por("MENU"), agora, true, false, null, 1, false).Result);

            // Exactly one meal is returned as ready to consume today.
            Assert.Single(u.GetRefeicoes(null).GetParaConsumo(agora, refeitorios[0], almoco, 0));
            Assert.Empty(u.GetRefeicoes(null).GetParaConsumoTotal(agora, refeitorios[0], almoco, 1));
            Refeicao r = u.GetRefeicoes(null).GetRefeicoesParaConsumo(refeitorios[0], almoco, agora)[0];
            Assert.True(Pos.CanConsumir(u, refeitorios, almoco, almocoProd, r, agora).IsOk());
            // Called with a null meal, Consumir finds the booked one itself. Passing that meal
            // again gives JaConsumida, and a consumed meal cannot be cancelled.
            Assert.True(Pos.Consumir(u, refeitorios, almoco, almocoProd, null).IsOk());
            Assert.Equal(RefeicaoConsumoResult.Results.JaConsumida, Pos.Consumir(u, refeitorios, almoco, almocoProd, r).Result);
            Assert.Equal(RefeicaoAnulacaoResult.Results.JaConsumida, Pos_Refeicoes.Cancelar(true, r).Result);

            DateTime amanha = agora.AddDays(1);
            // Tomorrow's lunch takes another 2.50, so 7.50 − 2.50 = 5.00.
            Assert.True(u.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, amanha, true, false, null, 1, false).IsOk());
            Assert.Equal(5.00m, Saldo(u));
            // Today's meal is already consumed, so tomorrow's is the first one that can still be
            // cancelled.
            Refeicao r2 = u.Refeicoes.GetRefeicoesAnular()[0];
            // Its date is tomorrow, so consuming it today gives DataInvalida.
            Assert.Equal(RefeicaoConsumoResult.Results.DataInvalida, Pos.CanConsumir(u, refeitorios, almoco, almocoProd, r2, agora).Result);
            RefeicaoAnulacaoResult anul = Pos_Refeicoes.Cancelar(true, r2);
            // Cancelling refunds the 2.50: 5.00 back to 7.50.
            Assert.True(anul.IsOk(), anul.GetErrorMsg());
            Assert.Equal(7.50m, Saldo(u));
            // Both written by the sales engine: the booking in the meals series, the refund as its credit note.
            var db = Sige3AppBase.Database;
            // The booking document belongs to series RF2026.
            Assert.Equal("RF2026", db.Scalar("select s.codigo from documentos d join series s on s.id = d.serie_id where d.id = @p0", ((Documento)venda.Documento).ID));
            RefeicaoMarcacao m = r2.GetMarcacao();
            Assert.Equal(r2.refDocumento, m.GetDocumento().ID);
            Assert.Equal(almocoProd.ID, m.DocumentoLinha.refProduto);
            // The credit note, written on this station, names the booking document as its origin.
            Assert.Equal(r2.refDocumento, Convert.ToInt32(db.Scalar("select documento_origem_id from documentos where id = @p0 and posto_id = @p1", ((Documento)anul.Documento).ID, Sige3AppBase.Info.Computer.ID)));
            // A second cancel gives JaAnulada, consuming on the meal's own day gives Anulada, and
            // nothing is left to cancel.
            Assert.Equal(RefeicaoAnulacaoResult.Results.JaAnulada, Pos_Refeicoes.Cancelar(true, r2).Result);
            Assert.Equal(RefeicaoConsumoResult.Results.Anulada, Pos.CanConsumirOntem(u, refeitorios, almoco, almocoProd, r2, amanha).Result);
            Assert.Empty(u.Refeicoes.GetRefeicoesAnular());

            // Tomorrow's statistics count the cancelled meal. Today's, with no period filter, show
            // nothing left to consume.
            RefeicaoEstatisticas2List est = new RefeicaoEstatisticas2List(Sige3AppBase.Database);
            est.SelectByDiaRefeitorio(amanha, almoco, refeitorios[0].ID);
            Assert.Equal(1, est[0].Anuladas);
            est.SelectByDiaRefeitorio(agora, null, refeitorios[0].ID);
            Assert.Equal(0, est[0].PorConsumir);
        }

        [Fact]
        public void MarcacaoRecusadaEPrecoPorEscalao()
        {
            // A balance of 1 cannot pay the 2.50 lunch, so booking gives SaldoInsuficiente.
            Utilizador u = NovoCliente(1);
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            var prod = ProdutosTest.Por("ALMOCO");
            Assert.Equal(RefeicaoVendaResult.Results.SaldoInsuficiente, u.Refeicoes.Comprar(false, refeitorios, almoco, prod, Sige3AppBase.Now, true, false, null, 1, false).Result);
            // An empty canteen list and CAFE, which has no agenda entry, are refused as well. No
            // refeicoes row is written by any of the three calls.
            Assert.Equal(RefeicaoVendaResult.Results.RefeitorioListNull, u.Refeicoes.Comprar(false, new RefeitorioList(), almoco, prod, Sige3AppBase.Now, true, false, null, 1, false).Result);
            Assert.Equal(RefeicaoVendaResult.Results.AgendaIndisponivel, u.Refeicoes.Comprar(false, refeitorios, almoco, ProdutosTest.Por("CAFE"), Sige3AppBase.Now, true, false, null, 1, false).Result);
            Assert.Equal(0, Convert.ToInt32(Sige3AppBase.Database.Scalar("select count(*) from refeicoes where utilizador_id = @p0", u.ID)));
            // Consuming with no booking gives SemMarcacao.
            Assert.Equal(RefeicaoConsumoResult.Results.SemMarcacao, Pos.Consumir(u, refeitorios, almoco, prod, null).Result);
            // The menu of the day is on the agenda; 3.00 is more than the balance until the
            // user's escalão gets it at 0.50, and Escalão A lunch is free.
            int menu = ProdutosTest.Por("MENU").ID;
            // The menu item is found the way the sales screen builds its offer. It takes today's
            // meals for the user and wraps each canteen with its agenda rows. The products for the
            // first canteen and the lunch period are then searched for the MENU id.
            PosRefeicoesList oferta = Pos_Refeicoes.GetRefeicoes(u, Sige3AppBase.Now, Sige3AppBase.Now);
            var refeit = refeitorios.ConvertAll(r =>
            {
                var x = new PosRefeicoesRefeitorios(r.ID);
                AgendaRefeicaoList.GetFromUtilizadorRefeitorio(u.ID, Sige3AppBase.Now, Sige3AppBase.Now, r.ID).ForEach(a => x.AddRpm(a));
                return x;
            });
            PosRefeicoesProdutos item = (PosRefeicoesProdutos)oferta.GetProdutos(refeit, () => Sige3AppBase.Now, () => refeitorios[0].ID, () => almoco.ID).Find(p => ((PosRefeicoesProdutos)p).refProduto == menu);
            Assert.False(item.IsMarcada);
            // At 3.00 the menu does not fit the balance of 1, and an empty canteen list is refused
            // here too.
            Assert.Equal(RefeicaoVendaResult.Results.SaldoInsuficiente, item.GetRefeicao(Sige3AppBase.Now).CanSell(1, null, refeitorios, null, false, true).Result);
            Assert.Equal(RefeicaoVendaResult.Results.RefeitorioListNull, item.GetRefeicao(Sige3AppBase.Now).CanSell(1, null, new RefeitorioList(), null, false, true).Result);

            // Escalão A is given to the user from yesterday, with a 0.50 MENU rule for it.
            // GetRegra then returns 0.50, which the balance of 1 covers.
            Sige3AppBase.Database.Execute("insert into utilizador_escaloes_refeicao (utilizador_id, escalao_id, data_inicio) select @p0, id, current_date - 1 from escaloes_refeicao where nome = 'Escalão A'", u.ID);
            Sige3AppBase.Database.Execute("insert into refeicao_regras (produto_id, escalao_id, preco) select @p0, id, 0.50 from escaloes_refeicao where nome = 'Escalão A'", menu);
            Assert.Equal(0.50m, item.GetRegra(u, Sige3AppBase.Now).Preco);
            Assert.True(item.GetRefeicao(Sige3AppBase.Now).CanSell(1, null, refeitorios, null, false, true).IsOk());
            Assert.True(u.Refeicoes.Comprar(false, refeitorios, almoco, ProdutosTest.Por("MENU"), Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            // Once booked, the same item reports JaMarcada.
            Assert.Equal(RefeicaoVendaResult.Results.JaMarcada, item.GetRefeicao(Sige3AppBase.Now).CanSell(1, null, refeitorios, null, false, true).Result);

            // Today's meal, once its period began, is only cancelled without the limits (as when swapping).
            Refeicao hoje = u.Refeicoes.GetRefeicoesAnular()[0];
            // With limits on, cancelling today's menu gives ErrorMessage; called with false as the
            // first argument and an extra false, it succeeds.
            Assert.Equal(RefeicaoAnulacaoResult.Results.ErrorMessage, Pos_Refeicoes.Cancelar(true, hoje).Result);
            Assert.True(Pos_Refeicoes.Cancelar(false, hoje, false).IsOk());
        }
    
        [Fact]
        public void MenuDoDiaComComponentes()
        {
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            MenuAgenda ma = MenuAgendaList.GetByDataPeriodo(Sige3AppBase.Now, almoco)[0];
            // The seeded lunch agenda for today holds Menu do dia, whose PObrigatorio is set and
            // whose product can be sold.
            Assert.Equal("Menu do dia", ma.MenuNome);
            Assert.True(ma.Menu.PObrigatorio);
            Assert.True(ma.Menu.Produto.GetBusiness().CanSell(null, null, 1, null).IsOk());
            // Asking for Componentes returns the prato's description.
            Assert.Equal("Frango assado", ma.GetDescricao(MenuComponenteTipos.Componentes));
            // Sobremesa and Deserto are two names for the same enum value.
            Assert.Equal(MenuComponenteTipos.Sobremesa, MenuComponenteTipos.Deserto);
            Assert.False(ma.Sopas.HasSelected());
            // Selecting the first soup is seen by HasSelected, but Clone returns a copy with no
            // soup selected.
            ma.Sopas[0].Seleccionado = true;
            Assert.True(ma.Sopas.HasSelected());
            Assert.False(ma.Clone().Sopas.HasSelected());
            Assert.True(ma.PodeVenderPreVenda(null, 0));
            // No menu is on tomorrow's agenda.
            Assert.Empty(MenuAgendaList.GetByDataPeriodo(Sige3AppBase.Now.AddDays(1), almoco));
            // Looking up the menu's own id through GetByRefeicaoAgenda returns the same menu.
            Assert.Equal(ma.ID, MenuAgenda.GetByRefeicaoAgenda(ma.ID).ID);

            // The agenda row found by canteen, period, menu product and day is this menu's.
            var db = Sige3AppBase.Database;
            var ra = new QuabeLor.Sige3.Refeicoes.RefeicaoAgendaList(db);
            int refeitorio = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer)[0].ID;
            // The agenda row found by the menu product is the menu's, and none is found by the
            // plain lunch product.
            ra.SelectRowByRefeitorioPeriodoProdutoData(refeitorio, almoco.ID, ma.Menu.Produto.ID, Sige3AppBase.Now);
            Assert.Equal(ma.ID, ra[0].ID);
            ra.SelectRowByRefeitorioPeriodoProdutoData(refeitorio, almoco.ID, ProdutosTest.Por("ALMOCO").ID, Sige3AppBase.Now);
            Assert.Empty(ra);

            // A component served as a product shows its name and allergens.
            var sopa = ProdutosTest.Por("ALMOCO");
            // The soup component is pointed at the ALMOCO product and given an Aipo allergen row.
            // Reloading the menu then shows that product's name, while MENU, with no allergen row,
            // gives null.
            db.Execute("update menus_agenda_componentes set produto_id = @p0 where menu_agenda_id = @p1 and tipo = @p2", sopa.ID, ma.ID, (int)MenuComponenteTipos.Sopa);
            db.Execute("insert into produto_alergenicos (produto_id, alergenicos) values (@p0, 'Aipo')", sopa.ID);
            MenuAgendaComponente c = MenuAgenda.GetByRefeicaoAgenda(ma.ID).Sopas[0];
            Assert.Equal(sopa.Descricao, c.ProdutoNome);
            Assert.Equal("Aipo", QuabeLor.Business.Familias.ProdutoAlergenico.GetByProduto(c.refProduto).Alergenicos);
            Assert.Null(QuabeLor.Business.Familias.ProdutoAlergenico.GetByProduto(ProdutosTest.Por("MENU").ID));
        }

        [Fact]
        public void SenhaLidaPeloCodigoEClassesQueRegistamPrato()
        {
            Utilizador u = NovoCliente(10);
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            var refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            // Booked for tomorrow so that it is still cancellable and comes first in
            // GetRefeicoesAnular.
            Assert.True(u.Refeicoes.Comprar(false, refeitorios, almoco, ProdutosTest.Por("ALMOCO"), Sige3AppBase.Now.AddDays(1), true, false, null, 1, false).IsOk());
            Refeicao r = u.Refeicoes.GetRefeicoesAnular()[0];
            // The meal's id, as text, is its code; a non-numeric code finds nothing.
            Assert.Equal(r.ID, RefeicaoHistorico.GetByCodigo(r.ID.ToString()).ID);
            Assert.Null(RefeicaoHistorico.GetByCodigo("x1"));
            // A single booked meal has Saldo 1.
            Assert.Equal(1, r.Saldo);
            Assert.Equal(almoco.Nome, r.PeriodoNome);
            ProdPeriodoList periodos = ProdPeriodoList.GetAll();
            // After sorting by HoraInicio, each period starts no earlier than the one before.
            periodos.Sort("HoraInicio");
            for (int i = 1; i < periodos.Count; i++)
                Assert.True(periodos[i - 1].HoraInicio <= periodos[i].HoraInicio);

            var db = Sige3AppBase.Database;
            // The lowest class id is used so that the inserted row points to an existing class.
            int classe = Convert.ToInt32(db.Scalar("select min(id) from classes"));
            db.Execute("insert into menus_registo_consumo_prato (utilizador_classe_id) values (@p0)", classe);
            var l = new MenuRegistoConsumoPratoList(db);
            l.SelectAll();
            Assert.Contains(l, p => p.refUtilizadorClasse == classe);
        }
    }
}
