// Substitui o serviço web SOAP de carregamentos (CarregamentoAPI.asmx: AskRecharge, setRecharge, TransferInfo)
// que src/APICarregamento/Service1.cs chama; escuta em 127.0.0.1 e regista os pedidos na base de dados.
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Xml.Linq;

namespace QuabeLor.Hardware.Servicos
{
    /// <summary>O serviço SOAP de carregamentos, num porto de loopback.</summary>
    public class ServicoCarregamentoSoap
    {
        private static readonly XNamespace Ns = "http://tempuri.org/";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly BaseDadosServico bd;
        private readonly ServidorHttp servidor;

        /// <summary>Arranca o serviço no porto do endereço dado (ex. http://127.0.0.1:9991/CarregamentoAPI.asmx).</summary>
        public ServicoCarregamentoSoap(string url, string ligacaoBD)
        {
            bd = new BaseDadosServico(ligacaoBD);
            servidor = new ServidorHttp(new Uri(url).Port, Tratar);
        }

        public void Parar()
        {
            servidor.Parar();
        }

        private Tuple<int, string, string> Tratar(PedidoHttp p)
        {
            XElement op;
            try
            {
                // The operation is chosen by the first element inside the SOAP Body, not by the
                // SOAPAction header that ASP.NET XML web services route on by default.
                op = XDocument.Parse(p.Corpo).Descendants(Soap + "Body").Elements().First();
            }
            catch (Exception)
            {
                return Falha("Pedido SOAP inválido");
            }
            string nome = op.Name.LocalName;
            string resultado;
            if (nome == "AskRecharge")
                resultado = AskRecharge(Int(op, "valor"), Long(op, "processo"), Int(op, "tipoutilizador"), Txt(op, "Identificador"), Txt(op, "telemovel"));
            else if (nome == "setRecharge")
                resultado = "<setRechargeResult>" + SetRecharge(Int(op, "valor"), Long(op, "processo"), Int(op, "tipoutilizador"), Txt(op, "transactionid"), Txt(op, "modocarregamento")) + "</setRechargeResult>";
            else if (nome == "TransferInfo")
                resultado = TransferInfo(op.Element(Ns + "plano"));
            else
                return Falha("Operação desconhecida: " + nome);
            string env = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body><" + nome +
                "Response xmlns=\"http://tempuri.org/\">" + resultado + "</" + nome + "Response></soap:Body></soap:Envelope>";
            return Tuple.Create(200, "text/xml", env);
        }

        /// <summary>Regista um pedido de carregamento (valor em cêntimos) e devolve o seu número.</summary>
        private string AskRecharge(int valor, long processo, int tipo, string identificador, string telemovel)
        {
            string erro = null;
            long id = 0;
            if (valor <= 0)
                erro = "Valor inválido";
            else if (processo <= 0)
                erro = "Utilizador inválido";
            else
                id = Convert.ToInt64(bd.Escalar("insert into pedidos_carregamento (valor, processo, tipo_utilizador, identificador, telemovel, estado) " +
                    "values (@p0, @p1, @p2, @p3, @p4, 'Pedido') returning id", valor, processo, tipo, identificador, telemovel));
            return "<AskRechargeResult><Value>" + id + "</Value><Ok>" + (erro == null ? "true" : "false") + "</Ok><Message>" +
                SecurityElement.Escape(erro ?? "") + "</Message></AskRechargeResult>";
        }

        /// <summary>Regista um carregamento feito: fecha o pedido com esse número (mesmo valor e processo) ou cria um; devolve o número, 0 se inválido.</summary>
        private long SetRecharge(int valor, long processo, int tipo, string transactionid, string modo)
        {
            if (valor <= 0 || processo <= 0)
                return 0;
            long pedido;
            if (long.TryParse(transactionid, out pedido) && bd.Executar("update pedidos_carregamento set estado = 'Carregado', transaction_id = @p0, modo_carregamento = @p1 " +
                "where id = @p2 and valor = @p3 and processo = @p4 and estado = 'Pedido'", transactionid, modo, pedido, valor, processo) == 1)
                return pedido;
            return Convert.ToInt64(bd.Escalar("insert into pedidos_carregamento (valor, processo, tipo_utilizador, transaction_id, modo_carregamento, estado) " +
                "values (@p0, @p1, @p2, @p3, @p4, 'Carregado') returning id", valor, processo, tipo, transactionid, modo));
        }

        /// <summary>Guarda o movimento de plano recebido; Message leva o número do registo.</summary>
        private string TransferInfo(XElement pl)
        {
            string erro = null;
            long id = 0;
            if (pl == null || Long(pl, "refPlano") <= 0)
                erro = "Plano inválido";
            else
                id = Convert.ToInt64(bd.Escalar("insert into transferencias_plano (plano_id, ref_plano, ref_documento, ref_fecho_caixa, data, descricao, ignorar, " +
                    "saldo_inicial, mes, pc, usr, valor, upd) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12) returning id",
                    Long(pl, "ID"), Long(pl, "refPlano"), Long(pl, "refDocumento"), Long(pl, "refFechoCaixa"), Data(pl, "Data"), Txt(pl, "Descricao"),
                    Txt(pl, "Igonar") == "true", Txt(pl, "IsSaldoInicial") == "true", Int(pl, "Mes"), Long(pl, "PC"), Long(pl, "USR"),
                    decimal.Parse(Txt(pl, "Valor") ?? "0", CultureInfo.InvariantCulture), Data(pl, "UPD")));
            return "<TransferInfoResult><Ok>" + (erro == null ? "true" : "false") + "</Ok><Message>" + SecurityElement.Escape(erro ?? id.ToString()) +
                "</Message><Cancel>false</Cancel></TransferInfoResult>";
        }

        private static Tuple<int, string, string> Falha(string msg)
        {
            return Tuple.Create(500, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(msg) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
        }

        private static string Txt(XElement e, string nome)
        {
            XElement x = e.Element(Ns + nome);
            return x == null ? null : x.Value;
        }

        private static int Int(XElement e, string nome)
        {
            int v;
            // A value that is not a whole number becomes 0 here and is then rejected by the checks
            // as invalid. An ASP.NET XML web service would instead answer such a request with a
            // SOAP fault.
            return int.TryParse(Txt(e, nome), out v) ? v : 0;
        }

        private static long Long(XElement e, string nome)
        {
            long v;
            return long.TryParse(Txt(e, nome), out v) ? v : 0;
        }

        private static object Data(XElement e, string nome)
        {
            DateTime d;
            return DateTime.TryParse(Txt(e, nome), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? (object)d : null;
        }
    }
}
