// Substitui os serviços de pagamento MB WAY: a API de carregamentos (PedidoCarregamento/AskRecharge, AnularTransacao)
// e o SIGE Web SPG (Charging/SIGEV3CarregarSPG, SIGEV3EstadoSPG, SIGEV3CancelarSPG, SIGEV3DocumentoSPG).
// Escuta em 127.0.0.1, responde em JSON (Result) e escreve os pedidos na tabela documentos_api.
// É faturação: um pedido fica por pagar até que uma chamada a MarcarPago (de um teste) o dê por pago.
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace QuabeLor.Hardware.Servicos
{
    /// <summary>Os serviços MB WAY (API de carregamentos e SPG) num porto de loopback.</summary>
    public class ServicoPagamentosMBWay
    {
        /// <summary>Estados da API de carregamentos: pendente, pago, cancelado pelo comerciante.</summary>
        public const string Pendente = "001", Pago = "000", Anulado = "200";
        /// <summary>Estados do SPG.</summary>
        public const string SpgPendente = "Pending", SpgPago = "Success", SpgCancelado = "Cancelled";

        private readonly BaseDadosServico bd;
        private readonly ServidorHttp servidor;

        public ServicoPagamentosMBWay(int porto, string ligacaoBD)
        {
            bd = new BaseDadosServico(ligacaoBD);
            servidor = new ServidorHttp(porto, Tratar);
        }

        public void Parar()
        {
            servidor.Parar();
        }

        /// <summary>Limite diário por telemóvel, em cêntimos (definição MBWayLimiteDiario, em euros).</summary>
        public static int LimiteDiario
        {
            get { return (int)(Definicoes.Decimal("MBWayLimiteDiario", 500M) * 100); }
        }

        /// <summary>Dá um pedido por pago (o cliente aceitou na aplicação); só os testes o chamam.</summary>
        public void MarcarPago(long id)
        {
            bd.Executar("update documentos_api set estado = case when estado = @p1 then @p2 else @p3 end, data_estado = localtimestamp " +
                "where id = @p0 and estado in (@p1, @p4)", id, SpgPendente, SpgPago, Pago, Pendente);
        }

        private Tuple<int, string, string> Tratar(PedidoHttp p)
        {
            string op = p.Caminho.Substring(p.Caminho.LastIndexOf('/') + 1);
            object r;
            switch (op)
            {
                case "AskRecharge":
                    r = Pedir(Int(p, "valor"), Long(p, "processo"), p.Query["Identificador"], p.Query["telemovel"], Int(p, "tipo"), Pendente);
                    break;
                case "AnularTransacao":
                    r = Mudar(Long(p, "tid"), Pendente, Anulado, null);
                    break;
                case "SIGEV3CarregarSPG":
                    r = Pedir(Centimos(p.Query["valor"]), Long(p, "utilizadorID"), null, p.Query["numeroTelemovel"], Int(p, "tipoDocumento"), SpgPendente);
                    break;
                case "SIGEV3EstadoSPG":
                    r = Estado(Long(p, "id"));
                    break;
                case "SIGEV3CancelarSPG":
                    r = Mudar(Long(p, "id"), SpgPendente, SpgCancelado, Centimos(p.Query["amount"]));
                    break;
                case "SIGEV3DocumentoSPG":
                    r = Documento(Long(p, "id"), Long(p, "documentoid"));
                    break;
                default:
                    return Tuple.Create(404, "text/plain", "Operação desconhecida: " + op);
            }
            return Tuple.Create(200, "application/json", JsonConvert.SerializeObject(r));
        }

        /// <summary>Regista um pedido de pagamento; recusa telemóvel inválido (113), valor inválido (102) e o limite diário (122).</summary>
        private Result<long> Pedir(int valor, long utilizador, string identificador, string telemovel, int tipo, string estado)
        {
            string tel = (telemovel ?? "").Replace(" ", "").Replace("351#", "");
            if (tel.Length != 9 || tel[0] != '9' || !tel.All(char.IsDigit))
                return Result<long>.Error("Telemóvel sem MB WAY ativo: 113");
            if (valor <= 0)
                return Result<long>.Error("Valor inválido: 102");
            int hoje = Convert.ToInt32(bd.Escalar("select coalesce(sum(valor), 0) from documentos_api where telemovel = @p0 and data >= current_date " +
                "and estado in (@p1, @p2, @p3, @p4)", tel, Pendente, Pago, SpgPendente, SpgPago));
            if (hoje + valor > LimiteDiario)
                return Result<long>.Error("Excedeu o limite diário: 122");
            long id = Convert.ToInt64(bd.Escalar("insert into documentos_api (telemovel, identificador, ref_utilizador, estado, data_estado, valor, tipo) " +
                "values (@p0, @p1, @p2, @p3, localtimestamp, @p4, @p5) returning id", tel, identificador, utilizador == 0 ? (object)null : utilizador, estado, valor, tipo));
            bd.Executar("update documentos_api set transaction_id = @p0 where id = @p1", "MBW" + id.ToString("0000000000"), id);
            return Result<long>.NewOk(id);
        }

        /// <summary>Muda o estado de um pedido ainda pendente (anular / cancelar, com o mesmo valor quando dado).</summary>
        private Result<long> Mudar(long id, string de, string para, int? valor)
        {
            int n = bd.Executar("update documentos_api set estado = @p0, data_estado = localtimestamp where id = @p1 and estado = @p2 and (@p3::int is null or valor = @p3)",
                para, id, de, valor);
            return n == 1 ? Result<long>.NewOk(id) : Result<long>.Error("Operação financeira não encontrada: 123");
        }

        /// <summary>O registo do pedido, como MBWayDocumentoAPI.</summary>
        private Result<DocumentoApi> Estado(long id)
        {
            DataTable t = bd.Consultar("select * from documentos_api where id = @p0", id);
            if (t.Rows.Count == 0)
                return Result<DocumentoApi>.Error("Operação financeira não encontrada: 123");
            DataRow r = t.Rows[0];
            return Result<DocumentoApi>.NewOk(new DocumentoApi
            {
                ID = (long)r["id"],
                Data = (DateTime)r["data"],
                TransactionID = r["transaction_id"] as string,
                Telemovel = r["telemovel"] as string,
                Identificador = r["identificador"] as string,
                refUtilizador = r["ref_utilizador"] as long?,
                refTerceiro = r["ref_terceiro"] as long?,
                Entidade = r["entidade"] as string,
                Referencia = r["referencia"] as string,
                Estado = (string)r["estado"],
                DataEstado = r["data_estado"] as DateTime?,
                Provider = (int)r["provider"],
                refDocumento = r["ref_documento"] as long?,
                Valor = (int)r["valor"],
                Tipo = (int)r["tipo"]
            });
        }

        /// <summary>Liga o pedido pago ao documento de carregamento criado.</summary>
        private Result<long> Documento(long id, long documento)
        {
            int n = bd.Executar("update documentos_api set ref_documento = @p0 where id = @p1 and estado = @p2", documento, id, SpgPago);
            return n == 1 ? Result<long>.NewOk(id) : Result<long>.Error("Operação financeira não encontrada: 123");
        }

        private static int Int(PedidoHttp p, string k)
        {
            int v;
            return int.TryParse(p.Query[k], out v) ? v : 0;
        }

        private static long Long(PedidoHttp p, string k)
        {
            long v;
            return long.TryParse(p.Query[k], out v) ? v : 0;
        }

        private static int Centimos(string v)
        {
            decimal d;
            return decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? (int)(d * 100) : 0;
        }
    }

    /// <summary>O registo de um pedido tal como o serviço o devolve (os campos de MBWayDocumentoAPI).</summary>
    public class DocumentoApi
    {
        public long ID { get; set; }
        public DateTime? Data { get; set; }
        public string TransactionID { get; set; }
        public string Telemovel { get; set; }
        public string Identificador { get; set; }
        public long? refUtilizador { get; set; }
        public long? refTerceiro { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Estado { get; set; }
        public DateTime? DataEstado { get; set; }
        public int Provider { get; set; }
        public long? refDocumento { get; set; }
        public int? Valor { get; set; }
        public int Tipo { get; set; }
    }
}
