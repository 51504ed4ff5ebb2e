using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Bonificacoes
{
    /// <summary>A discount (in money) that costs a number of loyalty points.</summary>
    public class BonificacaoDesconto
    {
        public int ID { get; set; }
        public string Designacao { get; set; }
        public int Pontos { get; set; }
        public decimal Desconto { get; set; }

        public override string ToString()
        {
            return Designacao;
        }
    }

    /// <summary>Discounts bought with points.</summary>
    public class BonificacaoDescontoList : List<BonificacaoDesconto>
    {
        private readonly Sige3Database _db;

        public BonificacaoDescontoList(Sige3Database db) { _db = db; }

        /// <summary>The active discounts a customer with that many points can buy.</summary>
        public void SelectByPontos(int pontos)
        {
            Clear();
            foreach (DataRow r in _db.Query("select * from bonificacoes_descontos where activo and pontos <= @p0 order by pontos, id", pontos).Rows)
                Add(new BonificacaoDesconto { ID = (int)r["id"], Designacao = (string)r["designacao"], Pontos = (int)r["pontos"], Desconto = (decimal)r["desconto"] });
        }
    }
}
