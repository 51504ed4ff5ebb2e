/*
 * Outcome types for booking, consuming and cancelling a meal. Each holds an enum result, IsOk
 * tests for Ok, and GetErrorMsg turns the result into Portuguese text for the user. The booking
 * and cancellation results also carry an optional message that replaces that text, and a Documento
 * slot typed as object. ItblRefeitorioList describes canteen lists that can be counted and
 * searched by canteen id.
 */
namespace QuabeLor.Business.Refeicoes
{
    /// <summary>Canteens a meal may be sold or consumed in.</summary>
    public interface ItblRefeitorioList
    {
        int Count { get; }
        /// <summary>
        /// True when the canteen id is in the list.
        /// </summary>
        bool Contem(int refRefeitorio);
    }

    /// <summary>Answer to booking (buying) a meal.</summary>
    public class RefeicaoVendaResult : IResultBase
    {
        public enum Results
        {
            Ok,
            AgendaIndisponivel,
            /// <summary>
            /// An alias with the same value as AgendaIndisponivel (1), so a switch on it reaches
            /// that case; the next member continues from it, making PreVendaNaoPermitida 2.
            /// </summary>
            Agenda_Indisponivel = AgendaIndisponivel,
            PreVendaNaoPermitida,
            RefeitorioInvalido,
            RefeitorioListNull,
            JaMarcada,
            /// <summary>
            /// Same value as JaMarcada (5), so FrequenciaInvalida that follows is 6.
            /// </summary>
            RefeicaoJaExiste = JaMarcada,
            /// <summary>The user already has the meals the period allows on that day.</summary>
            FrequenciaInvalida,
            SaldoInsuficiente,
            PeriodoInvalido,
            ErrorMessage
        }

        /// <summary>
        /// Leaving mensagem null lets GetErrorMsg fall back to the built-in text.
        /// </summary>
        public RefeicaoVendaResult(Results result, string mensagem = null)
        {
            Result = result;
            Mensagem = mensagem;
        }

        public Results Result { get; private set; }
        public string Mensagem { get; private set; }
        /// <summary>The document written for the booking (a Documento; null when not paid).</summary>
        public object Documento { get; set; }

        public bool IsOk() { return Result == Results.Ok; }

        /// <summary>
        /// Shortcuts for four outcomes, built without a message.
        /// </summary>
        public static RefeicaoVendaResult AgendaIndisponivel() { return new RefeicaoVendaResult(Results.AgendaIndisponivel); }
        public static RefeicaoVendaResult PreVendaNaoPermitida() { return new RefeicaoVendaResult(Results.PreVendaNaoPermitida); }
        public static RefeicaoVendaResult RefeitorioInvalido() { return new RefeicaoVendaResult(Results.RefeitorioInvalido); }
        public static RefeicaoVendaResult RefeitorioListNull() { return new RefeicaoVendaResult(Results.RefeitorioListNull); }

        public string GetErrorMsg()
        {
            // A message given at construction wins over every outcome, Ok included.
            if (Mensagem != null) return Mensagem;
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.AgendaIndisponivel: return "Refeição indisponível";
                case Results.PreVendaNaoPermitida: return "Esta refeição não pode ser reservada";
                case Results.RefeitorioInvalido: return "Refeição não disponível neste refeitório";
                case Results.RefeitorioListNull: return "Sem refeitório";
                case Results.JaMarcada: return "Refeição já marcada";
                case Results.FrequenciaInvalida: return "Já tem outra refeição marcada neste período";
                case Results.SaldoInsuficiente: return "Saldo insuficiente";
                // PeriodoInvalido and ErrorMessage without a message land here and return the enum
                // name, e.g. "PeriodoInvalido".
                default: return Result.ToString();
            }
        }
    }

    /// <summary>Answer to consuming a meal.</summary>
    public class RefeicaoConsumoResult
    {
        /// <summary>
        /// Values 0 to 6 in declaration order; unlike the other results there is no message
        /// override.
        /// </summary>
        public enum Results { Ok, SemMarcacao, JaConsumida, Anulada, RefeitorioInvalido, ForaDoPeriodo, DataInvalida }

        public RefeicaoConsumoResult(Results result)
        {
            Result = result;
        }

        public Results Result { get; private set; }

        public bool IsOk() { return Result == Results.Ok; }

        /// <summary>
        /// Property form of GetErrorMsg, for binding.
        /// </summary>
        public string ErrorMsg { get { return GetErrorMsg(); } }

        public string GetErrorMsg()
        {
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.SemMarcacao: return "Não tem refeição marcada";
                case Results.JaConsumida: return "Refeição já consumida";
                case Results.Anulada: return "Refeição anulada";
                case Results.RefeitorioInvalido: return "Refeição marcada noutro refeitório";
                case Results.ForaDoPeriodo: return "Fora do período da refeição";
                // Catches DataInvalida and any number outside the enum.
                default: return "Refeição de outro dia";
            }
        }
    }

    /// <summary>Answer to cancelling a booked meal.</summary>
    public class RefeicaoAnulacaoResult
    {
        public enum Results { Ok, RefeicaoNull, JaConsumida, JaAnulada, ErrorMessage }

        public RefeicaoAnulacaoResult(Results result, string mensagem = null)
        {
            Result = result;
            Mensagem = mensagem;
        }

        public Results Result { get; private set; }
        public string Mensagem { get; private set; }
        /// <summary>The credit document (a Documento), when one was written.</summary>
        public object Documento { get; set; }

        public bool IsOk() { return Result == Results.Ok; }

        public string GetErrorMsg()
        {
            // A stored message replaces the built-in text for every result.
            if (Mensagem != null) return Mensagem;
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.RefeicaoNull: return "Refeição inexistente";
                case Results.JaConsumida: return "Refeição já consumida";
                // Catches JaAnulada, and ErrorMessage when built without a message.
                default: return "Refeição já anulada";
            }
        }
    }
}
