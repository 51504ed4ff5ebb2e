using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Hardware.Money
{
    /// <summary>
    /// A session of money handed to a cash machine or reader for one customer (table
    /// money_sessions): its events (table money_session_eventos) add up what was put in and what
    /// was spent or given back.
    /// </summary>
    public class MoneySession : BusinessBase
    {
        public MoneySession(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refUtilizador { get; set; }
        public int refConta { get; set; }
        /// <summary>The document the session's money paid (a top-up's receipt), once written; saved by Update.</summary>
        public QuabeLor.Business.Documentos.Documento Documento { get; set; }

        /// <summary>Saves the link to the session's document.</summary>
        public void Update()
        {
            Database.Execute("update money_sessions set documento_id = @p0 where id = @p1", Documento == null ? null : (object)Documento.ID, ID);
        }

        public MoneySessionEventoList Eventos
        {
            get
            {
                MoneySessionEventoList l = new MoneySessionEventoList(Database);
                foreach (DataRow r in Database.Query("select * from money_session_eventos where money_session_id = @p0 order by id", ID).Rows)
                    l.Add(new MoneySessionEvento(Database)
                    {
                        ID = (int)r["id"],
                        Data = (DateTime)r["data"],
                        Descricao = (string)r["tipo"],
                        Valor = (decimal)r["valor"],
                        Aparelho = r["hardware_tipo"] is int ? (HardwareTipos?)(HardwareTipos)(int)r["hardware_tipo"] : null,
                        TotalAnterior = (decimal)r["total_anterior"]
                    });
                return l;
            }
        }

        /// <summary>What the session holds: the sum of its events.</summary>
        public decimal GetTotal()
        {
            return Convert.ToDecimal(Database.Scalar("select coalesce(sum(valor), 0) from money_session_eventos where money_session_id = @p0", ID));
        }

        /// <summary>Opens a session for the customer at this terminal.</summary>
        public static MoneySession Create(Utilizador utilizador, UtilizadorConta conta)
        {
            Sige3Database db = Sige3AppBase.Database;
            MoneySession s = new MoneySession(db) { refUtilizador = utilizador == null ? 0 : utilizador.ID, refConta = conta == null ? 0 : conta.ID };
            s.ID = db.Insert("insert into money_sessions (posto_id, utilizador_id, conta_id) values (@p0, @p1, @p2) returning id",
                Sige3AppBase.Info.Computer == null ? null : (object)Sige3AppBase.Info.Computer.ID,
                s.refUtilizador == 0 ? null : (object)s.refUtilizador, s.refConta == 0 ? null : (object)s.refConta);
            return s;
        }

        /// <summary>Records an event of the session: money in (positive) or out (negative), or only a note.</summary>
        public static void AddEvent(int sessionId, string descricao, decimal valor = 0)
        {
            Sige3AppBase.Database.Execute("insert into money_session_eventos (money_session_id, tipo, valor) values (@p0, @p1, @p2)", sessionId, descricao ?? "", valor);
        }
    }

    /// <summary>One event of a money session.</summary>
    public class MoneySessionEvento : BusinessBase
    {
        public MoneySessionEvento(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        /// <summary>The device that moved the money (null for a plain note).</summary>
        public HardwareTipos? Aparelho { get; set; }
        /// <summary>What the session held before this event.</summary>
        public decimal TotalAnterior { get; set; }

        public void Delete()
        {
            Database.Execute("delete from money_session_eventos where id = @p0", ID);
        }
    }

    /// <summary>The events of a money session.</summary>
    public class MoneySessionEventoList : List<MoneySessionEvento>
    {
        private readonly Sige3Database _db;

        public MoneySessionEventoList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>
        /// Records money moved by a device in the session: valor in (positive) or out (negative),
        /// with the session's total before it; the description defaults to the device's name.
        /// </summary>
        public void Add(int sessionId, HardwareTipos tipo, decimal totalAnterior, decimal valor, string descricao = null)
        {
            MoneySessionEvento e = new MoneySessionEvento(_db) { Descricao = descricao ?? tipo.ToString(), Valor = valor, Aparelho = tipo, TotalAnterior = totalAnterior };
            DataRow r = _db.QueryRow("insert into money_session_eventos (money_session_id, tipo, valor, hardware_tipo, total_anterior) values (@p0, @p1, @p2, @p3, @p4) returning id, data",
                sessionId, e.Descricao, valor, (int)tipo, totalAnterior);
            e.ID = (int)r["id"];
            e.Data = (DateTime)r["data"];
            Add(e);
        }
    }
}
