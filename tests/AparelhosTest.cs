using System.IO;
using System.Threading;
using QuabeLor.Hardware;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.Print.Status;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Pagamentos nos aparelhos: terminal de cartões e máquina de dinheiro.</summary>
    public class AparelhosTest
    {
        private static bool Vender(ITPA tpa, decimal valor, out string msg)
        {
            bool ok = false;
            string m = null;
            ManualResetEvent fim = new ManualResetEvent(false);
            tpa.FimVenda = (o, t) =>
            {
                ok = o;
                m = t;
                fim.Set();
            };
            tpa.Venda(valor);
            Assert.True(fim.WaitOne(5000));
            msg = m;
            return ok;
        }

        [Fact]
        public void VendaComCartaoChegaAFimVendaComOValorETalaoDoComerciante()
        {
            TPA tpa = new TPA(true) { ComPort = "COM1", PrinterName = "Talao" };
            string recibo = null;
            tpa.SaveMerchantRecip += t => recibo = t;
            Assert.True(tpa.Open().Ok);
            string msg;
            Assert.True(Vender(tpa, 12.34M, out msg));
            Assert.Contains("12.34 EUR", msg);
            Assert.Contains("12.34 EUR", recibo);
            Assert.Contains("TALÃO CLIENTE", File.ReadAllText(Directory.GetFiles(StatusPrinter.Pasta, "*Talao.txt")[0]));
            tpa.ExecuteOpenClose();
            Assert.Contains("12.34 EUR", recibo);
            Assert.Contains("FECHO", recibo);
        }

        [Fact]
        public void TerminalRecusaSemPortaAcimaDoLimiteOuFechado()
        {
            TPA tpa = new TPA(false);
            string msg, avaria = null;
            tpa.Error += t => avaria = t;
            Assert.False(tpa.Open().Ok);
            Assert.False(Vender(tpa, 5M, out msg));
            Assert.Equal("TPA não está aberto", avaria);
            avaria = null;
            tpa.ComPort = "COM2";
            Assert.True(tpa.Open().Ok);
            Assert.False(Vender(tpa, tpa.Limite + 1, out msg));
            Assert.Equal("HostDeclined", msg);
            Assert.False(Vender(tpa, 0M, out msg));
            Assert.Null(avaria);
        }

        [Fact]
        public void PagamentoNaCashDroDevolveOTroco()
        {
            CashDroClient cd = new CashDroClient("127.0.0.1", "u", "p", 1, 1);
            decimal emCaixa = cd.TotalEmCaixa;
            Assert.True(cd.StartOperation(CashDroOperationType.Payment, 7.35M).Ok);
            Assert.False(cd.Concluir().Ok);
            Assert.True(cd.Introduzir(5M).Ok);
            Assert.True(cd.Introduzir(5M).Ok);
            Result<CashDroResult> r = cd.Concluir();
            Assert.True(r.Ok);
            Assert.Equal(10M, r.Value.Total);
            Assert.Equal(2.65M, r.Value.Troco);
            Assert.False(r.Value.PrintTroco);
            Assert.Equal(emCaixa + 7.35M, cd.TotalEmCaixa);
        }

        [Fact]
        public void CashDroEntregaOQueTemEMarcaOTrocoEmFalta()
        {
            CashDroClient cd = new CashDroClient("127.0.0.1", "u", "p", 1, 1);
            decimal emCaixa = cd.TotalEmCaixa;
            Result<CashDroResult> r = cd.StartOperation(CashDroOperationType.GiveMoney, emCaixa + 3M);
            Assert.True(r.Ok);
            Assert.Equal(emCaixa, r.Value.Total);
            Assert.Equal(3M, r.Value.TrocoEmFalta);
            Assert.True(r.Value.PrintTroco);
            Assert.Equal(0M, cd.TotalEmCaixa);
            Assert.True(cd.StartOperation(CashDroOperationType.ReceiveMoney, 0M).Ok);
            Assert.False(cd.StartOperation(CashDroOperationType.Payment, 1M).Ok);
            cd.Introduzir(2M);
            Result<CashDroResult> c = cd.CancelOperation();
            Assert.Equal(2M, c.Value.Troco);
            Assert.Equal(0M, cd.TotalEmCaixa);
        }
    }
}
