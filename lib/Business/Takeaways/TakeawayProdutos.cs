using System;
using System.Data;
using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Takeaways
{
    /// <summary>Which takeaway page a product was chosen on.</summary>
    public enum TakeawayTipos { Nenhum, Agenda, Bebidas, Acompanhamentos }

    /// <summary>Products offered for takeaway on a day and canteen period.</summary>
    public static class TakeawayAgendaList
    {
        public static ProdutoList SelectByDia(DateTime dia, int refPeriodo)
        {
            return Ler("select p.* from takeaway_agenda t join produtos p on p.id = t.produto_id where t.dia = @p0 and t.periodo_id = @p1 and p.activo order by t.id", dia.Date, refPeriodo);
        }

        /// <summary>Active products of a takeaway table (agenda excluded), in the order they were added.</summary>
        internal static ProdutoList Ler(string sql, params object[] args)
        {
            Sige3Database db = Sige3AppBase.Database;
            ProdutoList l = new ProdutoList(db);
            foreach (DataRow r in db.Query(sql, args).Rows)
            {
                tblProduto p = new tblProduto(db);
                p.Fill(r);
                l.Add(p);
            }
            return l;
        }
    }

    /// <summary>Drinks offered for takeaway.</summary>
    public static class TakeawayBebidasList
    {
        public static ProdutoList GetAllProdutos()
        {
            return TakeawayAgendaList.Ler("select p.* from takeaway_bebidas t join produtos p on p.id = t.produto_id where p.activo order by t.id");
        }
    }

    /// <summary>Side dishes offered for takeaway.</summary>
    public static class TakeawayAcompanhamentoList
    {
        public static ProdutoList GetAllProdutos()
        {
            return TakeawayAgendaList.Ler("select p.* from takeaway_acompanhamentos t join produtos p on p.id = t.produto_id where p.activo order by t.id");
        }
    }
}
