using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.Documentos
{
    /// <summary>
    /// A document (table documentos) with its lines and payments: a sale, or the refund of one.
    /// InsertAndIntegrate writes it in its series, its payments, the account movement and the
    /// till movement in one transaction.
    /// </summary>
    public partial class Documento : BusinessBase
    {
        private DocumentoLinhaList _extornadas;

        public Documento(Sige3Database db) : base(db)
        {
            Linhas = new DocumentoLinhaList(db);
            Pagamentos = new DocumentoPagamentoList(db);
        }

        public int ID { get; set; }
        public int DocumentoID { get { return ID; } }
        public int Numero { get; set; }
        public TipoDocumentoSerie Serie { get; set; }
        public DateTime Data { get; set; }
        public int refEntidade { get; set; }
        public int refPosto { get; set; }
        public int refOperador { get; set; }
        public int refUtilizador { get; set; }
        public int refConta { get; set; }
        public int refDocumentoOrigem { get; set; }
        /// <summary>The document this one reverses (the other name of refDocumentoOrigem).</summary>
        public int refDocumentoExtorno
        {
            get { return refDocumentoOrigem; }
            set { refDocumentoOrigem = value; }
        }
        /// <summary>Set on the documents of a deposit (caução).</summary>
        public bool IsCaucao { get; set; }
        public bool Anulado { get; set; }
        public string Obs { get; set; }
        public string TerceiroNome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        public string TransactionID { get; set; }
        /// <summary>The notes the next refund of this document will carry.</summary>
        public string ObservacoesExtornoTemp { get; set; }

        /// <summary>True when the document was paid at once (cash, card...) rather than from an account.</summary>
        public bool IsFacturaRecibo
        {
            get { return Pagamentos.Exists(p => p.refConta == 0); }
        }

        /// <summary>
        /// The documents this receipt settles, with the amount paid for each: an invoice-receipt
        /// (paid at once) settles itself; a document paid from an account settles none.
        /// </summary>
        public List<ReciboDocumento> ReciboDocumentos
        {
            get
            {
                List<ReciboDocumento> l = new List<ReciboDocumento>();
                if (IsFacturaRecibo) l.Add(new ReciboDocumento { Documento = this, Valor = Pagamentos.GetTotal() });
                return l;
            }
        }

        /// <summary>Set on a refund printed as a correction of the sale.</summary>
        public bool Correcao { get; set; }
        public DocumentoLinhaList Linhas { get; private set; }
        public DocumentoPagamentoList Pagamentos { get; private set; }

        public TipoDocumento TipoDocumento
        {
            get { return Serie == null ? null : Serie.TipoDocumento; }
        }

        public TiposDocumento TipoDocumentoTipo
        {
            get { return TipoDocumento == null ? 0 : TipoDocumento.Tipo; }
        }

        private int Sinal
        {
            get { return TipoDocumento == null ? 1 : TipoDocumento.Sinal; }
        }

        private string _descricao;
        private decimal? _total;

        /// <summary>When false, Descricao is the text set rather than type, series and number.</summary>
        public bool DescricaoAutomatica { get; set; } = true;

        public string Descricao
        {
            get
            {
                if (!DescricaoAutomatica && _descricao != null) return _descricao;
                return (TipoDocumento == null ? "" : TipoDocumento.Codigo + " ") + (Serie == null ? "" : Serie.Codigo) + "/" + Numero;
            }
            set { _descricao = value; }
        }

        /// <summary>The till's balance after this document (see DocumentoList.CalcularSaldosCaixa).</summary>
        public decimal SaldoCaixa { get; set; }

        public string SaldoCaixaAsStr
        {
            get { return SaldoCaixa.ToString("N2"); }
        }

        /// <summary>The cash this document moved in the till (negative when it paid out).</summary>
        public decimal ValorCaixa
        {
            get
            {
                if (ID == 0) return Total;
                return Convert.ToDecimal(Database.Scalar("select coalesce(sum(valor), 0) from movimentos_plano where documento_id = @p0", ID));
            }
        }

        public string DataAsStr
        {
            get { return Data.ToString("dd/MM/yyyy HH:mm"); }
        }

        public Totais Totais
        {
            get { return new Totais(Linhas); }
        }

        /// <summary>The total with VAT; a row that is not a document (a balance line) sets its own.</summary>
        public decimal Total
        {
            get { return _total ?? Totais.TotalComIva; }
            set { _total = value; }
        }

        public decimal TotalComIva
        {
            get { return Totais.TotalComIva; }
        }

        public Utilizador Utilizador
        {
            get { return refUtilizador == 0 ? null : Utilizador.GetByID(Database, refUtilizador); }
        }

        public UtilizadorConta Conta
        {
            get { return refConta == 0 ? null : UtilizadorConta.GetByID(refConta); }
        }

        public string OperadorNome
        {
            get { return refOperador == 0 ? "" : Convert.ToString(Database.Scalar("select nome from utilizadores where id = @p0", refOperador)); }
        }

        /// <summary>The name of the terminal that wrote the document.</summary>
        public string PostoNome
        {
            get { return refPosto == 0 ? "" : Convert.ToString(Database.Scalar("select nome from postos where id = @p0", refPosto)); }
        }

        /// <summary>The refunds written against this document.</summary>
        public DocumentoList Estornos
        {
            get { return DocumentoList.Select(Database, "d.documento_origem_id = @p0 and not d.anulado", ID); }
        }

        /// <summary>The refund lines already written against the lines of this document.</summary>
        public DocumentoLinhaList LinhasExtornadas
        {
            get
            {
                if (_extornadas == null)
                {
                    _extornadas = new DocumentoLinhaList(Database);
                    if (ID != 0) _extornadas.SelectRowByLinhasEstornadas(ID);
                }
                return _extornadas;
            }
        }

        /// <summary>What can still be refunded: the total less the refunds already written.</summary>
        public decimal ValorAEstornar
        {
            get
            {
                decimal estornado = 0;
                foreach (DocumentoLinha l in LinhasExtornadas) estornado += l.TotalComIva;
                return Math.Max(0, Convert.ToDecimal(Database.Scalar("select coalesce(sum(total), 0) from documento_linhas where documento_id = @p0", ID)) - estornado);
            }
        }

        public string ValorAEstornarAsStr
        {
            get { return ValorAEstornar.ToString("N2"); }
        }

        /// <summary>Forgets the refunds read, so they are read again.</summary>
        public void ClearEstornos()
        {
            _extornadas = null;
        }

        private void Fill(TipoDocumentoSerie serie, DateTime data)
        {
            Serie = serie;
            Data = data;
            refEntidade = serie != null && serie.refEntidade != 0 ? serie.refEntidade : (Database.EntidadeActual == null ? 0 : Database.EntidadeActual.ID);
            refPosto = Sige3AppBase.Info.Computer == null ? 0 : Sige3AppBase.Info.Computer.ID;
            refOperador = Sige3AppBase.Info.Operator == null ? 0 : Sige3AppBase.Info.Operator.ID;
        }

        /// <summary>A document of the account's owner, paid from the account unless payments are added.</summary>
        public void FillUtilizador(TipoDocumentoSerie serie, DateTime data, UtilizadorConta conta)
        {
            Fill(serie, data);
            refConta = conta == null ? 0 : conta.ID;
            refUtilizador = conta == null ? 0 : conta.refUtilizador;
        }

        public void FillUtilizador(TipoDocumentoSerie serie, DateTime data, Utilizador utilizador)
        {
            Fill(serie, data);
            refUtilizador = utilizador == null ? 0 : utilizador.ID;
        }

        /// <summary>A document of a customer without account (named by the third party).</summary>
        public void FillTerceiro(TipoDocumentoSerie serie, DateTime data, Terceiro terceiro)
        {
            Fill(serie, data);
            if (terceiro == null) return;
            TerceiroNome = terceiro.Nome;
            NIF = terceiro.NIF;
            Morada = terceiro.Morada;
        }

        /// <summary>
        /// Writes the document in its series with its lines and payments, moves the account (when
        /// paid from it), the till (cash payments) and the stock of the terminal's warehouse (a sale
        /// takes it, a refund gives it back), all in one transaction. The balance check runs inside
        /// the transaction with the account row locked.
        /// </summary>
        public InsertAndIntegrateResult InsertAndIntegrate(bool transStart = true, Func<UtilizadorConta, AnaliseSaldoResult> analiseSaldo = null, DocumentoPagamentoList pagamentos = null)
        {
            if (Serie == null) return InsertAndIntegrateResult.Erro("Série do documento não configurada");
            if (ID != 0) return InsertAndIntegrateResult.Erro("O documento já foi gravado");
            if (pagamentos != null) Pagamentos.AddRange(pagamentos);
            Database.StartTransactionIfStartedByMe(transStart);
            try
            {
                decimal total = Totais.TotalComIva;
                bool pagoDaConta = refConta != 0 && Pagamentos.Count == 0 && _contaMovimento == 0;
                if (_contaMovimento != 0 && _movimento < 0
                    && Convert.ToDecimal(Database.Scalar("select saldo from contas where id = @p0 for update", _contaMovimento)) + _movimento < 0)
                {
                    Database.RollbackIfStartedByMe(transStart);
                    return InsertAndIntegrateResult.Erro("Saldo insuficiente.");
                }
                if (pagoDaConta)
                {
                    decimal saldo = Convert.ToDecimal(Database.Scalar("select saldo from contas where id = @p0 for update", refConta));
                    UtilizadorConta conta = Conta;
                    AnaliseSaldoResult a = analiseSaldo != null ? analiseSaldo(conta)
                        : (Sinal > 0 && saldo < total && conta.Tipo != ContaTipos.Eventual && !MioApplication.SIGE.POS.Params.VendeComSaldoNegativo ? AnaliseSaldoResult.Insuficiente() : AnaliseSaldoResult.Ok());
                    if (!a.IsOk())
                    {
                        Database.RollbackIfStartedByMe(transStart);
                        return new InsertAndIntegrateResult { AnaliseSaldo = a, ErrorMsg = a.GetErrorMsg() };
                    }
                }
                Numero = Serie.ProximoNumero(Database);
                ID = Database.Insert(
                    "insert into documentos (serie_id, numero, data, entidade_id, posto_id, operador_id, utilizador_id, total, tipo_documento_id, " +
                    "documento_origem_id, conta_id, obs, terceiro_nome, terceiro_nif, terceiro_morada, transaction_id) " +
                    "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15) returning id",
                    Serie.ID, Numero, Data, Ref(refEntidade), Ref(refPosto), Ref(refOperador), Ref(refUtilizador), total,
                    TipoDocumento == null ? null : (object)TipoDocumento.ID, Ref(refDocumentoOrigem), Ref(refConta), Obs, TerceiroNome, NIF, Morada, TransactionID);
                for (int i = 0; i < Linhas.Count; i++)
                {
                    Linhas[i].Insert(ID, i + 1);
                    if (Linhas[i].Produto != null && Linhas[i].Produto.ControlaStock && Sige3AppBase.Info.Computer != null && Sige3AppBase.Info.Computer.refArmazem != 0)
                        Stocks.StockArmazem.Movimentar(Database, Linhas[i].refProduto, Sige3AppBase.Info.Computer.refArmazem, -(decimal)Linhas[i].Quant * Sinal, "Venda", Descricao);
                }
                InsertRefeicao();
                if (pagoDaConta)
                    MovimentarConta(refConta, -total * Sinal, Descricao);
                foreach (DocumentoPagamento p in Pagamentos)
                {
                    p.Insert(ID, Sinal);
                    if (p.refConta != 0)
                        MovimentarConta(p.refConta, -p.Valor * Sinal, Descricao);
                    else if (p.Modo != null && p.Modo.TipoEnum == ModoPagamentoTipos.Numerario)
                        QuabeLor.Business.Planos.Plano.Movimentar(Database, p.refPlano, p.Valor * Sinal, ID, null, Descricao);
                }
                if (_contaMovimento != 0)
                    MovimentarConta(_contaMovimento, _movimento, _descricaoMovimento);
                Database.CommitIfStartedByMe(transStart);
                return new InsertAndIntegrateResult();
            }
            catch (Exception ex)
            {
                Database.RollbackIfStartedByMe(transStart);
                ID = 0;
                return InsertAndIntegrateResult.Erro(ex.Message);
            }
        }

        /// <summary>
        /// Writes this document (in a refund series) as the reversal of original: each line points
        /// at the original's line of the same product. With validar, a reversal worth more than
        /// what is left to refund of the original is refused. A reversal written on its own
        /// (transStart) with no account or payments gives the amount back to the original's
        /// account; in the caller's transaction, the caller's next document settles it (a cash
        /// refund, an invoice).
        /// </summary>
        public InsertAndIntegrateResult InsertAndIntegrateExtorno(bool transStart, Documento original, bool validar)
        {
            if (validar && Totais.TotalComIva > original.ValorAEstornar)
                return InsertAndIntegrateResult.Erro("Valor a estornar superior ao que falta estornar de " + original.Descricao);
            if (transStart && refConta == 0 && Pagamentos.Count == 0)
                refConta = original.refConta;
            refDocumentoOrigem = original.ID;
            foreach (DocumentoLinha l in Linhas)
            {
                DocumentoLinha o = original.Linhas.Find(x => x.refProduto != 0 && x.refProduto == l.refProduto);
                if (o != null) l.refLinhaOrigem = o.ID;
            }
            return InsertAndIntegrate(transStart);
        }

        private static object Ref(int id)
        {
            return id == 0 ? null : (object)id;
        }

        private void MovimentarConta(int contaId, decimal valor, string descricao)
        {
            Database.Execute("update contas set saldo = saldo + @p0 where id = @p1", valor, contaId);
            Database.Execute("insert into movimentos_conta (conta_id, data, valor, documento_id, descricao) values (@p0, @p1, @p2, @p3, @p4)",
                contaId, Data, valor, ID, descricao);
        }

        private int _contaMovimento;
        private decimal _movimento;
        private string _descricaoMovimento;

        /// <summary>
        /// Writes a document of the account itself (top-up, returned balance, transfer out of it):
        /// besides its lines and payments, the account moves by movimento (positive credits it).
        /// A debit may not leave the account below zero. The payments cover the total; what one
        /// hands over beyond it is change.
        /// </summary>
        internal InsertAndIntegrateResult InsertAndIntegrateConta(bool transStart, UtilizadorConta conta, decimal movimento, string descricao, DocumentoPagamentoList pagamentos)
        {
            decimal falta = Totais.TotalComIva;
            if (pagamentos != null)
                foreach (DocumentoPagamento p in pagamentos)
                    if (p != null)
                    {
                        p.ValorEntregue = Math.Abs(p.ValorEntregue);
                        p.Troco = Math.Max(0, p.ValorEntregue - falta);
                        falta -= p.Valor;
                        Pagamentos.Add(p);
                    }
            _contaMovimento = conta.ID;
            _movimento = movimento;
            _descricaoMovimento = descricao;
            try
            {
                return InsertAndIntegrate(transStart);
            }
            finally
            {
                _contaMovimento = 0;
            }
        }

        /// <summary>Saves the notes and the third party's data of a written document.</summary>
        public void Update()
        {
            Database.Execute("update documentos set obs = @p0, terceiro_nome = @p1, terceiro_nif = @p2, terceiro_morada = @p3, transaction_id = @p4 where id = @p5",
                Obs, TerceiroNome, NIF, Morada, TransactionID, ID);
        }

        /// <summary>
        /// Writes the refund of the lines in Linhas (each pointing at the sold line it reverses);
        /// with total, of every line not yet refunded. Money goes back the way it came: to the
        /// account, or out of the till by the payments given or the sale's own mode.
        /// </summary>
        public ExtornoResult Extornar(bool transStart, out Documento docExtorno, bool total, DocumentoPagamentoList pagamentos = null)
        {
            return Extornar(transStart, out docExtorno, Sige3AppBase.Now, total, pagamentos);
        }

        /// <summary>Writes the refund dated data; with correcao it is printed as a correction of the sale.</summary>
        public ExtornoResult Extornar(bool transStart, out Documento docExtorno, DateTime data, bool total, DocumentoPagamentoList pagamentos = null, bool correcao = false)
        {
            docExtorno = null;
            if (ID == 0) return ExtornoResult.Erro("Documento não gravado");
            if (Sinal < 0) return ExtornoResult.Erro("Um estorno não se estorna");
            ClearEstornos();
            DocumentoLinhaList vendidas = new DocumentoLinhaList(Database);
            vendidas.SelectRowByDocumento(ID);
            DocumentoLinhaList porEstornar = new DocumentoLinhaList(Database);
            porEstornar.AddRange(vendidas);
            porEstornar.FilterEstornados(LinhasExtornadas);
            DocumentoLinhaList linhas = total ? porEstornar : Linhas;
            TipoDocumentoSerie serie = TipoDocumentoSerie.GetSerie(Database, data, TipoConfiguracaoSerie.POSExtorno, null);
            if (serie == null) return ExtornoResult.Erro("Série de estornos não configurada");
            Documento e = new Documento(Database);
            e.Fill(serie, data);
            e.Obs = ObservacoesExtornoTemp;
            e.Correcao = correcao;
            e.refUtilizador = refUtilizador;
            e.refDocumentoOrigem = ID;
            e.TerceiroNome = TerceiroNome;
            e.NIF = NIF;
            foreach (DocumentoLinha l in linhas)
            {
                if (l.Tipo == DocumentoLinhaTipos.Texto || l.Quant <= 0) continue;
                DocumentoLinha resto = porEstornar.Find(x => x.ID == l.ID);
                if (resto == null || resto.Quant < l.Quant)
                    return ExtornoResult.Erro("Quantidade a estornar superior à que falta estornar: " + l.Descricao);
                DocumentoLinha n = l.Clone();
                n.ID = 0;
                n.refLinhaOrigem = l.ID;
                e.Linhas.Add(n);
            }
            if (e.Linhas.Count == 0) return ExtornoResult.Erro("Nada a estornar");
            decimal valor = e.Totais.TotalComIva;
            DocumentoPagamentoList pagos = new DocumentoPagamentoList(Database);
            pagos.SelectByDocumento(ID);
            if (pagamentos != null && pagamentos.Count > 0)
            {
                foreach (DocumentoPagamento p in pagamentos) { p.ValorEntregue = valor; p.Troco = 0; }
                e.Pagamentos.Add(pagamentos[0]);
            }
            else if (refConta != 0 && pagos.TrueForAll(p => p.refConta != 0))
                e.refConta = refConta;
            else if (pagos.Count > 0)
                e.Pagamentos.Add(new DocumentoPagamento(Database) { refModoPagamento = pagos[0].refModoPagamento, refPlano = pagos[0].refPlano, refConta = pagos[0].refConta, ValorEntregue = valor, DataPagamento = e.Data });
            else
                e.Pagamentos.Add(new DocumentoPagamento(Database) { Modo = ModoPagamento.GetByTipo(Database, ModoPagamentoTipos.Numerario), ValorEntregue = valor, DataPagamento = e.Data });
            InsertAndIntegrateResult r = e.InsertAndIntegrate(transStart);
            if (!r.IsOk()) return ExtornoResult.Erro(r.GetErrorMessage());
            ClearEstornos();
            docExtorno = e;
            return new ExtornoResult { Documento = e };
        }

        internal static Documento Fill(Sige3Database db, DataRow r)
        {
            Documento d = new Documento(db);
            d.ID = (int)r["id"];
            d.Numero = (int)r["numero"];
            d.Serie = r["serie_id"] is int ? TipoDocumentoSerie.GetByID(db, (int)r["serie_id"]) : null;
            d.Data = (DateTime)r["data"];
            d.refEntidade = r["entidade_id"] is int ? (int)r["entidade_id"] : 0;
            d.refPosto = r["posto_id"] is int ? (int)r["posto_id"] : 0;
            d.refOperador = r["operador_id"] is int ? (int)r["operador_id"] : 0;
            d.refUtilizador = r["utilizador_id"] is int ? (int)r["utilizador_id"] : 0;
            d.refConta = r["conta_id"] is int ? (int)r["conta_id"] : 0;
            d.refDocumentoOrigem = r["documento_origem_id"] is int ? (int)r["documento_origem_id"] : 0;
            d.Anulado = (bool)r["anulado"];
            d.Obs = r["obs"] as string;
            d.TerceiroNome = r["terceiro_nome"] as string;
            d.NIF = r["terceiro_nif"] as string;
            d.Morada = r["terceiro_morada"] as string;
            d.TransactionID = r["transaction_id"] as string;
            d.Linhas.SelectRowByDocumento(d.ID);
            d.Pagamentos.SelectByDocumento(d.ID);
            return d;
        }

        public static Documento GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from documentos where id = @p0", id);
            return r == null ? null : Fill(db, r);
        }

        /// <summary>The last document of the terminal on that day, or null.</summary>
        public static Documento GetUltimodoDia(int postoId, DateTime dia)
        {
            return DoDia(postoId, dia, "desc");
        }

        /// <summary>The first document of the terminal on that day, or null.</summary>
        public static Documento GetPrimeirodoDia(int postoId, DateTime dia)
        {
            return DoDia(postoId, dia, "asc");
        }

        private static Documento DoDia(int postoId, DateTime dia, string ordem)
        {
            Sige3Database db = Sige3AppBase.Database;
            DataRow r = db.QueryRow("select * from documentos where posto_id = @p0 and data >= @p1 and data < @p2 order by data " + ordem + ", id " + ordem + " limit 1",
                postoId, dia.Date, dia.Date.AddDays(1));
            return r == null ? null : Fill(db, r);
        }

        public override string ToString()
        {
            return Descricao;
        }
    }

    /// <summary>The totals of a document's lines (prices with VAT).</summary>
    public class Totais
    {
        public Totais(DocumentoLinhaList linhas)
        {
            foreach (DocumentoLinha l in linhas)
            {
                TotalComIva += l.TotalComIva;
                TotalSemIva += l.TotalSemIva;
            }
        }

        public decimal TotalComIva { get; private set; }
        public decimal TotalSemIva { get; private set; }
        /// <summary>The part paid from the customer's (first) account: the whole document here.</summary>
        public decimal Total1ComIva { get { return TotalComIva; } }
        /// <summary>The part paid from a second account: what the first does not pay, nothing here.</summary>
        public decimal Total2ComIva { get { return TotalComIva - Total1ComIva; } }
        public decimal TotalIva { get { return TotalComIva - TotalSemIva; } }
        public string TotalComIvaAsStr { get { return TotalComIva.ToString("N2"); } }
    }

    /// <summary>A document settled by a receipt and the amount the receipt paid for it.</summary>
    public class ReciboDocumento
    {
        public Documento Documento { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>The outcome of writing a document.</summary>
    public class InsertAndIntegrateResult
    {
        public string ErrorMsg { get; set; }
        public AnaliseSaldoResult AnaliseSaldo { get; set; }

        public bool IsOk()
        {
            return ErrorMsg == null;
        }

        public string GetErrorMessage()
        {
            return ErrorMsg;
        }

        internal static InsertAndIntegrateResult Erro(string msg)
        {
            return new InsertAndIntegrateResult { ErrorMsg = msg };
        }

        public override string ToString()
        {
            return ErrorMsg ?? "Ok";
        }
    }

    /// <summary>The outcome of a refund: the refund document, or why none was written.</summary>
    public class ExtornoResult
    {
        public Documento Documento { get; set; }
        public string ErrorMsg { get; set; }

        public bool IsOk()
        {
            return ErrorMsg == null;
        }

        internal static ExtornoResult Erro(string msg)
        {
            return new ExtornoResult { ErrorMsg = msg };
        }
    }
}
