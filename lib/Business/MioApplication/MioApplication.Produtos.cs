using QuabeLor.Business.Entidades;
using QuabeLor.Business.Menus;
using QuabeLor.Business.SIGE3.POS.Paginas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business
{
    /// <summary>The parameters of the products area: pages, meals, bus and parking.</summary>
    public partial class MioApplication
    {
        public static partial class Params
        {
            /// <summary>The terminal sells post-paid parking.</summary>
            public static bool UsaParque { get { return Parametros.Get("UsaParque", false); } }
            /// <summary>Meals can be sold for cash to customers without an account.</summary>
            public static bool RefeicoesVendasDinheiro { get { return Parametros.Get("RefeicoesVendasDinheiro", false); } }
        }

        public partial class SIGE
        {
            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>The page shown first (see POSPagina.GetByID for the built-in pages); null when none is set.</summary>
                    public static POSPagina PaginaInicial { get { return POSPagina.GetByID(Sige3AppBase.Database, Parametros.Get("PaginaInicial", 0)); } }
                    /// <summary>The page of add-on products offered with a meal or menu.</summary>
                    public static POSPagina PaginaProdutosAdicionais { get { return POSPagina.GetByID(Sige3AppBase.Database, Parametros.Get("PaginaProdutosAdicionais", 0)); } }
                    /// <summary>Product buttons per row and column of a page (0: the page's own layout).</summary>
                    public static int BotoesPorPaginaX { get { return Parametros.Get("BotoesPorPaginaX", 0); } }
                    public static int BotoesPorPaginaY { get { return Parametros.Get("BotoesPorPaginaY", 0); } }
                    public static TipoRefeicoes TipoDeRefeicoes { get { return Parametros.Get("TipoDeRefeicoes", TipoRefeicoes.RefeicoesMarcadas); } }
                    /// <summary>The menu's components are written as text lines of its document.</summary>
                    public static bool MenuDescreveDoc { get { return Parametros.Get("MenuDescreveDoc", true); } }
                    public static bool RefeicoesComponentes { get { return Parametros.Get("RefeicoesComponentes", false); } }
                    /// <summary>The operator chooses the canteens a meal is booked for.</summary>
                    public static bool RefeicoesChooseRefeitorio { get { return Parametros.Get("RefeicoesChooseRefeitorio", false); } }
                    public static int TamanhoFonteRefeicoes { get { return Parametros.Get("TamanhoFonteRefeicoes", 12); } }
                    /// <summary>Senhas past their validity can still be redeemed.</summary>
                    public static bool SenhaEntregaForaValidade { get { return Parametros.Get("SenhaEntregaForaValidade", false); } }
                    public static bool BusShow { get { return Parametros.Get("BusShow", false); } }
                    public static bool POSParqueShow { get { return Parametros.Get("POSParqueShow", false); } }
                    /// <summary>How the tickets of a pre-sale are printed (Nenhum: none).</summary>
                    public static ImprimePreVendaTipos ImprimePreVenda { get { return Parametros.Get("ImprimePreVenda", ImprimePreVendaTipos.Nenhum); } }

                    /// <summary>The meals page is shown, and not hidden for the cost centre given (0: none).</summary>
                    public static bool MostarRefeicoes(int refCentroCusto)
                    {
                        if (!Parametros.Get("MostrarRefeicoes", true)) return false;
                        if (refCentroCusto == 0) return true;
                        object v = Sige3AppBase.Database.Scalar("select mostra_refeicoes from centros_custo where id = @p0", refCentroCusto);
                        return !(v is bool) || (bool)v;
                    }
                }
            }

            public partial class Sistema
            {
                public static partial class Params
                {
                    /// <summary>The entity whose meals are sold when one database serves several entities; null when none is set.</summary>
                    public static Entidade EntidadeRefeicoes
                    {
                        get
                        {
                            int id = Parametros.Get("EntidadeRefeicoes", 0);
                            return id == 0 ? null : Entidade.GetByID(Sige3AppBase.Database, id);
                        }
                    }
                }
            }

            public partial class Autocarro
            {
                public static partial class Params
                {
                    /// <summary>Passes whose discount is 100% are left out of the passes on sale.</summary>
                    public static bool BUSRetiraDesconto100 { get { return Parametros.Get("BUSRetiraDesconto100", false); } }
                }
            }
        }
    }
}
