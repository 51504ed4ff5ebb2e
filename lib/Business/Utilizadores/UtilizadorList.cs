/*
 * Finds users by name, group, class or process number. Every search goes through one private
 * builder, which wraps a condition from the caller with the active and state-1 filter and orders
 * by name, binding the arguments as @p0 onward. The group and class searches add a clause that
 * keeps only users with an active card that is not blocked.
 */
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>A list of users, as the searches find them (active users only).</summary>
    public class UtilizadorList : List<Utilizador>
    {
        private static UtilizadorList Select(Sige3Database db, string where, params object[] args)
        {
            UtilizadorList l = new UtilizadorList();
            // The caller's condition is placed into the SQL text and joined with and, so an or
            // inside it needs its own parentheses, as in SelectByNomes, and its values must come
            // in as parameters.
            foreach (DataRow r in db.Query("select u.* from utilizadores u where u.activo and u.estado = 1 and " + where + " order by u.nome", args).Rows)
                l.Add(Utilizador.Ler(db, r));
            return l;
        }

        private const string ComCartao = " and exists (select 1 from cartoes c where c.utilizador_id = u.id and c.activo and not c.bloqueado)";

        /// <summary>Users whose short or full name matches the pattern (SQL ilike, e.g. "%ana%").</summary>
        public static UtilizadorList SelectByNomes(string padrao)
        {
            return Select(Sige3AppBase.Database, "(u.nome ilike @p0 or u.nome_completo ilike @p0)", padrao);
        }

        public static UtilizadorList SelectByGrupoComCartao(Sige3Database db, UtilizadorGrupo grupo)
        {
            return Select(db, "u.id in (select utilizador_id from utilizador_grupos where grupo_id = @p0)" + ComCartao, grupo.ID);
        }

        public static UtilizadorList SelectByTurmaComCartao(Sige3Database db, Turma turma)
        {
            return Select(db, "u.turma_id = @p0" + ComCartao, turma.ID);
        }

        /// <summary>Every user with this process number (one per kind of user).</summary>
        public static UtilizadorList GetListaByProcesso(long processo)
        {
            return Select(Sige3AppBase.Database, "u.processo = @p0", processo);
        }

        public void SortByNome()
        {
            // string.Compare uses the current culture, and a null name sorts before any other.
            Sort((a, b) => string.Compare(a.Nome, b.Nome));
        }
    }
}
