// Substitui o leitor de códigos de barras / QR: um código apresentado com "tools/ler codigo TEXTO" chega
// pelo evento OnBarCodeRead na thread da interface.
using System;

namespace QuabeLor.Business.Hardware.Perifericos
{
    /// <summary>Leitor de códigos de barras e QR.</summary>
    public class BarCodeReader
    {
        public delegate void _OnBarCodeRead(string codigo);

        private _OnBarCodeRead lido;

        /// <summary>Cada código lido; inscrever-se liga o leitor (na thread de quem se inscreve).</summary>
        public event _OnBarCodeRead OnBarCodeRead
        {
            add
            {
                if (lido == null)
                    QuabeLor.Hardware.Entradas.Inscrever("codigo", Ler);
                lido += value;
            }
            remove
            {
                lido -= value;
                if (lido == null)
                    QuabeLor.Hardware.Entradas.Desinscrever("codigo", Ler);
            }
        }

        private void Ler(string codigo)
        {
            _OnBarCodeRead h = lido;
            if (h != null && codigo.Length > 0)
                h(codigo);
        }
    }
}
