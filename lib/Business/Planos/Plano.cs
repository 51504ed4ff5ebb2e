using System;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Planos
{
    /// <summary>
    /// A financial account of an entity (table planos): the till, whose balance is the cash moved
    /// into and out of it (table movimentos_plano), or a card terminal's account. A till is open
    /// between an opening and the next closing (table fechos_caixa).
    /// </summary>
    public class Plano : BusinessBase
    {
        public Plano(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int PlanoID { get { return ID; } }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public int refEntidade { get; set; }
        /// <summary>Caixa (a till) or TPA (a card terminal's account).</summary>
        public string Tipo { get; set; }

        /// <summary>The cash in the till now.</summary>
        public decimal Saldo
        {
            get { return Convert.ToDecimal(Database.Scalar("select coalesce(sum(valor), 0) from movimentos_plano where plano_id = @p0", ID)); }
        }

        public string SaldoAsStr
        {
            get { return Saldo.ToString("N2"); }
        }

        /// <summary>The cash in the till while it is open; 0 when closed.</summary>
        public decimal SaldoCaixaAberto
        {
            get { return IsInCaixaAberta() ? Saldo : 0; }
        }

        /// <summary>The balance left in the till by its last closing.</summary>
        public decimal SaldoCaixaFechado
        {
            get { return Convert.ToDecimal(Database.Scalar("select coalesce((select saldo_final from fechos_caixa where plano_id = @p0 and tipo = 3 order by data desc, id desc limit 1), 0)", ID)); }
        }

        /// <summary>The id of the last closing (0 when never closed).</summary>
        internal int UltimoFechoID
        {
            get { return Convert.ToInt32(Database.Scalar("select coalesce((select id from fechos_caixa where plano_id = @p0 and tipo = 3 order by data desc, id desc limit 1), 0)", ID)); }
        }

        /// <summary>The date of the last closing (or the minimum date when never closed).</summary>
        public DateTime DataUltimoFecho
        {
            get
            {
                object d = Database.Scalar("select max(data) from fechos_caixa where plano_id = @p0 and tipo = 3", ID);
                return d is DateTime ? (DateTime)d : new DateTime(2000, 1, 1);
            }
        }

        /// <summary>
        /// True when the last opening or closing of the till was an opening; a card terminal's
        /// account is open while its entity's till is.
        /// </summary>
        public bool IsInCaixaAberta()
        {
            if (Tipo != "Caixa")
            {
                Plano caixa = GetCaixa(Database, refEntidade);
                return caixa != null && caixa.IsInCaixaAberta();
            }
            object t = Database.Scalar("select tipo from fechos_caixa where plano_id = @p0 and tipo in (0, 3) order by data desc, id desc limit 1", ID);
            return t is int && (int)t == 0;
        }

        internal static Plano Fill(Sige3Database db, DataRow r)
        {
            if (r == null) return null;
            return new Plano(db) { ID = (int)r["id"], Codigo = (string)r["codigo"], Nome = (string)r["nome"], Tipo = (string)r["tipo"], refEntidade = r["entidade_id"] is int ? (int)r["entidade_id"] : 0 };
        }

        public static Plano GetByID(Sige3Database db, int id)
        {
            return Fill(db, db.QueryRow("select * from planos where id = @p0", id));
        }

        /// <summary>The till of the entity (or the only one when no entity is given); null when none.</summary>
        public static Plano GetCaixa(Sige3Database db, int entidadeId)
        {
            return Fill(db, db.QueryRow("select * from planos where tipo = 'Caixa' and activo and (@p0 = 0 or entidade_id = @p0 or entidade_id is null) order by entidade_id nulls last, id limit 1", entidadeId));
        }

        /// <summary>Moves cash into (positive) or out of the till; plano 0 is the current till, and none is moved without a till.</summary>
        internal static void Movimentar(Sige3Database db, int planoId, decimal valor, int? documentoId, int? fechoId, string descricao)
        {
            if (planoId == 0)
            {
                Plano c = MioApplication.SIGE.Params.Caixa;
                if (c == null) return;
                planoId = c.ID;
            }
            db.Execute("insert into movimentos_plano (plano_id, data, valor, documento_id, fecho_caixa_id, descricao) values (@p0, localtimestamp, @p1, @p2, @p3, @p4)",
                planoId, valor, documentoId, fechoId, descricao);
        }

        public override string ToString()
        {
            return Nome;
        }
    }
}
