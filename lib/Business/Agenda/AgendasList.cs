using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Agenda
{
    public enum AgendaTipos { VendaDirecta }

    /// <summary>A time window of a service: a weekday (or every day) between two hours.</summary>
    public class AgendaItem
    {
        public int ID { get; set; }
        public DayOfWeek? DiaSemana { get; set; }
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }

        public bool IsActivo(DateTime momento)
        {
            return (!DiaSemana.HasValue || DiaSemana.Value == momento.DayOfWeek) && momento.TimeOfDay >= HoraInicio && momento.TimeOfDay <= HoraFim;
        }
    }

    /// <summary>The time windows of a kind of service.</summary>
    public class AgendasList : List<AgendaItem>
    {
        private readonly Sige3Database _db;

        public AgendasList(Sige3Database db) { _db = db; }

        public void SelectByTipo(AgendaTipos tipo)
        {
            Clear();
            foreach (DataRow r in _db.Query("select * from agendas where tipo = @p0 and activa order by id", tipo.ToString()).Rows)
                Add(new AgendaItem
                {
                    ID = (int)r["id"],
                    DiaSemana = r["dia_semana"] is int ? (DayOfWeek?)(DayOfWeek)(int)r["dia_semana"] : null,
                    HoraInicio = (TimeSpan)r["hora_inicio"],
                    HoraFim = (TimeSpan)r["hora_fim"],
                });
        }

        /// <summary>True when a window is open at that moment (the service's button is shown).</summary>
        public bool GetBotaoActivo(DateTime momento)
        {
            return Exists(a => a.IsActivo(momento));
        }
    }
}
