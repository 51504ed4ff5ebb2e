using System;
using System.Data;
using QuabeLor.Business.Entidades;
using QuabeLor.Data.Sige3;
using QuabeLor.Types.Enums;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.Documentos.Tipos
{
    /// <summary>A kind of document (table tipos_documento): sale, credit note, receipt...</summary>
    public class TipoDocumento
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public TiposDocumento Tipo { get; set; }
        /// <summary>1 for a sale (money comes in), -1 for a refund or credit note.</summary>
        public int Sinal { get; set; }

        internal static TipoDocumento Get(Sige3Database db, object id)
        {
            DataRow r = id is int ? db.QueryRow("select * from tipos_documento where id = @p0", id) : null;
            if (r == null) return null;
            return new TipoDocumento { ID = (int)r["id"], Codigo = (string)r["codigo"], Nome = (string)r["nome"], Tipo = (TiposDocumento)(int)r["tipo"], Sinal = (int)r["sinal"] };
        }

        public override string ToString()
        {
            return Nome;
        }
    }

    /// <summary>
    /// A numbering series of one document type (table series). Each document written in it takes
    /// the next number, and series.ultimo_numero moves with it in the same transaction.
    /// </summary>
    public class TipoDocumentoSerie
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public int refEntidade { get; set; }
        public TipoDocumento TipoDocumento { get; set; }

        internal static TipoDocumentoSerie Fill(Sige3Database db, DataRow r)
        {
            if (r == null) return null;
            return new TipoDocumentoSerie
            {
                ID = (int)r["id"],
                Codigo = (string)r["codigo"],
                refEntidade = r["entidade_id"] is int ? (int)r["entidade_id"] : 0,
                TipoDocumento = TipoDocumento.Get(db, r["tipo_documento_id"])
            };
        }

        public static TipoDocumentoSerie GetByID(Sige3Database db, int id)
        {
            return Fill(db, db.QueryRow("select * from series where id = @p0", id));
        }

        /// <summary>
        /// The series configured for this job on this date, for the entity given (or the current
        /// one, or any when none is set); null when none is configured.
        /// </summary>
        public static TipoDocumentoSerie GetSerie(Sige3Database db, DateTime data, TipoConfiguracaoSerie tipo, Entidade entidade)
        {
            if (entidade == null) entidade = db.EntidadeActual;
            return Fill(db, db.QueryRow(
                "select * from series where tipo_configuracao = @p0 and (@p1 = 0 or entidade_id is null or entidade_id = @p1) " +
                "and (data_inicio is null or data_inicio <= @p2) and (data_fim is null or data_fim >= @p2) order by entidade_id nulls last, id limit 1",
                (int)tipo, entidade == null ? 0 : entidade.ID, data.Date));
        }

        /// <summary>The series of the document kind code (CR, RS, CE...) of the entity, or one of no entity; null when none.</summary>
        internal static TipoDocumentoSerie GetByTipo(Sige3Database db, string tipoDocumento, int entidadeId)
        {
            return Fill(db, db.QueryRow("select * from series where tipo_documento = @p0 and (entidade_id = @p1 or entidade_id is null) order by entidade_id nulls last, id limit 1",
                tipoDocumento, entidadeId));
        }

        /// <summary>Takes the next number of the series (the row stays locked until the transaction ends).</summary>
        internal int ProximoNumero(Sige3Database db)
        {
            return Convert.ToInt32(db.Scalar("update series set ultimo_numero = ultimo_numero + 1 where id = @p0 returning ultimo_numero", ID));
        }

        public override string ToString()
        {
            return Codigo;
        }
    }
}
