// Substitui a máquina de dinheiro Cashlogy (ligada pelo seu conector local): cobra um valor recebendo o dinheiro
// introduzido ("tools/ler dinheiro VALOR", ou "cancelar") e devolve o troco; os montantes vêm em cêntimos.
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using QuabeLor.Print.Status;

namespace QuabeLor.Hardware.Ethernets.CashlogyConnector
{
    /// <summary>Erros da máquina.</summary>
    public enum CashlogyConnectorErrors
    {
        SemErro = 0,
        Cancelado = 1,
        NaoInicializado = 2,
        TempoEsgotado = 3,
        ValorInvalido = 4
    }

    /// <summary>Resultado de uma cobrança (montantes em cêntimos).</summary>
    public class CashlogyChargingResult
    {
        public CashlogyConnectorErrors Error { get; set; }

        /// <summary>Dinheiro recebido.</summary>
        public int AmountCharged { get; set; }

        /// <summary>Troco devolvido.</summary>
        public int AmountReturned { get; set; }

        public bool NoError()
        {
            return Error == CashlogyConnectorErrors.SemErro;
        }
    }

    /// <summary>A máquina Cashlogy.</summary>
    public class CashlogyConnectorClient2
    {
        private readonly object bloqueio = new object();
        private int recebido;
        private bool cancelado;

        public CashlogyConnectorClient2(string host, int porto)
        {
            Host = host;
            Porto = porto;
        }

        public string Host { get; private set; }

        public int Porto { get; private set; }

        public bool Connected { get; private set; }

        public bool Initialized { get; private set; }

        public bool Closing { get; private set; }

        /// <summary>Sem erro na última operação.</summary>
        public bool NoError { get; private set; }

        /// <summary>Dinheiro guardado na máquina, em cêntimos.</summary>
        public int Guardado { get; private set; }

        /// <summary>Liga e inicializa a máquina (só no próprio posto).</summary>
        public void Initialize()
        {
            Connected = Host == "127.0.0.1" || Host == "localhost";
            Initialized = Connected;
            NoError = Connected;
            Closing = false;
        }

        public void Close()
        {
            Closing = true;
            Connected = false;
            Initialized = false;
        }

        /// <summary>O "back office" da máquina: imprime o dinheiro que guarda.</summary>
        public void Backoffice()
        {
            StatusPrinter.Imprimir("Cashlogy", "CASHLOGY - BACK OFFICE\n" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\nGuardado: " +
                (Guardado / 100M).ToString("0.00", CultureInfo.InvariantCulture) + " EUR\n");
        }

        /// <summary>Cobra o valor: espera pelo dinheiro (até CashlogyTempoLimiteS segundos) e devolve o troco.</summary>
        public CashlogyChargingResult Charging(decimal valor)
        {
            int alvo = (int)Math.Round(valor * 100);
            if (!Initialized)
                return Fim(CashlogyConnectorErrors.NaoInicializado, 0, 0);
            if (alvo <= 0)
                return Fim(CashlogyConnectorErrors.ValorInvalido, 0, 0);
            lock (bloqueio)
            {
                recebido = 0;
                cancelado = false;
            }
            Action<string> entrada = Introduzir;
            Entradas.InscreverDireto("dinheiro", entrada);
            DateTime limite = DateTime.Now.AddSeconds((double)Definicoes.Decimal("CashlogyTempoLimiteS", 60M));
            try
            {
                while (true)
                {
                    lock (bloqueio)
                    {
                        if (cancelado || DateTime.Now > limite)
                            return Fim(cancelado ? CashlogyConnectorErrors.Cancelado : CashlogyConnectorErrors.TempoEsgotado, 0, recebido);
                        if (recebido >= alvo)
                        {
                            Guardado += alvo;
                            return Fim(CashlogyConnectorErrors.SemErro, recebido, recebido - alvo);
                        }
                    }
                    Thread.Sleep(50);
                }
            }
            finally
            {
                Entradas.Desinscrever("dinheiro", entrada);
            }
        }

        private void Introduzir(string texto)
        {
            decimal v;
            lock (bloqueio)
            {
                if (texto == "cancelar")
                    cancelado = true;
                else if (decimal.TryParse(texto, NumberStyles.Number, CultureInfo.InvariantCulture, out v) && v > 0)
                    recebido += (int)Math.Round(v * 100);
            }
        }

        private CashlogyChargingResult Fim(CashlogyConnectorErrors erro, int recebidoFinal, int devolvido)
        {
            NoError = erro == CashlogyConnectorErrors.SemErro;
            return new CashlogyChargingResult { Error = erro, AmountCharged = recebidoFinal, AmountReturned = devolvido };
        }
    }
}
