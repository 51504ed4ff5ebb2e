using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>One registered access of a user, as the accesses list shows it.</summary>
    public class UtilizadorAcessoBus
    {
        public DateTime Data { get; set; }
        public string NomeLocal { get; set; }
        public string NomePontoAcesso { get; set; }
        /// <summary>0 when the access was let through.</summary>
        public int ValidacaoAcesso { get; set; }
        /// <summary>9 for an exit, 1 for an entry.</summary>
        public int InOut { get; set; }
    }

    /// <summary>A user's accesses between two dates.</summary>
    public class UtilizadorAcessoBusList : List<UtilizadorAcessoBus>
    {
        private readonly Sige3Database _db;

        public UtilizadorAcessoBusList(Sige3Database db)
        {
            _db = db;
        }

        public void SelectByUtilizadorDatas(int utilizador, DateTime inicio, DateTime fim)
        {
            Clear();
            foreach (DataRow r in _db.Query("select * from acessos where utilizador_id = @p0 and data between @p1 and @p2 order by data desc, id desc", utilizador, inicio, fim).Rows)
                Add(new UtilizadorAcessoBus { Data = (DateTime)r["data"], NomeLocal = r["local"] as string ?? "", NomePontoAcesso = r["ponto"] as string ?? "", ValidacaoAcesso = (int)r["validacao"], InOut = (bool)r["entrada"] ? 1 : 9 });
        }
    }
}
