// Tipos base partilhados (Result, Sub): ficam em stubs porque os aparelhos os devolvem e stubs não referencia lib.
namespace QuabeLor
{
    /// <summary>Procedimento sem argumentos (usado em Invoke e nos avisos dos aparelhos).</summary>
    public delegate void Sub();

    /// <summary>Procedimento com um argumento.</summary>
    public delegate void Sub<T>(T arg);

    /// <summary>Resultado de uma operação: Ok e a mensagem de erro.</summary>
    public class Result
    {
        public bool Ok { get; set; }

        public string Message { get; set; }

        /// <summary>Dados devolvidos com o resultado (ex. o nº de processo na autenticação).</summary>
        public object Dados { get; set; }

        public bool NotOk
        {
            get { return !Ok; }
        }

        public bool IsOk()
        {
            return Ok;
        }

        public static Result NewOk()
        {
            return new Result { Ok = true };
        }

        public static Result Error(string message)
        {
            return new Result { Ok = false, Message = message };
        }
    }

    /// <summary>Resultado com um valor.</summary>
    public class Result<T> : Result
    {
        public T Value { get; set; }

        public static Result<T> NewOk(T value)
        {
            return new Result<T> { Ok = true, Value = value };
        }

        public static new Result<T> Error(string message)
        {
            return new Result<T> { Ok = false, Message = message };
        }
    }
}
