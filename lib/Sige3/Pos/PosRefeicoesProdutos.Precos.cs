using System;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Escaloes;

namespace QuabeLor.Sige3.Pos
{
    public partial class PosRefeicoesProdutos
    {
        /// <summary>The meal's name (its product's).</summary>
        public string Nome
        {
            get { return Produto.Descricao; }
        }

        private AgendaRefeicao AgendaDe(DateTime dia)
        {
            return AgendaDatas.Find(x => x.Data.Date == dia.Date) ?? GetAgenda();
        }

        /// <summary>The price the user pays for the meal of that day (subsidy level's, or the product's).</summary>
        public string GetPrecoAsStr(Utilizador ut, DateTime dia, PosSession session)
        {
            AgendaRefeicao a = AgendaDe(dia);
            return a == null ? "" : new Refeicoes.ProdutoRefeicao(a, ut).GetPreco().ToString("N2");
        }

        /// <summary>The product's own price when the user's subsidy level changes it, else empty.</summary>
        public string GetPreco2AsStr(Utilizador ut, DateTime dia)
        {
            RefeicaoRegra regra = GetRegra(ut, dia);
            if (regra == null) return "";
            decimal normal = Produto.GetPrecoProduto(null, ut, 0).Valor;
            return normal == regra.Preco ? "" : normal.ToString("N2");
        }
    }
}
