/*
 * Models takeaway terminals and their orders, and loads the day's orders. GetByPostoID maps a SIGE
 * terminal to its takeaway terminal. TakeawayEncomendasList fills itself through one shared query;
 * each Select method supplies only the filter and its values. Each loaded order keeps the list's
 * database, so Update can later write its state and printed flag back. The enum's integer values
 * are what gets stored, and SQL compares them with Entregue, so the order of the states matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Takeaways
{
    /// <summary>States of a takeaway order, numbered in processing order.</summary>
    public enum TakeawayEncomendasEstados { Pendente, EmPreparacao, Preparada, Entregue }

    /// <summary>A terminal that takes takeaway orders.</summary>
    public class TakeawayPostos
    {
        public int ID { get; set; }
        public int refPosto { get; set; }
        public string Nome { get; set; }
    }

    public class TakeawayPostosList : List<TakeawayPostos>
    {
        /// <summary>The takeaway terminal of a SIGE terminal, or null.</summary>
        public static TakeawayPostos GetByPostoID(int refPosto)
        {
            // When several takeaway terminals share one SIGE terminal, the one with the lowest id
            // is returned.
            DataRow r = Sige3AppBase.Database.QueryRow("select * from takeaway_postos where posto_id = @p0 order by id limit 1", refPosto);
            return r == null ? null : new TakeawayPostos { ID = (int)r["id"], refPosto = refPosto, Nome = (string)r["nome"] };
        }
    }

    /// <summary>A takeaway order: to be printed once (Emitido) and moved through its states.</summary>
    public class TakeawayEncomendas : BusinessBase
    {
        public TakeawayEncomendas(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refTakeawayPosto { get; set; }
        public string Nome { get; set; }
        public string Observacoes { get; set; }
        public DateTime DataEntrega { get; set; }
        public TakeawayEncomendasEstados Estado { get; set; }
        public bool Emitido { get; set; }
        /// <summary>Who ordered: the user's name, else the name given with the order.</summary>
        public string UtilizadorNome { get; set; }
        public string HoraRecolhaAsStr { get { return DataEntrega.ToString("HH:mm"); } }
        public string EstadoAsStr { get { return Estado.ToString(); } }

        /// <summary>
        /// Integer view of the state. The setter casts without checking, so a value such as 7 is
        /// only refused later, by Update.
        /// </summary>
        public int EstadoAsInt
        {
            get { return (int)Estado; }
            set { Estado = (TakeawayEncomendasEstados)value; }
        }

        /// <summary>Saves state and printing; refuses a state past Entregue.</summary>
        public bool Update()
        {
            // An undefined state, such as 4 set through EstadoAsInt, returns false and writes
            // nothing.
            if (!Enum.IsDefined(typeof(TakeawayEncomendasEstados), Estado)) return false;
            // True only when exactly one row changed, so an unknown ID gives false.
            return Database.Execute("update takeaway_encomendas set estado = @p1, emitido = @p2 where id = @p0", ID, (int)Estado, Emitido) == 1;
        }
    }

    /// <summary>Takeaway orders of the day.</summary>
    public class TakeawayEncomendasList : List<TakeawayEncomendas>
    {
        private readonly Sige3Database _db;

        public TakeawayEncomendasList(Sige3Database db) { _db = db; }

        /// <summary>Today's orders of the terminal not yet printed.</summary>
        public void SelectByNotEmitido(int refTakeawayPosto, DateTime agora)
        {
            // Only the date part of agora is used, so any time on the same day selects the same
            // orders.
            Load("takeaway_posto_id = @p0 and data_entrega::date = @p1 and not emitido", refTakeawayPosto, agora.Date);
        }

        public void SelectNotEntreguesPosto(int refTakeawayPosto, DateTime agora)
        {
            // estado below Entregue (3) keeps Pendente, EmPreparacao and Preparada.
            Load("takeaway_posto_id = @p0 and data_entrega::date = @p1 and estado < @p2", refTakeawayPosto, agora.Date, (int)TakeawayEncomendasEstados.Entregue);
        }

        public void SelectNotEntregues(DateTime agora)
        {
            // The same filter without the terminal, so it covers every terminal.
            Load("data_entrega::date = @p0 and estado < @p1", agora.Date, (int)TakeawayEncomendasEstados.Entregue);
        }

        private void Load(string onde, params object[] args)
        {
            // The list is cleared first, so a second select replaces the orders instead of adding
            // to them.
            Clear();
            // onde is pasted into the SQL, and its values go in through args as @p placeholders.
            // utilizador_nome is the linked user's name, or the order's own nome when there is no
            // user. Orders come by pickup time, then by id.
            foreach (DataRow r in _db.Query("select *, coalesce((select u.nome from utilizadores u where u.id = utilizador_id), nome) as utilizador_nome from takeaway_encomendas where " + onde + " order by data_entrega, id", args).Rows)
                Add(new TakeawayEncomendas(_db)
                {
                    ID = (int)r["id"],
                    refTakeawayPosto = (int)r["takeaway_posto_id"],
                    Nome = r["nome"] as string,
                    Observacoes = r["observacoes"] as string,
                    DataEntrega = (DateTime)r["data_entrega"],
                    Estado = (TakeawayEncomendasEstados)(int)r["estado"],
                    Emitido = (bool)r["emitido"],
                    UtilizadorNome = r["utilizador_nome"] as string,
                });
        }
    }
}
