// Substitui o moedeiro e o noteiro do quiosque (com o dispensador de troco): com os leitores ativos (ActivarMDB),
// cada "tools/ler dinheiro VALOR" é uma moeda (até 2 euros) ou nota introduzida; "tools/ler dinheiro cancelar"
// é o botão de devolução. O troco sai dos tubos de moedas, que começam com "TubosQuantidade" moedas de cada valor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuabeLor.Hardware;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Applications.Hard.MoneyReaders
{
    /// <summary>Dinheiro lido (valor decimal, ou -1 para cancelar) num leitor.</summary>
    public delegate void EventMoneyReaded(object sender, object valor, byte sn);

    /// <summary>Dinheiro devolvido (troco) por um aparelho.</summary>
    public delegate void EventMoneyReturned(object sender, object valor);

    /// <summary>Estado de um leitor (null: ativo).</summary>
    public delegate void EventStatusReaded(object sender, object status);

    /// <summary>Moedeiro, noteiro e dispensador de troco.</summary>
    public class LeitoresDinheiro
    {
        private static readonly decimal[] Moedas = { 2M, 1M, 0.5M, 0.2M, 0.1M, 0.05M };
        private readonly Periferico moedeiro = new Periferico(true, HardwareTipos.LeitorMoedas, 0, AccessTypes.Open, "Moedeiro");
        private readonly Periferico noteiro = new Periferico(true, HardwareTipos.LeitorNotas, 0, AccessTypes.Open, "Noteiro");
        private readonly Periferico dispensador = new Periferico(true, HardwareTipos.DispensadorMoedas, 0, AccessTypes.Open, "Dispensador");
        private readonly Dictionary<decimal, int> tubos = new Dictionary<decimal, int>();
        private readonly Action<string> entrada;
        private EventMoneyReaded lido;
        private EventMoneyReturned devolvido;
        private EventStatusReaded estado;
        private byte sequencia;

        public LeitoresDinheiro()
        {
            int n = (int)Definicoes.Decimal("TubosQuantidade", 20M);
            foreach (decimal m in Moedas)
                tubos[m] = n;
            entrada = Introduzir;
        }

        /// <summary>Os leitores aceitam dinheiro (entre ActivarMDB e DesactivarMDB).</summary>
        public bool Ativos { get; private set; }

        /// <summary>Total nos tubos de troco.</summary>
        public decimal TotalTubos
        {
            get { return tubos.Sum(t => t.Key * t.Value); }
        }

        public void Connect(EventMoneyReaded aviso)
        {
            lido += aviso;
        }

        public void Disconnect(EventMoneyReaded aviso)
        {
            lido -= aviso;
        }

        public void ConnectReturned(EventMoneyReturned aviso)
        {
            devolvido += aviso;
        }

        public void DisconnectReturned(EventMoneyReturned aviso)
        {
            devolvido -= aviso;
        }

        /// <summary>Liga o aviso de estado e diz logo o estado atual do noteiro.</summary>
        public void StatusCheckActivate(EventStatusReaded aviso)
        {
            estado += aviso;
            aviso(noteiro, null);
        }

        public void StatusCheckDeactivate(EventStatusReaded aviso)
        {
            estado -= aviso;
        }

        /// <summary>Os leitores podem ser usados neste posto (definição LeitoresDinheiro).</summary>
        public Result CodigoAtivacaoValido()
        {
            return Definicoes.Booleano("LeitoresDinheiro") ? Result.NewOk() : Result.Error("Leitores de dinheiro não ativados neste posto");
        }

        /// <summary>Há moedas nos tubos para dar troco.</summary>
        public bool HardwareDaTroco()
        {
            return TotalTubos > 0;
        }

        /// <summary>Passa a aceitar moedas e notas, avisadas na thread do leitor (a da vigia), como as de um leitor série.</summary>
        public void ActivarMDB()
        {
            if (Ativos)
                return;
            Ativos = true;
            Entradas.InscreverDireto("dinheiro", entrada);
        }

        public void DesactivarMDB()
        {
            Ativos = false;
            Entradas.Desinscrever("dinheiro", entrada);
        }

        /// <summary>Dá o troco com as maiores moedas dos tubos; devolve o valor entregue (pode ser menor se faltarem moedas).</summary>
        public decimal DisponibilizarTroco(decimal valor)
        {
            decimal falta = valor;
            foreach (decimal m in Moedas)
                while (falta >= m && tubos[m] > 0)
                {
                    tubos[m]--;
                    falta -= m;
                }
            decimal dado = valor - falta;
            EventMoneyReturned h = devolvido;
            if (h != null && dado > 0)
                h(dispensador, dado);
            return dado;
        }

        /// <summary>Uma moeda ou nota introduzida (ou "cancelar"). Moedas de troco vão para os tubos.</summary>
        public void Introduzir(string texto)
        {
            decimal v;
            if (!Ativos)
                return;
            if (texto == "cancelar")
                v = -1M;
            else if (!decimal.TryParse(texto, NumberStyles.Number, CultureInfo.InvariantCulture, out v) || v <= 0)
                return;
            if (tubos.ContainsKey(v))
                tubos[v]++;
            EventMoneyReaded h = lido;
            if (h != null)
                h(v > 2M ? noteiro : moedeiro, v, ++sequencia);
        }
    }
}
