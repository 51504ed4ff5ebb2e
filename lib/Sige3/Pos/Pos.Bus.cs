using System;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Desconto;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Pos
{
    public static partial class Pos
    {
        /// <summary>Bus passes (by period) and tickets (by zone) sold into the open session.</summary>
        public static class Bus
        {
            /// <summary>Every pass and ticket on sale.</summary>
            public static BusPasseList PassesList { get { return BusPasseList.Load(null, true); } }

            /// <summary>The passes and tickets on sale (active products).</summary>
            public static BusPasseList GetPassesList()
            {
                return BusPasseList.Load(null, true);
            }

            /// <summary>The passes on sale listed for a customer.</summary>
            /// <summary>The passes and tickets on sale (only active products with activos); with retiraDesconto100, without those under a current 100% discount.</summary>
            public static BusPasseList GetPassesListUtilizador(Utilizador ut, bool retiraDesconto100, bool activos)
            {
                BusPasseList l = BusPasseList.Load(ut, activos);
                if (retiraDesconto100)
                    l.Filter(p => !ProdutoDescontoList.GetByProduto(Sige3AppBase.Database, p.refProduto).Exists(d => d.Percentagem >= 100 && d.IsValido(Sige3AppBase.Now.Date)));
                return l;
            }

            public static BusPeriodoPasseList GetPeriodosList(BusPasse passe)
            {
                return passe == null ? new BusPeriodoPasseList() : passe.Periodos;
            }

            public static BusZonaList GetZonasList(BusPasse passe)
            {
                return BusZonaList.Load();
            }

            /// <summary>A pass period sells to a customer without a valid pass of it, once per sale.</summary>
            public static BusVendaResult CanSell(Utilizador ut, BusPeriodoPasse periodo, PosSession session)
            {
                if (ut == null) return new BusVendaResult(BusVendaResult.Results.UtilizadorNull);
                if (!periodo.Passe.CanSell(ut)) return new BusVendaResult(BusVendaResult.Results.JaTemPasse);
                if (session != null && session.Lines.Exists(l => l.Produto != null && l.Produto.ID == periodo.Passe.refProduto))
                    return new BusVendaResult(BusVendaResult.Results.CarrinhoExiste);
                return BusVendaResult.Ok();
            }

            /// <summary>Tickets sell to anyone while the product can be sold.</summary>
            public static BusVendaResult CanSellBilhete(Utilizador ut, BusPasse passe)
            {
                return passe.Produto.PodeVender ? BusVendaResult.Ok() : new BusVendaResult(BusVendaResult.Results.PassesBloqueados);
            }

            /// <summary>Adds the pass to the sale; it is recorded for the customer, valid from today for its days, when the sale is written.</summary>
            public static BusVendaResult Sell(PosSession session, Utilizador ut, BusPeriodoPasse periodo)
            {
                if (session == null) return new BusVendaResult(BusVendaResult.Results.SemSessao);
                BusVendaResult r = CanSell(ut, periodo, session);
                if (!r.IsOk()) return r;
                DateTime hoje = Sige3AppBase.Now.Date;
                DateTime fim = hoje.AddDays(periodo.diasValidade - 1);
                if (periodo.BusPeriodo != null && periodo.BusPeriodo.FimActivo && periodo.BusPeriodo.Fim.Date < fim)
                    fim = periodo.BusPeriodo.Fim.Date;
                PosSessionProdutc linha = new PosSessionProdutc(periodo.Passe.Produto, null) { PrecoUnitario = periodo.Preco, Descricao = periodo.ProdutoNome };
                linha.AoVender = () => Sige3AppBase.Database.Execute("insert into bus_passes_vendidos (utilizador_id, periodo_id, data_inicio, data_fim, preco) values (@p0, @p1, @p2, @p3, @p4)",
                    ut.ID, periodo.ID, hoje, fim, periodo.Preco);
                session.Lines.Add(linha);
                return r;
            }

            /// <summary>Adds a ticket for the zone to the sale: the product's price plus the zone's.</summary>
            public static BusVendaResult Sell(PosSession session, Utilizador ut, BusPasse passe, BusZona zona)
            {
                if (session == null) return new BusVendaResult(BusVendaResult.Results.SemSessao);
                if (zona == null) return new BusVendaResult(BusVendaResult.Results.ZonaNull);
                BusVendaResult r = CanSellBilhete(ut, passe);
                if (!r.IsOk()) return r;
                passe.Utilizador = ut;
                session.Lines.Add(new PosSessionProdutc(passe.Produto, null) { PrecoUnitario = passe.GetBusiness().GetPrecoBus(1).Valor + zona.Preco, Descricao = passe.Descricao + " " + zona.Designacao });
                return r;
            }
        }
    }

    /// <summary>Pre-paid parking: the monthly fee of the current month, once per customer.</summary>
    public static class PosParquePre
    {
        public static ParqueVendaResult CanSell(Utilizador ut, Produto p)
        {
            if (p == null) return new ParqueVendaResult(ParqueVendaResult.Results.ProdutoNotFound);
            if (p.Tipo != ProdutoTipos.IPARQUE__MENSALIDADE) return new ParqueVendaResult(ParqueVendaResult.Results.TipoInvalido);
            if (ut == null) return new ParqueVendaResult(ParqueVendaResult.Results.UtilizadorNull);
            if (!p.ParquePrePago.ChecValidade(Sige3AppBase.Now)) return ParqueVendaResult.ErrorMessage("Mensalidade fora do período de venda");
            if (Convert.ToInt32(Sige3AppBase.Database.Scalar("select count(*) from parque_mensalidades where utilizador_id = @p0 and produto_id = @p1 and mes = @p2", ut.ID, p.ID, Mes())) > 0)
                return new ParqueVendaResult(ParqueVendaResult.Results.MesPago);
            return new ParqueVendaResult(ParqueVendaResult.Results.Ok);
        }

        /// <summary>Adds the month's fee to the sale; the month is recorded as paid by the customer when the sale is written.</summary>
        public static ParqueVendaResult Sell(PosSession session, Utilizador ut, Produto p)
        {
            if (session != null && p != null && session.Lines.Exists(l => l.Produto != null && l.Produto.ID == p.ID))
                return ParqueVendaResult.Carrinho();
            ParqueVendaResult r = CanSell(ut, p);
            if (!r.IsOk()) return r;
            decimal preco = p.GetPrecoProduto(null, ut, 0).Valor;
            Action registar = () => Sige3AppBase.Database.Execute("insert into parque_mensalidades (utilizador_id, produto_id, mes, preco) values (@p0, @p1, @p2, @p3)", ut.ID, p.ID, Mes(), preco);
            if (session == null)
                registar();
            else
                session.Lines.Add(new PosSessionProdutc(p, null) { PrecoUnitario = preco, Descricao = p.Descricao + " " + Mes().ToString("MM-yyyy"), AoVender = registar });
            return r;
        }

        private static DateTime Mes()
        {
            DateTime hoje = Sige3AppBase.Now.Date;
            return new DateTime(hoje.Year, hoje.Month, 1);
        }
    }
}

namespace QuabeLor.Sige3.Pos
{
    /// <summary>Post-paid parking: the unpaid stays of a product, charged per started hour.</summary>
    public static class PosParquePos
    {
        /// <summary>Adds the stays to the sale; they are marked paid when the sale is written.</summary>
        public static ParqueVendaResult Sell(PosSession session, Utilizador ut, Produto p, AcessoParqueList lista)
        {
            if (p == null || p.Tipo != ProdutoTipos.IPARQUE__POSPAGO) return new ParqueVendaResult(ParqueVendaResult.Results.ProdutoNotFound);
            if (ut == null) return new ParqueVendaResult(ParqueVendaResult.Results.UtilizadorNull);
            if (lista == null || lista.Count == 0) return ParqueVendaResult.ErrorMessage("Não há estacionamento por pagar");
            if (session != null && session.Lines.Exists(l => l.Produto != null && l.Produto.ID == p.ID)) return ParqueVendaResult.Carrinho();
            decimal total = p.GetBusiness().GetPrecoParquePorPagar(lista).Valor;
            Action pagar = () =>
            {
                foreach (AcessoParque a in lista)
                    Sige3AppBase.Database.Execute("update acessos_parque set pago = true, saida = coalesce(saida, localtimestamp) where id = @p0 and utilizador_id = @p1", a.ID, ut.ID);
            };
            if (session == null)
                pagar();
            else
                session.Lines.Add(new PosSessionProdutc(p, null) { PrecoUnitario = total, Descricao = p.Descricao, AoVender = pagar });
            return new ParqueVendaResult(ParqueVendaResult.Results.Ok);
        }
    }
}
