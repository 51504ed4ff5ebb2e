using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Bonificacoes
{
    /// <summary>A discount a customer buys with points (table bonificacoes_desconto).</summary>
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

    /// <summary>A list of discounts bought with points.</summary>
    public class BonificacaoDescontoList : List<BonificacaoDesconto>
    {
        public BonificacaoDescontoList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        /// <summary>The active discounts the points given can buy.</summary>
        public static BonificacaoDescontoList SelectDisponiveis(Sige3Database db, int pontos)
        {
            BonificacaoDescontoList l = new BonificacaoDescontoList(db);
            foreach (DataRow r in db.Query("select * from bonificacoes_desconto where activa and pontos <= @p0 order by pontos, id", pontos).Rows)
                l.Add(new BonificacaoDesconto { ID = (int)r["id"], Designacao = (string)r["designacao"], Pontos = (int)r["pontos"], Desconto = (decimal)r["desconto"] });
            return l;
        }

        /// <summary>The points the customer has: earned less spent (table movimentos_pontos).</summary>
        public static int GetSaldoPontos(Sige3Database db, int utilizadorId)
        {
            return System.Convert.ToInt32(db.Scalar("select coalesce(sum(pontos), 0) from movimentos_pontos where utilizador_id = @p0", utilizadorId));
        }
    }
}
