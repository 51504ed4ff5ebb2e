/*
 * A user's requested documents are read from requisicoes_utilizadores.
 * SelectByUtilizadorNaoLevantadas queries through the user's own database and maps each row.
 * DataPrevistaEntregaAsStr formats the expected delivery date for display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Business.Requisicoes
{
    /// <summary>A document a user asked for (table requisicoes_utilizadores).</summary>
    public class RequisicaoUtilizador
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public string Estado { get; set; }
        public DateTime? DataPrevistaEntrega { get; set; }

        public string DataPrevistaEntregaAsStr
        {
            // Two-digit day and month and four-digit year joined by dashes; an empty string when
            // there is no date.
            get { return DataPrevistaEntrega == null ? "" : DataPrevistaEntrega.Value.ToString("dd-MM-yyyy"); }
        }
    }

    /// <summary>A user's requests.</summary>
    public class RequisicaoUtilizadorList : List<RequisicaoUtilizador>
    {
        /// <summary>The list itself, for binding to a grid.</summary>
        public List<RequisicaoUtilizador> AsGeneric
        {
            // Returns this same instance, so changes made through it change the list.
            get { return this; }
        }

        /// <summary>The user's requests not yet collected, newest first.</summary>
        public static RequisicaoUtilizadorList SelectByUtilizadorNaoLevantadas(Utilizador ut)
        {
            RequisicaoUtilizadorList l = new RequisicaoUtilizadorList();
            // Only rows not yet collected; sorted by data descending, then id descending, so
            // same-date requests show the higher id first.
            foreach (DataRow r in ut.Database.Query("select * from requisicoes_utilizadores where utilizador_id = @p0 and not levantada order by data desc, id desc", ut.ID).Rows)
                l.Add(new RequisicaoUtilizador { ID = (int)r["id"], Nome = (string)r["nome"], Estado = (string)r["estado"], DataPrevistaEntrega = r["data_prevista_entrega"] as DateTime? });
            return l;
        }
    }
}
