// O que os leitores e os aceitadores de dinheiro "lêem": cada ficheiro que o comando tools/ler escreve na
// pasta "PastaEntradas" do App.config (uma linha "tipo valor", ex. "cartao 12345", "codigo XYZ", "dinheiro 5").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace QuabeLor.Hardware
{
    /// <summary>Vigia a pasta de entradas e entrega cada entrada aos aparelhos desse tipo, na thread de quem se inscreveu (a da interface).</summary>
    public static class Entradas
    {
        private static readonly List<Tuple<string, Action<string>, SynchronizationContext>> inscritos = new List<Tuple<string, Action<string>, SynchronizationContext>>();
        private static Timer relogio;

        public static string Pasta
        {
            get { return Definicoes.Pasta("PastaEntradas", "Entradas"); }
        }

        /// <summary>Inscreve um aparelho para as entradas de um tipo; o aviso chega no contexto de sincronização atual.</summary>
        public static void Inscrever(string tipo, Action<string> aviso)
        {
            lock (inscritos)
            {
                inscritos.Add(Tuple.Create(tipo, aviso, SynchronizationContext.Current));
                if (relogio == null)
                    relogio = new Timer(_ => Ler(), null, 200, 200);
            }
        }

        /// <summary>Inscreve um aparelho que recebe as entradas na thread da vigia (para quem espera bloqueado, como uma cobrança).</summary>
        public static void InscreverDireto(string tipo, Action<string> aviso)
        {
            lock (inscritos)
            {
                inscritos.Add(Tuple.Create(tipo, aviso, (SynchronizationContext)null));
                if (relogio == null)
                    relogio = new Timer(_ => Ler(), null, 200, 200);
            }
        }

        public static void Desinscrever(string tipo, Action<string> aviso)
        {
            lock (inscritos)
                inscritos.RemoveAll(t => t.Item1 == tipo && t.Item2 == aviso);
        }

        /// <summary>Entrega uma entrada aos inscritos do seu tipo (o que tools/ler faz por ficheiro); devolve quantos a receberam.</summary>
        public static int Entregar(string tipo, string valor)
        {
            List<Tuple<string, Action<string>, SynchronizationContext>> alvo;
            lock (inscritos)
                alvo = inscritos.Where(t => t.Item1 == tipo).ToList();
            foreach (var t in alvo)
            {
                if (t.Item3 != null)
                    t.Item3.Post(_ => t.Item2(valor), null);
                else
                    t.Item2(valor);
            }
            return alvo.Count;
        }

        private static void Ler()
        {
            string[] ficheiros;
            try
            {
                ficheiros = Directory.GetFiles(Pasta);
            }
            catch (IOException)
            {
                return;
            }
            Array.Sort(ficheiros, StringComparer.Ordinal);
            foreach (string f in ficheiros)
            {
                string linha;
                try
                {
                    linha = File.ReadAllText(f).Trim();
                    File.Delete(f);
                }
                catch (IOException)
                {
                    continue;
                }
                int i = linha.IndexOf(' ');
                if (i > 0)
                    Entregar(linha.Substring(0, i).ToLowerInvariant(), linha.Substring(i + 1).Trim());
            }
        }
    }
}
