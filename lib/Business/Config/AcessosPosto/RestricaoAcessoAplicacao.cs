using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Config.AcessosPosto
{
    /// <summary>
    /// A group whose members may use a program at a terminal only while the access control shows them inside
    /// (table restricoes_acesso_aplicacao; no terminal: every terminal).
    /// </summary>
    public class RestricaoAcessoAplicacao
    {
        public int ID { get; set; }
        public int Aplicacao { get; set; }
        public int refPosto { get; set; }
        public int refUtilizadorGrupo { get; set; }
    }

    /// <summary>The access restrictions of a program.</summary>
    public class RestricaoAcessoAplicacaoList : List<RestricaoAcessoAplicacao>
    {
        private readonly Sige3Database _db;

        public RestricaoAcessoAplicacaoList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>Loads the restrictions of the program at this terminal (and those of every terminal).</summary>
        public void SelectByAplicacaoPosto(int aplicacao, int posto)
        {
            Clear();
            foreach (DataRow r in _db.Query("select * from restricoes_acesso_aplicacao where aplicacao = @p0 and (posto_id is null or posto_id = @p1) order by id", aplicacao, posto).Rows)
                Add(new RestricaoAcessoAplicacao { ID = (int)r["id"], Aplicacao = (int)r["aplicacao"], refPosto = r["posto_id"] as int? ?? 0, refUtilizadorGrupo = (int)r["grupo_id"] });
        }
    }
}
