using QuabeLor.Hardware.Servicos;
using QuabeLor.SIGE3.POS.App.APICarregamento;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Os serviços web de fora, através dos seus substitutos em 127.0.0.1.</summary>
    public class ServicosTest
    {
        private static ServicoCarregamentoSoap soap;

        public ServicosTest()
        {
            BaseDados.Ligar();
            if (soap == null)
                soap = new ServicoCarregamentoSoap(new Service1().Url, BaseDados.ConnectionString);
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
