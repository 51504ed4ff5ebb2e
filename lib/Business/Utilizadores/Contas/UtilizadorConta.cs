using QuabeLor.Types.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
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
            return Movimentar("CE", -total, total, "Equitrac: " + sector.Nome, null, true);
        }

        /// <summary>Reads the balance again.</summary>
        public void Refresh()
        {
            SaldoInv = Convert.ToDecimal(Database.Scalar("select saldo from contas where id = @p0", ID));
        }

        /// <summary>
        /// Writes, through the document engine and in one transaction, a document of the series
        /// with one value line of total, its payments (cash when none are given) or, with
        /// pagoDaConta, paid from this account; the account moves by movimento.
        /// </summary>
        internal ActionResult<Documento> Movimentar(string tipoSerie, decimal movimento, decimal total, string descricao, DocumentoPagamentoList pagamentos, bool pagoDaConta = false)
        {
            int entidade = refEntidade != 0 ? refEntidade : Database.EntidadeActual != null ? Database.EntidadeActual.ID : 0;
            TipoDocumentoSerie serie = TipoDocumentoSerie.GetByTipo(Database, tipoSerie, entidade);
            if (serie == null)
                return ActionResult<Documento>.Erro("Não há série de documentos " + tipoSerie + ".");
            Documento doc = new Documento(Database);
            doc.FillUtilizador(serie, Sige3AppBase.Now, pagoDaConta ? this : null);
            doc.refUtilizador = refUtilizador;
            doc.Linhas.Add(new DocumentoLinha(Database) { Tipo = DocumentoLinhaTipos.Valor, Descricao = descricao, Quant = 1, PrecoUnitario = total });
            if (!pagoDaConta && (pagamentos == null || pagamentos.Count == 0 || pagamentos[0] == null))
                pagamentos = new DocumentoPagamento(Database) { Modo = ModoPagamento.GetByTipo(Database, ModoPagamentoTipos.Dinheiro), ValorEntregue = total }.AsList();
            InsertAndIntegrateResult r = doc.InsertAndIntegrateConta(true, this, movimento, descricao, pagoDaConta ? null : pagamentos);
            if (!r.IsOk())
                return ActionResult<Documento>.Erro(r.GetErrorMessage());
            Refresh();
            return ActionResult<Documento>.Ok(doc);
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
