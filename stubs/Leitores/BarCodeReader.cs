// Substitui o leitor de códigos de barras / QR: um código apresentado com "tools/ler codigo TEXTO" chega
// pelo evento OnBarCodeRead na thread da interface.
using System;
using System.Collections.Generic;
using System.Threading;

namespace QuabeLor.Business.Hardware.Perifericos
{
    /// <summary>Leitor de códigos de barras e QR.</summary>
    public class BarCodeReader
    {
        public delegate void _OnBarCodeRead(string codigo);

        private readonly List<Tuple<_OnBarCodeRead, SynchronizationContext>> inscritos = new List<Tuple<_OnBarCodeRead, SynchronizationContext>>();
        private Tuple<Func<string, bool>, SynchronizationContext> primeiro;

        public BarCodeReader()
        {
            QuabeLor.Hardware.Entradas.InscreverDireto("codigo", Lido);
        }

        /// <summary>Cada código lido; cada inscrito recebe-o na thread em que se inscreveu.</summary>
        public event _OnBarCodeRead OnBarCodeRead
        {
            add
            {
                lock (inscritos)
                    inscritos.Add(Tuple.Create(value, SynchronizationContext.Current));
            }
            remove
            {
                lock (inscritos)
                {
                    int i = inscritos.FindIndex(t => t.Item1 == value);
                    if (i >= 0)
                        inscritos.RemoveAt(i);
                }
            }
        }

        /// <summary>Quantos recebem os códigos lidos.</summary>
        public int Inscritos
        {
            get { lock (inscritos) return inscritos.Count; }
        }

        /// <summary>
        /// Quem vê cada código antes dos inscritos, na thread em que se deu: um código que toma (true)
        /// já não lhes chega. Um só; o último dado substitui o anterior.
        /// </summary>
        public void Tomar(Func<string, bool> tomar)
        {
            primeiro = Tuple.Create(tomar, SynchronizationContext.Current);
        }

        private void Lido(string codigo)
        {
            if (codigo.Length == 0)
                return;
            Tuple<Func<string, bool>, SynchronizationContext> p = primeiro;
            if (p == null)
                Entregar(codigo);
            else
                Na(p.Item2, () => { if (!p.Item1(codigo)) Entregar(codigo); });
        }

        private void Entregar(string codigo)
        {
            List<Tuple<_OnBarCodeRead, SynchronizationContext>> alvo;
            lock (inscritos)
                alvo = new List<Tuple<_OnBarCodeRead, SynchronizationContext>>(inscritos);
            foreach (var t in alvo)
                Na(t.Item2, () => t.Item1(codigo));
        }

        private static void Na(SynchronizationContext contexto, Action accao)
        {
            if (contexto != null)
                contexto.Post(_ => accao(), null);
            else
                accao();
        }
    }
}
