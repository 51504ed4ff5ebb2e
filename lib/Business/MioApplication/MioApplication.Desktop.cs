using System.Drawing;
using QuabeLor.Business.SIGE3.POS.Paginas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>Parameters read by the page selector and the desktop pages (products, bus, parking, restaurant).</summary>
    public partial class MioApplication
    {
        public static partial class Params
        {
            /// <summary>Text colour of the product buttons (an ARGB value; unset: the colour that contrasts with the button).</summary>
            public static Color CorBotoesPos
            {
                get
                {
                    int argb = Parametros.Get("CorBotoesPos", 0);
                    return argb == 0 ? Color.Empty : Color.FromArgb(argb);
                }
            }
            /// <summary>The parking module is licensed/used.</summary>
            public static bool UsaParque { get { return Parametros.Get("UsaParque", false); } }
        }

        public partial class SIGE
        {
            public static partial class Params
            {
                /// <summary>Integrations with outside systems.</summary>
                public static partial class Integracoes
                {
                    /// <summary>Meal bookings go through the SIGA system.</summary>
                    public static bool IntegracaoSIGAActiva { get { return Parametros.Get("IntegracaoSIGAActiva", false); } }
                }

                /// <summary>Access control (parking) options.</summary>
                public static partial class Acessos
                {
                    /// <summary>Post-paid parking is charged by month (one line per month to pay).</summary>
                    public static bool ParquePosPagoMensal { get { return Parametros.Get("ParquePosPagoMensal", false); } }
                }
            }

            public partial class Autocarro
            {
                public static partial class Params
                {
                    /// <summary>Passes a customer gets at a 100% discount are left out of the passes offered.</summary>
                    public static bool BUSRetiraDesconto100 { get { return Parametros.Get("BUSRetiraDesconto100", false); } }
                }
            }

            public partial class Sistema
            {
                public static partial class Params
                {
                    /// <summary>Several entities share one database: pages are filtered by the current entity.</summary>
                    public static bool MultiEntidadeEmBaseDadosUnica { get { return Parametros.Get("MultiEntidadeEmBaseDadosUnica", false); } }

                    /// <summary>With several entities in one database, the entity whose terminals sell meals (null: none).</summary>
                    public static Entidades.Entidade EntidadeRefeicoes
                    {
                        get
                        {
                            int id = Parametros.Get("EntidadeRefeicoes", 0);
                            return id == 0 ? null : Entidades.Entidade.GetByID(Sige3AppBase.Database, id);
                        }
                    }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    public static int POSStartUPPositionX { get { return Parametros.Get("POSStartUPPositionX", 0); } }
                    public static int POSStartUPPositionY { get { return Parametros.Get("POSStartUPPositionY", 0); } }
                    /// <summary>Product buttons per row of a page (0: default).</summary>
                    public static int BotoesPorPaginaX { get { return Parametros.Get("BotoesPorPaginaX", 0); } }
                    /// <summary>Product buttons per column of a page (0: default).</summary>
                    public static int BotoesPorPaginaY { get { return Parametros.Get("BotoesPorPaginaY", 0); } }
                    /// <summary>Font size of the product and table buttons.</summary>
                    public static float TamanhoFonte { get { return Parametros.Get("TamanhoFonte", 9f); } }
                    /// <summary>Buttons without image show their colour instead of the default image.</summary>
                    public static bool BotaoBackColor { get { return Parametros.Get("BotaoBackColor", false); } }
                    public static bool POSParqueShow { get { return Parametros.Get("POSParqueShow", false); } }
                    public static bool BusShow { get { return Parametros.Get("BusShow", false); } }
                    /// <summary>Menus with components (the menus page) are sold.</summary>
                    public static bool RefeicoesComponentes { get { return Parametros.Get("RefeicoesComponentes", false); } }

                    /// <summary>The meals button is shown (for a cost centre, when it lists meals; 0: no cost centre).</summary>
                    public static bool MostarRefeicoes(int refCentroCusto)
                    {
                        if (!Parametros.Get("MostrarRefeicoes", false)) return false;
                        if (refCentroCusto == 0) return true;
                        string centros = Parametros.Get("MostrarRefeicoesCentrosCusto", "");
                        return centros == "" || System.Array.IndexOf(centros.Split(','), refCentroCusto.ToString()) >= 0;
                    }

                    /// <summary>
                    /// Page opened first: a page of the terminal, or a fixed button by negative id
                    /// (-1 meals, -2 bus, -3 post-paid, -4 pre-paid parking, -5 menus); null when unset.
                    /// </summary>
                    public static POSPagina PaginaInicial { get { return Pagina(Parametros.Get("PaginaInicial", 0)); } }

                    /// <summary>Page of add-on products offered after a meal product.</summary>
                    public static POSPagina PaginaProdutosAdicionais { get { return Pagina(Parametros.Get("PaginaProdutosAdicionais", 0)); } }

                    private static POSPagina Pagina(int id)
                    {
                        if (id == 0) return null;
                        if (id > 0)
                        {
                            POSPagina p = POSPaginaList.SelectByPosto(Sige3AppBase.Database, Sige3AppBase.Info.Computer).Find(x => x.ID == id);
                            if (p != null) return p;
                        }
                        return new POSPagina { ID = id, Nome = "" };
                    }
                }
            }
        }
    }
}
