// Substitui o visor do cliente (2 linhas de 20 caracteres): o que mostra fica no ficheiro Visor.txt da pasta
// "PastaImpressoes", para se poder ver.
using System.IO;

namespace QuabeLor.Applications.Hard.Displays
{
    /// <summary>O visor do cliente.</summary>
    public class Visor
    {
        public const int Largura = 20;

        public string Linha1 { get; private set; }

        public string Linha2 { get; private set; }

        public void WL1(string texto)
        {
            Linha1 = Cortar(texto);
            Mostrar();
        }

        public void WL2(string texto)
        {
            Linha2 = Cortar(texto);
            Mostrar();
        }

        public void Cls()
        {
            Linha1 = "";
            Linha2 = "";
            Mostrar();
        }

        private static string Cortar(string t)
        {
            t = t ?? "";
            return t.Length > Largura ? t.Substring(0, Largura) : t;
        }

        private void Mostrar()
        {
            File.WriteAllText(Path.Combine(QuabeLor.Print.Status.StatusPrinter.Pasta, "Visor.txt"), (Linha1 ?? "") + "\n" + (Linha2 ?? "") + "\n");
        }
    }
}
