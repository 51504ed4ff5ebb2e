using System;
using System.Data;
using Npgsql;
using QuabeLor.Business.Entidades;

namespace QuabeLor.Data.Sige3
{
    /// <summary>
    /// The program's connection to its PostgreSQL database. Values always go as parameters:
    /// @p0, @p1, ... in the SQL are the arguments in order. A device's own thread (the money
    /// readers) uses it too: one command runs at a time.
    /// </summary>
    public partial class Sige3Database
    {
        private readonly NpgsqlConnection _con;
        private NpgsqlTransaction _tran;
        private int _nivel;
        private bool _rollback;

        public Sige3Database(string connectionString)
        {
            _con = new NpgsqlConnection(connectionString);
            _con.Open();
            PropertiesProvider = new PropertiesProvider(this);
        }

        /// <summary>When set, a failing command returns nothing instead of throwing.</summary>
        public bool IgnoreError { get; set; }

        public Entidade EntidadeActual { get; set; }

        public PropertiesProvider PropertiesProvider { get; private set; }

        public bool InTransaction { get { return _tran != null; } }

        private NpgsqlCommand Command(string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, _con, _tran);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        public DataTable Query(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            try
            {
                lock (_con)
                using (NpgsqlCommand cmd = Command(sql, args))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    dt.Load(r);
            }
            catch
            {
                if (!IgnoreError) throw;
            }
            return dt;
        }

        /// <summary>The first row of the query, or null.</summary>
        public DataRow QueryRow(string sql, params object[] args)
        {
            DataTable dt = Query(sql, args);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public object Scalar(string sql, params object[] args)
        {
            try
            {
                lock (_con)
                using (NpgsqlCommand cmd = Command(sql, args))
                    return cmd.ExecuteScalar();
            }
            catch
            {
                if (!IgnoreError) throw;
                return null;
            }
        }

        public int Execute(string sql, params object[] args)
        {
            try
            {
                lock (_con)
                using (NpgsqlCommand cmd = Command(sql, args))
                    return cmd.ExecuteNonQuery();
            }
            catch
            {
                if (!IgnoreError) throw;
                return 0;
            }
        }

        /// <summary>Runs an INSERT ... RETURNING id and gives the new id.</summary>
        public int Insert(string sql, params object[] args)
        {
            return Convert.ToInt32(Scalar(sql, args));
        }

        public DateTime GetNow()
        {
            return (DateTime)Scalar("select localtimestamp");
        }

        public void StartTransaction()
        {
            _tran = _con.BeginTransaction();
            _nivel = 1;
            _rollback = false;
        }

        public void Commit()
        {
            if (_tran == null) return;
            if (_rollback) _tran.Rollback(); else _tran.Commit();
            _tran = null;
            _nivel = 0;
        }

        public void Rollback()
        {
            if (_tran == null) return;
            _tran.Rollback();
            _tran = null;
            _nivel = 0;
        }

        /// <summary>
        /// Opens a transaction when none is open; an inner call only counts a level, so the
        /// outermost caller's Commit or Rollback decides.
        /// </summary>
        public void StartTransactionIfStartedByMe(bool startedByMe)
        {
            if (_tran == null) StartTransaction();
            else _nivel++;
        }

        public void CommitIfStartedByMe(bool startedByMe)
        {
            if (_tran == null) return;
            if (--_nivel <= 0) Commit();
        }

        public void RollbackIfStartedByMe(bool startedByMe)
        {
            if (_tran == null) return;
            _rollback = true;
            if (--_nivel <= 0) Rollback();
        }

        /// <summary>Applies the schema files (lib/Schema, in name order) to an empty database.</summary>
        public void ApplySchemaIfEmpty()
        {
            if (Convert.ToInt32(Scalar("select count(*) from information_schema.tables where table_schema = 'public' and table_name = 'parametros'")) > 0)
                return;
            System.Reflection.Assembly asm = typeof(Sige3Database).Assembly;
            string[] nomes = asm.GetManifestResourceNames();
            Array.Sort(nomes, StringComparer.Ordinal);
            foreach (string nome in nomes)
            {
                if (!nome.StartsWith("Schema.") || !nome.EndsWith(".sql")) continue;
                using (System.IO.StreamReader r = new System.IO.StreamReader(asm.GetManifestResourceStream(nome)))
                    Execute(r.ReadToEnd());
            }
        }
    }

    /// <summary>Questions about the state of the database itself.</summary>
    public class PropertiesProvider
    {
        private readonly Sige3Database _db;

        public PropertiesProvider(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>
        /// Number of document series whose last number disagrees with the documents written in them.
        /// </summary>
        public object GetSerriesComErro()
        {
            return _db.Scalar("select count(*)::int from series s where s.ultimo_numero <> coalesce((select max(d.numero) from documentos d where d.serie_id = s.id), 0)");
        }

        /// <summary>True when the database holds more than one entity.</summary>
        public bool BDIsMulti()
        {
            return Convert.ToInt32(_db.Scalar("select count(*) from entidades")) > 1;
        }
    }
}
