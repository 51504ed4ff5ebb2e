/*
 * Models one navigation tile on the POS screen. A tile is either a configured POS page, a
 * restaurant room, or a fixed kind such as takeaway, meals, bus or parking. Tipo decides how Nome,
 * Imagem and GetProducts build their results. For product pages, posPagina supplies the name, CAE
 * code, colour and products; for restaurant tiles, _Sala supplies the label, image, colour and
 * table count. GetProducts replaces the shared list field on every call, and GetMesas builds one
 * button per table of the room.
 */
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.ProductPages
{
    public class Page
    {
        QuabeLor.Business.Restaurantes.RestauranteSala _Sala;
        /// <summary>
        /// Defaults to produtos. Only the page and room constructors set posPagina or _Sala, so a
        /// tile built from a bare Tipos value has neither.
        /// </summary>
        Page.Tipos tipo = Page.Tipos.produtos;
        QuabeLor.Business.SIGE3.POS.Paginas.POSPagina posPagina;
        ProductList list;
        /// <summary>
        /// The enum values are explicit, so changing them alters any stored or compared numeric
        /// value.
        /// </summary>
        public enum Tipos
        {
            produtos = 0,
            refeicoes = 1,
            bus = 2,
            parquepre = 3,
            parquepos = 4,
            takeawayagenda =5 ,
            takeawaybebidas = 6 ,
            takeawayacompanhamentos = 7 ,
            MenuEmentas = 8,
            Restaurante = 9
        }

        public Page(QuabeLor.Business.SIGE3.POS.Paginas.POSPagina posPagina)
        {
            this.posPagina = posPagina;
            tipo = Page.Tipos.produtos;
        }

        public Page (QuabeLor.Business.Restaurantes.RestauranteSala sala)
        {
            this._Sala = sala;
            tipo = Page.Tipos.Restaurante;
        }

        /// <summary>
        /// With no page and no room, CAE is empty and BackColor is gray. Labels such as refeicoes
        /// therefore end in a trailing space, giving Refeicoes plus " ".
        /// </summary>
        public Page(Page.Tipos tipo)
        {
            this.tipo = tipo;
        }
        
        
        public Page.Tipos Tipo
        {
            get { return tipo; }
        }

        public QuabeLor.Business.SIGE3.POS.Paginas.POSPagina PosPagina
        {
            get { return posPagina; }
        }

        public QuabeLor.Business.Restaurantes.RestauranteSala Sala
        {
            get { return _Sala; }
        }

        public string Nome
        {
            get { return GetNome(); }
           
        }

        /// <summary>
        /// Reads frmMain.PeriodoSelecionado on every call, so the agenda label follows the
        /// currently selected period. Most other labels append CAE after a space: a page named
        /// "Bar" with CAE code "A1" gives "Bar A1". A missing page or room yields an empty string
        /// rather than an exception.
        /// </summary>
        string GetNome()
        {
            switch (tipo)
            {
                case Tipos.takeawayagenda:
                    if (frmMain.PeriodoSelecionado != null) return MioResources.TakeAway + " - " + MioResources.Agenda + " (" + frmMain.PeriodoSelecionado.Nome + ")";
                    else return MioResources.TakeAway + " - " + MioResources.Agenda;
                case Tipos.takeawaybebidas:
                    return MioResources.TakeAway + " - " + MioResources.Bebidas;
                case Tipos.takeawayacompanhamentos:
                    return MioResources.TakeAway + " - " + MioResources.Acompanhamentos;
                case Tipos.produtos:
                    if (posPagina == null) return "";
                    return posPagina.Nome +  " " + CAE;
                case Tipos.Restaurante:
                    if (_Sala == null) return "";
                    return _Sala.TextoBotao;
                case Tipos.refeicoes:
                    return MioResources.Refeicoes + " " + CAE;
                case Tipos.bus:
                    return MioResources.Autocarros + " " + CAE;
                case Tipos.parquepos:
                    return MioResources.ParquePosPago + " " + CAE;
                case Tipos.parquepre:
                    return MioResources.ParquePrePago + " " + CAE;
                    // MenuEmentas deliberately reuses the refeicoes label.
                    case Tipos.MenuEmentas:
                    return MioResources.Refeicoes + " " + CAE;
                default:
                    return "";
            }
        }

        public System.Drawing.Bitmap Imagem
        {
            get { return GetImagem(); } 
        }

        /// <summary>
        /// Missing pages, rooms or images fall back to the default button image. MenuEmentas and
        /// refeicoes share the meals image. The takeaway, bus and parking kinds reach the final
        /// return and get null, so callers must cope with a null image.
        /// </summary>
        System.Drawing.Bitmap GetImagem()
        {
            switch (tipo)
            {
                case Page.Tipos.produtos:
                    if (posPagina == null) return QuabeLor.SIGE3.POS.App.Properties.Resources.POSBotaoDefault;
                    if (posPagina.ImagemBmp == null) return QuabeLor.SIGE3.POS.App.Properties.Resources.POSBotaoDefault;
                    return posPagina.ImagemBmp;
                case Tipos.MenuEmentas:
                    return App.Properties.Resources.POSRefeicoes;
                case Page.Tipos.refeicoes:
                    return Properties.Resources.POSRefeicoes;
                case Page.Tipos.Restaurante:
                    if (_Sala == null) return QuabeLor.SIGE3.POS.App.Properties.Resources.POSBotaoDefault;
                    if (_Sala.ImagemBmp == null) return QuabeLor.SIGE3.POS.App.Properties.Resources.POSBotaoDefault;
                    return _Sala.ImagemBmp;
            }
            return null;
        }
        
        public string CAE
        {
            // Returns an empty string when there is no page or the page has no CAE, so names never
            // contain a null code.
            get { if (posPagina == null || posPagina.CAE == null) return ""; else return posPagina.CAE.Codigo; }
        }

        public System.Drawing.Color BackColor
        {
            get
            {
                // A page colour takes priority over a room colour. Gray is used only when the tile
                // has neither.
                if (posPagina != null) return posPagina.Color;
                else if (_Sala != null) return _Sala.Color;
                else return System.Drawing.Color.Gray;
                 
            }
        }

        /// <summary>
        /// Only valid for restaurant tiles, because _Sala is dereferenced without a null check.
        /// Tables are numbered 1 to MaxMesas inclusive, so MaxMesas 3 gives tables 1, 2 and 3, and
        /// MaxMesas 0 gives an empty list. Each table costs one GetActivaByNumero lookup by room ID
        /// and number, and its result is attached to that table's button.
        /// </summary>
        public QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante.RestauranteBotList GetMesas()
        {
            QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante.RestauranteBotList list = new QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante.RestauranteBotList();
            for (int i = 1; i <= _Sala.MaxMesas; i++)
            {
                QuabeLor.Business.VendasSuspensas.VendaSuspensa venda = QuabeLor.Business.VendasSuspensas.VendaSuspensaList.GetActivaByNumero(_Sala.ID, i);
                QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante.RestauranteBot mesa = new QuabeLor.SIGE3.POS.App.Main2.Desktop.Restaurante.RestauranteBot(i,_Sala.Sigla, _Sala.ID);
                mesa.VendaSuspensa = venda;
                list.Add(mesa);
            }
            return list;
        }

        /// <summary>
        /// Rebuilds the list field from scratch on each call. The three takeaway kinds return
        /// early. Agenda returns an empty list when no period is selected; otherwise it loads the
        /// products for the current day and that period. Each takeaway product is tagged with its
        /// takeaway kind before being wrapped with isTakeaway set to true.
        /// </summary>
        internal ProductList GetProducts()
        {
            
            list = new ProductList();
            
            ProdutoList prodList;
            switch (Tipo)
            {
                case Tipos.takeawayagenda:
                    
                    if (QuabeLor.SIGE3.POS.App.Main2.frmMain.PeriodoSelecionado != null)
                    {
                        prodList = QuabeLor.Business.Takeaways.TakeawayAgendaList.SelectByDia(Sige3.Business.Sige3AppBase.Now, QuabeLor.SIGE3.POS.App.Main2.frmMain.PeriodoSelecionado.ID);

                        for (int i = 0; i < prodList.Count; i++)
                        {
                            prodList[i].TakeawayTipos = QuabeLor.Business.Takeaways.TakeawayTipos.Agenda;
                            list.Add(new Product(prodList[i], true));
                        }
                    }
                    return list;
                   
                    
                case Tipos.takeawaybebidas:
                    
                    prodList = QuabeLor.Business.Takeaways.TakeawayBebidasList.GetAllProdutos();
                    for (int i = 0; i < prodList.Count; i++)
                    {
                        prodList[i].TakeawayTipos = QuabeLor.Business.Takeaways.TakeawayTipos.Bebidas;
                        list.Add(new Product(prodList[i], true));
                    }
                    return list;
                    

                case Tipos.takeawayacompanhamentos:
                    
                    prodList = QuabeLor.Business.Takeaways.TakeawayAcompanhamentoList.GetAllProdutos();
                    for (int i = 0; i < prodList.Count; i++)
                    {
                        prodList[i].TakeawayTipos = QuabeLor.Business.Takeaways.TakeawayTipos.Acompanhamentos;
                        list.Add(new Product(prodList[i], true));
                    }
                    return list;
                    
                // produtos and every non-takeaway kind fall through to the page-based path below.
                case Tipos.produtos:
                    break;
                default:
                    break;
            }
            // Tiles without a page, meaning those built from a room or a bare Tipos value, return
            // an empty list. RefreshProdutos runs before Produtos is read, so every call lists the
            // page's entries as they stand after the refresh.
            if (posPagina == null) return list;
                posPagina.RefreshProdutos();
                for (int i = 0; i < posPagina.Produtos.Count; i++) list.Add(new Product(posPagina.Produtos[i]));
                return list;
            
        }
    }
}
