using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewHardwareLayer;
using QuabeLor.Applications;
using QuabeLor.Applications.Hard.MoneyReaders;
using QuabeLor.Hardware;
using QuabeLor.Hardware.CardReaders;
using QuabeLor.Hardware.Computer;
using QuabeLor.Hardware.Ethernets.CashlogyConnector;
using QuabeLor.WebServices;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Leitores, aceitadores de dinheiro, quiosque e início de sessão no diretório.</summary>
    public class LeitoresTest
    {
        [Fact]
        public void CartaoApresentadoPeloComandoChegaNaThreadDaInterface()
        {
            SynchronizationContext antes = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                TWM3Legic leitor = new TWM3Legic("COM3", false);
                Card lido = null;
                int thread = 0;
                leitor.OnCardReaded += c =>
                {
                    lido = c;
                    thread = Thread.CurrentThread.ManagedThreadId;
                };
                leitor.Open();
                File.WriteAllText(Path.Combine(Entradas.Pasta, Guid.NewGuid() + ".txt"), "cartao 00AB12\n");
                DateTime limite = DateTime.Now.AddSeconds(5);
                while (lido == null && DateTime.Now < limite)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal("00AB12", lido.Serial);
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
                Assert.False(leitor.IsOpen);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(antes);
            }
        }

        [Fact]
        public void QuiosqueCarregaDaTrocoEDevolveNotaSemTroco()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            NewHardware.Start("COM5", "", false);
            List<decimal> lidos = new List<decimal>();
            decimal fim = -1;
            byte semTroco = 0;
            NewHardware.OnValorIntroduzido = (v, falta) => lidos.Add(falta);
            NewHardware.OnCashPaymentEnd = (v, falta) => fim = v;
            NewHardware.OnSemTroco = b => semTroco = b;
            decimal tubos = NewHardware.TotalTubos;
            NewHardware.IniciarCarregamento(5M);
            Entradas.Entregar("dinheiro", "2");
            Entradas.Entregar("dinheiro", "10");
            Assert.Equal(new[] { 3M, 0M }, lidos);
            Assert.Equal(5M, fim);
            Assert.Equal(tubos + 2M - 7M, NewHardware.TotalTubos);
            Assert.False(NewHardware.IsProcessing());
            NewHardware.IniciarCarregamento(1M);
            Entradas.Entregar("dinheiro", "500");
            Assert.Equal(NewHardware.NotaDevolvida, semTroco);
            NewHardware.CancelarCarregamento();
            NewHardware.IniciarCarregamento(0M);
            Entradas.Entregar("dinheiro", "20");
            NewHardware.TerminarCarregamento();
            Assert.Equal(20M, fim);
            NewHardware.ResetPay();
        }

        [Fact]
        public void CashlogyCobraEDevolveOTrocoEmCentimos()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            CashlogyConnectorClient2 c = new CashlogyConnectorClient2("127.0.0.1", 8092);
            Assert.Equal(CashlogyConnectorErrors.NaoInicializado, c.Charging(1M).Error);
            c.Initialize();
            Assert.True(c.Connected && c.Initialized && c.NoError);
            Task<CashlogyChargingResult> t = Task.Run(() => c.Charging(7.5M));
            Thread.Sleep(100);
            Entradas.Entregar("dinheiro", "5");
            Entradas.Entregar("dinheiro", "5");
            Assert.True(t.Wait(5000));
            Assert.True(t.Result.NoError());
            Assert.Equal(1000, t.Result.AmountCharged);
            Assert.Equal(250, t.Result.AmountReturned);
            t = Task.Run(() => c.Charging(3M));
            Thread.Sleep(100);
            Entradas.Entregar("dinheiro", "1");
            Entradas.Entregar("dinheiro", "cancelar");
            Assert.True(t.Wait(5000));
            Assert.Equal(CashlogyConnectorErrors.Cancelado, t.Result.Error);
            Assert.Equal(100, t.Result.AmountReturned);
        }

        [Fact]
        public void MoedeiroLeSoQuandoAtivoEDaOTrocoQueTem()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            LeitoresDinheiro m = new LeitoresDinheiro();
            List<object> lidos = new List<object>();
            decimal devolvido = 0;
            m.Connect((s, v, sn) => lidos.Add(v));
            m.ConnectReturned((s, v) => devolvido += (decimal)v);
            Assert.True(m.CodigoAtivacaoValido().Ok);
            m.Introduzir("1");
            m.ActivarMDB();
            m.Introduzir("0.5");
            m.Introduzir("cancelar");
            Assert.Equal(new object[] { 0.5M, -1M }, lidos);
            decimal tubos = m.TotalTubos;
            Assert.Equal(tubos, m.DisponibilizarTroco(tubos + 1M));
            Assert.Equal(tubos, devolvido);
            Assert.False(m.HardwareDaTroco());
            m.DesactivarMDB();
        }

        [Fact]
        public void DiretorioAutenticaPelaListaLocalEDesligarSoRegista()
        {
            Result r = LDAP.IsAuthenticated("aluno1", "ldap123");
            Assert.True(r.Ok);
            Assert.Equal(1001L, r.Dados);
            Assert.False(LDAP.IsAuthenticated("aluno1", "errada").Ok);
            Assert.False(LDAP.IsAuthenticated("", "ldap123").Ok);
            Assert.False(PC.Shutdown());
            Assert.Contains("PermitirDesligar", File.ReadAllText(MioApplicationBase.LogFile));
        }
    }
}
