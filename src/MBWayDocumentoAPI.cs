using System;

namespace QuabeLor.SIGE3.POS.App
{
    /// <summary>
    /// Record of one MB WAY payment notification or status update, linked to a POS document.
    /// </summary>
    public class MBWayDocumentoAPI
    {
        /// <summary>
        /// PK do registo
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Data/Hora do pagamento
        /// </summary>
        public DateTime? Data { get; set; }

        /// <summary>
        /// TransactionID devolvido na resposta do pedido
        /// </summary>
        public string TransactionID { get; set; }

        /// <summary>
        /// Telemovel associado à notificação
        /// </summary>
        public string Telemovel { get; set; }

        /// <summary>
        /// MerchantTransactionId enviado no pedido de validação (normalmente corresponde ao Nº de Documento do POS)
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Utilizador que efetou a transação (normalmente null)
        /// </summary>
        public long? refUtilizador { get; set; }

        /// <summary>
        /// Terceiro associado à transação (normalmento null, exceto se o POS tiver esta preferência definida - Nomeação de cliente em vendas) 
        /// </summary>
        public long? refTerceiro { get; set; }

        /// <summary>
        /// Entidade do Terminal/UnifiedTerminal que efetou o pagamento
        /// </summary>
        public string Entidade { get; set; }

        /// <summary>
        /// Referencia do Terminal/UnifiedTerminal que efetou o pagamento
        /// </summary>
        public string Referencia { get; set; }


        /// <summary>
        /// 11	SUCCESS	Sucesso.
        /// 1	ERROR	Erro.
        /// 2	REFUSED	Pedido rejeitado pela MB WAY.
        /// 7	TIMEOUT	Expirou o tempo sem resposta por parte do cliente.
        /// 8	USER CANCEL	Cliente responde que deseja cancelar o pagamento.
        /// 9	DIVERGENT	Detetada inconsistência faseada com o Comerciante.
        /// </summary>
        public string Estado { get; set; }

        /// <summary>
        /// Data em que o estado foi atualizado
        /// </summary>
        public DateTime? DataEstado { get; set; }

        /// <summary>
        /// Provider (Sibs, In Citius, etc.) através do validaPagamento; Valor +10 (1 = Sibs, 2 = Outro) através do atualizarEstado
        /// </summary>
        public int Provider { get; set; }

        /// <summary>
        /// PK do documento Memória
        /// </summary>
        public long? refDocumento { get; set; }

        /// <summary>
        /// Valor do pagamento (em cêntimos)
        /// </summary>
        public int? Valor { get; set; }

        /// <summary>
        /// 1 = Notificação, 2 = Atualizar Estado
        /// </summary>
        public int Tipo { get; set; }
    }
}
