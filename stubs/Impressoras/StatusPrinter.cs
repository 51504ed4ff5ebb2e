// Substitui a impressora de talões e o estado da impressora: cada impressão é um ficheiro de texto na pasta
// "PastaImpressoes" do App.config; um ficheiro SEM_PAPEL nessa pasta põe a impressora fora de serviço.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace QuabeLor.Print.Status
{
    /// <summary>A impressora de talões: escreve cada impressão num ficheiro e diz se está pronta.</summary>
    public static class StatusPrinter
    {
        public delegate void _OnTampaFechada();

        private static _OnTampaFechada tampaFechada;
        private static FileSystemWatcher vigia;
        private static int contador;

        /// <summary>Aviso de que a impressora voltou a estar pronta (o ficheiro SEM_PAPEL foi apagado).</summary>
        public static event _OnTampaFechada OnTampaFechada
        {
            add
            {
                tampaFechada += value;
                Vigiar();
            }
            remove
            {
                tampaFechada -= value;
            }
        }

        /// <summary>Pasta onde ficam as impressões.</summary>
        public static string Pasta
        {
            get { return QuabeLor.Hardware.Definicoes.Pasta("PastaImpressoes", "Impressoes"); }
        }

        /// <summary>A impressora está pronta: a pasta existe e não tem o ficheiro SEM_PAPEL.</summary>
        public static bool GetPrinterActive(string impressora)
        {
            return !File.Exists(Path.Combine(Pasta, "SEM_PAPEL"));
        }

        /// <summary>Imprime o texto: escreve-o num ficheiro novo da pasta e devolve o caminho; null se a impressora não está pronta.</summary>
        public static string Imprimir(string impressora, string texto)
        {
            if (!GetPrinterActive(impressora))
                return null;
            string nome = string.Format("{0:yyyyMMdd-HHmmss-fff}-{1}-{2}.txt", DateTime.Now, Interlocked.Increment(ref contador),
                Limpar(string.IsNullOrEmpty(impressora) ? "talao" : impressora));
            string caminho = Path.Combine(Pasta, nome);
            File.WriteAllText(caminho, texto, new UTF8Encoding(false));
            return caminho;
        }

        private static string Limpar(string nome)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                nome = nome.Replace(c, '_');
            return nome.Replace(' ', '_');
        }

        private static void Vigiar()
        {
            if (vigia != null)
                return;
            vigia = new FileSystemWatcher(Pasta, "SEM_PAPEL");
            vigia.Deleted += (s, e) =>
            {
                _OnTampaFechada h = tampaFechada;
                if (h != null)
                    h();
            };
            vigia.EnableRaisingEvents = true;
        }
    }
}
