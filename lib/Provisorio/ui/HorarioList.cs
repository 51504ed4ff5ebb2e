// Provisório: pertence à área users.
using System;
using System.Collections.Generic;

namespace QuabeLor.Business.Utilizadores.Horarios
{
    /// <summary>A class of a timetable (only what the timetable control draws).</summary>
    public class Horario
    {
        /// <summary>Day of the week, 1 = Monday.</summary>
        public int DiaSemana { get; set; }
        public DateTime HoraInicio { get; set; }
        public DateTime HoraFim { get; set; }
        public string Disciplina { get; set; }
    }

    /// <summary>A teacher's timetable.</summary>
    public class HorarioList : List<Horario>
    {
    }
}
