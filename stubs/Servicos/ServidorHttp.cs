// Pequeno servidor HTTP só no endereço de loopback (127.0.0.1), usado pelos serviços web substitutos.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace QuabeLor.Hardware.Servicos
{
    /// <summary>Um pedido HTTP recebido.</summary>
    public class PedidoHttp
    {
        public string Metodo { get; set; }

        public string Caminho { get; set; }

        public NameValueCollection Query { get; set; }

        public Dictionary<string, string> Cabecalhos { get; set; }

        public string Corpo { get; set; }
    }

    /// <summary>
    /// Servidor HTTP/1.1 mínimo: um pedido por ligação, a resposta acaba quando a ligação fecha (sem
    /// Content-Length: assim o cliente do Mono liberta a ligação ao ler até ao fim, mesmo sem fechar a resposta).
    /// </summary>
    public class ServidorHttp
    {
        private readonly TcpListener escuta;
        private readonly Func<PedidoHttp, Tuple<int, string, string>> tratar;

        /// <summary>Escuta em 127.0.0.1 no porto dado; tratar devolve (estado, tipo de conteúdo, corpo).</summary>
        public ServidorHttp(int porto, Func<PedidoHttp, Tuple<int, string, string>> tratar)
        {
            this.tratar = tratar;
            escuta = new TcpListener(IPAddress.Loopback, porto);
            escuta.Start();
            new Thread(Aceitar) { IsBackground = true, Name = "ServidorHttp:" + porto }.Start();
        }

        public void Parar()
        {
            escuta.Stop();
        }

        private void Aceitar()
        {
            while (true)
            {
                TcpClient c;
                try
                {
                    c = escuta.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Atender(c));
            }
        }

        private void Atender(TcpClient c)
        {
            using (c)
            using (NetworkStream s = c.GetStream())
            {
                try
                {
                    PedidoHttp p = Ler(s);
                    Tuple<int, string, string> r;
                    try
                    {
                        r = tratar(p);
                    }
                    catch (Exception e)
                    {
                        r = Tuple.Create(500, "text/plain", e.Message);
                    }
                    byte[] corpo = Encoding.UTF8.GetBytes(r.Item3 ?? "");
                    string cab = "HTTP/1.1 " + r.Item1 + " " + (r.Item1 == 200 ? "OK" : "Erro") + "\r\nContent-Type: " + r.Item2 +
                        "; charset=utf-8\r\nConnection: close\r\n\r\n";
                    byte[] b = Encoding.ASCII.GetBytes(cab);
                    s.Write(b, 0, b.Length);
                    s.Write(corpo, 0, corpo.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        private static string Linha(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
                if (b != '\r')
                    sb.Append((char)b);
            return sb.ToString();
        }

        private static PedidoHttp Ler(NetworkStream s)
        {
            string[] inicio = Linha(s).Split(' ');
            PedidoHttp p = new PedidoHttp { Metodo = inicio[0], Cabecalhos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
            string alvo = inicio.Length > 1 ? inicio[1] : "/";
            int q = alvo.IndexOf('?');
            p.Caminho = q < 0 ? alvo : alvo.Substring(0, q);
            p.Query = HttpUtility.ParseQueryString(q < 0 ? "" : alvo.Substring(q + 1));
            string l;
            while ((l = Linha(s)).Length > 0)
            {
                int i = l.IndexOf(':');
                if (i > 0)
                    p.Cabecalhos[l.Substring(0, i).Trim()] = l.Substring(i + 1).Trim();
            }
            string v;
            if (p.Cabecalhos.TryGetValue("Expect", out v) && v.StartsWith("100", StringComparison.Ordinal))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                s.Write(cont, 0, cont.Length);
            }
            int n = p.Cabecalhos.TryGetValue("Content-Length", out v) ? int.Parse(v) : 0;
            byte[] corpo = new byte[n];
            int lido = 0;
            while (lido < n)
            {
                int k = s.Read(corpo, lido, n - lido);
                if (k <= 0)
                    break;
                lido += k;
            }
            p.Corpo = Encoding.UTF8.GetString(corpo, 0, lido);
            return p;
        }
    }
}
