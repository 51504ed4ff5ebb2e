// Um aparelho do posto (leitor de cartões, moedeiro, noteiro, gaveta, visor), tal como chega como "sender" nos avisos.
using QuabeLor.Hardware;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Applications.Hard
{
    /// <summary>Um periférico do posto.</summary>
    public class Periferico
    {
        public Periferico(bool ativo, HardwareTipos tipo, int porta, AccessTypes acesso, string nome)
        {
            Ativo = ativo;
            Tipo = tipo;
            Porta = porta;
            Acesso = acesso;
            Nome = nome;
        }

        public bool Ativo { get; set; }

        public HardwareTipos Tipo { get; private set; }

        public int Porta { get; private set; }

        /// <summary>O que uma leitura neste aparelho regista (abrir, entrada ou saída de assiduidade).</summary>
        public AccessTypes Acesso { get; private set; }

        public string Nome { get; private set; }
    }
}

namespace QuabeLor.Types.Enums2
{
    /// <summary>Tipo de acesso registado por uma leitura de cartão.</summary>
    public enum AccessTypes
    {
        Open = 0,
        AssiduidadeIn = 1,
        AssiduidadeOut = 2
    }
}
