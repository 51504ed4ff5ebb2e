using System;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Escaloes
{
    /// <summary>A meal subsidy level of users.</summary>
    public class EscalaoRefeicao : QuabeLor.Business.Escaloes.ItblEscalaoRefeicao
    {
        public int ID { get; set; }
        public string Nome { get; set; }

        /// <summary>The user's level on that day, or null.</summary>
        public static EscalaoRefeicao GetByUtilizador(Utilizador ut, DateTime dia)
        {
            if (ut == null) return null;
            DataRow r = Sige3AppBase.Database.QueryRow("select e.* from utilizador_escaloes_refeicao u join escaloes_refeicao e on e.id = u.escalao_id where u.utilizador_id = @p0 and u.data_inicio <= @p1 and (u.data_fim is null or u.data_fim >= @p1) order by u.data_inicio desc limit 1", ut.ID, dia.Date);
            return r == null ? null : new EscalaoRefeicao { ID = (int)r["id"], Nome = (string)r["nome"] };
        }
    }

    /// <summary>The price of a meal product for a subsidy level.</summary>
    public class RefeicaoRegra
    {
        public int ID { get; set; }
        public int refProduto { get; set; }
        public int refEscalao { get; set; }
        public decimal Preco { get; set; }

        /// <summary>The rule of the product for the level, or null (then the product's price holds).</summary>
        public static RefeicaoRegra Get(int refProduto, EscalaoRefeicao escalao)
        {
            if (escalao == null) return null;
            DataRow r = Sige3AppBase.Database.QueryRow("select * from refeicao_regras where produto_id = @p0 and escalao_id = @p1", refProduto, escalao.ID);
            return r == null ? null : new RefeicaoRegra { ID = (int)r["id"], refProduto = refProduto, refEscalao = escalao.ID, Preco = (decimal)r["preco"] };
        }
    }
}
