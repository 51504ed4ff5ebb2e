/*
 * Checks two business rules against the database inside the EmTransacao base class. First, a meal
 * ticket loaded twice can change state through only one of the copies. Second, an incremental
 * delivery hands out no more than each line's remaining quantity. Both tests load objects by code
 * or ID, change them, and check both the return values and what a fresh reload shows.
 */
using System;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Business.Senhas;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Senhas are used once; incremental deliveries never give more than their balance.</summary>
    public class SenhasEntregasTest : EmTransacao
    {
        [Fact]
        public void SenhaUsadaDuasVezesERecusada()
        {
            // Two independent loads of the same ticket stand for two holders acting on it at once.
            Senha primeira = Senha.GetByCodigo("S0001");
            Senha segunda = Senha.GetByCodigo("S0001");
            Assert.True(primeira.IsValido(Sige3AppBase.Now));
            Assert.Equal(SenhaEstados.Valida, segunda.Estado);
            primeira.Estado = SenhaEstados.Emitida;
            Assert.True(primeira.Update());
            segunda.Estado = SenhaEstados.Consumida;
            // The second copy still carries the Valida state it was loaded with, so its update is
            // refused with the "already used" message and the stored state stays Emitida.
            Assert.False(segunda.Update());
            Assert.Equal("Senha já utilizada", segunda.ErrorMsg());
            Assert.Equal(SenhaEstados.Emitida, Senha.GetByCodigo("S0001").Estado);
            Assert.Null(Senha.GetByCodigo("NAOEXISTE"));

            // The custom ticket is valid from one day before to one day after now, so GetValid
            // finds it.
            Sige3AppBase.Database.Execute("insert into senhas_custom (codigo, nome, data_inicio, data_fim) values ('C1', 'Lanche', localtimestamp - interval '1 day', localtimestamp + interval '1 day')");
            SenhaCustom sc = SenhaCustomList.SelectByCodigo("C1").GetValid(Sige3AppBase.Now);
            // The first Utilizada call returns true; a new selection afterwards returns false, so
            // the use is stored and not only held on the instance.
            Assert.True(sc.Utilizada());
            Assert.False(SenhaCustomList.SelectByCodigo("C1").GetValid(Sige3AppBase.Now).Utilizada());
        }

        [Fact]
        public void EntregaNaoPassaDoSaldo()
        {
            var db = Sige3AppBase.Database;
            // A delivery for the example client with two lines: 3 of CAFE at 0.70 and 1 of SUMO at
            // 1.20.
            int ent = db.Insert("insert into entregas_incrementais (utilizador_id) values ((select id from utilizadores where nome = 'Cliente Exemplo')) returning id");
            int det = db.Insert("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'CAFE'), 3, 0.70) returning id", ent);
            db.Execute("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'SUMO'), 1, 1.20)", ent);

            EntregaIncremental ei = EntregaIncremental.GetByID(ent);
            // The balance is 3 × 0.70 + 1 × 1.20 = 3.30; ungrouped, the lines give 3 + 1 = 4
            // units.
            Assert.Equal(3.30m, ei.GetSaldo());
            Assert.Equal(4, ei.GetProdutosComSaldoValidade().GetDesagrupado().Count);
            EntregaIncrementalDetalhe d = EntregaIncrementalDetalhe.GetByID(det);
            // Intregar(2) against 3 available succeeds; a second request for 2 against the
            // remaining 1 is refused and leaves 1 available.
            Assert.True(d.Intregar(2));
            Assert.False(EntregaIncrementalDetalhe.GetByID(det).Intregar(2));
            Assert.Equal(1, EntregaIncrementalDetalhe.GetByID(det).QuantidadeDisponivel);
            // EntregarTudo hands out everything left and brings the balance to 0; a second call
            // finds nothing and returns false.
            Assert.True(ei.EntregarTudo());
            Assert.Equal(0, ei.GetSaldo());
            Assert.False(ei.EntregarTudo());
            // The movements add up to 2 + 1 + 1 = 4 units, matching the delivery's original
            // quantities.
            Assert.Equal(4m, (decimal)db.Scalar("select sum(m.quantidade) from entregas_incrementais_movimentos m join entregas_incrementais_detalhes d on d.id = m.detalhe_id where d.entrega_id = @p0", ent));
        }
    }
}
