using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Encomendas
{
    /// <summary>A product that can be ordered, with its price for the customer.</summary>
    public class EncomendaForSale
    {
        private bool _selected;

        internal EncomendasForSale Lista { get; set; }
        public Produto Produto { get; set; }
        public PrecoProduto Preco { get; set; }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; Lista?.Mudou(); }
        }
    }

    /// <summary>The products on order sale; tells when the selection changes.</summary>
    public class EncomendasForSale : List<EncomendaForSale>
    {
        public delegate void EventOnSelectionChanged();
        public event EventOnSelectionChanged OnSelectionChanged;

        internal void Mudou() { OnSelectionChanged?.Invoke(); }

        /// <summary>Total price of the selected (or all) products.</summary>
        public PrecoProduto GetTotal(bool soSelecionados)
        {
            decimal t = 0;
            foreach (EncomendaForSale e in this)
                if (e.Selected || !soSelecionados) t += e.Preco.Valor;
            return new PrecoProduto(t, t);
        }
    }

    /// <summary>An order of the customer: what it costs, what was paid, what is left.</summary>
    public class EncomendaForDeliver
    {
        private bool _selected;

        internal EncomendasForDeliver Lista { get; set; }
        public int ID { get; set; }
        public Produto Produto { get; set; }
        public decimal Total { get; set; }
        public PrecoProduto Pago { get; set; }
        public PrecoProduto FaltaPagar { get { return new PrecoProduto(Total - Pago.Valor, Total - Pago.Valor); } }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; Lista?.Mudou(); }
        }
    }

    /// <summary>The customer's open orders; tells when the selection changes.</summary>
    public class EncomendasForDeliver : List<EncomendaForDeliver>
    {
        public delegate void EventOnSelectionChanged();
        public event EventOnSelectionChanged OnSelectionChanged;

        internal void Mudou() { OnSelectionChanged?.Invoke(); }

        public PrecoProduto GetPago(bool soSelecionados)
        {
            decimal t = 0;
            foreach (EncomendaForDeliver e in this)
                if (e.Selected || !soSelecionados) t += e.Pago.Valor;
            return new PrecoProduto(t, t);
        }

        public PrecoProduto GetFaltaPagar(bool soSelecionados)
        {
            decimal t = 0;
            foreach (EncomendaForDeliver e in this)
                if (e.Selected || !soSelecionados) t += e.FaltaPagar.Valor;
            return new PrecoProduto(t, t);
        }
    }

    /// <summary>The document written by an order operation (its id in documentos).</summary>
    public class PosDocumentResult
    {
        /// <summary>Id (documentos.id) of the document written, or null when none was.</summary>
        internal object DocumentoID { get; set; }

        /// <summary>The document written, read back for its ticket; null when none was.</summary>
        public QuabeLor.Business.Documentos.Documento Documento
        {
            get { return DocumentoID is int ? QuabeLor.Business.Documentos.Documento.GetByID(Sige3AppBase.Database, (int)DocumentoID) : null; }
        }
    }

    /// <summary>Result of an order operation: Ok, or the error.</summary>
    public class PosEncomendasResultBase
    {
        public bool Ok { get { return Erro == null; } }
        public string Erro { get; set; }
        public decimal Value1 { get; set; }

        public bool IsOk() { return Ok; }

        public string GetErrorMsg() { return Erro ?? ""; }

        protected static PosDocumentResult Doc(object id) { return new PosDocumentResult { DocumentoID = id }; }
    }

    public class PosEncomendasOrderSessionResult : PosEncomendasResultBase
    {
        public PosDocumentResult PosDocumentOrderResult { get; set; }
    }

    public class PosEncomendasDeliverResult : PosEncomendasResultBase
    {
        public PosDocumentResult DocResult { get; set; }
    }

    public class PosEncomendasOrderAbortResult : PosEncomendasResultBase
    {
        public PosDocumentResult DocumentResult { get; set; }
    }

    /// <summary>Placing orders: the customer picks products; each pays its deposit part from the account now.</summary>
    public class PosEncomendasOrderSession
    {
        private readonly Utilizador _ut;

        public PosEncomendasOrderSession(Utilizador ut, UtilizadorConta conta)
        {
            _ut = ut;
            Encomendas = new EncomendasForSale();
            foreach (DataRow r in Sige3AppBase.Database.Query("select id from produtos where encomendavel and activo and pode_vender order by nome").Rows)
            {
                tblProduto p = Produto.GetByID(Sige3AppBase.Database, (int)r["id"]);
                Encomendas.Add(new EncomendaForSale { Lista = Encomendas, Produto = p, Preco = p.GetPrecoProduto(conta, ut, 0) });
            }
        }

        public EncomendasForSale Encomendas { get; private set; }

        /// <summary>Orders the selected products; the deposits are paid in one document. Refused without balance.</summary>
        public PosEncomendasOrderSessionResult Order(bool imprimir)
        {
            List<EncomendaForSale> sel = Encomendas.FindAll(e => e.Selected);
            if (sel.Count == 0) return new PosEncomendasOrderSessionResult { Erro = "Nenhum produto escolhido" };
            Sige3Database db = Sige3AppBase.Database;
            db.StartTransactionIfStartedByMe(true);
            try
            {
                object doc = null;
                foreach (EncomendaForSale e in sel)
                {
                    decimal sinal = Math.Round(e.Preco.Valor * (decimal)db.Scalar("select sinal_encomenda from produtos where id = @p0", e.Produto.ID) / 100, 2);
                    int d = DocumentoVenda.Escrever(db, _ut.ID, e.Produto.ID, "Encomenda " + e.Produto.Descricao, 1, sinal, e.Produto.Iva, true);
                    doc = doc ?? d;
                    db.Execute("insert into encomendas (utilizador_id, produto_id, preco, pago) values (@p0, @p1, @p2, @p3)", _ut.ID, e.Produto.ID, e.Preco.Valor, sinal);
                }
                db.CommitIfStartedByMe(true);
                foreach (EncomendaForSale e in sel) e.Selected = false;
                return new PosEncomendasOrderSessionResult { PosDocumentOrderResult = new PosDocumentResult { DocumentoID = doc } };
            }
            catch (Exception ex)
            {
                db.RollbackIfStartedByMe(true);
                return new PosEncomendasOrderSessionResult { Erro = ex.Message };
            }
        }
    }

    /// <summary>Delivering (or, with paraCancelar, cancelling) the customer's open orders.</summary>
    public class PosEncomendasDeliverSession
    {
        private readonly Utilizador _ut;

        /// <summary>Asked before the missing amount (negative valor) is moved from another account of the customer.</summary>
        public delegate bool EventOnNeedTranfer(decimal valor);
        public event EventOnNeedTranfer OnNeedTranfer;

        public PosEncomendasDeliverSession(Utilizador ut, UtilizadorConta conta, bool paraCancelar)
        {
            _ut = ut;
            Encomendas = new EncomendasForDeliver();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from encomendas where utilizador_id = @p0 and estado = 'Encomendada' order by data, id", ut.ID).Rows)
                Encomendas.Add(new EncomendaForDeliver
                {
                    Lista = Encomendas,
                    ID = (int)r["id"],
                    Produto = Produto.GetByID(Sige3AppBase.Database, (int)r["produto_id"]),
                    Total = (decimal)r["preco"] * (decimal)r["quantidade"],
                    Pago = new PrecoProduto((decimal)r["pago"], (decimal)r["pago"]),
                });
        }

        public EncomendasForDeliver Encomendas { get; private set; }

        /// <summary>Balance of the account principal, or with outras of the customer's other accounts.</summary>
        private decimal Saldo(int principal, bool outras)
        {
            return (decimal)Sige3AppBase.Database.Scalar("select coalesce(sum(saldo), 0) from contas where utilizador_id = @p0 and activa and (id = @p1) <> @p2", _ut.ID, principal, outras);
        }

        private int ContaPrincipal()
        {
            return Convert.ToInt32(Sige3AppBase.Database.Scalar("select min(id) from contas where utilizador_id = @p0 and activa", _ut.ID));
        }

        /// <summary>Whether the main account pays what is left of the selected orders; Value1 is the shortfall.</summary>
        public PosEncomendasResultBase TestSaldoToSell()
        {
            decimal falta = Encomendas.GetFaltaPagar(true).Valor - Saldo(ContaPrincipal(), false);
            if (falta > 0) return new PosEncomendasResultBase { Erro = "Saldo insuficiente", Value1 = falta };
            return new PosEncomendasResultBase();
        }

        /// <summary>
        /// Delivers the selected orders charging what is left. When the main account is short and
        /// another account of the customer covers it, the amount moves over once OnNeedTranfer agrees.
        /// </summary>
        public PosEncomendasDeliverResult DeliverOrder(bool imprimir)
        {
            List<EncomendaForDeliver> sel = Encomendas.FindAll(e => e.Selected);
            if (sel.Count == 0) return new PosEncomendasDeliverResult { Erro = "Nenhuma encomenda escolhida" };
            Sige3Database db = Sige3AppBase.Database;
            PosEncomendasResultBase teste = TestSaldoToSell();
            int principal = ContaPrincipal();
            db.StartTransactionIfStartedByMe(true);
            try
            {
                if (!teste.Ok)
                {
                    if (OnNeedTranfer == null || Saldo(principal, true) < teste.Value1 || !OnNeedTranfer(-teste.Value1))
                    {
                        db.RollbackIfStartedByMe(true);
                        return new PosEncomendasDeliverResult { Erro = teste.Erro, Value1 = teste.Value1 };
                    }
                    int outra = Convert.ToInt32(db.Scalar("select id from contas where utilizador_id = @p0 and activa and id <> @p1 and saldo >= @p2 order by id limit 1", _ut.ID, principal, teste.Value1));
                    db.Execute("update contas set saldo = saldo - @p1 where id = @p0", outra, teste.Value1);
                    db.Execute("update contas set saldo = saldo + @p1 where id = @p0", principal, teste.Value1);
                    db.Execute("insert into movimentos_conta (conta_id, valor, descricao) values (@p0, @p1, 'Transferência'), (@p2, @p3, 'Transferência')", outra, -teste.Value1, principal, teste.Value1);
                }
                object doc = null;
                foreach (EncomendaForDeliver e in sel)
                {
                    decimal falta = e.FaltaPagar.Valor;
                    if (falta != 0)
                        doc = doc ?? DocumentoVenda.Escrever(db, _ut.ID, e.Produto.ID, "Entrega " + e.Produto.Descricao, 1, falta, e.Produto.Iva, true);
                    db.Execute("update encomendas set estado = 'Entregue', pago = preco * quantidade, data_entrega = localtimestamp where id = @p0 and estado = 'Encomendada'", e.ID);
                }
                db.CommitIfStartedByMe(true);
                Encomendas.RemoveAll(e => e.Selected);
                return new PosEncomendasDeliverResult { DocResult = new PosDocumentResult { DocumentoID = doc } };
            }
            catch (Exception ex)
            {
                db.RollbackIfStartedByMe(true);
                return new PosEncomendasDeliverResult { Erro = ex.Message };
            }
        }

        /// <summary>Cancels the selected orders, giving back what was paid.</summary>
        public PosEncomendasOrderAbortResult CancelOrder(bool imprimir)
        {
            List<EncomendaForDeliver> sel = Encomendas.FindAll(e => e.Selected);
            if (sel.Count == 0) return new PosEncomendasOrderAbortResult { Erro = "Nenhuma encomenda escolhida" };
            Sige3Database db = Sige3AppBase.Database;
            db.StartTransactionIfStartedByMe(true);
            try
            {
                object doc = null;
                foreach (EncomendaForDeliver e in sel)
                {
                    if (e.Pago.Valor != 0)
                        doc = doc ?? DocumentoVenda.Escrever(db, _ut.ID, e.Produto.ID, "Anulação encomenda " + e.Produto.Descricao, -1, e.Pago.Valor, e.Produto.Iva, false);
                    db.Execute("update encomendas set estado = 'Cancelada' where id = @p0 and estado = 'Encomendada'", e.ID);
                }
                db.CommitIfStartedByMe(true);
                Encomendas.RemoveAll(e => e.Selected);
                return new PosEncomendasOrderAbortResult { DocumentResult = new PosDocumentResult { DocumentoID = doc } };
            }
            catch (Exception ex)
            {
                db.RollbackIfStartedByMe(true);
                return new PosEncomendasOrderAbortResult { Erro = ex.Message };
            }
        }
    }
}
