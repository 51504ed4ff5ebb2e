/*
 * Reports the outcome of selling a parking product. The result kind is fixed at construction, with
 * an optional text that takes the place of the built-in messages.
 */
namespace QuabeLor.Business.Pos
{
    /// <summary>Answer to selling a parking product.</summary>
    public class ParqueVendaResult
    {
        public enum Results { Ok, ProdutoNotFound, Carrinho, UtilizadorNull, MesPago, TipoInvalido, ErrorMessage }

        public ParqueVendaResult(Results result, string mensagem = null)
        {
            Result = result;
            Mensagem = mensagem;
        }

        public Results Result { get; private set; }
        public string Mensagem { get; private set; }

        public bool IsOk() { return Result == Results.Ok; }
        public bool IsNOk() { return !IsOk(); }

        public static ParqueVendaResult ErrorMessage(string mensagem) { return new ParqueVendaResult(Results.ErrorMessage, mensagem); }
        public static ParqueVendaResult Carrinho() { return new ParqueVendaResult(Results.Carrinho); }

        public string ErrorMsg { get { return GetErrorMsg(); } }

        public string GetErrorMsg()
        {
            // A non-null Mensagem always wins, so ErrorMessage(text) shows its own text whatever
            // Result is.
            if (Mensagem != null) return Mensagem;
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.ProdutoNotFound: return "Produto inexistente";
                case Results.Carrinho: return "Já está no carrinho";
                case Results.UtilizadorNull: return "Sem utilizador";
                case Results.MesPago: return "Mensalidade já paga";
                // TipoInvalido, and ErrorMessage built with a null text, fall through to this
                // message.
                default: return "Produto não é de parque";
            }
        }
    }
}
