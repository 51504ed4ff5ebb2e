using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>Units of a product given to a user as support (table artigos_apoio).</summary>
    public class UtilizadorArtigoApoio
    {
        public int ID { get; set; }
        public int refProduto { get; set; }
        public decimal Quantidade { get; set; }
        public DateTime DataInicio { get; set; }
    }

    /// <summary>A user's support articles and the units of them still to take.</summary>
    public class UtilizadorArtigosApoio
    {
        private readonly Utilizador _ut;

        public UtilizadorArtigosApoio(Utilizador ut)
        {
            _ut = ut;
        }

        /// <summary>The articles given to the user.</summary>
        public List<UtilizadorArtigoApoio> GetUtilizadorArtigosApoioListByUtilizador()
        {
            List<UtilizadorArtigoApoio> l = new List<UtilizadorArtigoApoio>();
            foreach (DataRow r in _ut.Database.Query("select * from artigos_apoio where utilizador_id = @p0 order by id", _ut.ID).Rows)
                l.Add(new UtilizadorArtigoApoio { ID = (int)r["id"], refProduto = (int)r["produto_id"], Quantidade = (decimal)r["quantidade"], DataInicio = (DateTime)r["data_inicio"] });
            return l;
        }

        /// <summary>
        /// Units of the product given less those taken since: the quantities of the product on the user's
        /// documents (not cancelled) dated from the first grant on.
        /// </summary>
        public decimal GetSaldo(Produto produto)
        {
            if (produto == null) return 0;
            return Convert.ToDecimal(_ut.Database.Scalar(
                "select coalesce((select sum(quantidade) from artigos_apoio where utilizador_id = @p0 and produto_id = @p1), 0) - " +
                "coalesce((select sum(l.quantidade) from documento_linhas l join documentos d on d.id = l.documento_id " +
                "where d.utilizador_id = @p0 and l.produto_id = @p1 and not d.anulado " +
                "and d.data >= (select min(data_inicio) from artigos_apoio where utilizador_id = @p0 and produto_id = @p1)), 0)",
                _ut.ID, produto.ID));
        }
    }

    public partial class Utilizador
    {
        public UtilizadorArtigosApoio GetArtigosApoio()
        {
            return new UtilizadorArtigosApoio(this);
        }
    }
}
