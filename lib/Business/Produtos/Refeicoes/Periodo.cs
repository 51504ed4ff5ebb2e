/*
 * Meal periods are read from the periodos table and a moment can be tested against one.
 * Periodo.From maps a row and serves both GetByID and ProdPeriodoList.SelectAll. GetAll reads
 * through the application's shared database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>A meal period of the day (lunch, dinner...) with its hours.</summary>
    public class Periodo
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }

        /// <summary>
        /// Only the time of day is compared, inclusive at both ends, so a 12:00–14:00 period
        /// accepts 14:00:00 exactly whatever the date.
        /// </summary>
        public bool IsInPeriodo(DateTime momento)
        {
            return momento.TimeOfDay >= HoraInicio && momento.TimeOfDay <= HoraFim;
        }

        public override string ToString()
        {
            return Nome;
        }

        internal static Periodo From(DataRow r)
        {
            // Direct casts, so a NULL or differently typed column throws InvalidCastException
            // rather than giving a default.
            return new Periodo { ID = (int)r["id"], Nome = (string)r["nome"], HoraInicio = (TimeSpan)r["hora_inicio"], HoraFim = (TimeSpan)r["hora_fim"] };
        }

        internal static Periodo GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from periodos where id = @p0", id);
            // Null when no row has that id.
            return r == null ? null : From(r);
        }
    }

    /// <summary>The meal periods, in their order.</summary>
    public class ProdPeriodoList : List<Periodo>
    {
        /// <summary>Sorts by the value of the period's property of that name (HoraInicio, Nome...).</summary>
        public void Sort(string propriedade)
        {
            // The name is matched case-sensitively; an unknown name gives a null PropertyInfo, and
            // the sort throws once two items are compared.
            System.Reflection.PropertyInfo p = typeof(Periodo).GetProperty(propriedade);
            // Comparer<object>.Default compares the boxed values through their IComparable, so
            // TimeSpan and string order naturally; List.Sort is not stable.
            Sort((a, b) => Comparer<object>.Default.Compare(p.GetValue(a), p.GetValue(b)));
        }

        public static ProdPeriodoList GetAll()
        {
            return SelectAll(Sige3AppBase.Database);
        }

        public static ProdPeriodoList SelectAll(Sige3Database db)
        {
            ProdPeriodoList l = new ProdPeriodoList();
            // Ties in ordem fall back to id, so the order is fully determined.
            foreach (DataRow r in db.Query("select * from periodos order by ordem, id").Rows)
                l.Add(Periodo.From(r));
            return l;
        }
    }
}
