/*
 * Starts every ticket with the entity's header and a title between separator lines, and formats
 * amounts in euros.
 */
using QuabeLor.Business;
using QuabeLor.Business.Entidades;
using QuabeLor.Print.Tickets;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.Reports
{
    /// <summary>What every ticket starts with: the entity's name, NIF and address, and a title.</summary>
    internal static class TicketBase
    {
        internal static Ticket Novo(string titulo)
        {
            int w = MioApplication.SIGE.Params.Documento.TicketWidth;
            Ticket p = new Ticket(w, MioApplication.SIGE.Params.Documento.ColunasTicket);
            // Falls back to the entity with ID 1 when none is current; if that is missing too,
            // only the title block prints.
            Entidade e = Sige3AppBase.Database.EntidadeActual ?? Entidade.GetByID(Sige3AppBase.Database, 1);
            if (e != null)
            {
                p.TextCL(0, w, 4, e.Nome);
                if (!string.IsNullOrEmpty(e.Morada)) p.TextCL(0, w, 3, e.Morada);
                if (!string.IsNullOrEmpty(e.NIF)) p.TextCL(0, w, 3, "NIF: " + e.NIF);
            }
            p.Line();
            p.TextCL(0, w, 4, titulo);
            p.Line();
            return p;
        }

        internal static string Valor(decimal v)
        {
            // The N2 format follows the current culture; for example, 1234.5 gives "1,234.50 EUR"
            // under an English culture.
            return v.ToString("N2") + " EUR";
        }
    }
}
