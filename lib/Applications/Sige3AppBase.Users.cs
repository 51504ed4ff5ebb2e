using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Types.Enums;
using SecurityNS;

namespace QuabeLor.Sige3.Business
{
    /// <summary>The users area's part of the program: entities, permissions and pending top-ups.</summary>
    public abstract partial class Sige3AppBase
    {
        /// <summary>The active entities.</summary>
        public static List<Entidade> Entidades
        {
            get { return Entidade.GetActivas(Database); }
        }

        public bool MultiEntidade()
        {
            return Entidades.Count > 1;
        }

        /// <summary>Makes the entity the current one: accounts, series and documents follow it.</summary>
        public static bool MudarEntidade(Entidade entidade)
        {
            if (entidade == null) return false;
            Database.EntidadeActual = entidade;
            Log("Entidade actual: " + entidade.Nome);
            return true;
        }

        /// <summary>
        /// Goes back to the principal entity (the default one, or else the first active) when another is
        /// current; false when there is none.
        /// </summary>
        public static bool MudarEntidadeSeNecessarioPrincipal()
        {
            Entidade principal = MioApplication.SIGE.Sistema.Params.EntidadePorDefeito;
            if (principal == null)
            {
                List<Entidade> l = Entidades;
                principal = l.Count > 0 ? l[0] : null;
            }
            if (principal == null) return false;
            if (Database.EntidadeActual != null && Database.EntidadeActual.ID == principal.ID) return true;
            return MudarEntidade(principal);
        }

        public SecurityResult CheckSecurity(ActionType tipo, string actionName)
        {
            return Securities.CheckSecurity(tipo, actionName);
        }

        /// <summary>
        /// Credits the top-ups paid while offline (table carregamentos_pendentes), each with its
        /// receipt; gives the last document, or the first failure.
        /// </summary>
        public static ActionResult<Documento> ProcessarCarregamentos()
        {
            ActionResult<Documento> res = ActionResult<Documento>.Ok(null);
            foreach (DataRow r in Database.Query("select id, conta_id, valor from carregamentos_pendentes where documento_id is null order by id").Rows)
            {
                UtilizadorConta conta = UtilizadorConta.GetByID((int)r["conta_id"]);
                Database.StartTransactionIfStartedByMe(true);
                res = conta.Carregamento(false, (decimal)r["valor"], null);
                if (!res.IsOk)
                {
                    Database.RollbackIfStartedByMe(true);
                    return res;
                }
                Database.Execute("update carregamentos_pendentes set documento_id = @p1 where id = @p0", r["id"], res.Value.DocumentoID);
                Database.CommitIfStartedByMe(true);
            }
            return res;
        }
    }
}
