// Arranque dos serviços web substitutos (SOAP de carregamentos e pagamentos MB WAY / SPG) dentro do programa,
// quando a definição "ServicosSubstitutos" é true.
using System;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Linq;
using System.IO;

namespace QuabeLor.Hardware.Servicos
{
    /// <summary>Arranca uma vez os dois serviços em 127.0.0.1.</summary>
    public static class ServicosSubstitutos
    {
        public static ServicoCarregamentoSoap Carregamentos { get; private set; }

        public static ServicoPagamentosMBWay Pagamentos { get; private set; }

        /// <summary>
        /// Arranca os serviços (se a definição o pede e ainda não correm): o SOAP no endereço das applicationSettings
        /// (POS_APICarregamento_Service1) e os pagamentos no porto "PortoServicoPagamentos". Devolve a mensagem de erro ou null.
        /// </summary>
        public static string Iniciar(string ligacaoBD)
        {
            if (!Definicoes.Booleano("ServicosSubstitutos"))
                return null;
            try
            {
                if (Carregamentos == null)
                    Carregamentos = new ServicoCarregamentoSoap(UrlSoap(), ligacaoBD);
                if (Pagamentos == null)
                    Pagamentos = new ServicoPagamentosMBWay((int)Definicoes.Decimal("PortoServicoPagamentos", 9992M), ligacaoBD);
                return null;
            }
            catch (SocketException e)
            {
                return "Serviços substitutos: " + e.Message;
            }
        }

        private static string UrlSoap()
        {
            string[] cfg = Directory.GetFiles(Definicoes.PastaPrograma, "*.exe.config");
            XElement v = cfg.Length == 0 ? null : XDocument.Load(cfg[0]).Descendants("setting")
                .Where(s => (string)s.Attribute("name") == "POS_APICarregamento_Service1").Select(s => s.Element("value")).FirstOrDefault();
            return v == null ? "http://127.0.0.1:9991/CarregamentoAPI.asmx" : v.Value;
        }
    }
}
