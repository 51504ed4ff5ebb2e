/*
 * Builds a teacher's weekly timetable from the horarios table. Select maps each row to one block,
 * turning a null room into "". SelectByProfessor supplies the query and uses the teacher's own
 * database and id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores.Horarios
{
    /// <summary>One block of a weekly timetable.</summary>
    public class Horario
    {
        /// <summary>1 = Monday ... 7 = Sunday.</summary>
        public int DiaSemana { get; set; }
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }
        public string Disciplina { get; set; }
        public string Sala { get; set; }
    }

    /// <summary>A weekly timetable (table horarios).</summary>
    public class HorarioList : List<Horario>
    {
        internal static HorarioList Select(Sige3Database db, string sql, int id)
        {
            HorarioList l = new HorarioList();
            // Only id is bound, so the sql given may use only @p0.
            foreach (DataRow r in db.Query(sql, id).Rows)
                l.Add(new Horario { DiaSemana = (int)r["dia_semana"], HoraInicio = (TimeSpan)r["hora_inicio"], HoraFim = (TimeSpan)r["hora_fim"], Disciplina = (string)r["disciplina"], Sala = r["sala"] as string ?? "" });
            return l;
        }

        /// <summary>The blocks a teacher gives.</summary>
        public static HorarioList SelectByProfessor(Utilizador professor)
        {
            // Blocks come by weekday and then by start time, so Monday's first class comes first.
            return Select(professor.Database, "select * from horarios where professor_id = @p0 order by dia_semana, hora_inicio", professor.ID);
        }
    }
}
