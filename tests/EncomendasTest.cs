/*
 * Exercises orders, deposits, takeaway and portal states, each test inside a rolled-back
 * transaction. Encomendar places a BOLO order for a customer made by RefeicoesTest.NovoCliente
 * with a given balance. The asserted figures show a 12.00 order taking 6.00 up front. Cancelling
 * refunds that deposit through an NC document linked to its origin, and delivering charges the
 * other 6.00. Balances are read with Saldo, which adds up every account of the user, so an account
 * added partway through counts as well.
 */
using System;
using QuabeLor.Business.CAES;
using QuabeLor.Business.PortalInformacao;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Caucoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Encomendas;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Orders: placed paying the deposit, cancelled with refund, delivered charging the rest.</summary>
    public class EncomendasTest : EmTransacao
    {
        static decimal Saldo(Utilizador u)
        {
            // This adds up all accounts of the user, unlike EcraCliente.Saldo, which reads a
            // single active account.
            return (decimal)Sige3AppBase.Database.Scalar("select sum(saldo) from contas where utilizador_id = @p0", u.ID);
        }

        static PosEncomendasOrderSessionResult Encomendar(Utilizador u)
        {
            PosEncomendasOrderSession s = new PosEncomendasOrderSession(u, null);
            int mudancas = 0;
            // Counting the events lets the assert below prove that one selection raises exactly
            // one OnSelectionChanged.
            s.Encomendas.OnSelectionChanged += () => mudancas++;
            s.Encomendas.Find(e => e.Produto.Codigo == "BOLO").Selected = true;
            Assert.Equal(1, mudancas);
            // GetTotal(true) is the total of the selected orders, 12.00 for the cake.
            Assert.Equal(12.00m, s.Encomendas.GetTotal(true).Valor);
            return s.Order(false);
        }

        [Fact]
        public void EncomendarAnularEntregar()
        {
            Utilizador u = RefeicoesTest.NovoCliente(20);
            Assert.True(Encomendar(u).Ok);
            // 20.00 minus the 6.00 deposit leaves 14.00, so half of the 12.00 is taken when
            // ordering.
            Assert.Equal(14.00m, Saldo(u));

            // A session built with true is used for CancelOrder, while the sessions built with
            // false below are used for delivery.
            PosEncomendasDeliverSession cancelar = new PosEncomendasDeliverSession(u, null, true);
            cancelar.Encomendas[0].Selected = true;
            // GetPago is what has been paid already, which is the 6.00 deposit.
            Assert.Equal(6.00m, cancelar.Encomendas.GetPago(true).Valor);
            Assert.True(cancelar.CancelOrder(false).Ok);
            Assert.Equal(20.00m, Saldo(u));
            // The refund is the document whose origin is set, and its type code must be NC.
            Assert.Equal("NC", Sige3AppBase.Database.Scalar("select t.codigo from documentos d join tipos_documento t on t.id = d.tipo_documento_id where d.utilizador_id = @p0 and d.documento_origem_id is not null", u.ID));
            // Once cancelled, the order is no longer offered for delivery.
            Assert.Empty(new PosEncomendasDeliverSession(u, null, false).Encomendas);

            Assert.True(Encomendar(u).Ok);
            PosEncomendasDeliverSession entregar = new PosEncomendasDeliverSession(u, null, false);
            entregar.Encomendas[0].Selected = true;
            // GetFaltaPagar is what is still owed: 12.00 total minus 6.00 paid gives 6.00.
            Assert.Equal(6.00m, entregar.Encomendas.GetFaltaPagar(true).Valor);
            Assert.True(entregar.TestSaldoToSell().IsOk());
            PosEncomendasDeliverResult r = entregar.DeliverOrder(false);
            Assert.True(r.Ok, r.GetErrorMsg());
            // The second order brings 20.00 down to 14.00, and delivery takes another 6.00,
            // leaving 8.00.
            Assert.Equal(8.00m, Saldo(u));
            // Filtering out Cancelada leaves only the second order, which must now be Entregue.
            Assert.Equal("Entregue", Sige3AppBase.Database.Scalar("select estado from encomendas where utilizador_id = @p0 and estado <> 'Cancelada'", u.ID));
        }

        [Fact]
        public void EntregaSemSaldoPedeTransferencia()
        {
            // With a balance of 6.00, the first order's deposit uses all of it, so the second
            // order is refused.
            Utilizador u = RefeicoesTest.NovoCliente(6);
            Assert.True(Encomendar(u).Ok);
            Assert.False(Encomendar(u).Ok);
            PosEncomendasDeliverSession entregar = new PosEncomendasDeliverSession(u, null, false);
            entregar.Encomendas[0].Selected = true;
            // Value1 is expected to be 6.00, the amount still to pay on delivery, and delivery
            // fails while nothing handles a transfer.
            Assert.Equal(6.00m, entregar.TestSaldoToSell().Value1);
            Assert.False(entregar.DeliverOrder(false).Ok);

            // A cash account holding 10 is added. DeliverOrder then asks OnNeedTranfer for -6.00
            // and succeeds because the handler returns true. The balances then add up to 0 + 10 -
            // 6 = 4.00.
            Sige3AppBase.Database.Execute("insert into contas (utilizador_id, entidade_id, tipo, saldo) values (@p0, 1, 'Dinheiro', 10)", u.ID);
            decimal pedido = 0;
            entregar.OnNeedTranfer += v => { pedido = v; return true; };
            Assert.True(entregar.DeliverOrder(false).Ok);
            Assert.Equal(-6.00m, pedido);
            Assert.Equal(4.00m, Saldo(u));
        }
    
        [Fact]
        public void CaucaoPagaEDevolvida()
        {
            Utilizador u = RefeicoesTest.NovoCliente(8);
            CaucoesForSale caucoes = new CaucoesForSale(u, null);
            CaucaoForSale escolhida = null;
            caucoes.OnSelectionChanged += c => escolhida = c;
            // Selecting the first deposit passes it to OnSelectionChanged. Paying 5.00 out of 8.00
            // leaves 3.00, and ordering the same deposit again is refused.
            caucoes[0].Selected = true;
            Assert.Same(caucoes[0], escolhida);
            Assert.Equal(5.00m, caucoes.GetTotal(true).Valor);
            Assert.True(caucoes.Order(false).Ok);
            Assert.Equal(3.00m, Saldo(u));
            caucoes[0].Selected = true;
            Assert.False(caucoes.Order(false).Ok);

            Caucao c0 = CaucaoList.GetByUser(u)[0];
            Assert.Equal(5.00m, c0.ValorEntregue);
            // Once refDocumentoExtorno points to the deposit's own document, GetByUser lists no
            // deposits for the user.
            c0.refDocumentoExtorno = c0.refDocumento;
            c0.Update();
            Assert.Empty(CaucaoList.GetByUser(u));
        }

        [Fact]
        public void TakeawayEPortalAvancamDeEstado()
        {
            var db = Sige3AppBase.Database;
            // A takeaway counter is created for this computer, and Insert returns its new id.
            int tp = db.Insert("insert into takeaway_postos (posto_id, nome) values (@p0, 'Balcão') returning id", Sige3AppBase.Info.Computer.ID);
            db.Execute("insert into takeaway_encomendas (takeaway_posto_id, nome, data_entrega) values (@p0, 'Pedido 1', localtimestamp)", tp);
            Assert.Equal(tp, TakeawayPostosList.GetByPostoID(Sige3AppBase.Info.Computer.ID).ID);
            TakeawayEncomendasList l = new TakeawayEncomendasList(db);
            // This selects the orders of that counter not yet issued up to the current time.
            l.SelectByNotEmitido(tp, Sige3AppBase.Now);
            l[0].Emitido = true;
            // Raising EstadoAsInt by 3 is accepted by Update. One more step makes Update return
            // false.
            l[0].EstadoAsInt += 3;
            Assert.True(l[0].Update());
            l[0].EstadoAsInt += 1;
            Assert.False(l[0].Update());
            // After the state has moved on, no order remains in the not-delivered list.
            l.SelectNotEntregues(Sige3AppBase.Now);
            Assert.Empty(l);

            Utilizador u = RefeicoesTest.NovoCliente(0);
            db.Execute("insert into vendas_portal (utilizador_id, numero_pedido) values (@p0, 'P-1')", u.ID);
            VendaPortalEstado v = VendaPortalEstadoList.SelectByUtilizador(db, u)[0];
            // A portal sale moved to Pronto is listed under Pronto, while nothing is listed under
            // Efetuada.
            v.Estado = EstadoVendaPortal.Pronto;
            v.DataEstado = Sige3AppBase.Now;
            v.Update();
            Assert.Equal("P-1", VendaPortalEstadoList.SelectByEstado(db, EstadoVendaPortal.Pronto)[0].NumeroPedido);
            Assert.Empty(VendaPortalEstadoList.SelectByEstado(db, EstadoVendaPortal.Efetuada));
        }
    }
}
