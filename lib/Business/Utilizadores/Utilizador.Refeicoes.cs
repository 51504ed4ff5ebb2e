using QuabeLor.Sige3.Utilizadores;

namespace QuabeLor.Business.Utilizadores.Refeicoes
{
    /// <summary>Someone whose meals can be read and booked.</summary>
    public interface IUtilizador_WithRefeicoes
    {
        IUtilizador_Refeicoes GetRefeicoes(object cartao);
    }
}

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>The user's meals (area products).</summary>
    public partial class Utilizador : Refeicoes.IUtilizador_WithRefeicoes
    {
        public IUtilizador_Refeicoes Refeicoes { get { return new UtilizadorRefeicoes(this); } }

        /// <summary>The user's meals, as read with the card presented (the card does not change them).</summary>
        public IUtilizador_Refeicoes GetRefeicoes(object cartao)
        {
            return Refeicoes;
        }

        /// <summary>The user's meal subsidy level on that day, or null.</summary>
        public QuabeLor.Sige3.Escaloes.EscalaoRefeicao GetEscalaoRefeicao(System.DateTime dia)
        {
            return QuabeLor.Sige3.Escaloes.EscalaoRefeicao.GetByUtilizador(this, dia);
        }
    }
}

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>The user's unpaid post-paid parking (area products).</summary>
    public partial class Utilizador
    {
        public QuabeLor.Business.ControloAcessos.AcessoParqueList ParquePorPagar
        {
            get { return QuabeLor.Business.ControloAcessos.AcessoParqueList.PorPagar(ID); }
        }

        /// <summary>A post-paid parking product is offered to the user when there are stays of it to pay.</summary>
        public bool CanSellPosParque(QuabeLor.Business.Produtos.Produto p)
        {
            return ParquePorPagar.GetByProduto(p).Count > 0;
        }
    }
}
