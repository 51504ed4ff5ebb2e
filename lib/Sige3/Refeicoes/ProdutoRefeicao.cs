using System;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Escaloes;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.Sige3.Refeicoes
{
    /// <summary>A meal of the agenda as a user would book it: its price for the user and whether it can be booked.</summary>
    public class ProdutoRefeicao
    {
        public ProdutoRefeicao(AgendaRefeicao agenda, Utilizador utilizador)
        {
            Agenda = agenda;
            Utilizador = utilizador;
        }

        public AgendaRefeicao Agenda { get; private set; }
        public Utilizador Utilizador { get; private set; }

        /// <summary>The price of the user's subsidy level, or the product's price.</summary>
        public decimal GetPreco()
        {
            RefeicaoRegra regra = RefeicaoRegra.Get(Agenda.refProduto, EscalaoRefeicao.GetByUtilizador(Utilizador, Agenda.Data));
            return regra != null ? regra.Preco : Produto.GetByID(Sige3AppBase.Database, Agenda.refProduto).GetPrecoProduto(null, Utilizador, 0).Valor;
        }

        /// <summary>
        /// Whether quant meals can be booked: agenda active, served in the canteens, this meal not booked yet
        /// (when verificarMarcada), and, unless semRegras, a day not past and enough balance.
        /// </summary>
        public RefeicaoVendaResult CanSell(int quant, QuabeLor.Business.ItblUtilizadorConta conta, ItblRefeitorioList refeitorios, PosSession session, bool semRegras, bool verificarMarcada)
        {
            if (refeitorios == null || refeitorios.Count == 0) return RefeicaoVendaResult.RefeitorioListNull();
            if (!Agenda.Ativo) return RefeicaoVendaResult.AgendaIndisponivel();
            if (!Agenda.CanSellRefeitorios(refeitorios)) return RefeicaoVendaResult.RefeitorioInvalido();
            if (Utilizador != null && verificarMarcada && Convert.ToInt32(Sige3AppBase.Database.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and periodo_id = @p1 and data_refeicao = @p2 and produto_id = @p3 and not anulada", Utilizador.ID, Agenda.refPeriodo, Agenda.Data, Agenda.refProduto)) > 0)
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.JaMarcada);
            if (semRegras) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.Ok);
            if (Agenda.Data.Date < Sige3AppBase.Now.Date) return RefeicaoVendaResult.AgendaIndisponivel();
            decimal saldo = conta != null ? -conta.Saldo : Utilizador != null ? Convert.ToDecimal(Sige3AppBase.Database.Scalar("select coalesce(max(saldo), 0) from contas where utilizador_id = @p0 and activa", Utilizador.ID)) : 0;
            if (Utilizador != null && saldo < GetPreco() * quant) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.SaldoInsuficiente);
            return new RefeicaoVendaResult(RefeicaoVendaResult.Results.Ok);
        }
    }
}
