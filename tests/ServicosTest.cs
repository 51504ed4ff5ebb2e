using Newtonsoft.Json;
using QuabeLor.Business;
using QuabeLor.Hardware.Servicos;
using QuabeLor.SIGE3.POS.App.APICarregamento;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Os serviços web de fora, através dos seus substitutos em 127.0.0.1.</summary>
    public class ServicosTest
    {
        private static ServicoPagamentosMBWay mbway;

        public ServicosTest()
        {
            BaseDados.Ligar();
            Assert.Null(ServicosSubstitutos.Iniciar(BaseDados.ConnectionString));
            mbway = ServicosSubstitutos.Pagamentos;
        }

        private static Result<T> Pedir<T>(string url)
        {
            using (System.IO.StreamReader r = new System.IO.StreamReader(System.Net.WebRequest.Create(url).GetResponse().GetResponseStream()))
                return JsonConvert.DeserializeObject<Result<T>>(r.ReadToEnd());
        }

        [Fact]
        public void PedidoMBWayFicaPorPagarAteAoTempoLimiteEEAnulado()
        {
            string api = MioApplication.SIGE.POS.Params.UrlCarregamentoAPI;
            Result<long> r = Pedir<long>(api + "/PedidoCarregamento/AskRecharge?valor=1234&processo=1001&tipoutilizador=1&Identificador=POS01&telemovel=912000001&tipo=1&chanel=05");
            Assert.True(r.Ok);
            for (int i = 0; i < 3; i++)
            {
                System.Threading.Thread.Sleep(100);
                Assert.Equal("001", Sige3AppBase.Database.Scalar("select estado from documentos_api where id = @p0", r.Value));
            }
            Assert.True(Pedir<long>(api + "/PedidoCarregamento/AnularTransacao?tid=" + r.Value + "&chanel=05").Ok);
            Assert.Equal("200", Sige3AppBase.Database.Scalar("select estado from documentos_api where id = @p0", r.Value));
            Assert.False(Pedir<long>(api + "/PedidoCarregamento/AnularTransacao?tid=" + r.Value).Ok);
            Assert.EndsWith("113", Pedir<long>(api + "/PedidoCarregamento/AskRecharge?valor=100&processo=1&tipoutilizador=1&Identificador=POS01&telemovel=123&tipo=1").Message);
            Assert.EndsWith("122", Pedir<long>(api + "/PedidoCarregamento/AskRecharge?valor=60000&processo=1&tipoutilizador=1&Identificador=POS01&telemovel=912000001&tipo=1").Message);
        }

        [Fact]
        public void PedidoSPGPagoPeloTesteFicaLigadoAoDocumento()
        {
            string web = MioApplication.Params.UrlSIGEWeb + "/Charging/";
            Result<long> r = Pedir<long>(web + "SIGEV3CarregarSPG?utilizadorID=1&valor=5.50&numeroTelemovel=912000002&tipoDocumento=2");
            Assert.True(r.Ok);
            Assert.Equal("Pending", Pedir<DocumentoApi>(web + "SIGEV3EstadoSPG?id=" + r.Value).Value.Estado);
            Assert.False(Pedir<long>(web + "SIGEV3DocumentoSPG?id=" + r.Value + "&documentoid=9").Ok);
            Assert.False(Pedir<long>(web + "SIGEV3CancelarSPG?id=" + r.Value + "&amount=5.00").Ok);
            mbway.MarcarPago(r.Value);
            DocumentoApi d = Pedir<DocumentoApi>(web + "SIGEV3EstadoSPG?id=" + r.Value).Value;
            Assert.Equal("Success", d.Estado);
            Assert.Equal(550, d.Valor);
            Assert.True(Pedir<long>(web + "SIGEV3DocumentoSPG?id=" + r.Value + "&documentoid=9").Ok);
            Assert.Equal(9L, Sige3AppBase.Database.Scalar("select ref_documento from documentos_api where id = @p0", r.Value));
            Assert.False(Pedir<long>(web + "SIGEV3CancelarSPG?id=" + r.Value + "&amount=5.50").Ok);
        }

        [Fact]
        public void AskRechargeDoServicoSoapDevolveONumeroDoPedidoGuardado()
        {
            Service1 s = new Service1();
            ResultOfInt64 r = s.AskRecharge(1250, 1001, 1, "POS01", "912345678");
            Assert.True(r.Ok);
            Assert.Equal(1250, Sige3AppBase.Database.Scalar("select valor from pedidos_carregamento where id = @p0 and estado = 'Pedido'", r.Value));
            Assert.Equal(r.Value, s.setRecharge(1250, 1001, 1, r.Value.ToString(), "MBWAY"));
            Assert.Equal("Carregado", Sige3AppBase.Database.Scalar("select estado from pedidos_carregamento where id = @p0", r.Value));
        }

        [Fact]
        public void ServicoSoapRecusaValoresInvalidosEGuardaTransferencias()
        {
            Service1 s = new Service1();
            ResultOfInt64 r = s.AskRecharge(0, 1001, 1, "POS01", "912345678");
            Assert.False(r.Ok);
            Assert.Equal("Valor inválido", r.Message);
            Assert.Equal(0, s.setRecharge(500, 0, 1, "x", "MB"));
            QuabeLor.SIGE3.POS.App.APICarregamento.Result t = s.TransferInfo(new WSPlanoCC { refPlano = 7, Valor = 3.5M, Descricao = "Carregamento", Data = System.DateTime.Today, UPD = System.DateTime.Today });
            Assert.True(t.Ok);
            Assert.Equal(3.5M, Sige3AppBase.Database.Scalar("select valor from transferencias_plano where id = @p0", long.Parse(t.Message)));
            Assert.False(s.TransferInfo(new WSPlanoCC()).Ok);
        }
    }
}
