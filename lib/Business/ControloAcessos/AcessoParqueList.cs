using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.ControloAcessos
{
    /// <summary>A stay in a post-paid car park.</summary>
    public class AcessoParque
    {
        public int ID { get; set; }
        public int refProduto { get; set; }
        public DateTime Entrada { get; set; }
        public DateTime? Saida { get; set; }

        /// <summary>Started hours of the stay (until now while still inside).</summary>
        public int Horas
        {
            get { return (int)Math.Ceiling(((Saida ?? Sige3AppBase.Now) - Entrada).TotalHours); }
        }
    }

    /// <summary>Stays of a user not yet paid.</summary>
    public class AcessoParqueList : List<AcessoParque>
    {
        internal static AcessoParqueList PorPagar(int refUtilizador)
        {
            AcessoParqueList l = new AcessoParqueList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from acessos_parque where utilizador_id = @p0 and not pago order by entrada", refUtilizador).Rows)
                l.Add(new AcessoParque { ID = (int)r["id"], refProduto = (int)r["produto_id"], Entrada = (DateTime)r["entrada"], Saida = r["saida"] as DateTime? });
            return l;
        }

        /// <summary>The months (first day) in which the stays began, oldest first.</summary>
        public List<DateTime> GetMeses()
        {
            List<DateTime> l = new List<DateTime>();
            foreach (AcessoParque a in this)
            {
                DateTime m = new DateTime(a.Entrada.Year, a.Entrada.Month, 1);
                if (!l.Contains(m)) l.Add(m);
            }
            l.Sort();
            return l;
        }

        /// <summary>The stays charged by that product (begun in its month, when it carries one).</summary>
        public AcessoParqueList GetByProduto(Produto p)
        {
            AcessoParqueList l = new AcessoParqueList();
            l.AddRange(FindAll(a => p != null && a.refProduto == p.ID && (!p.TemMesPosPago || new DateTime(a.Entrada.Year, a.Entrada.Month, 1) == p.MesPosPago)));
            return l;
        }
    }
}
