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
                    /// <summary>Cash sales are printed as invoice-receipts (and looked up as such for refunds).</summary>
                    public static bool ImprimeReciboVendaDinheiro { get { return Parametros.Get("ImprimeReciboVendaDinheiro", false); } }
                }

                /// <summary>Accounting rules of the till and of refunds.</summary>
                public static partial class Contabilidade
                {
                    /// <summary>Payment modes are chosen (and asked for on refunds) rather than cash only.</summary>
                    public static bool ModosPagamentoActivos { get { return Parametros.Get("ModosPagamentoActivos", false); } }
                    /// <summary>A refund (credit note) must carry notes.</summary>
                    public static bool ObrigaObsCredito { get { return Parametros.Get("ObrigaObsCredito", false); } }
                    /// <summary>Top-ups are written as simplified invoices (refundable like them).</summary>
                    public static bool CarregamentoFaturaSimplificada { get { return Parametros.Get("CarregamentoFaturaSimplificada", false); } }
                    /// <summary>The closing asks for the coins and notes counted.</summary>
                    public static bool FechoCaixaIdentificar { get { return Parametros.Get("FechoCaixaIdentificar", false); } }
                    /// <summary>The closing asks for the number of the safebag the money goes in.</summary>
                    public static bool FechoCaixa_Safebag { get { return Parametros.Get("FechoCaixa_Safebag", false); } }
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
                    /// <summary>Documents may be printed again (reprint, till records).</summary>
                    public static bool CanReimprimir { get { return Parametros.Get("CanReimprimir", true); } }
                    /// <summary>A ticket is printed for each sale and till record.</summary>
                    public static bool PrintTicket { get { return Parametros.Get("PrintTicket", true); } }
                    /// <summary>Till reports go to an A4 printer instead of the ticket printer.</summary>
                    public static bool PrintTicketA4 { get { return Parametros.Get("PrintTicketA4", false); } }
                    /// <summary>How many of the terminal's last documents the reprint list shows.</summary>
                    public static int ReImpressaoQuisqueDocumentos { get { return Parametros.Get("ReImpressaoQuisqueDocumentos", 20); } }
                    /// <summary>How many days back a sale can still be refunded.</summary>
                    public static int ExtornarDias { get { return Parametros.Get("ExtornarDias", 30); } }
                    /// <summary>Only the terminal's own sales can be refunded there.</summary>
                    public static bool ExtornarSoDoPosto { get { return Parametros.Get("ExtornarSoDoPosto", false); } }
                    /// <summary>The operator may change a sale line's price.</summary>
                    public static bool AlterarPrecoProduto { get { return Parametros.Get("AlterarPrecoProduto", false); } }
                    /// <summary>A sale can be corrected line by line.</summary>
                    public static bool PermiteCorrecaoParcialVenda { get { return Parametros.Get("PermiteCorrecaoParcialVenda", false); } }
                    /// <summary>The till opens and closes by itself with the operator's session.</summary>
                    public static bool FechoCaixaAutomatico { get { return Parametros.Get("FechoCaixaAutomatico", false); } }
                    /// <summary>The closing leaves a float in the till.</summary>
                    public static bool FechoCaixaFundoCaixa { get { return Parametros.Get("FechoCaixaFundoCaixa", false); } }
                    /// <summary>The closing asks for the coins and notes counted (blind close: the balance is hidden).</summary>
                    public static bool FechoCaixaIdentificar { get { return Parametros.Get("FechoCaixaIdentificar", false); } }
                    /// <summary>The float proposed when the till is opened.</summary>
                    public static decimal FechoCaixaValorBaseLevantamento { get { return Parametros.Get("FechoCaixaValorBaseLevantamento", 0m); } }
                    /// <summary>The closing covers the tills of every entity.</summary>
                    public static bool FechocaixaMultiEntidade { get { return Parametros.Get("FechocaixaMultiEntidade", false); } }
                    /// <summary>With several entities, one summary is printed for all of them.</summary>
                    public static bool FechocaixaMultiResumo { get { return Parametros.Get("FechocaixaMultiResumo", false); } }
                }
            }
        }
    }
}
