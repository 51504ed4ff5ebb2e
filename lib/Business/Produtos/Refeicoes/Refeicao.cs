using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>A booked meal of a user: product, canteen, period and day; consumed or cancelled.</summary>
    public class Refeicao
    {
        public long ID { get; set; }
        public int refUtilizador { get; set; }
        public int refProduto { get; set; }
        public int refRefeitorio { get; set; }
        public int refPeriodo { get; set; }
        public DateTime DataRefeicao { get; set; }
        public decimal Preco { get; set; }
        public int refDocumento { get; set; }
        public DateTime? Consumida { get; set; }
        public bool Anulada { get; set; }
        public string ProdutoNome { get; set; }
        public string UtilizadorNome { get; set; }

        public Utilizador Utilizador { get { return Utilizador.GetByID(Sige3AppBase.Database, refUtilizador); } }
        public tblProduto Produto { get { return Produtos.Produto.GetByID(Sige3AppBase.Database, refProduto); } }
        public Periodo Periodo { get { return Periodo.GetByID(Sige3AppBase.Database, refPeriodo); } }

        public static Refeicao GetByID(long id)
        {
            return Load(Sige3AppBase.Database, "r.id = @p0", id).Find(r => true);
        }

        /// <summary>Bookings matching the condition on r (refeicoes), with product and user names.</summary>
        internal static RefeicaoList Load(Sige3Database db, string onde, params object[] args)
        {
            RefeicaoList l = new RefeicaoList(db);
            foreach (DataRow r in db.Query("select r.*, p.nome as produto_nome, u.nome as utilizador_nome from refeicoes r join produtos p on p.id = r.produto_id join utilizadores u on u.id = r.utilizador_id where " + onde + " order by r.data_refeicao, r.id", args).Rows)
                l.Add(new Refeicao
                {
                    ID = (int)r["id"],
                    refUtilizador = (int)r["utilizador_id"],
                    refProduto = (int)r["produto_id"],
                    refRefeitorio = r["refeitorio_id"] is int ? (int)r["refeitorio_id"] : 0,
                    refPeriodo = (int)r["periodo_id"],
                    DataRefeicao = (DateTime)r["data_refeicao"],
                    Preco = (decimal)r["preco"],
                    refDocumento = r["documento_id"] is int ? (int)r["documento_id"] : 0,
                    Consumida = r["consumida"] as DateTime?,
                    Anulada = (bool)r["anulada"],
                    ProdutoNome = (string)r["produto_nome"],
                    UtilizadorNome = (string)r["utilizador_nome"],
                });
            return l;
        }
    }

    /// <summary>Booked meals seen as a list of objects (for grids).</summary>
    public interface IRefeicaoList
    {
        List<object> AsGeneric { get; }
    }

    /// <summary>A list of booked meals.</summary>
    public class RefeicaoList : List<Refeicao>, IRefeicaoList
    {
        public RefeicaoList(Sige3Database db) { Database = db; }

        public Sige3Database Database { get; private set; }

        public List<object> AsGeneric { get { return ConvertAll(r => (object)r); } }
    }
}
