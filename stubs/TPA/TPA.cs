// Substitui o terminal de pagamento automático (TPA) ligado por porta série: aprova ou recusa cada venda,
// faz o fecho de período e produz os talões de cliente (impressora) e do comerciante (SaveMerchantRecip).
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using QuabeLor.Print.Status;

namespace QuabeLor.Hardware
{
    /// <summary>Terminal de pagamento: vendas com cartão e fecho de período.</summary>
    public class TPA : ITPA
    {
        private readonly object bloqueio = new object();
        private readonly int largura;
        private bool aberto;
        private int numeroPeriodo;
        private int vendasPeriodo;
        private decimal totalPeriodo;
        private int autorizacao;

        public TPA(bool TicketLarguraReduzida)
        {
            largura = TicketLarguraReduzida ? 32 : 40;
        }

        public string ComPort { get; set; }

        public string PrinterName { get; set; }

        public FimVendaDlg FimVenda { get; set; }

        public bool PeriodIsOpen { get; private set; }

        public virtual HardwareTipos Tipo
        {
            get { return HardwareTipos.TerminalComunicacaoChip; }
        }

        public event Sub<String> Error;

        public event Sub<String> SaveMerchantRecip;

        /// <summary>Maior valor que o terminal aprova (definição TPALimite).</summary>
        public decimal Limite
        {
            get { return Definicoes.Decimal("TPALimite", 1000M); }
        }

        /// <summary>Abre a ligação ao terminal (precisa da porta) e o período.</summary>
        public Result Open()
        {
            if (string.IsNullOrEmpty(ComPort))
                return Result.Error("Porta do TPA não definida");
            lock (bloqueio)
            {
                aberto = true;
                if (!PeriodIsOpen)
                    AbrirPeriodo();
            }
            return Result.NewOk();
        }

        /// <summary>Pede uma venda; a resposta chega por FimVenda noutra thread, depois do tempo de processamento (TPAAtrasoMs).</summary>
        public void Venda(decimal valor)
        {
            int atraso = (int)Definicoes.Decimal("TPAAtrasoMs", 300M);
            new Thread(() =>
            {
                Thread.Sleep(atraso);
                string msg;
                bool ok = Autorizar(valor, out msg);
                FimVendaDlg fim = FimVenda;
                if (fim != null)
                    fim(ok, msg);
            }) { IsBackground = true }.Start();
        }

        private bool Autorizar(decimal valor, out string msg)
        {
            lock (bloqueio)
            {
                if (!aberto || !PeriodIsOpen)
                {
                    msg = aberto ? "Período do TPA fechado" : "TPA não está aberto";
                    Avisar(Error, msg);
                    return false;
                }
                if (valor <= 0)
                    msg = "Valor inválido";
                else if (valor > Limite)
                    msg = "HostDeclined";
                else
                {
                    autorizacao++;
                    vendasPeriodo++;
                    totalPeriodo += valor;
                    string cod = autorizacao.ToString("000000");
                    msg = "Venda aprovada " + Valor(valor) + " Aut. " + cod;
                    StatusPrinter.Imprimir(PrinterName, Talao("TALÃO CLIENTE", valor, cod));
                    Avisar(SaveMerchantRecip, Talao("TALÃO COMERCIANTE", valor, cod));
                    return true;
                }
            }
            return false;
        }

        /// <summary>Fecha o período aberto (talão de fecho com o nº de vendas e o total) e abre um novo.</summary>
        public void ExecuteOpenClose()
        {
            lock (bloqueio)
            {
                if (!aberto)
                {
                    Avisar(Error, "TPA não está aberto");
                    return;
                }
                if (PeriodIsOpen)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(Centro("FECHO DE PERÍODO " + numeroPeriodo));
                    sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                    sb.AppendLine(Linha("Vendas", vendasPeriodo.ToString()));
                    sb.AppendLine(Linha("Total", Valor(totalPeriodo)));
                    Avisar(SaveMerchantRecip, sb.ToString());
                }
                AbrirPeriodo();
            }
        }

        private void AbrirPeriodo()
        {
            numeroPeriodo++;
            vendasPeriodo = 0;
            totalPeriodo = 0;
            PeriodIsOpen = true;
        }

        private string Talao(string titulo, decimal valor, string cod)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Centro(titulo));
            sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendLine(Linha("Período", numeroPeriodo.ToString()));
            sb.AppendLine(Linha("Compra", Valor(valor)));
            sb.AppendLine(Linha("Autorização", cod));
            return sb.ToString();
        }

        private string Linha(string a, string b)
        {
            return a + b.PadLeft(Math.Max(1, largura - a.Length));
        }

        private string Centro(string t)
        {
            return t.PadLeft((largura + t.Length) / 2);
        }

        private static string Valor(decimal v)
        {
            return v.ToString("0.00", CultureInfo.InvariantCulture) + " EUR";
        }

        private static void Avisar(Sub<String> h, string texto)
        {
            if (h != null)
                h(texto);
        }
    }
}
