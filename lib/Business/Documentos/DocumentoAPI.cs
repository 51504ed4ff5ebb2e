using System;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Enums;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos
{
    /// <summary>
    /// What an MB WAY request is for: a top-up, a payment, or both at once. Each MB WAY form
    /// names the three kinds its own way (aliases).
    /// </summary>
    public enum TiposDocumentoMBWay
    {
        Carregamento = 0,
        PEDIDO_CARREGAMENTO = Carregamento,
        CARTAO1 = Carregamento,
        Pagamento = 1,
        PEDIDO_PAGAMENTO = Pagamento,
        MULTIBANCO = Pagamento,
        CarregamentoCartao = 2,
        CARREGAMENTO_E_PAGAMENTO_EFECTIVO = CarregamentoCartao,
        PagamentoPessoaPessoa = CarregamentoCartao,
        CARTAO2 = CarregamentoCartao
    }

    /// <summary>
    /// An MB WAY request and its state (table documentos_api, written by the payment service). The MB WAY forms poll it with
    /// Select until the payment service (or a test) sets its Estado.
    /// </summary>
    public class DocumentoAPI : BusinessBase
    {
        public DocumentoAPI(Sige3Database db) : base(db)
        {
            Estado = "";
        }

        public long ID { get; set; }
        public DateTime Data { get; set; }
        public string TransactionID { get; set; }
        public string Telemovel { get; set; }
        public string Identificador { get; set; }
        public long refUtilizador { get; set; }
        public long refTerceiro { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Estado { get; set; }
        public DateTime DataEstado { get; set; }
        public TipoPaymentProvider Provider { get; set; }
        public long refDocumento { get; set; }
        /// <summary>The amount in cents.</summary>
        public int Valor { get; set; }
        public TiposDocumentoMBWay Tipo { get; set; }

        private static object Ref(long v)
        {
            return v == 0 ? null : (object)(int)v;
        }

        private static object Dt(DateTime d)
        {
            return d == DateTime.MinValue ? null : (object)d;
        }

        /// <summary>Reads the request again (its state may have changed); false when it is gone.</summary>
        public bool Select(long id)
        {
            DataRow r = Database.QueryRow("select * from documentos_api where id = @p0", id);
            if (r == null) return false;
            ID = (long)r["id"];
            Data = r["data"] is DateTime ? (DateTime)r["data"] : DateTime.MinValue;
            TransactionID = r["transaction_id"] as string;
            Telemovel = r["telemovel"] as string;
            Identificador = r["identificador"] as string;
            refUtilizador = r["ref_utilizador"] as long? ?? 0;
            refTerceiro = r["ref_terceiro"] as long? ?? 0;
            Entidade = r["entidade"] as string;
            Referencia = r["referencia"] as string;
            Estado = (string)r["estado"];
            DataEstado = r["data_estado"] is DateTime ? (DateTime)r["data_estado"] : DateTime.MinValue;
            Provider = (TipoPaymentProvider)(int)r["provider"];
            refDocumento = r["ref_documento"] as long? ?? 0;
            Valor = r["valor"] is int ? (int)r["valor"] : 0;
            Tipo = (TiposDocumentoMBWay)(int)r["tipo"];
            return true;
        }

        public void InsertRow()
        {
            ID = Convert.ToInt64(Database.Scalar(
                "insert into documentos_api (data, transaction_id, telemovel, identificador, ref_utilizador, ref_terceiro, entidade, referencia, estado, data_estado, provider, ref_documento, valor, tipo) " +
                "values (coalesce(@p0, localtimestamp), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13) returning id",
                Dt(Data), TransactionID, Telemovel, Identificador, Ref(refUtilizador), Ref(refTerceiro), Entidade, Referencia, Estado ?? "",
                Dt(DataEstado), (int)Provider, Ref(refDocumento), Valor, (int)Tipo));
        }

        /// <summary>Saves the state and the document the request ended in.</summary>
        public void Update()
        {
            Database.Execute("update documentos_api set estado = @p0, data_estado = @p1, ref_documento = @p2, transaction_id = @p3 where id = @p4",
                Estado ?? "", Dt(DataEstado), Ref(refDocumento), TransactionID, ID);
        }

        public static DocumentoAPI GetByID(long id)
        {
            DocumentoAPI d = new DocumentoAPI(Sige3AppBase.Database);
            return d.Select(id) ? d : null;
        }

        /// <summary>The request recorded for this transaction id, or null.</summary>
        public static DocumentoAPI DocumentoMovimento(string transactionId)
        {
            object id = Sige3AppBase.Database.Scalar("select id from documentos_api where transaction_id = @p0 order by id limit 1", transactionId);
            return id == null ? null : GetByID(Convert.ToInt64(id));
        }
    }
}
