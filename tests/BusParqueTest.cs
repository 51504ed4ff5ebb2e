/*
 * Sells bus passes and park products through the business layer, without the screens. Each test
 * makes a customer with RefeicoesTest.NovoCliente, sells into a new PosSession and closes it with
 * Ok. It then reads the database to see what the close wrote and checks that a repeated sale is
 * refused with its own result code. End dates are compared with Sige3AppBase.Now, or with the
 * database's current_date when the test set them through SQL.
 */
using System;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Escaloes;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>A bus pass and a parking month: price, sale into the session, recorded when the sale is written, no second sale.</summary>
    public class BusParqueTest : EmTransacao
    {
        [Fact]
        public void PasseMensalVendidoUmaVez()
        {
            Utilizador u = RefeicoesTest.NovoCliente(30);
            BusPasse passe = Pos.Bus.GetPassesListUtilizador(u, false, true).Find(p => p.Descricao == "Passe escolar");
            BusPeriodoPasse mensal = Pos.Bus.GetPeriodosList(passe)[0];
            Assert.Equal(20.00m, mensal.GetBusiness().GetPreco(1, u).Valor);
            PosSession s = new PosSession(PosSession.Modes.Consumo);
            Assert.True(Pos.Bus.Sell(s, u, mensal).IsOk());
            Assert.Equal(20.00m, s.Lines[0].Total);
            // No end date exists for the customer yet: the sale only adds a line to the session,
            // and the close in the next step writes the pass.
            Assert.Null(Sige3AppBase.Database.Scalar("select data_fim from bus_passes_vendidos where utilizador_id = @p0", u.ID));
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.Ok, false).Result);
            // A 30-day period counts the sale day as day one, so a pass sold on the 1st ends on
            // the 30th, which is today plus 29.
            Assert.Equal(Sige3AppBase.Now.Date.AddDays(29), (DateTime)Sige3AppBase.Database.Scalar("select data_fim from bus_passes_vendidos where utilizador_id = @p0", u.ID));
            Assert.Equal(BusVendaResult.Results.JaTemPasse, Pos.Bus.Sell(new PosSession(PosSession.Modes.Consumo), u, mensal).Result);
            BusPasseList lista = Pos.Bus.GetPassesListUtilizador(u, false, true);
            // CanSell drops the pass the customer already holds, so the filtered list must not
            // contain it.
            lista.Filter(p => p.CanSell(u));
            Assert.DoesNotContain(lista, p => p.ID == passe.ID);
            Assert.Equal(BusVendaResult.Results.UtilizadorNull, Pos.Bus.CanSell(null, mensal, null).Result);
        }

        [Fact]
        public void PeriodoComFimFixoAcabaNessaDataEDeixaDeSerValido()
        {
            var db = Sige3AppBase.Database;
            Utilizador u = RefeicoesTest.NovoCliente(200);
            BusPasse passe = Pos.Bus.GetPassesListUtilizador(u, false, true).Find(p => p.Descricao == "Passe escolar");
            // Every period of the pass now ended yesterday, so none is valid today.
            db.Execute("update bus_periodos set data_fim = current_date - 1 where passe_id = @p0", passe.ID);
            Assert.Null(passe.Periodos.GetValido(Sige3AppBase.Now));
            // Only the 365-day period gets an end date ten days ahead, which makes it the one
            // GetValido returns and turns FimActivo on.
            db.Execute("update bus_periodos set data_fim = current_date + 10 where passe_id = @p0 and dias_validade = 365", passe.ID);
            BusPeriodoPasse ano = (BusPeriodoPasse)passe.Periodos.GetValido(Sige3AppBase.Now);
            Assert.Equal(365, ano.diasValidade);
            Assert.True(ano.BusPeriodo.FimActivo);
            PosSession s = new PosSession(PosSession.Modes.Consumo);
            Assert.True(Pos.Bus.Sell(s, u, ano).IsOk());
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.Ok, false).Result);
            // The pass ends on the period's fixed end, current_date + 10, not 365 days after the
            // sale. Both sides come from the database's date, so they agree.
            Assert.Equal((DateTime)db.Scalar("select current_date + 10"), (DateTime)db.Scalar("select data_fim from bus_passes_vendidos where utilizador_id = @p0", u.ID));
        }

        [Fact]
        public void ParqueSoSeVendeAQuemPagaOPrecoDoSeuEscalao()
        {
            var db = Sige3AppBase.Database;
            Utilizador u = RefeicoesTest.NovoCliente(10);
            UtilizadorConta conta = UtilizadorConta.GetByID(Convert.ToInt32(db.Scalar("select id from contas where utilizador_id = @p0", u.ID)));
            tblProduto mes = ProdutosTest.Por("PARQMES");
            // Without the customer's escalão, the monthly park product cannot be sold.
            Assert.False(mes.GetBusiness().CanSell(u, conta, null, 1, ignoraQtMin: true).IsOk());
            // Creates a new escalão, assigns it to the customer from yesterday, and gives PARQMES
            // a price of 5 for it.
            int esc = db.Insert("insert into escaloes_refeicao (nome) values ('Escalão B') returning id");
            db.Execute("insert into utilizador_escaloes_refeicao (utilizador_id, escalao_id, data_inicio) values (@p0, @p1, current_date - 1)", u.ID, esc);
            db.Execute("insert into refeicao_regras (produto_id, escalao_id, preco) values (@p0, @p1, 5)", mes.ID, esc);
            // With the escalão looked up for today, the same check now passes.
            Assert.True(mes.GetBusiness().CanSell(u, conta, EscalaoRefeicao.GetByUtilizador(u, Sige3AppBase.Now), 1, ignoraQtMin: true).IsOk());
            Assert.True(mes.GetBusiness().CanSell(u, null, null, 1).IsOk());
        }

        [Fact]
        public void MensalidadeDoParque()
        {
            Utilizador u = RefeicoesTest.NovoCliente(30);
            tblProduto mes = ProdutosTest.Por("PARQMES");
            // The plain product price, with no customer, account or quantity, is 25.00.
            Assert.Equal(25.00m, mes.GetBusiness().GetPrecoProduto(null, null, 0).Valor);
            Assert.True(PosParquePre.CanSell(u, mes).IsOk());
            PosSession s = new PosSession(PosSession.Modes.Consumo);
            Assert.True(PosParquePre.Sell(s, u, mes).IsOk());
            Assert.Equal(25.00m, s.Lines[0].Total);
            // A second sale into the same open session is refused as already in the cart; after
            // the close, a new session is refused because the month is paid.
            Assert.Equal(ParqueVendaResult.Results.Carrinho, PosParquePre.Sell(s, u, mes).Result);
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.Ok, false).Result);
            Assert.Equal(ParqueVendaResult.Results.MesPago, PosParquePre.Sell(new PosSession(PosSession.Modes.Consumo), u, mes).Result);
            // PARQPOS is the post-paid product, so the pre-paid check rejects its type.
            Assert.Equal(ParqueVendaResult.Results.TipoInvalido, PosParquePre.CanSell(u, ProdutosTest.Por("PARQPOS")).Result);
            Assert.Equal(ParqueVendaResult.Results.UtilizadorNull, PosParquePre.CanSell(null, mes).Result);
            Sige3AppBase.Database.Execute("update produtos set venda_fim = current_date - 1 where id = @p0", mes.ID);
            // A new customer and a freshly loaded product are used, so the refusal comes from the
            // sale end date set to yesterday and not from a month already paid.
            Assert.False(PosParquePre.CanSell(RefeicoesTest.NovoCliente(30), ProdutosTest.Por("PARQMES")).IsOk());
        }
    
        [Fact]
        public void ParquePosPagoPorHora()
        {
            Utilizador u = RefeicoesTest.NovoCliente(30);
            tblProduto pos = ProdutosTest.Por("PARQPOS");
            // One park stay of 140 minutes, from 150 to 10 minutes ago, which the next lines price
            // at 3.00.
            Sige3AppBase.Database.Execute("insert into acessos_parque (utilizador_id, produto_id, entrada, saida) values (@p0, @p1, localtimestamp - interval '150 minutes', localtimestamp - interval '10 minutes')", u.ID, pos.ID);
            Assert.True(u.CanSellPosParque(pos));
            AcessoParqueList lista = u.ParquePorPagar.GetByProduto(pos);
            Assert.Equal(3.00m, pos.GetBusiness().GetPrecoParquePorPagar(lista).Valor);
            PosSession s = new PosSession(PosSession.Modes.Consumo);
            Assert.True(PosParquePos.Sell(s, u, pos, lista).IsOk());
            Assert.Equal(3.00m, s.Lines[0].Total);
            // The stay is still owed while the session is open; only the close records it as paid.
            Assert.True(u.CanSellPosParque(pos));
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.Ok, false).Result);
            Assert.False(u.CanSellPosParque(pos));
            // With everything paid, selling the whole ParquePorPagar list fails.
            Assert.False(PosParquePos.Sell(new PosSession(PosSession.Modes.Consumo), u, pos, u.ParquePorPagar).IsOk());

            // Unpaid months, oldest first, each listed once.
            Sige3AppBase.Database.Execute("insert into acessos_parque (utilizador_id, produto_id, entrada, saida) values (@p0, @p1, '2020-03-05 08:00', '2020-03-05 10:00'), (@p0, @p1, '2020-01-10 08:00', null), (@p0, @p1, '2020-03-20 08:00', null)", u.ID, pos.ID);
            // The three stays, inserted as March, January, March, give the first days of January
            // and March 2020. The stays with no exit time count, and the stay paid earlier in this
            // test adds no month.
            Assert.Equal(new[] { new DateTime(2020, 1, 1), new DateTime(2020, 3, 1) }, u.ParquePorPagar.GetMeses());
        }
    }
}
