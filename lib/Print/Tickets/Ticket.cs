using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace QuabeLor.Print.Tickets
{
    /// <summary>
    /// A receipt laid out as lines of text. Positions and widths are in the caller's units, where
    /// the whole width of the paper is Largura; they are scaled to Colunas characters. Text, TextR
    /// write on the current line; the L variants (TextL, TextRL, TextCL) then end it; Line draws
    /// a rule; MoveR ends the current line. Font size and style do not change plain text.
    /// </summary>
    public class Ticket
    {
        private readonly List<string> _linhas = new List<string>();
        private char[] _actual;

        public Ticket(int largura, int colunas)
        {
            Largura = Math.Max(1, largura);
            Colunas = Math.Max(10, colunas);
        }

        public int Largura { get; private set; }
        public int Colunas { get; private set; }

        private int Col(int x)
        {
            return Math.Min(Colunas, (int)Math.Round((double)x * Colunas / Largura));
        }

        private void Escrever(int x, int w, string s, int alinhamento)
        {
            if (_actual == null) _actual = new string(' ', Colunas).ToCharArray();
            int c0 = Col(x);
            int c1 = Math.Min(Colunas, Math.Max(c0, Col(x + w)));
            int n = c1 - c0;
            s = (s ?? "").Replace("\r", " ").Replace("\n", " ");
            if (s.Length > n) s = s.Substring(0, n);
            int ini = alinhamento < 0 ? c0 : alinhamento > 0 ? c1 - s.Length : c0 + (n - s.Length) / 2;
            for (int i = 0; i < s.Length; i++) _actual[ini + i] = s[i];
        }

        private void Fim()
        {
            if (_actual == null) return;
            _linhas.Add(new string(_actual).TrimEnd());
            _actual = null;
        }

        public void Text(int x, int w, int h, string s) { Escrever(x, w, s, -1); }
        public void Text(int x, int w, int h, string s, FontStyle estilo) { Escrever(x, w, s, -1); }
        public void Text(int x, int w, int h, string s, int tamanho, FontStyle estilo) { Escrever(x, w, s, -1); }
        public void TextR(int x, int w, int h, string s) { Escrever(x, w, s, 1); }
        public void TextR(int x, int w, int h, string s, FontStyle estilo) { Escrever(x, w, s, 1); }
        public void TextR(int x, int w, int h, string s, int tamanho, FontStyle estilo) { Escrever(x, w, s, 1); }

        /// <summary>Right-aligned text; with novaLinha the line ends after it.</summary>
        public void TextR(int x, int w, int h, string s, bool novaLinha)
        {
            Escrever(x, w, s, 1);
            if (novaLinha) Fim();
        }

        public void TextL(int x, int w, int h, string s) { Escrever(x, w, s, -1); Fim(); }
        public void TextL(int x, int w, int h, string s, FontStyle estilo) { TextL(x, w, h, s); }
        public void TextL(int x, int w, int h, string s, int tamanho, FontStyle estilo) { TextL(x, w, h, s); }
        public void TextRL(int x, int w, int h, string s) { Escrever(x, w, s, 1); Fim(); }
        public void TextRL(int x, int w, int h, string s, FontStyle estilo) { TextRL(x, w, h, s); }
        public void TextRL(int x, int w, int h, string s, int tamanho, FontStyle estilo) { TextRL(x, w, h, s); }
        public void TextCL(int x, int w, int h, string s) { Escrever(x, w, s, 0); Fim(); }
        public void TextCL(int x, int w, int h, string s, FontStyle estilo) { TextCL(x, w, h, s); }
        public void TextCL(int x, int w, int h, string s, int tamanho, FontStyle estilo) { TextCL(x, w, h, s); }

        /// <summary>Ends the current line and draws a rule across the paper.</summary>
        public void Line()
        {
            Fim();
            _linhas.Add(new string('-', Colunas));
        }

        /// <summary>Moves down: ends the current line.</summary>
        public void MoveR(int x, int y)
        {
            Fim();
        }

        /// <summary>A left text and a right value on one line.</summary>
        public void TextValor(string texto, string valor)
        {
            Text(0, Largura, 3, texto);
            TextRL(0, Largura, 3, valor);
        }

        public override string ToString()
        {
            Fim();
            StringBuilder sb = new StringBuilder();
            foreach (string l in _linhas) sb.AppendLine(l);
            return sb.ToString();
        }

        /// <summary>Sends the ticket to the printer (the stand-in writes it as a text file); gives the file.</summary>
        public string Imprimir(string nome, ReportSettings settings)
        {
            return ImpressoraTexto.Imprimir(nome, ToString(), settings);
        }
    }
}
