namespace QuabeLor.Business
{
    /// <summary>The outcome of an operation: ok with its value, or the reason it failed.</summary>
    public class ActionResult<T>
    {
        public bool IsOk { get; set; }
        public T Value { get; set; }
        public string Message { get; set; }

        public static ActionResult<T> Ok(T value)
        {
            return new ActionResult<T> { IsOk = true, Value = value };
        }

        public static ActionResult<T> Erro(string mensagem)
        {
            return new ActionResult<T> { Message = mensagem };
        }

        public override string ToString()
        {
            return IsOk ? "Ok" : Message;
        }
    }
}
