using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Documentos
{
    /// <summary>Kinds of document line; Print is the text line's other name.</summary>
    public enum DocumentoLinhaTipos
    {
        Normal = 0,
        Valor = 1,
        Texto = 2,
        Print = Texto,
        /// <summary>A voucher the customer can have paid out (see DocumentoList.SelectValesNaoExtornados).</summary>
        Vale = 3
    }

    /// <summary>
    /// A line of a document (table documento_linhas): a product sold, a plain value or a text.
    /// Prices include VAT; a refund line points at the line it reverses (refLinhaOrigem).
    /// </summary>
    public class DocumentoLinha : BusinessBase
    {
        private Produto _produto;

        public DocumentoLinha(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refDocumento { get; set; }
        public int Ordem { get; set; }
        public DocumentoLinhaTipos Tipo { get; set; }
        public int refProduto { get; set; }
        public int refLinhaOrigem { get; set; }
        public string Descricao { get; set; }
        public double Quant { get; set; }
        /// <summary>Unit price with VAT.</summary>
        public decimal PrecoUnitario { get; set; }
        /// <summary>VAT rate in percent.</summary>
        public decimal TaxaIva { get; set; }

        public Produto Produto
        {
            get
            {
                if (_produto == null && refProduto != 0) _produto = Produto.GetByID(Database, refProduto);
                return _produto;
            }
            set
            {
                _produto = value;
                refProduto = value == null ? 0 : value.ID;
            }
        }

        public decimal TotalComIva
        {
            get { return Tipo == DocumentoLinhaTipos.Texto ? 0 : Math.Round((decimal)Quant * PrecoUnitario, 2); }
        }

        public decimal TotalSemIva
        {
            get { return Math.Round(TotalComIva / (1 + TaxaIva / 100), 2); }
        }

        /// <summary>The part paid from the customer's (first) account: the whole line.</summary>
        public string Total1ComIvaAsStr
        {
            get { return TotalComIvaAsStr; }
        }

        /// <summary>The part paid from a second account: nothing, as lines are not split.</summary>
        public string Total2ComIvaAsStr
        {
            get { return 0m.ToString("N2"); }
        }

        public string QuantAsStr
        {
            get { return Quant.ToString("0.###", CultureInfo.CurrentCulture); }
        }

        public string TotalComIvaAsStr
        {
            get { return TotalComIva.ToString("N2"); }
        }

        public DocumentoLinha Clone()
        {
            return (DocumentoLinha)MemberwiseClone();
        }

        internal void Insert(int documentoId, int ordem)
        {
            refDocumento = documentoId;
            Ordem = ordem;
            ID = Database.Insert(
                "insert into documento_linhas (documento_id, ordem, produto_id, descricao, quantidade, preco, iva, total, tipo, linha_origem_id) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9) returning id",
                documentoId, ordem, refProduto == 0 ? (object)null : refProduto, Descricao, (decimal)Quant, PrecoUnitario, TaxaIva,
                TotalComIva, (int)Tipo, refLinhaOrigem == 0 ? (object)null : refLinhaOrigem);
        }

        internal static DocumentoLinha Fill(Sige3Database db, DataRow r)
        {
            return new DocumentoLinha(db)
            {
                ID = (int)r["id"],
                refDocumento = (int)r["documento_id"],
                Ordem = (int)r["ordem"],
                Tipo = (DocumentoLinhaTipos)(int)r["tipo"],
                refProduto = r["produto_id"] is int ? (int)r["produto_id"] : 0,
                refLinhaOrigem = r["linha_origem_id"] is int ? (int)r["linha_origem_id"] : 0,
                Descricao = r["descricao"] as string,
                Quant = (double)(decimal)r["quantidade"],
                PrecoUnitario = (decimal)r["preco"],
                TaxaIva = (decimal)r["iva"]
            };
        }
    }

    /// <summary>The lines of a document.</summary>
    public class DocumentoLinhaList : List<DocumentoLinha>
    {
        public DocumentoLinhaList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        /// <summary>Adds a product line at the price given (with VAT).</summary>
        public DocumentoLinha AddNormal(Produto produto, double quant, decimal preco)
        {
            DocumentoLinha l = new DocumentoLinha(Database) { Tipo = DocumentoLinhaTipos.Normal, Produto = produto, Descricao = produto.Descricao, Quant = quant, PrecoUnitario = preco, TaxaIva = produto.Iva };
            Add(l);
            return l;
        }

        /// <summary>Adds a line of a plain value (no product, no VAT).</summary>
        public DocumentoLinha AddValor(string descricao, decimal valor)
        {
            DocumentoLinha l = new DocumentoLinha(Database) { Tipo = DocumentoLinhaTipos.Valor, Descricao = descricao, Quant = 1, PrecoUnitario = valor };
            Add(l);
            return l;
        }

        /// <summary>Adds a line of text only.</summary>
        public DocumentoLinha AddTexto(string texto)
        {
            DocumentoLinha l = new DocumentoLinha(Database) { Tipo = DocumentoLinhaTipos.Texto, Descricao = texto, Quant = 0 };
            Add(l);
            return l;
        }

        public int IndexOfID(int id)
        {
            return FindIndex(l => l.ID == id);
        }

        public void SelectRowByDocumento(int documentoId)
        {
            Select("select * from documento_linhas where documento_id = @p0 order by ordem", documentoId);
        }

        /// <summary>The lines of every refund of the document, each pointing at the line it reverses.</summary>
        public void SelectRowByLinhasEstornadas(int documentoId)
        {
            Select("select l.* from documento_linhas l join documentos d on d.id = l.documento_id " +
                "where d.documento_origem_id = @p0 and not d.anulado and l.linha_origem_id is not null order by l.id", documentoId);
        }

        private void Select(string sql, int id)
        {
            Clear();
            foreach (DataRow r in Database.Query(sql, id).Rows)
                Add(DocumentoLinha.Fill(Database, r));
        }

        /// <summary>Takes off each line the quantity already refunded; lines refunded in full go.</summary>
        public void FilterEstornados(DocumentoLinhaList estornadas)
        {
            foreach (DocumentoLinha e in estornadas)
            {
                int i = IndexOfID(e.refLinhaOrigem);
                if (i < 0) continue;
                this[i] = this[i].Clone();
                this[i].Quant -= e.Quant;
            }
            RemoveAll(l => l.Tipo != DocumentoLinhaTipos.Texto && l.Quant <= 0);
        }
    }
}
