namespace QuabeLor.Types.Enums
{
    /// <summary>
    /// How the tickets of a pre-sale (incremental delivery) are printed. The value is also the
    /// last digit of the printed barcode, which tells whether the code names the whole delivery
    /// or one of its products; the names of each pair are one value.
    /// </summary>
    public enum ImprimePreVendaTipos
    {
        Nenhum = 0,
        /// <summary>One ticket per product unit (the code names the delivery).</summary>
        Individual = 1,
        Tickets = Individual,
        /// <summary>One receipt for the sale (the code names the delivery).</summary>
        Recibo = 2,
        TicketsAgrupados = Recibo,
        /// <summary>An A4 receipt of what is held for delivery (the code names the delivery).</summary>
        A4_Recibo_Cativados = 3,
        TicketA4 = A4_Recibo_Cativados,
        /// <summary>An A4 sheet with a code per product (the code names a delivery line).</summary>
        A4_Detalhe = 4,
        EntregaIncremental = A4_Detalhe
    }
}
