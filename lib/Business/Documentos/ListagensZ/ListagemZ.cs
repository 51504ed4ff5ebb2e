/*
 * Makes and reads the Z listings of a terminal. Create counts and totals the terminal's
 * uncancelled documents that no Z listing holds yet. In one transaction it then inserts the
 * listing, numbered within the terminal, and links those documents to it. Fill and SelectByPosto
 * read the stored listings back. ListagemZ_Ivas gathers document lines, which the caller passes
 * in, into groups keyed by VAT rate and by sale or return. Each group keeps totals per product,
 * and the list gives net sums.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos.ListagensZ
{
    /// <summary>
    /// A Z listing of a terminal (table listagens_z): the documents written at the terminal since
    /// its previous Z (table listagem_z_documentos), with their total (sales less refunds).
    /// </summary>
    public class ListagemZ : BusinessBase
    {
        public ListagemZ(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int Num { get; set; }
        public DateTime Data { get; set; }
        public int refPosto { get; set; }
        public int refOperador { get; set; }
        public decimal Total { get; set; }

        public string DataAsStr
        {
            // Example: 5 March 2024 at 14:07 shows as "05/03/2024 14:07".
            get { return Data.ToString("dd/MM/yyyy HH:mm"); }
        }

        public string OperadorNome
        {
            // Runs a query on every read; an operator id of 0 means none and returns "" without
            // querying.
            get { return refOperador == 0 ? "" : Convert.ToString(Database.Scalar("select nome from utilizadores where id = @p0", refOperador)); }
        }

        public Posto Posto
        {
            get
            {
                object nome = Database.Scalar("select nome from postos where id = @p0", refPosto);
                // Reads the terminal's name by id and looks the terminal up by that name; null
                // when no row has this id.
                return nome == null ? null : Posto.GetByNome(Database, (string)nome);
            }
        }

        public DocumentoList Documentos
        {
            // Runs the query again on every read, picking the documents linked to this listing
            // through listagem_z_documentos.
            get { return DocumentoList.Select(Database, "d.id in (select documento_id from listagem_z_documentos where listagem_z_id = @p0)", ID); }
        }

        /// <summary>
        /// A document whose type has no row counts as a sale (sign 1), so refunds and credit notes
        /// subtract. Example: a sale of 20 plus a credit note of 5 gives 15.
        /// </summary>
        private const string Sinal = "coalesce((select t.sinal from tipos_documento t where t.id = d.tipo_documento_id), 1)";

        /// <summary>
        /// Makes the Z listing of this terminal with every document not yet in one; refused when
        /// there is none.
        /// </summary>
        public static ListagemZResult Create(bool transStart)
        {
            Sige3Database db = Sige3AppBase.Database;
            int posto = Sige3AppBase.Info.Computer.ID;
            // A document is free for the Z when it was written at this terminal, is not cancelled
            // and is in no listing yet; the same condition picks the documents to link.
            string livres = "d.posto_id = @p0 and not d.anulado and not exists (select 1 from listagem_z_documentos z where z.documento_id = d.id)";
            // count(*) is cast to int so the unboxing below works, and coalesce keeps t a number;
            // i is the oldest document's date, stored as data_inicio.
            DataRow s = db.QueryRow("select count(*)::int n, coalesce(sum(d.total * " + Sinal + "), 0) t, min(d.data) i from documentos d where " + livres, posto);
            // Returns before any transaction is opened, so nothing needs rolling back.
            if ((int)s["n"] == 0) return new ListagemZResult(ListagemZResult.Results.SemDocumentos);
            db.StartTransactionIfStartedByMe(transStart);
            try
            {
                ListagemZ z = new ListagemZ(db)
                {
                    refPosto = posto,
                    Num = Convert.ToInt32(db.Scalar("select coalesce(max(numero), 0) + 1 from listagens_z where posto_id = @p0", posto)),
                    Data = db.GetNow(),
                    refOperador = Sige3AppBase.Info.Operator == null ? 0 : Sige3AppBase.Info.Operator.ID,
                    Total = (decimal)s["t"]
                };
                // No current entity or no operator is stored as null; Fill turns a null operator
                // back into 0.
                z.ID = db.Insert("insert into listagens_z (posto_id, entidade_id, numero, data, data_inicio, operador_id, total) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6) returning id",
                    posto, db.EntidadeActual == null ? null : (object)db.EntidadeActual.ID, z.Num, z.Data, s["i"], z.refOperador == 0 ? null : (object)z.refOperador, z.Total);
                // Here @p0 is the terminal and @p1 the new listing's id, in the order the
                // arguments are given.
                db.Execute("insert into listagem_z_documentos (listagem_z_id, documento_id) select @p1, d.id from documentos d where " + livres, posto, z.ID);
                db.CommitIfStartedByMe(transStart);
                return new ListagemZResult(ListagemZResult.Results.Ok) { ListagemZ = z };
            }
            catch (Exception ex)
            {
                // Any failure of the numbering or either insert undoes the transaction and returns
                // Erro carrying the exception's message.
                db.RollbackIfStartedByMe(transStart);
                return new ListagemZResult(ListagemZResult.Results.Erro) { Mensagem = ex.Message };
            }
        }

        internal static ListagemZ Fill(Sige3Database db, DataRow r)
        {
            return new ListagemZ(db)
            {
                ID = (int)r["id"],
                Num = (int)r["numero"],
                Data = (DateTime)r["data"],
                refPosto = (int)r["posto_id"],
                refOperador = r["operador_id"] is int ? (int)r["operador_id"] : 0,
                Total = (decimal)r["total"]
            };
        }
    }

    /// <summary>The outcome of making a Z listing.</summary>
    public class ListagemZResult
    {
        public enum Results
        {
            Ok,
            SemDocumentos,
            Erro
        }

        public ListagemZResult(Results result)
        {
            // Mensagem is only set for Erro, and ToString only shows it for that result.
            Result = result;
        }

        public Results Result { get; private set; }
        public ListagemZ ListagemZ { get; set; }
        public string Mensagem { get; set; }
        public bool Ok { get { return Result == Results.Ok; } }

        public override string ToString()
        {
            switch (Result)
            {
                case Results.Ok: return "Listagem Z criada";
                case Results.SemDocumentos: return "Não há documentos novos para a listagem Z";
                default: return Mensagem;
            }
        }
    }

    /// <summary>The Z listings of a terminal.</summary>
    public class ListagemZList : List<ListagemZ>
    {
        public static ListagemZList SelectByPosto(Sige3Database db, Posto posto)
        {
            ListagemZList l = new ListagemZList();
            // posto must not be null; listings come in number order.
            foreach (DataRow r in db.Query("select * from listagens_z where posto_id = @p0 order by numero", posto.ID).Rows)
                l.Add(ListagemZ.Fill(db, r));
            return l;
        }
    }

    /// <summary>The quantity and total of one product within a VAT group of a Z listing.</summary>
    public class ListagemZ_Produto
    {
        public Produto Produto { get; set; }
        public double Quant { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>The sales (or returns) of a Z listing at one VAT rate, by product.</summary>
    public class ListagemZ_Iva
    {
        public decimal Taxa { get; set; }
        public bool IsDevolucao { get; set; }
        public double Quant { get; set; }
        public decimal Total { get; set; }
        /// <summary>
        /// Created with the group, so Add can append products straight away.
        /// </summary>
        public List<ListagemZ_Produto> Produtos { get; } = new List<ListagemZ_Produto>();
    }

    /// <summary>The VAT groups of a Z listing, with the totals of sales and returns.</summary>
    public class ListagemZ_Ivas : List<ListagemZ_Iva>
    {
        public void Add(DocumentoLinha linha, bool devolucao)
        {
            // Groups are keyed by rate and by sale or return, so the same rate can appear twice,
            // once for each.
            ListagemZ_Iva g = Find(x => x.Taxa == linha.TaxaIva && x.IsDevolucao == devolucao);
            if (g == null)
            {
                g = new ListagemZ_Iva { Taxa = linha.TaxaIva, IsDevolucao = devolucao };
                Add(g);
            }
            // Example: sale lines at 23% of 2 units for 10 and 1 unit for 5 build one group with
            // quantity 3 and total 15.
            g.Quant += linha.Quant;
            g.Total += linha.TotalComIva;
            // Products are matched by id within the group, and the first line of each product
            // supplies the Produto object.
            ListagemZ_Produto p = g.Produtos.Find(x => x.Produto.ID == linha.refProduto);
            if (p == null)
            {
                p = new ListagemZ_Produto { Produto = linha.Produto };
                g.Produtos.Add(p);
            }
            p.Quant += linha.Quant;
            p.Total += linha.TotalComIva;
        }

        /// <summary>Sales first, then returns, each by VAT rate.</summary>
        public void SortDev()
        {
            // false sorts before true, so sales come first. Example: returns at 6%, sales at 23%
            // and sales at 6% become sales 6%, sales 23%, returns 6%.
            Sort((a, b) => a.IsDevolucao != b.IsDevolucao ? a.IsDevolucao.CompareTo(b.IsDevolucao) : a.Taxa.CompareTo(b.Taxa));
        }

        private double SomaQuant(bool dev)
        {
            double t = 0;
            foreach (ListagemZ_Iva g in this) if (g.IsDevolucao == dev) t += g.Quant;
            return t;
        }

        private decimal SomaTotal(bool dev)
        {
            decimal t = 0;
            foreach (ListagemZ_Iva g in this) if (g.IsDevolucao == dev) t += g.Total;
            return t;
        }

        public double QuantVnd { get { return SomaQuant(false); } }
        public double QuantDev { get { return SomaQuant(true); } }
        public decimal TotalVnd { get { return SomaTotal(false); } }
        public decimal TotalDev { get { return SomaTotal(true); } }
        /// <summary>
        /// Return quantities are kept positive and subtracted here. Example: sales of 10 units for
        /// 50 and returns of 2 units for 8 give Quant 8 and Total 42.
        /// </summary>
        public double Quant { get { return QuantVnd - QuantDev; } }
        /// <summary>Sales less returns.</summary>
        public decimal Total { get { return TotalVnd - TotalDev; } }
    }
}
