// Substitui o quiosque NewVision (aceitador de moedas e notas com troco, cofre e impressora de talões):
// o dinheiro chega com "tools/ler dinheiro VALOR" durante um carregamento, avisado na thread do aparelho;
// as impressões vão para ficheiros de texto (pasta "PastaImpressoes"), cortados em Cut().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using QuabeLor.Hardware;
using QuabeLor.Print.Status;

namespace NewHardwareLayer
{
    /// <summary>O quiosque NewVision: carregamentos em dinheiro, cofre e impressora.</summary>
    public static class NewHardware
    {
        /// <summary>Largura do talão, em caracteres.</summary>
        public const int Largura = 40;
        /// <summary>Código de OnSemTroco: a nota foi devolvida porque não havia troco para ela.</summary>
        public const byte NotaDevolvida = 6;

        private static readonly decimal[] Moedas = { 2M, 1M, 0.5M, 0.2M, 0.1M, 0.05M };
        private static readonly Dictionary<decimal, int> tubos = new Dictionary<decimal, int>();
        private static readonly StringBuilder talao = new StringBuilder();
        private static readonly Action<string> entrada = Introduzir;
        private static bool aceitar;
        private static bool processando;
        private static decimal valorPedido;

        /// <summary>Entrou dinheiro: o total introduzido no carregamento até agora e o que falta.</summary>
        public static Action<decimal, decimal> OnValorIntroduzido { get; set; }

        public static Action<decimal, decimal> OnCashPaymentEnd { get; set; }

        public static Action<byte> OnSemTroco { get; set; }

        public static Action<string> OnError { get; set; }

        public static Action OnCleanSession { get; set; }

        /// <summary>Mudou o estado (a processar dinheiro ou não).</summary>
        public static event Action StateChange;

        public static bool IsActive { get; set; }

        public static string Porta { get; private set; }

        /// <summary>Dinheiro introduzido no carregamento em curso.</summary>
        public static decimal Introduzido { get; private set; }

        /// <summary>Dinheiro no cofre (o que entrou e não foi para os tubos de troco).</summary>
        public static decimal Cofre { get; private set; }

        public static decimal TotalTubos
        {
            get { return tubos.Sum(t => t.Key * t.Value); }
        }

        public static bool PrinterOutOfService
        {
            get { return !StatusPrinter.GetPrinterActive("NewVision"); }
        }

        /// <summary>Abre o quiosque na porta dada; os tubos de troco começam com "TubosQuantidade" moedas de cada valor.</summary>
        public static void Start(string porta, string configuracao, bool depurar)
        {
            Porta = porta;
            int n = (int)Definicoes.Decimal("TubosQuantidade", 20M);
            foreach (decimal m in Moedas)
                tubos[m] = n;
            IsActive = true;
        }

        public static bool IsProcessing()
        {
            return processando;
        }

        /// <summary>Começa a aceitar dinheiro até ao valor (0: valor livre, até TerminarCarregamento); o dinheiro e o estado são avisados na thread do aparelho (a da vigia), como os de um aparelho série.</summary>
        public static void IniciarCarregamento(decimal valor)
        {
            valorPedido = valor;
            Introduzido = 0;
            if (!aceitar)
                Entradas.InscreverDireto("dinheiro", entrada);
            aceitar = true;
        }

        /// <summary>Termina o carregamento: deixa de aceitar, fica com o dinheiro (já não há o que devolver) e avisa OnCashPaymentEnd com o valor recebido e o que falta.</summary>
        public static void TerminarCarregamento()
        {
            if (!aceitar)
                return;
            Parar();
            decimal recebido = Introduzido;
            Introduzido = 0;
            Avisar(OnCashPaymentEnd, recebido, Math.Max(0, valorPedido - recebido));
        }

        /// <summary>Cancela: devolve o dinheiro introduzido (das moedas dos tubos e do cofre) e limpa a sessão.</summary>
        public static void CancelarCarregamento()
        {
            Parar();
            decimal resto = Introduzido - DarTroco(Introduzido);
            Cofre -= resto;
            Introduzido = 0;
            if (OnCleanSession != null)
                OnCleanSession();
        }

        /// <summary>Volta ao estado inicial depois de um erro.</summary>
        public static void ResetPay()
        {
            Parar();
            Introduzido = 0;
            valorPedido = 0;
        }

        /// <summary>Põe o aceitador em repouso (deixa de aceitar).</summary>
        public static void Sleep()
        {
            Parar();
        }

        /// <summary>Abre o cofre: retira o dinheiro lá guardado e imprime o talão da retirada.</summary>
        public static void ReleaseSafe()
        {
            decimal v = Cofre;
            Cofre = 0;
            PrintTitle("ABERTURA DO COFRE");
            PrintSeparatedString(DateTime.Now.ToString("dd/MM/yyyy"), DateTime.Now.ToString("HH:mm:ss"));
            PrintTicketLine("Retirado", 1, v);
            Cut();
            Log("ReleaseSafe", "Valor=" + v.ToString(CultureInfo.InvariantCulture));
        }

        private static void Introduzir(string texto)
        {
            decimal v;
            if (!aceitar || !decimal.TryParse(texto, NumberStyles.Number, CultureInfo.InvariantCulture, out v) || v <= 0)
                return;
            Estado(true);
            try
            {
                decimal troco = valorPedido > 0 ? Introduzido + v - valorPedido : 0;
                if (troco > 0 && troco > TotalTubos)
                {
                    Log("SemTroco", "Nota devolvida " + v.ToString(CultureInfo.InvariantCulture));
                    if (OnSemTroco != null)
                        OnSemTroco(NotaDevolvida);
                    return;
                }
                if (tubos.ContainsKey(v))
                    tubos[v]++;
                else
                    Cofre += v;
                Introduzido += v;
                Avisar(OnValorIntroduzido, Introduzido, Math.Max(0, valorPedido - Introduzido));
                if (valorPedido > 0 && Introduzido >= valorPedido)
                {
                    DarTroco(troco);
                    Introduzido = valorPedido;
                    Parar();
                    Avisar(OnCashPaymentEnd, Introduzido, 0);
                }
            }
            finally
            {
                Estado(false);
            }
        }

        /// <summary>Dá o valor com as moedas dos tubos; devolve o que deu.</summary>
        private static decimal DarTroco(decimal valor)
        {
            decimal falta = valor;
            foreach (decimal m in Moedas)
                while (falta >= m && tubos[m] > 0)
                {
                    tubos[m]--;
                    falta -= m;
                }
            return valor - falta;
        }

        private static void Parar()
        {
            if (aceitar)
                Entradas.Desinscrever("dinheiro", entrada);
            aceitar = false;
        }

        private static void Estado(bool a)
        {
            processando = a;
            Action h = StateChange;
            if (h != null)
                h();
        }

        private static void Avisar(Action<decimal, decimal> h, decimal a, decimal b)
        {
            if (h != null)
                h(a, b);
        }

        // Impressora do quiosque: as linhas juntam-se num talão até Cut().

        public static void Print(string texto)
        {
            talao.AppendLine(texto);
        }

        public static void PrintTitle(string titulo)
        {
            Print(GetCenteredString((titulo ?? "").ToUpperInvariant()));
            PrintHorizontalLine();
        }

        public static void PrintHorizontalLine()
        {
            Print(new string('-', Largura));
        }

        public static void VerticalSpace()
        {
            Print("");
        }

        /// <summary>Dois textos nas pontas da linha.</summary>
        public static void PrintSeparatedString(string esquerda, string direita)
        {
            Print(esquerda + (direita ?? "").PadLeft(Math.Max(1, Largura - (esquerda ?? "").Length)));
        }

        /// <summary>Linha de talão: descrição, quantidade e valor.</summary>
        public static void PrintTicketLine(string descricao, int quantidade, decimal valor)
        {
            string d = descricao ?? "";
            if (d.Length > Largura - 16)
                d = d.Substring(0, Largura - 16);
            Print(d.PadRight(Largura - 16) + quantidade.ToString().PadLeft(5) + valor.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(11));
        }

        public static string GetCenteredString(string texto)
        {
            texto = texto ?? "";
            return texto.Length >= Largura ? texto : texto.PadLeft((Largura + texto.Length) / 2);
        }

        /// <summary>Corta o papel: o talão juntado vai para um ficheiro da pasta de impressões.</summary>
        public static void Cut()
        {
            if (talao.Length == 0)
                return;
            if (StatusPrinter.Imprimir("NewVision", talao.ToString()) == null && OnError != null)
                OnError("Impressora sem papel");
            talao.Clear();
        }

        /// <summary>Quem forma o texto de um documento (escola, documento) para ImprimirDocumento; a biblioteca do programa define-o.</summary>
        public static Func<object, object, string> FormatarDocumento { get; set; }

        /// <summary>Imprime um documento com o texto formado por FormatarDocumento.</summary>
        public static void ImprimirDocumento(object escola, object documento)
        {
            if (FormatarDocumento == null)
            {
                Log("ImprimirDocumento", "Sem formatação de documentos");
                return;
            }
            Print(FormatarDocumento(escola, documento));
            Cut();
        }

        /// <summary>Regista no ficheiro de registo do programa.</summary>
        public static void Log(string onde, string texto)
        {
            string f = Definicoes.Texto("LogFile", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SIGE3POS.log"));
            lock (talao)
                System.IO.File.AppendAllText(f, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " NewVision " + onde + " " + texto + Environment.NewLine);
        }
    }
}
