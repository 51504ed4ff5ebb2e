using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>Operations of the terminal on meals, bus passes and parking.</summary>
    public static partial class Pos
    {
        /// <summary>
        /// Checks the meal can be consumed now: the user's booking of this product (the given one,
        /// or found for the day and period), not cancelled nor consumed, in one of these canteens,
        /// for the day of momento and within the hours of its period.
        /// </summary>
        public static RefeicaoConsumoResult CanConsumir(Utilizador u, ItblRefeitorioList refeitorios, Periodo periodo, Produto produto, Refeicao refeicao, DateTime momento)
        {
            return Verificar(u, refeitorios, periodo, produto, refeicao, momento, true);
        }

        /// <summary>As CanConsumir for a meal of a past day (dia): the hours of its period are not checked.</summary>
        public static RefeicaoConsumoResult CanConsumirOntem(Utilizador u, ItblRefeitorioList refeitorios, Periodo periodo, Produto produto, Refeicao refeicao, DateTime dia)
        {
            return Verificar(u, refeitorios, periodo, produto, refeicao, dia, false);
        }

        /// <summary>Consumes the booked meal (of today, or of the day given) and records when.</summary>
        public static RefeicaoConsumoResult Consumir(Utilizador u, ItblRefeitorioList refeitorios, Periodo periodo, Produto produto, Refeicao refeicao, DateTime? data = null)
        {
            DateTime agora = Sige3AppBase.Now;
            bool hoje = !data.HasValue || data.Value.Date == agora.Date;
            if (refeicao == null)
                refeicao = Procurar(u, periodo, produto, hoje ? agora : data.Value);
            RefeicaoConsumoResult res = Verificar(u, refeitorios, periodo, produto, refeicao, hoje ? agora : data.Value, hoje);
            if (!res.IsOk()) return res;
            if (Sige3AppBase.Database.Execute("update refeicoes set consumida = localtimestamp where id = @p0 and consumida is null and not anulada", (int)refeicao.ID) == 0)
                return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.JaConsumida);
            refeicao.Consumida = agora;
            return res;
        }

        private static Refeicao Procurar(Utilizador u, Periodo periodo, Produto produto, DateTime dia)
        {
            if (u == null || periodo == null) return null;
            RefeicaoList l = Refeicao.Load(Sige3AppBase.Database, "r.utilizador_id = @p0 and r.periodo_id = @p1 and r.data_refeicao = @p2 and not r.anulada and (@p3 = 0 or r.produto_id = @p3)",
                u.ID, periodo.ID, dia.Date, produto == null ? 0 : produto.ID);
            return l.Find(r => r.Consumida == null) ?? l.Find(r => true);
        }

        private static RefeicaoConsumoResult Verificar(Utilizador u, ItblRefeitorioList refeitorios, Periodo periodo, Produto produto, Refeicao refeicao, DateTime momento, bool horas)
        {
            if (refeicao == null) refeicao = Procurar(u, periodo, produto, momento);
            else refeicao = Refeicao.GetByID(refeicao.ID);
            if (refeicao == null || (u != null && refeicao.refUtilizador != u.ID))
                return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.SemMarcacao);
            if (refeicao.Anulada) return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.Anulada);
            if (refeicao.Consumida != null) return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.JaConsumida);
            if (refeicao.refRefeitorio != 0 && refeitorios != null && !refeitorios.Contem(refeicao.refRefeitorio))
                return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.RefeitorioInvalido);
            if (refeicao.DataRefeicao.Date != momento.Date)
                return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.DataInvalida);
            Periodo p = refeicao.Periodo;
            if ((periodo != null && periodo.ID != p.ID) || (horas && !p.IsInPeriodo(momento)))
                return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.ForaDoPeriodo);
            return new RefeicaoConsumoResult(RefeicaoConsumoResult.Results.Ok);
        }
    }

    /// <summary>Booking side of meals: what can be booked and cancelling bookings.</summary>
    public static class Pos_Refeicoes
    {
        /// <summary>
        /// Cancels a booking and gives its price back to the account with a credit document.
        /// validarData refuses a past day; limitarHorario refuses today's meal once its period began.
        /// </summary>
        public static RefeicaoAnulacaoResult Cancelar(bool validarData, Refeicao refeicao, bool limitarHorario = true)
        {
            if (refeicao == null) return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.RefeicaoNull);
            Refeicao r = Refeicao.GetByID(refeicao.ID);
            if (r == null) return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.RefeicaoNull);
            if (r.Consumida != null) return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.JaConsumida);
            if (r.Anulada) return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.JaAnulada);
            DateTime agora = Sige3AppBase.Now;
            if (validarData && r.DataRefeicao.Date < agora.Date)
                return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.ErrorMessage, "Não pode anular refeições de dias passados");
            if (limitarHorario && r.DataRefeicao.Date == agora.Date && agora.TimeOfDay >= r.Periodo.HoraInicio)
                return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.ErrorMessage, "O período da refeição já começou");
            var db = Sige3AppBase.Database;
            db.StartTransactionIfStartedByMe(true);
            try
            {
                QuabeLor.Business.Documentos.Documento doc = null;
                if (r.refDocumento != 0 && r.Preco != 0)
                {
                    doc = DocumentoVenda.Estornar(db, r.refDocumento, r.refProduto, 1, "Anulação " + r.ProdutoNome + " " + r.DataRefeicao.ToString("dd-MM-yyyy"));
                }
                db.Execute("update refeicoes set anulada = true, anulacao_documento_id = @p1 where id = @p0", (int)r.ID, doc == null ? null : (object)doc.ID);
                db.CommitIfStartedByMe(true);
                return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.Ok) { Documento = doc };
            }
            catch (Exception e)
            {
                db.RollbackIfStartedByMe(true);
                return new RefeicaoAnulacaoResult(RefeicaoAnulacaoResult.Results.ErrorMessage, e.Message);
            }
        }

        /// <summary>The meals of the agenda from de to ate (any canteen), marked when the user booked them.</summary>
        public static PosRefeicoesList GetRefeicoes(Utilizador u, DateTime de, DateTime ate)
        {
            var db = Sige3AppBase.Database;
            PosRefeicoesList l = new PosRefeicoesList();
            foreach (AgendaRefeicao a in AgendaRefeicaoList.Load("a.data between @p0 and @p1", de.Date, ate.Date))
            {
                bool marcada = u != null && Convert.ToInt32(db.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and produto_id = @p1 and periodo_id = @p2 and data_refeicao = @p3 and not anulada", u.ID, a.refProduto, a.refPeriodo, a.Data)) > 0;
                PosRefeicoesProdutos p = new PosRefeicoesProdutos { refProduto = a.refProduto, Data = a.Data, Periodo = Periodo.GetByID(db, a.refPeriodo), Marcada = marcada, Utilizador = u };
                p.AgendaDatas.Add(a);
                l.Add(p);
            }
            return l;
        }
    }

    /// <summary>The meals on sale (see Pos_Refeicoes.GetRefeicoes).</summary>
    public class PosRefeicoesList : List<PosRefeicoesProdutos>
    {
        /// <summary>
        /// The meals on sale on the day (data), in the canteen and period given: those on the agenda
        /// of one of the canteens (refeitorios) for that day, canteen and period.
        /// </summary>
        public List<object> GetProdutos(List<PosRefeicoesRefeitorios> refeitorios, Func<DateTime> data, Func<int> refeitorio, Func<int> periodo)
        {
            DateTime dia = data().Date;
            int r = refeitorio(), p = periodo();
            return FindAll(x => x.Data.Date == dia && x.Periodo != null && x.Periodo.ID == p
                && refeitorios.Exists(rr => rr.ID == r && rr.Exists(a => a.ID == x.GetAgenda().ID))).ConvertAll(x => (object)x);
        }
    }

    /// <summary>A meal product on sale on a day and period.</summary>
    public partial class PosRefeicoesProdutos
    {
        public int refProduto { get; set; }
        public DateTime Data { get; set; }
        public Periodo Periodo { get; set; }
        public bool Marcada { get; set; }
        public Utilizador Utilizador { get; set; }
        /// <summary>The agenda entries of this meal (the first is the one booked).</summary>
        public List<AgendaRefeicao> AgendaDatas { get; } = new List<AgendaRefeicao>();

        public AgendaRefeicao GetAgenda()
        {
            return AgendaDatas.Count > 0 ? AgendaDatas[0] : null;
        }

        /// <summary>The meal to book on that day (the agenda of that day, or the first one).</summary>
        public Refeicoes.ProdutoRefeicao GetRefeicao(DateTime dia)
        {
            AgendaRefeicao a = AgendaDatas.Find(x => x.Data.Date == dia.Date) ?? GetAgenda();
            return a == null ? null : new Refeicoes.ProdutoRefeicao(a, Utilizador);
        }
        public object Tag { get; set; }
        public Produto Produto { get { return QuabeLor.Business.Produtos.Produto.GetByID(Sige3AppBase.Database, refProduto); } }
        public ProdutoTipos Tipo { get { return Produto.Tipo; } }

        /// <summary>The price rule of the product for the user's subsidy level on that day, or null.</summary>
        public Escaloes.RefeicaoRegra GetRegra(Utilizador ut, DateTime dia)
        {
            return Escaloes.RefeicaoRegra.Get(refProduto, Escaloes.EscalaoRefeicao.GetByUtilizador(ut, dia));
        }

        public bool IsMarcada
        {
            get { return Marcada; }
        }
    }

    /// <summary>A canteen and the agenda entries it serves (added with AddRpm).</summary>
    public class PosRefeicoesRefeitorios : List<AgendaRefeicao>
    {
        public PosRefeicoesRefeitorios(int refRefeitorio)
        {
            Refeitorio r = Refeitorio.GetByID(refRefeitorio);
            ID = refRefeitorio;
            Nome = r != null ? r.Nome : "";
        }

        public int ID { get; private set; }
        public string Nome { get; private set; }

        public void AddRpm(AgendaRefeicao agenda)
        {
            Add(agenda);
        }
    }
}
