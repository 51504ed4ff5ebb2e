using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Autocarros
{
    /// <summary>A bus pass (sold by periods) or a bus ticket product (sold by zone).</summary>
    public class BusPasse
    {
        public int ID { get; set; }
        public int refProduto { get; set; }
        public string Descricao { get; set; }
        public ProdutoTipos Tipo { get; set; }
        public int Viagens { get; set; }
        /// <summary>The customer it is listed for (null for a cash sale).</summary>
        public Utilizador Utilizador { get; set; }

        public tblProduto Produto { get { return Produtos.Produto.GetByID(Sige3AppBase.Database, refProduto); } }

        public BusPeriodoPasseList Periodos { get { return BusPeriodoPasseList.Load(this); } }

        public BusPasseBusiness GetBusiness()
        {
            return new BusPasseBusiness(this);
        }

        /// <summary>A pass can be sold to a user who holds no valid pass of it today.</summary>
        public bool CanSell(Utilizador ut)
        {
            if (ut == null || Tipo != ProdutoTipos.Passe) return true;
            return Convert.ToInt32(Sige3AppBase.Database.Scalar("select count(*) from bus_passes_vendidos v join bus_periodos p on p.id = v.periodo_id where v.utilizador_id = @p0 and p.passe_id = @p1 and v.data_fim >= @p2",
                ut.ID, ID, Sige3AppBase.Now.Date)) == 0;
        }
    }

    /// <summary>Prices of a pass or ticket.</summary>
    public class BusPasseBusiness
    {
        private readonly BusPasse _p;

        public BusPasseBusiness(BusPasse p) { _p = p; }

        /// <summary>Price of quant tickets: the product's price.</summary>
        public PrecoBus GetPrecoBus(decimal quant)
        {
            return new PrecoBus(_p.Produto.GetPrecoProduto(null, _p.Utilizador, 0).Valor * quant);
        }
    }

    /// <summary>A price of the bus page.</summary>
    public class PrecoBus
    {
        public PrecoBus(decimal valor) { Valor = valor; }

        public decimal Valor { get; private set; }
    }

    /// <summary>The passes and tickets on sale.</summary>
    public class BusPasseList : List<BusPasse>
    {
        public List<object> AsGeneric { get { return ConvertAll(p => (object)p); } }

        /// <summary>Keeps only the passes that match.</summary>
        public void Filter(Predicate<BusPasse> manter)
        {
            RemoveAll(p => !manter(p));
        }

        internal static BusPasseList Load(Utilizador ut)
        {
            BusPasseList l = new BusPasseList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select b.* from bus_passes b join produtos p on p.id = b.produto_id where p.activo order by b.descricao").Rows)
                l.Add(new BusPasse
                {
                    ID = (int)r["id"],
                    refProduto = (int)r["produto_id"],
                    Descricao = (string)r["descricao"],
                    Tipo = (ProdutoTipos)Enum.Parse(typeof(ProdutoTipos), (string)r["tipo"]),
                    Viagens = (int)r["viagens"],
                    Utilizador = ut,
                });
            return l;
        }
    }

    /// <summary>A period (month, term...) a pass is sold for, with its days of validity and price.</summary>
    public class BusPeriodoPasse
    {
        public BusPeriodoPasse(Sige3Database db) { }

        public int ID { get; set; }
        public BusPasse Passe { get; set; }
        public string BusPeriodoNome { get; set; }
        public int diasValidade { get; set; }
        public decimal Preco { get; set; }

        /// <summary>The period itself: its name and the date it stops being sold.</summary>
        public BusPeriodo BusPeriodo { get; set; }

        public string ProdutoNome { get { return Passe.Descricao + " " + BusPeriodoNome; } }
        public Utilizador Utilizador { get { return Passe.Utilizador; } }
        public ProdutoTipos Tipo { get { return Passe.Tipo; } }

        public BusPeriodoPasseBusiness GetBusiness()
        {
            return new BusPeriodoPasseBusiness(this);
        }
    }

    /// <summary>A selling period of a pass, with the date it ends when it has one.</summary>
    public class BusPeriodo
    {
        public string Nome { get; set; }
        public bool FimActivo { get; set; }
        public DateTime Fim { get; set; }
    }

    /// <summary>Price and trips of a pass period.</summary>
    public class BusPeriodoPasseBusiness
    {
        private readonly BusPeriodoPasse _p;

        public BusPeriodoPasseBusiness(BusPeriodoPasse p) { _p = p; }

        public PrecoBus GetPreco(decimal quant, Utilizador ut)
        {
            return new PrecoBus(_p.Preco * quant);
        }

        /// <summary>A pass with no trip count set has no limit.</summary>
        public bool IsSemLimite()
        {
            return _p.Passe.Viagens == 0;
        }

        public decimal GetViagens(decimal quant)
        {
            return _p.Passe.Viagens * quant;
        }
    }

    /// <summary>The periods of a pass.</summary>
    public class BusPeriodoPasseList : List<BusPeriodoPasse>
    {
        public List<object> AsGeneric { get { return ConvertAll(p => (object)p); } }

        internal static BusPeriodoPasseList Load(BusPasse passe)
        {
            BusPeriodoPasseList l = new BusPeriodoPasseList();
            if (passe == null) return l;
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from bus_periodos where passe_id = @p0 order by dias_validade, id", passe.ID).Rows)
                l.Add(new BusPeriodoPasse(Sige3AppBase.Database)
                {
                    ID = (int)r["id"], Passe = passe, BusPeriodoNome = (string)r["nome"], diasValidade = (int)r["dias_validade"], Preco = (decimal)r["preco"],
                    BusPeriodo = new BusPeriodo { Nome = (string)r["nome"], FimActivo = r["fim"] is DateTime, Fim = r["fim"] is DateTime ? (DateTime)r["fim"] : DateTime.MaxValue },
                });
            return l;
        }

        /// <summary>The first period still on sale on that day (shortest validity first); null if none.</summary>
        public ProdutoPeriodo GetValido(DateTime data)
        {
            BusPeriodoPasse p = Find(x => !x.BusPeriodo.FimActivo || x.BusPeriodo.Fim >= data.Date);
            return p == null ? null : new ProdutoPeriodo { Nome = p.BusPeriodoNome, diasValidade = p.diasValidade };
        }
    }

    /// <summary>A fare zone: a ticket costs the product's price plus the zone's.</summary>
    public class BusZona
    {
        public BusZona(Sige3Database db) { }

        public int ID { get; set; }
        public string Designacao { get; set; }
        public decimal Preco { get; set; }
    }

    /// <summary>The zones on sale.</summary>
    public class BusZonaList : List<BusZona>
    {
        public List<object> AsGeneric { get { return ConvertAll(p => (object)p); } }

        internal static BusZonaList Load()
        {
            BusZonaList l = new BusZonaList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from bus_zonas order by id").Rows)
                l.Add(new BusZona(Sige3AppBase.Database) { ID = (int)r["id"], Designacao = (string)r["nome"], Preco = (decimal)r["preco"] });
            return l;
        }
    }

    /// <summary>Answer to selling a pass or ticket.</summary>
    public class BusVendaResult : IResultBase
    {
        public enum Results { Ok, PassesBloqueados, UtilizadorNull, JaTemPasse, CarrinhoExiste, SemSessao, ZonaNull }

        public BusVendaResult(Results result) { Result = result; }

        public Results Result { get; private set; }

        public bool IsOk() { return Result == Results.Ok; }

        public static BusVendaResult Ok() { return new BusVendaResult(Results.Ok); }

        public string GetErrorMsg()
        {
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.PassesBloqueados: return "Passes bloqueados";
                case Results.UtilizadorNull: return "Sem utilizador";
                case Results.JaTemPasse: return "Já tem passe válido";
                case Results.CarrinhoExiste: return "Já está no carrinho";
                case Results.SemSessao: return "Não existe sessão";
                default: return "Escolha a zona";
            }
        }
    }
}
