using System;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Planos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business
{
    /// <summary>The parameters of the sales area.</summary>
    public partial class MioApplication
    {
        public partial class SIGE
        {
            public static partial class Params
            {
                /// <summary>The till of the current entity (table planos), or null when none is set up.</summary>
                public static Plano Caixa
                {
                    get
                    {
                        Sige3Database db = Sige3AppBase.Database;
                        int id = Parametros.Get("Caixa", 0);
                        if (id != 0) return Plano.GetByID(db, id);
                        return Plano.GetCaixa(db, db.EntidadeActual == null ? 0 : db.EntidadeActual.ID);
                    }
                }

                /// <summary>How documents and tickets are printed.</summary>
                public static class Documento
                {
                    /// <summary>The ticket's width in the units its layout uses.</summary>
                    public static int TicketWidth { get { return Parametros.Get("TicketWidth", 73); } }
                    /// <summary>Characters per line of the ticket printer.</summary>
                    public static int ColunasTicket { get { return Parametros.Get("ColunasTicket", 48); } }
                }

                /// <summary>The document series configured for each job.</summary>
                public static class Serie
                {
                    public static TipoDocumentoSerie GetSerie(DateTime data, TipoConfiguracaoSerie tipo, Entidade entidade = null)
                    {
                        return TipoDocumentoSerie.GetSerie(Sige3AppBase.Database, data, tipo, entidade);
                    }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>When set, a sale from the account may leave the balance negative.</summary>
                    public static bool VendeComSaldoNegativo { get { return Parametros.Get("VendeComSaldoNegativo", false); } }
                }
            }
        }
    }
}
