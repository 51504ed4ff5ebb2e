using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Caucoes
{
    /// <summary>A deposit product offered to the user.</summary>
    public class CaucaoForSale
    {
        private bool _selected;

        internal CaucoesForSale Lista { get; set; }
        public Produto Produto { get; set; }
        public PrecoProduto Preco { get; set; }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; if (value) Lista?.Mudou(this); }
        }

        public void UnSelected()
        {
            _selected = false;
        }
    }

    /// <summary>Result of paying deposits.</summary>
    public class PosCaucaoOrderSessionResult
    {
        public string Erro { get; set; }
        public bool Ok { get { return Erro == null; } }
        public object Documento { get; set; }

        /// <summary>The first deposit document written, for its ticket.</summary>
        public QuabeLor.Sige3.Encomendas.PosDocumentResult PosDocumentOrderResult
        {
            get { return new QuabeLor.Sige3.Encomendas.PosDocumentResult { DocumentoID = Documento }; }
        }

        public string GetErrorMsg() { return Erro ?? ""; }
    }

    /// <summary>The deposit products a user can pay from the account.</summary>
    public class CaucoesForSale : List<CaucaoForSale>
    {
        private readonly Utilizador _ut;

        public delegate void EventOnSelectionChanged(CaucaoForSale caucao);
        public event EventOnSelectionChanged OnSelectionChanged;

        public CaucoesForSale(Utilizador ut, UtilizadorConta conta)
        {
            _ut = ut;
            foreach (DataRow r in Sige3AppBase.Database.Query("select id from produtos where tipo = 'Caucao' and activo and pode_vender order by nome").Rows)
            {
                tblProduto p = Produto.GetByID(Sige3AppBase.Database, (int)r["id"]);
                Add(new CaucaoForSale { Lista = this, Produto = p, Preco = p.GetPrecoProduto(conta, ut, 0) });
            }
        }

        internal void Mudou(CaucaoForSale c) { OnSelectionChanged?.Invoke(c); }

        public PrecoProduto GetTotal(bool soSelecionados)
        {
            decimal t = 0;
            foreach (CaucaoForSale c in this)
                if (c.Selected || !soSelecionados) t += c.Preco.Valor;
            return new PrecoProduto(t, t);
        }

        /// <summary>Pays the selected deposits from the account (refused without balance) and records them.</summary>
        public PosCaucaoOrderSessionResult Order(bool imprimir)
        {
            List<CaucaoForSale> sel = FindAll(c => c.Selected);
            if (sel.Count == 0) return new PosCaucaoOrderSessionResult { Erro = "Nenhuma caução escolhida" };
            Sige3Database db = Sige3AppBase.Database;
            db.StartTransactionIfStartedByMe(true);
            try
            {
                object primeiro = null;
                foreach (CaucaoForSale c in sel)
                {
                    int doc = DocumentoVenda.Escrever(db, _ut.ID, c.Produto.ID, c.Produto.Descricao, 1, c.Preco.Valor, c.Produto.Iva, true);
                    primeiro = primeiro ?? doc;
                    db.Execute("insert into caucoes (utilizador_id, produto_id, valor_entregue, documento_id) values (@p0, @p1, @p2, @p3)", _ut.ID, c.Produto.ID, c.Preco.Valor, doc);
                }
                db.CommitIfStartedByMe(true);
                sel.ForEach(c => c.UnSelected());
                return new PosCaucaoOrderSessionResult { Documento = primeiro };
            }
            catch (Exception e)
            {
                db.RollbackIfStartedByMe(true);
                return new PosCaucaoOrderSessionResult { Erro = e.Message };
            }
        }
    }
}
