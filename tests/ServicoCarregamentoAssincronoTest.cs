/*
 * Exercises the top-up web service client through its event-based Async methods, one call at a
 * time. A single ManualResetEvent is set by whichever Completed handler fires and is reset before
 * the next call, so each wait covers exactly one response. The id returned by the recharge request
 * feeds the confirming call. The database is then checked for the stored recharge state and the
 * transfer value.
 */
using System.Threading;
using QuabeLor.Hardware.Servicos;
using QuabeLor.SIGE3.POS.App.APICarregamento;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>O serviço de carregamentos (SOAP) chamado pelas variantes assíncronas, que respondem por evento.</summary>
    public class ServicoCarregamentoAssincronoTest
    {
        [Fact]
        public void PedidoCarregamentoETransferenciaAssincronosRespondemPeloEvento()
        {
            BaseDados.Ligar();
            // Iniciar returns null when the services start without error; the assertion stops the
            // test before any call otherwise.
            Assert.Null(ServicosSubstitutos.Iniciar(BaseDados.ConnectionString));
            // With no synchronization context, the Completed events are raised on a thread-pool
            // thread instead of being posted to a message loop the test never pumps, so WaitOne
            // does not block them.
            SynchronizationContext.SetSynchronizationContext(null);
            Service1 s = new Service1();
            ManualResetEvent fim = new ManualResetEvent(false);
            ResultOfInt64 pedido = null;
            int carregado = -1;
            QuabeLor.SIGE3.POS.App.APICarregamento.Result transferencia = null;
            s.AskRechargeCompleted += (o, e) => { pedido = e.Result; fim.Set(); };
            s.setRechargeCompleted += (o, e) => { carregado = e.Result; fim.Set(); };
            s.TransferInfoCompleted += (o, e) => { transferencia = e.Result; fim.Set(); };

            s.AskRechargeAsync(800, 1001, 1, "POS01", "912345678");
            // Each response is given at most ten seconds.
            Assert.True(fim.WaitOne(10000));
            Assert.True(pedido.Ok);
            fim.Reset();
            // The request's id is passed back as text to confirm the recharge.
            s.setRechargeAsync(800, 1001, 1, pedido.Value.ToString(), "MBWAY");
            Assert.True(fim.WaitOne(10000));
            Assert.Equal(pedido.Value, carregado);
            Assert.Equal("Carregado", Sige3AppBase.Database.Scalar("select estado from pedidos_carregamento where id = @p0", pedido.Value));
            fim.Reset();
            s.TransferInfoAsync(new WSPlanoCC { refPlano = 7, Valor = 2M, Descricao = "Carregamento", Data = System.DateTime.Today, UPD = System.DateTime.Today });
            Assert.True(fim.WaitOne(10000));
            Assert.True(transferencia.Ok);
            // The transfer result's Message carries the new row id as text, which is parsed to
            // look up the stored value.
            Assert.Equal(2M, Sige3AppBase.Database.Scalar("select valor from transferencias_plano where id = @p0", long.Parse(transferencia.Message)));
        }
    }
}
