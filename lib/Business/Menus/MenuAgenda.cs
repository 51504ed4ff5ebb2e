using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.Business.Menus
{
    /// <summary>
    /// Kinds of menu component. Plural and other names of a kind are aliases. The kinds chosen on
    /// the menu screens are 1 to 5 (each screen shows kind i in its panel i - 1).
    /// </summary>
    public enum MenuComponenteTipos
    {
        Prato = 1,
        Sopa = 2,
        Bebida = 3,
        Sobremesa = 4,
        Outro = 5,
        Dieta = 6,
        Papas = 7,
        Saladas = 8,
        Opcao = 9,
        Sopas = Sopa,
        SopaAgua = Sopa,
        Pratos = Prato,
        Componentes = Prato,
        Bebidas = Bebida,
        Sobremesas = Sobremesa,
        Deserto = Sobremesa,
        Outros = Outro,
        PO = Outro,
        Extras = Outro,
    }

    /// <summary>A menu: the product it sells as, and the kinds that must be chosen.</summary>
    public class Menu
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public int refProduto { get; set; }
        public bool PObrigatorio { get; set; }
        public bool BObrigatorio { get; set; }
        public bool SObrigatorio { get; set; }
        public bool OObrigatorio { get; set; }
        public bool SobObrigatorio { get; set; }

        public tblProduto Produto { get { return Produtos.Produto.GetByID(Sige3AppBase.Database, refProduto); } }

        internal static Menu GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from menus where id = @p0", id);
            if (r == null) return null;
            return new Menu
            {
                ID = id,
                Nome = (string)r["nome"],
                refProduto = (int)r["produto_id"],
                PObrigatorio = (bool)r["prato_obrigatorio"],
                BObrigatorio = (bool)r["bebida_obrigatoria"],
                SObrigatorio = (bool)r["sopa_obrigatoria"],
                OObrigatorio = (bool)r["outro_obrigatorio"],
                SobObrigatorio = (bool)r["sobremesa_obrigatoria"],
            };
        }
    }

    /// <summary>A component of a menu of the agenda (a soup, a dish...), which the customer may select.</summary>
    public class MenuAgendaComponente
    {
        public int ID { get; set; }
        public MenuComponenteTipos Tipo { get; set; }
        public int TipoAsInt { get { return (int)Tipo; } }
        public string Descricao { get; set; }
        /// <summary>The product served as this component (0 when only described).</summary>
        public int refProduto { get; set; }
        public bool Seleccionado { get; set; }
        /// <summary>True when chosen for a consumption rather than a sale.</summary>
        public bool Consumo { get; set; }

        public Produto Produto
        {
            get { return refProduto == 0 ? null : Produto.GetByID(Sige3AppBase.Database, refProduto); }
        }

        /// <summary>The product's name, or the description when no product is set.</summary>
        public string ProdutoNome
        {
            get { Produto p = Produto; return p == null ? Descricao : p.Descricao; }
        }

        public override string ToString()
        {
            return Descricao;
        }
    }

    /// <summary>The components of one kind of a menu of the agenda.</summary>
    public class MenuAgendaComponenteList : List<MenuAgendaComponente>
    {
        public List<object> AsGeneric { get { return ConvertAll(c => (object)c); } }

        public void ClearSelected()
        {
            ForEach(c => c.Seleccionado = false);
        }

        public bool HasSelected()
        {
            return Exists(c => c.Seleccionado);
        }
    }

    /// <summary>A menu served on a day and period; its components are read by kind when first asked.</summary>
    public class MenuAgenda : BusinessBase
    {
        private Dictionary<MenuComponenteTipos, MenuAgendaComponenteList> _componentes;

        public MenuAgenda(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refMenu { get; set; }
        public int refMenuAgenda { get; set; }
        public int refRegra { get; set; }
        public int refPeriodo { get; set; }
        public int refRefeitorio { get; set; }
        public bool PreVenda { get; set; }
        public DateTime Data { get; set; }

        public Menu Menu { get { return Menu.GetByID(Database, refMenu); } }
        public string MenuNome { get { Menu m = Menu; return m == null ? "" : m.Nome; } }
        public Periodo Periodo { get { return Periodo.GetByID(Database, refPeriodo); } }
        public string PeriodoNome { get { Periodo p = Periodo; return p == null ? "" : p.Nome; } }
        public bool TodosRefeitorios { get { return refRefeitorio == 0; } }

        public RefeitorioList Refeitorios
        {
            get
            {
                RefeitorioList l = RefeitorioList.SelectAll(Database);
                if (!TodosRefeitorios) l.RemoveAll(r => r.ID != refRefeitorio);
                return l;
            }
        }

        public string RefeitoriosNome { get { return TodosRefeitorios ? "Todos" : string.Join(", ", Refeitorios.ConvertAll(r => r.Nome)); } }

        public MenuAgendaComponenteList Sopas { get { return Componentes(MenuComponenteTipos.Sopa); } }
        public MenuAgendaComponenteList Pratos { get { return Componentes(MenuComponenteTipos.Prato); } }
        public MenuAgendaComponenteList Bebidas { get { return Componentes(MenuComponenteTipos.Bebida); } }
        public MenuAgendaComponenteList Sobremesas { get { return Componentes(MenuComponenteTipos.Sobremesa); } }
        public MenuAgendaComponenteList Outros { get { return Componentes(MenuComponenteTipos.Outro); } }

        private MenuAgendaComponenteList Componentes(MenuComponenteTipos tipo)
        {
            if (_componentes == null)
            {
                _componentes = new Dictionary<MenuComponenteTipos, MenuAgendaComponenteList>();
                foreach (DataRow r in Database.Query("select * from menus_agenda_componentes where menu_agenda_id = @p0 order by id", ID).Rows)
                {
                    MenuComponenteTipos t = (MenuComponenteTipos)(int)r["tipo"];
                    if (!_componentes.ContainsKey(t)) _componentes[t] = new MenuAgendaComponenteList();
                    _componentes[t].Add(new MenuAgendaComponente { ID = (int)r["id"], Tipo = t, Descricao = (string)r["descricao"], refProduto = r["produto_id"] is int ? (int)r["produto_id"] : 0 });
                }
            }
            MenuAgendaComponenteList l;
            if (!_componentes.TryGetValue(tipo, out l)) _componentes[tipo] = l = new MenuAgendaComponenteList();
            return l;
        }

        /// <summary>The chosen components of a kind (all of them when none is chosen), joined.</summary>
        public string GetDescricao(MenuComponenteTipos tipo)
        {
            MenuAgendaComponenteList l = Componentes(tipo);
            List<MenuAgendaComponente> escolhidos = l.HasSelected() ? l.FindAll(c => c.Seleccionado) : l;
            return string.Join(", ", escolhidos.ConvertAll(c => c.Descricao));
        }

        /// <summary>The main course (the chosen one, or all of them) shown under a meal line of the sale.</summary>
        public string RefeicaoPrato1 { get { return GetDescricao(MenuComponenteTipos.Prato); } }

        /// <summary>A copy with the same menu and no component chosen.</summary>
        public MenuAgenda Clone()
        {
            return new MenuAgenda(Database) { ID = ID, refMenu = refMenu, refMenuAgenda = refMenuAgenda, refRegra = refRegra, refPeriodo = refPeriodo, refRefeitorio = refRefeitorio, PreVenda = PreVenda, Data = Data };
        }

        /// <summary>Booked ahead: allowed when the menu accepts pre-sale and its day has not passed.</summary>
        public bool PodeVenderPreVenda(PosSession session, long refUtilizadorClasse)
        {
            return PreVenda && Data.Date >= Sige3AppBase.Now.Date;
        }

        public static MenuAgenda GetByRefeicaoAgenda(int id)
        {
            MenuAgendaList l = MenuAgendaList.Load("id = @p0", id);
            return l.Count > 0 ? l[0] : null;
        }

        internal static MenuAgenda From(Sige3Database db, DataRow r)
        {
            return new MenuAgenda(db)
            {
                ID = (int)r["id"],
                refMenuAgenda = (int)r["id"],
                refMenu = (int)r["menu_id"],
                refPeriodo = (int)r["periodo_id"],
                refRefeitorio = r["refeitorio_id"] is int ? (int)r["refeitorio_id"] : 0,
                refRegra = r["regra_id"] is int ? (int)r["regra_id"] : 0,
                PreVenda = (bool)r["pre_venda"],
                Data = (DateTime)r["data"],
            };
        }
    }

    /// <summary>Menus of the agenda.</summary>
    public class MenuAgendaList : List<MenuAgenda>
    {
        public List<object> AsGeneric { get { return ConvertAll(m => (object)m); } }

        /// <summary>The menus served on that day in that period.</summary>
        public static MenuAgendaList GetByDataPeriodo(DateTime dia, Periodo periodo)
        {
            if (periodo == null) return new MenuAgendaList();
            return Load("data = @p0 and periodo_id = @p1", dia.Date, periodo.ID);
        }

        internal static MenuAgendaList Load(string onde, params object[] args)
        {
            MenuAgendaList l = new MenuAgendaList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from menus_agenda where " + onde + " order by id", args).Rows)
                l.Add(MenuAgenda.From(Sige3AppBase.Database, r));
            return l;
        }
    }
}
