/*
 * Answers from two checks: whether an account can pay and how closing a POS session ended. An
 * AnaliseSaldoResult is made only through its static factories, since its setters are private.
 * Disponivel and ValorTransferencia are set only by SoComTransferencia and stay zero otherwise. A
 * PosSessionResult gets its Result in the constructor, and the caller fills the documents, the
 * balance analysis or a message afterwards.
 */
using QuabeLor.Business.Documentos;

namespace QuabeLor.Business.Pos
{
    /// <summary>Whether an account can pay a sale, and if not, why.</summary>
    public class AnaliseSaldoResult
    {
        public enum Results
        {
            Ok,
            Insuficiente,
            LimiteDiarioExcedido,
            SoComTransferencia,
            TipoContaInvalido
        }

        public Results Result { get; private set; }
        /// <summary>With SoComTransferencia: what this account has available.</summary>
        public decimal Disponivel { get; private set; }
        /// <summary>With SoComTransferencia: what must come from the other account.</summary>
        public decimal ValorTransferencia { get; private set; }

        public bool IsOk()
        {
            return Result == Results.Ok;
        }

        public string GetErrorMsg()
        {
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.Insuficiente: return "Saldo insuficiente";
                case Results.LimiteDiarioExcedido: return "Limite diário excedido";
                // ValorTransferencia is shown with two decimals in the current culture's number
                // format, so 12.5 appears as 12.50 with that culture's separators.
                case Results.SoComTransferencia: return "Saldo insuficiente sem transferência de " + ValorTransferencia.ToString("N2");
                // TipoContaInvalido and any value not listed above end here.
                default: return "Tipo de conta inválido";
            }
        }

        public static AnaliseSaldoResult Ok() { return new AnaliseSaldoResult { Result = Results.Ok }; }
        public static AnaliseSaldoResult Insuficiente() { return new AnaliseSaldoResult { Result = Results.Insuficiente }; }
        public static AnaliseSaldoResult LimiteDiarioExcedido() { return new AnaliseSaldoResult { Result = Results.LimiteDiarioExcedido }; }
        public static AnaliseSaldoResult TipoContaInvalido() { return new AnaliseSaldoResult { Result = Results.TipoContaInvalido }; }

        public static AnaliseSaldoResult SoComTransferencia(decimal disponivel, decimal valor)
        {
            return new AnaliseSaldoResult { Result = Results.SoComTransferencia, Disponivel = disponivel, ValorTransferencia = valor };
        }
    }

    /// <summary>The outcome of closing a POS session: the documents written, or why none was.</summary>
    public class PosSessionResult
    {
        public enum Results
        {
            Ok,
            AnaliseSaldoError,
            ModoFuncionamentoDesconhecido,
            SerieDocumentoNaoConfigurada,
            ContaClientePublicoNaoConfigurada,
            Insuficiente,
            ProdutoComStockInsuficiente,
            ErroIntegrarDocumento,
            ErroGerarDocumento
        }

        /// <summary>
        /// Result is fixed here; the other properties are set by the caller once it knows them.
        /// </summary>
        public PosSessionResult(Results result)
        {
            Result = result;
        }

        public Results Result { get; private set; }
        public string ErrorMsg { get; set; }
        public Documento Doc { get; set; }
        public Documento DocExtorno { get; set; }
        public AnaliseSaldoResult AnaliseSaldoResult { get; set; }
        public InsertAndIntegrateResult IntegracaoResult { get; set; }

        public string GetErrorMsg()
        {
            // An explicit ErrorMsg comes first, then the balance analysis's text, then the enum
            // name. An analysis that is Ok gives an empty string, not the enum name.
            return ErrorMsg ?? (AnaliseSaldoResult != null ? AnaliseSaldoResult.GetErrorMsg() : Result.ToString());
        }
    }
}
