using System;
using QuabeLor.Business.Produtos;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Takeaways
{
    /// <summary>The takeaway pages a product is listed on.</summary>
    public enum TakeawayTipos
    {
        Nenhum = 0,
        Agenda = 1,
        Bebidas = 2,
        Acompanhamentos = 3
    }

    /// <summary>The takeaway agenda: the dishes of a day and period (table takeaway_agenda).</summary>
    public static class TakeawayAgendaList
    {
        /// <summary>The active products on the agenda that day in that period.</summary>
        public static ProdutoList SelectByDia(DateTime dia, int refPeriodo)
        {
            ProdutoList l = new ProdutoList(Sige3AppBase.Database);
            l.Select("select p.* from takeaway_agenda a join produtos p on p.id = a.produto_id where a.data = @p0 and a.periodo_id = @p1 and p.activo order by a.id", dia.Date, refPeriodo);
            return l;
        }
    }

    /// <summary>The drinks offered with takeaway orders.</summary>
    public static class TakeawayBebidasList
    {
        public static ProdutoList GetAllProdutos()
        {
            return TakeawayProdutos.Get(TakeawayTipos.Bebidas);
        }
    }

    /// <summary>The side dishes offered with takeaway orders.</summary>
    public static class TakeawayAcompanhamentoList
    {
        public static ProdutoList GetAllProdutos()
        {
            return TakeawayProdutos.Get(TakeawayTipos.Acompanhamentos);
        }
    }

    internal static class TakeawayProdutos
    {
        /// <summary>The active products listed (table takeaway_produtos) on that page, by name.</summary>
        internal static ProdutoList Get(TakeawayTipos tipo)
        {
            ProdutoList l = new ProdutoList(Sige3AppBase.Database);
            l.Select("select p.* from takeaway_produtos t join produtos p on p.id = t.produto_id where t.tipo = @p0 and p.activo order by p.nome", (int)tipo);
            return l;
        }
    }
}
