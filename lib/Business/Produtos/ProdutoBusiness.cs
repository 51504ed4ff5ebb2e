using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos.Desconto;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Escaloes;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.Business.Produtos
{
    /// <summary>The rules of a product: its price for a user and whether it can be sold now.</summary>
    public class ProdutoBusiness
    {
        private readonly Produto _p;

        public ProdutoBusiness(Produto p)
        {
            _p = p;
        }

        /// <summary>
        /// Price for the user's class (a price of class 0 or the base price otherwise), less the
        /// product's current discount. Valor2 keeps the base price.
        /// </summary>
        public PrecoProduto GetPrecoProduto(UtilizadorConta conta, Utilizador utilizador, int refUtilizadorClasse)
        {
            DateTime hoje = Sige3AppBase.Now.Date;
            object preco = _p.Database.Scalar("select preco from produto_precos where produto_id = @p0 and utilizador_classe_id in (0, @p1) and (data_inicio is null or data_inicio <= @p2) and (data_fim is null or data_fim >= @p2) order by utilizador_classe_id desc, id desc limit 1", _p.ID, refUtilizadorClasse, hoje);
            decimal valor = preco is decimal ? (decimal)preco : _p.PrecoBase;
            List<ProdutoDesconto> descontos = _p._ProdutoDescontos ?? ProdutoDescontoList.GetByProduto(_p.Database, _p.ID);
            foreach (ProdutoDesconto d in descontos)
                if (d.IsValido(hoje))
                {
                    valor = Math.Round(valor * (100 - d.Percentagem) / 100, 2);
                    break;
                }
            return new PrecoProduto(valor, _p.PrecoBase);
        }

        /// <summary>Price of the unpaid stays: the product's price for each started hour.</summary>
        public PrecoProduto GetPrecoParquePorPagar(ControloAcessos.AcessoParqueList lista)
        {
            int horas = 0;
            if (lista != null)
                foreach (ControloAcessos.AcessoParque a in lista) horas += a.Horas;
            decimal v = GetPrecoProduto(null, null, 0).Valor * horas;
            return new PrecoProduto(v, v);
        }

        /// <summary>Reads the product again and checks it can be sold in this quantity.</summary>
        public ProdutoVendaResult CanSell(Utilizador utilizador, UtilizadorConta conta, double quant, PosSession session)
        {
            tblProduto actual = Produto.GetByID(_p.Database, _p.ID);
            if (actual == null) return new ProdutoVendaResult(ProdutoVendaResult.Results.ProdutoNaoExistente);
            return Check(actual, actual.Stock, quant, session);
        }

        /// <summary>
        /// As CanSell, and the account must pay quant at the user's price tier (the tier's rule, else
        /// the product's price for the user). Products have no minimum quantity rule, so
        /// ignoraQtMin has nothing to lift.
        /// </summary>
        public ProdutoVendaResult CanSell(Utilizador utilizador, UtilizadorConta conta, EscalaoRefeicao escalao, double quant, bool ignoraQtMin = false)
        {
            ProdutoVendaResult r = CanSell(utilizador, conta, quant, null);
            if (!r.IsOk() || conta == null) return r;
            RefeicaoRegra regra = RefeicaoRegra.Get(_p.ID, escalao);
            decimal preco = regra != null ? regra.Preco : GetPrecoProduto(conta, utilizador, utilizador == null ? 0 : utilizador.refUtilizadorClasse).Valor;
            if (conta.GetSaldoComCreditoInv() < Math.Round(preco * (decimal)quant, 2))
                return ProdutoVendaResult.ErrorMessage("Saldo insuficiente");
            return r;
        }

        /// <summary>As CanSell, with the state and stock read when the product was loaded.</summary>
        public ProdutoVendaResult CanSellCached(Utilizador utilizador, UtilizadorConta conta, double quant, PosSession session)
        {
            return Check(_p, _p.CachedStock, quant, session);
        }

        private static ProdutoVendaResult Check(Produto p, decimal stock, double quant, PosSession session)
        {
            if (!p.Sub_Active) return new ProdutoVendaResult(ProdutoVendaResult.Results.ProdutoNaoExistente);
            if (!p.PodeVender) return new ProdutoVendaResult(ProdutoVendaResult.Results.ProdutoBloqueado);
            if (p.HoraInicio.HasValue && p.HoraFim.HasValue)
            {
                TimeSpan agora = Sige3AppBase.Now.TimeOfDay;
                if (agora < p.HoraInicio.Value || agora > p.HoraFim.Value)
                    return new ProdutoVendaResult(ProdutoVendaResult.Results.ProdutoNaoVendaveis);
            }
            if (p.ControlaStock)
            {
                decimal noCarrinho = 0;
                if (session != null)
                    foreach (PosSessionProdutc l in session.Lines)
                        if (l.Produto != null && l.Produto.ID == p.ID) noCarrinho += (decimal)l.Quant;
                if (stock - noCarrinho < (decimal)quant)
                    return new ProdutoVendaResult(ProdutoVendaResult.Results.ProdutoSemStock);
            }
            return new ProdutoVendaResult(ProdutoVendaResult.Results.Ok);
        }

        /// <summary>Warns when selling this quantity leaves the stock at or under its minimum.</summary>
        public ProdutoVendaResult IsStockMinimo(double quant, PosSession session)
        {
            if (_p.ControlaStock && _p.StockMinimo > 0 && _p.CachedStock - (decimal)quant <= _p.StockMinimo)
                return new ProdutoVendaResult(ProdutoVendaResult.Results.ProdutoStockMinimo);
            return new ProdutoVendaResult(ProdutoVendaResult.Results.Ok);
        }
    }

    /// <summary>Answer to "can this product be sold".</summary>
    public class ProdutoVendaResult : IResultBase
    {
        public enum Results
        {
            Ok,
            Ok__Mensagem,
            ProdutoNull,
            ProdutoNaoExistente,
            ProdutoBloqueado,
            ProdutoNaoVendaveis,
            ProdutoSemStock,
            ProdutoStockMinimo,
            CarrinhoExiste,
            ErrorMessage,
        }

        public ProdutoVendaResult(Results result, string mensagem = null)
        {
            Result = result;
            Mensagem = mensagem;
        }

        public Results Result { get; private set; }
        public string Mensagem { get; private set; }

        /// <summary>Sellable: a product at its minimum stock is only marked on its button.</summary>
        public bool IsOk()
        {
            return Result == Results.Ok || Result == Results.Ok__Mensagem || Result == Results.ProdutoStockMinimo;
        }

        public bool IsNOk()
        {
            return !IsOk();
        }

        public static ProdutoVendaResult ProdutoNull()
        {
            return new ProdutoVendaResult(Results.ProdutoNull);
        }

        public static ProdutoVendaResult Ok()
        {
            return new ProdutoVendaResult(Results.Ok);
        }

        public static ProdutoVendaResult OkMensagem(string mensagem)
        {
            return new ProdutoVendaResult(Results.Ok__Mensagem, mensagem);
        }

        public static ProdutoVendaResult ErrorMessage(string mensagem)
        {
            return new ProdutoVendaResult(Results.ErrorMessage, mensagem);
        }

        public string GetErrorMsg()
        {
            if (Mensagem != null) return Mensagem;
            switch (Result)
            {
                case Results.Ok: return "";
                case Results.ProdutoNull:
                case Results.ProdutoNaoExistente: return "Produto inexistente";
                case Results.ProdutoBloqueado: return "Produto bloqueado";
                case Results.ProdutoNaoVendaveis: return "Produto não vendável a esta hora";
                case Results.ProdutoSemStock: return "Produto sem stock";
                case Results.ProdutoStockMinimo: return "Stock mínimo";
                case Results.CarrinhoExiste: return "Já está no carrinho";
                default: return Result.ToString();
            }
        }
    }
}
