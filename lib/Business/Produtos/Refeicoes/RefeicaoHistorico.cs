namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>Bookings looked up by the code printed on their ticket (the booking's number), whatever their state.</summary>
    public static class RefeicaoHistorico
    {
        /// <summary>The booking, or null when the code is not a number or no booking has it.</summary>
        public static Refeicao GetByCodigo(string codigo)
        {
            long id;
            return long.TryParse(codigo, out id) ? Refeicao.GetByID(id) : null;
        }
    }
}
