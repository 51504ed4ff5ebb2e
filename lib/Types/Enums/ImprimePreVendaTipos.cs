namespace QuabeLor.Types.Enums
{
    /// <summary>
    /// How a pre-sale is printed; the value is also the last digit of the delivery codes printed on it
    /// (a whole order for tickets and receipts, one line for the detail code).
    /// </summary>
    public enum ImprimePreVendaTipos
    {
        Nenhum = 0,
        Individual = 1,
        Tickets = Individual,
        Recibo = 2,
        TicketsAgrupados = Recibo,
        A4_Recibo_Cativados = 3,
        TicketA4 = A4_Recibo_Cativados,
        A4_Detalhe = 4,
        EntregaIncremental = A4_Detalhe
    }
}
