using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Produtos.Desconto;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos
{
    /// <summary>Kinds of product. Parking kinds carry their two names as aliases.</summary>
    public enum ProdutoTipos
    {
        Normal,
        Produto,
        Passe,
        Refeicao,
        Menu,
        Caucao,
        IPARQUE__MENSALIDADE,
        IPARQUE__POSPAGO,
        ParquePrePago = IPARQUE__MENSALIDADE,
        ParquePosPago = IPARQUE__POSPAGO,
    }

    /// <summary>A product that can be sold (row of produtos).</summary>
    public class Produto : BusinessBase
    {
        public Produto(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int ProdutoID { get { return ID; } }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string EAN { get; set; }
        public string EAN2 { get; set; }
        /// <summary>Base price, VAT included.</summary>
        public decimal PrecoBase { get; set; }
        public decimal Iva { get; set; }
        public ProdutoTipos Tipo { get; set; }
        public bool PrecoVariavel { get; set; }
        /// <summary>False when the product is blocked for sale.</summary>
        public bool PodeVender { get; set; }
        /// <summary>Active (available) product.</summary>
        public bool Sub_Active { get; set; }
        public bool ControlaStock { get; set; }
        public decimal StockMinimo { get; set; }
        private DateTime? _mesPosPago;

        /// <summary>
        /// The month a post-paid parking product charges: the one set (only that month's stays are
        /// charged), else the current one (the stays up to now).
        /// </summary>
        public DateTime MesPosPago
        {
            get
            {
                if (_mesPosPago.HasValue) return _mesPosPago.Value;
                DateTime hoje = Sige3AppBase.Now.Date;
                return new DateTime(hoje.Year, hoje.Month, 1);
            }
            set { _mesPosPago = value; }
        }

        internal bool TemMesPosPago
        {
            get { return _mesPosPago.HasValue; }
        }

        /// <summary>Which takeaway page the product was listed on (none outside them).</summary>
        public Takeaways.TakeawayTipos TakeawayTipos { get; set; }

        /// <summary>A copy that can carry its own month or takeaway kind.</summary>
        public Produto Clone()
        {
            return (Produto)MemberwiseClone();
        }
        public TimeSpan? HoraInicio { get; set; }
        public TimeSpan? HoraFim { get; set; }
        public Color Color { get; set; }
        public DateTime? VendaInicio { get; set; }
        public DateTime? VendaFim { get; set; }

        /// <summary>The monthly-fee data of a pre-paid parking product (null for other kinds).</summary>
        public ProdutoParquePrePago ParquePrePago
        {
            get { return Tipo == ProdutoTipos.IPARQUE__MENSALIDADE ? new ProdutoParquePrePago(this) : null; }
        }
        /// <summary>The product's photo from the list loaded at start (null without one).</summary>
        public Bitmap ImagemBmp
        {
            get { Bitmap b; lock (_fotos) return _fotos.TryGetValue(ID, out b) ? b : null; }
        }
        public ProdutoDescontoList _ProdutoDescontos { get; set; }

        /// <summary>Stock in the warehouse of this terminal, read now (and kept as CachedStock).</summary>
        public decimal Stock
        {
            get { CachedStock = GetStock(Sige3AppBase.Info.Computer); return CachedStock; }
        }

        /// <summary>The stock of each product as this terminal last read it, kept across reloads.</summary>
        private static readonly Dictionary<int, decimal> _stocks = new Dictionary<int, decimal>();

        /// <summary>
        /// The stock as this terminal last read it: read when first asked, again by Stock, and after
        /// this terminal moves it; what another terminal moves shows at the next Stock.
        /// </summary>
        public decimal CachedStock
        {
            get
            {
                decimal s;
                lock (_stocks) if (_stocks.TryGetValue(ID, out s)) return s;
                return Sige3AppBase.Info.Computer == null ? 0 : Stock;
            }
            set { lock (_stocks) _stocks[ID] = value; }
        }

        /// <summary>Forgets the stock kept for the product (it moved here), so the next load reads it.</summary>
        internal static void EsquecerStock(int produto)
        {
            lock (_stocks) _stocks.Remove(produto);
        }

        internal virtual void Fill(DataRow r)
        {
            ID = (int)r["id"];
            Codigo = r["codigo"] as string;
            Descricao = (string)r["nome"];
            EAN = r["ean"] as string;
            EAN2 = r["ean2"] as string;
            PrecoBase = (decimal)r["preco"];
            Iva = (decimal)r["iva"];
            Tipo = (ProdutoTipos)Enum.Parse(typeof(ProdutoTipos), (string)r["tipo"]);
            PrecoVariavel = (bool)r["preco_variavel"];
            PodeVender = (bool)r["pode_vender"];
            Sub_Active = (bool)r["activo"];
            ControlaStock = (bool)r["controla_stock"];
            StockMinimo = (decimal)r["stock_minimo"];
            HoraInicio = r["hora_inicio"] as TimeSpan?;
            HoraFim = r["hora_fim"] as TimeSpan?;
            VendaInicio = r["venda_inicio"] as DateTime?;
            VendaFim = r["venda_fim"] as DateTime?;
            Color = Color.FromArgb((int)r["cor"]);
            if (Color.A == 0) Color = Color.Green;
        }

        public static tblProduto GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from produtos where id = @p0", id);
            if (r == null) return null;
            tblProduto p = new tblProduto(db);
            p.Fill(r);
            return p;
        }

        public decimal GetStock(Posto posto)
        {
            return Stocks.StockArmazem.Get(Database, ID, posto.refArmazem);
        }

        /// <summary>Out of stock: a stock-controlled product with nothing left here.</summary>
        public bool IsEsgotado()
        {
            return ControlaStock && Stock <= 0;
        }

        public ProdutoBusiness GetBusiness()
        {
            return new ProdutoBusiness(this);
        }

        public PrecoProduto GetPrecoProduto(UtilizadorConta conta, Utilizador utilizador, int refUtilizadorClasse)
        {
            return GetBusiness().GetPrecoProduto(conta, utilizador, refUtilizadorClasse);
        }

        public PrecoProduto GetPrecoProduto(int refUtilizadorClasse)
        {
            return GetBusiness().GetPrecoProduto(null, null, refUtilizadorClasse);
        }

        private static readonly Dictionary<int, Bitmap> _fotos = new Dictionary<int, Bitmap>();
        private static Sige3Database _fotosDb;

        /// <summary>Loads the photos of the active products (column foto) into memory.</summary>
        public static void LoadFotoList(Sige3Database db)
        {
            _fotosDb = db;
            Dictionary<int, Bitmap> novas = new Dictionary<int, Bitmap>();
            foreach (DataRow r in db.Query("select id, foto from produtos where foto is not null and activo").Rows)
                using (System.IO.MemoryStream m = new System.IO.MemoryStream((byte[])r["foto"]))
                    novas[(int)r["id"]] = new Bitmap(m);
            lock (_fotos)
            {
                _fotos.Clear();
                foreach (KeyValuePair<int, Bitmap> f in novas) _fotos[f.Key] = f.Value;
            }
        }

        /// <summary>Reads the photos again (after they changed).</summary>
        public static void ForceRefreshImageList()
        {
            LoadFotoList(_fotosDb ?? Sige3AppBase.Database);
        }
    }

    /// <summary>A monthly parking fee: on sale between its dates, paying until the end of the month.</summary>
    public class ProdutoParquePrePago
    {
        private readonly Produto _p;

        public ProdutoParquePrePago(Produto p) { _p = p; }

        /// <summary>The last day the fee bought today is valid, as text.</summary>
        public string GetValidade()
        {
            DateTime hoje = Sige3AppBase.Now.Date;
            return new DateTime(hoje.Year, hoje.Month, 1).AddMonths(1).AddDays(-1).ToString("dd-MM-yyyy");
        }

        /// <summary>True when the fee is on sale on that day.</summary>
        public bool ChecValidade(DateTime momento)
        {
            return (!_p.VendaInicio.HasValue || _p.VendaInicio.Value <= momento.Date) && (!_p.VendaFim.HasValue || _p.VendaFim.Value >= momento.Date);
        }
    }

    /// <summary>A product read from its table.</summary>
    public class tblProduto : Produto
    {
        public tblProduto(Sige3Database db) : base(db) { }

        /// <summary>A product made of other products (menus, kits).</summary>
        public bool IsComposto { get; set; }

        internal override void Fill(DataRow r)
        {
            base.Fill(r);
            IsComposto = (bool)r["composto"];
        }
    }

    /// <summary>A list of products.</summary>
    public class ProdutoList : List<Produto>
    {
        public ProdutoList(Sige3Database db) { Database = db; }

        public Sige3Database Database { get; private set; }

        public List<object> AsGeneric { get { return ConvertAll(p => (object)p); } }

        /// <summary>Active products of one kind, by name.</summary>
        public void SelectByTipo(ProdutoTipos tipo)
        {
            // Every name of the kind (ToString of an aliased value may give either name).
            string[] nomes = Array.FindAll(Enum.GetNames(typeof(ProdutoTipos)), n => (ProdutoTipos)Enum.Parse(typeof(ProdutoTipos), n) == tipo);
            Select("select * from produtos where tipo = any(@p0) and activo order by nome", (object)nomes);
        }

        /// <summary>Reads the products the query returns (rows of produtos).</summary>
        internal void Select(string sql, params object[] args)
        {
            Clear();
            foreach (DataRow r in Database.Query(sql, args).Rows)
            {
                tblProduto p = new tblProduto(Database);
                p.Fill(r);
                Add(p);
            }
        }
    }

    /// <summary>A price: Valor is what the customer pays (VAT included), Valor2 the price before the user's class price.</summary>
    public class PrecoProduto : Interfaces.IPreco
    {
        public PrecoProduto(decimal valor, decimal valor2)
        {
            Valor = valor;
            Valor2 = valor2;
        }

        public decimal Valor { get; set; }
        public decimal Valor2 { get; set; }
        public decimal ValorComIva { get { return Valor; } }
        public decimal TotalComIVa { get { return Valor; } }
        public decimal Total { get { return Valor; } }
    }
}
