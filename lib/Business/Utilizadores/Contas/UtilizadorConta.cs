using QuabeLor.Types.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Utilizadores.Contas
{
    /// <summary>The outcome of returning an account's balance.</summary>
    public class RetornarSaldoResult
    {
        public enum Results
        {
            Ok,
            SemSaldo,
            Erro
        }

        public Results Result { get; set; }
        public Documento Documento { get; set; }
        public string Mensagem { get; set; }

        public override string ToString()
        {
            return Mensagem ?? Result.ToString();
        }
    }

    /// <summary>
    /// A customer's account (table contas). The stored saldo is the customer's money; Saldo is its
    /// accounting view (negative while the customer has money), SaldoInv the money itself.
    /// Every change is a movement with its document.
    /// </summary>
    public class UtilizadorConta : BusinessBase, ItblUtilizadorConta
    {
        public UtilizadorConta(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int ContaUtilizadorID { get { return ID; } }
        public int refUtilizador { get; set; }
        public int refEntidade { get; set; }
        public ContaTipos Tipo { get; set; }
        public decimal SaldoInv { get; private set; }
        /// <summary>How far the account may go below zero.</summary>
        public decimal Credito { get; set; }

        public decimal Saldo
        {
            get { return -SaldoInv; }
        }

        public string SaldoAsStr
        {
            get { return SaldoInv.ToString("0.00") + " €"; }
        }

        public string TipoAsStr
        {
            get { return Tipo == ContaTipos.Normal ? "Normal" : Tipo == ContaTipos.Familia ? "Familia" : Tipo.ToString(); }
        }

        public Utilizador Utilizador
        {
            get { return Utilizador.GetByID(Database, refUtilizador); }
        }

        internal static UtilizadorConta Ler(Sige3Database db, DataRow r)
        {
            if (r == null) return null;
            return new UtilizadorConta(db)
            {
                ID = (int)r["id"],
                refUtilizador = (int)r["utilizador_id"],
                refEntidade = r["entidade_id"] as int? ?? 0,
                Tipo = (ContaTipos)Enum.Parse(typeof(ContaTipos), (string)r["tipo"], true),
                SaldoInv = (decimal)r["saldo"],
                Credito = (decimal)r["credito"]
            };
        }

        public static UtilizadorConta GetByID(int id)
        {
            return Ler(Sige3AppBase.Database, Sige3AppBase.Database.QueryRow("select * from contas where id = @p0", id));
        }

        /// <summary>The money the customer can spend: balance plus credit.</summary>
        public decimal GetSaldoComCreditoInv()
        {
            return SaldoInv + Credito;
        }

        /// <summary>What the account spent today (its debits other than returned balances).</summary>
        public decimal GetConsumoDoDia()
        {
            return Convert.ToDecimal(Database.Scalar("select coalesce(-sum(m.valor), 0) from movimentos_conta m left join documentos d on d.id = m.documento_id left join series s on s.id = d.serie_id where m.conta_id = @p0 and m.valor < 0 and m.data >= current_date and coalesce(s.tipo_documento, '') <> 'RS'", ID));
        }

        /// <summary>Credits the account with a top-up and writes its receipt (series CR).</summary>
        public ActionResult<Documento> Carregamento(bool imprimir, decimal valor, DocumentoPagamentoList pagamentos)
        {
            if (valor <= 0)
                return ActionResult<Documento>.Erro("O valor do carregamento tem de ser positivo.");
            return Movimentar("CR", valor, valor, "Carregamento", pagamentos);
        }

        /// <summary>Pays the whole balance out to the customer, leaving the account at zero (series RS).</summary>
        public RetornarSaldoResult RetornarSaldo(bool imprimir, DocumentoPagamentoList pagamentos)
        {
            Refresh();
            if (SaldoInv <= 0)
                return new RetornarSaldoResult { Result = RetornarSaldoResult.Results.SemSaldo, Mensagem = "A conta não tem saldo a devolver." };
            ActionResult<Documento> r = Movimentar("RS", -SaldoInv, SaldoInv, "Retorno de saldo", pagamentos);
            return r.IsOk
                ? new RetornarSaldoResult { Result = RetornarSaldoResult.Results.Ok, Documento = r.Value }
                : new RetornarSaldoResult { Result = RetornarSaldoResult.Results.Erro, Mensagem = r.Message };
        }

        /// <summary>Moves money from the account to a print sector's quota (series CE).</summary>
        public ActionResult<Documento> CarregaContaEquitrac(decimal total, DateTime data, SectorEquitrac sector)
        {
            Refresh();
            if (total <= 0 || total > SaldoInv)
                return ActionResult<Documento>.Erro("Saldo insuficiente.");
            return Movimentar("CE", -total, total, "Equitrac: " + sector.Nome, null);
        }

        /// <summary>Reads the balance again.</summary>
        public void Refresh()
        {
            SaldoInv = Convert.ToDecimal(Database.Scalar("select saldo from contas where id = @p0", ID));
        }

        /// <summary>
        /// In one transaction: numbers a document of the series, records its payments, writes the
        /// account movement and changes the balance by movimento.
        /// </summary>
        internal ActionResult<Documento> Movimentar(string tipoSerie, decimal movimento, decimal total, string descricao, DocumentoPagamentoList pagamentos)
        {
            int entidade = refEntidade != 0 ? refEntidade : Database.EntidadeActual != null ? Database.EntidadeActual.ID : 0;
            Database.StartTransactionIfStartedByMe(true);
            try
            {
                object serie = Database.Scalar("select id from series where tipo_documento = @p0 and (entidade_id = @p1 or entidade_id is null) order by entidade_id nulls last limit 1", tipoSerie, entidade);
                if (serie == null)
                {
                    Database.RollbackIfStartedByMe(true);
                    return ActionResult<Documento>.Erro("Não há série de documentos " + tipoSerie + ".");
                }
                int numero = Convert.ToInt32(Database.Scalar("update series set ultimo_numero = ultimo_numero + 1 where id = @p0 returning ultimo_numero", serie));
                object posto = Sige3AppBase.Info.Computer == null ? null : (object)Sige3AppBase.Info.Computer.ID;
                object operador = Sige3AppBase.Info.Operator == null ? null : (object)Sige3AppBase.Info.Operator.ID;
                int doc = Database.Insert("insert into documentos (serie_id, numero, entidade_id, posto_id, operador_id, utilizador_id, total) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6) returning id",
                    serie, numero, entidade == 0 ? null : (object)entidade, posto, operador, refUtilizador, total);
                if (pagamentos == null || pagamentos.Count == 0 || pagamentos[0] == null)
                    pagamentos = new DocumentoPagamento(Database) { Modo = ModoPagamento.GetByTipo(Database, ModoPagamentoTipos.Dinheiro), ValorEntregue = total }.AsList();
                foreach (DocumentoPagamento p in pagamentos)
                    if (p != null)
                    {
                        p.refConta = ID;
                        p.Insert(doc, 1);
                    }
                Database.Execute("insert into movimentos_conta (conta_id, valor, documento_id, descricao) values (@p0, @p1, @p2, @p3)", ID, movimento, doc, descricao);
                SaldoInv = Convert.ToDecimal(Database.Scalar("update contas set saldo = saldo + @p1 where id = @p0 returning saldo", ID, movimento));
                Database.CommitIfStartedByMe(true);
                return ActionResult<Documento>.Ok(Documento.GetByID(Database, doc));
            }
            catch (Exception ex)
            {
                Database.RollbackIfStartedByMe(true);
                return ActionResult<Documento>.Erro(ex.Message);
            }
        }
    }

    /// <summary>A list of accounts.</summary>
    public class UtilizadorContaList : List<UtilizadorConta>
    {
        private readonly Sige3Database _db;

        public UtilizadorContaList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>The user's active accounts in the current entity (all of them when none is set).</summary>
        public void SelectRowByUtilizador(int utilizador)
        {
            Clear();
            int entidade = _db.EntidadeActual == null ? 0 : _db.EntidadeActual.ID;
            foreach (DataRow r in _db.Query("select * from contas where utilizador_id = @p0 and activa and (@p1 = 0 or entidade_id = @p1 or entidade_id is null) order by id", utilizador, entidade).Rows)
                Add(UtilizadorConta.Ler(_db, r));
        }
    }
}
