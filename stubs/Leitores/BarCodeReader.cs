// Substitui o leitor de códigos de barras / QR: um código apresentado com "tools/ler codigo TEXTO" chega
// pelo evento OnBarCodeRead na thread da interface.
using System;
using System.Collections.Generic;

namespace QuabeLor.Business.Hardware.Perifericos
{
    /// <summary>Leitor de códigos de barras e QR.</summary>
    public class BarCodeReader
    {
        public delegate void _OnBarCodeRead(string codigo);

        private readonly Dictionary<_OnBarCodeRead, Action<string>> lido = new Dictionary<_OnBarCodeRead, Action<string>>();

        /// <summary>Cada código lido; cada inscrito recebe-o na thread em que se inscreveu.</summary>
        public event _OnBarCodeRead OnBarCodeRead
        {
            add
            {
                Action<string> ler = codigo => { if (codigo.Length > 0) value(codigo); };
                lock (lido)
                    lido[value] = ler;
                QuabeLor.Hardware.Entradas.Inscrever("codigo", ler);
            }
            remove
            {
                Action<string> ler;
                lock (lido)
                    if (!lido.TryGetValue(value, out ler) || !lido.Remove(value))
                        return;
                QuabeLor.Hardware.Entradas.Desinscrever("codigo", ler);
            }
        }
    }
}
