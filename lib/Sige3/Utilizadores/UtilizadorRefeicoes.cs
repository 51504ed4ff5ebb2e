using System;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Escaloes;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.Sige3.Utilizadores
{
    /// <summary>The meals of a user: booking and the booked meals.</summary>
    public interface IUtilizador_Refeicoes
    {
        RefeicaoVendaResult Comprar(bool preVenda, ItblRefeitorioList refeitorios, Periodo periodo, Produto produto, DateTime data, bool pagar, bool semRegras, PosSession session, int quantidade, bool imprimir);
        RefeicaoList GetRefeicoesParaConsumo(Refeitorio refeitorio, Periodo periodo, DateTime momento);
        RefeicaoList GetRefeicoesAnular();
        RefeicaoList GetParaConsumo(DateTime dia, Refeitorio refeitorio, Periodo periodo, int outrosRefeitorios);
        RefeicaoList GetParaConsumoTotal(DateTime dia, Refeitorio refeitorio, Periodo periodo, int outrosRefeitorios);
        ItblRefeitorioList GetRefeitorios();
        /// <summary>After a sale is refunded: the bookings are read again on the next call.</summary>
        void Refresh();
    }

    /// <summary>The meals of one user, read from and written to the refeicoes table.</summary>
    public class UtilizadorRefeicoes : IUtilizador_Refeicoes
    {
        private readonly Utilizador _ut;
        private readonly Sige3Database _db;

        public UtilizadorRefeicoes(Utilizador ut)
        {
            _ut = ut;
            _db = ut.Database;
        }

        /// <summary>
        /// Books a meal for the day and period in the first canteen, at the price of the user's
        /// subsidy level (RefeicaoRegra) or the product's price: refuses a second booking of the
        /// same period and day, a past day (unless semRegras), and a balance short of the price when
        /// paid (pagar) from the account. Writes the document and debits the account when pagar.
        /// </summary>
        public RefeicaoVendaResult Comprar(bool preVenda, ItblRefeitorioList refeitorios, Periodo periodo, Produto produto, DateTime data, bool pagar, bool semRegras, PosSession session, int quantidade, bool imprimir)
        {
            if (refeitorios == null || refeitorios.Count == 0) return RefeicaoVendaResult.RefeitorioListNull();
            if (periodo == null) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.PeriodoInvalido, "Sem período");
            if (produto == null || (produto.Tipo != ProdutoTipos.Refeicao && produto.Tipo != ProdutoTipos.Menu) || !produto.PodeVender)
                return RefeicaoVendaResult.AgendaIndisponivel();
            if (!semRegras && data.Date < Sige3.Business.Sige3AppBase.Now.Date)
                return RefeicaoVendaResult.AgendaIndisponivel();
            if (Convert.ToInt32(_db.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and periodo_id = @p1 and data_refeicao = @p2 and not anulada", _ut.ID, periodo.ID, data.Date)) > 0)
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.JaMarcada);
            int refeitorio = refeitorios is RefeitorioList ? ((RefeitorioList)refeitorios)[0].ID : 0;
            RefeicaoRegra regra = RefeicaoRegra.Get(produto.ID, EscalaoRefeicao.GetByUtilizador(_ut, data));
            decimal preco = regra != null ? regra.Preco : produto.GetPrecoProduto(null, _ut, 0).Valor;
            _db.StartTransactionIfStartedByMe(true);
            try
            {
                object doc = null;
                if (pagar)
                {
                    if (!semRegras)
                    {
                        object saldo = _db.Scalar("select saldo from contas where utilizador_id = @p0 and activa order by id limit 1", _ut.ID);
                        if (!(saldo is decimal) || (decimal)saldo < preco * quantidade)
                        {
                            _db.RollbackIfStartedByMe(true);
                            return new RefeicaoVendaResult(RefeicaoVendaResult.Results.SaldoInsuficiente);
                        }
                    }
                    doc = DocumentoVenda.Escrever(_db, _ut.ID, produto.ID, produto.Descricao + " " + data.ToString("dd-MM-yyyy") + " " + periodo.Nome, quantidade, preco, produto.Iva, false);
                }
                for (int i = 0; i < quantidade; i++)
                    _db.Execute("insert into refeicoes (utilizador_id, produto_id, refeitorio_id, periodo_id, data_refeicao, preco, documento_id) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                        _ut.ID, produto.ID, refeitorio == 0 ? null : (object)refeitorio, periodo.ID, data.Date, preco, doc);
                _db.CommitIfStartedByMe(true);
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.Ok) { Documento = doc };
            }
            catch (Exception e)
            {
                _db.RollbackIfStartedByMe(true);
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.ErrorMessage, e.Message);
            }
        }

        /// <summary>The user's bookings for this day and period not yet consumed nor cancelled.</summary>
        public RefeicaoList GetRefeicoesParaConsumo(Refeitorio refeitorio, Periodo periodo, DateTime momento)
        {
            if (periodo == null) return new RefeicaoList(_db);
            RefeicaoList l = Refeicao.Load(_db, "r.utilizador_id = @p0 and r.periodo_id = @p1 and r.data_refeicao = @p2 and r.consumida is null and not r.anulada", _ut.ID, periodo.ID, momento.Date);
            if (refeitorio != null) l.RemoveAll(r => r.refRefeitorio != 0 && r.refRefeitorio != refeitorio.ID);
            return l;
        }

        /// <summary>
        /// Bookings of the day and period (any period when null) still to consume in the canteen;
        /// with outrosRefeitorios not 0, in any canteen.
        /// </summary>
        public RefeicaoList GetParaConsumo(DateTime dia, Refeitorio refeitorio, Periodo periodo, int outrosRefeitorios)
        {
            RefeicaoList l = Refeicao.Load(_db, "r.utilizador_id = @p0 and r.data_refeicao = @p1 and (@p2 = 0 or r.periodo_id = @p2) and r.consumida is null and not r.anulada",
                _ut.ID, dia.Date, periodo == null ? 0 : periodo.ID);
            if (outrosRefeitorios == 0 && refeitorio != null) l.RemoveAll(r => r.refRefeitorio != 0 && r.refRefeitorio != refeitorio.ID);
            return l;
        }

        /// <summary>As GetParaConsumo, but only the bookings made for other canteens when outrosRefeitorios is not 0.</summary>
        public RefeicaoList GetParaConsumoTotal(DateTime dia, Refeitorio refeitorio, Periodo periodo, int outrosRefeitorios)
        {
            RefeicaoList l = GetParaConsumo(dia, refeitorio, periodo, 1);
            if (outrosRefeitorios != 0 && refeitorio != null) l.RemoveAll(r => r.refRefeitorio == refeitorio.ID);
            return l;
        }

        /// <summary>Bookings that can still be cancelled: from today on, not consumed nor cancelled.</summary>
        public RefeicaoList GetRefeicoesAnular()
        {
            return Refeicao.Load(_db, "r.utilizador_id = @p0 and r.data_refeicao >= @p1 and r.consumida is null and not r.anulada", _ut.ID, Sige3.Business.Sige3AppBase.Now.Date);
        }

        /// <summary>The canteens the user may book in: all of them.</summary>
        public ItblRefeitorioList GetRefeitorios()
        {
            return RefeitorioList.SelectAll(_db);
        }

        /// <summary>Nothing is kept between calls: every list is read from the refeicoes table when asked.</summary>
        public void Refresh()
        {
        }
    }
}
