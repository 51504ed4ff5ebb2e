using System;
using System.Data;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Types.Enums;
using SecurityNS;

namespace QuabeLor.Sige3.Business
{
    /// <summary>The users area's part of the program: permissions and pending top-ups.</summary>
    public abstract partial class Sige3AppBase
    {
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
