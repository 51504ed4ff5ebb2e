using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Produtos.PlanoProfiles
{
    /// <summary>The active financial profiles (planos) of the current entity, chosen on the sales listing.</summary>
    public class PlanoProfileList : List<PlanoProfile>
    {
        private readonly Sige3Database _db;

        public PlanoProfileList(Sige3Database db)
        {
            _db = db;
        }

        /// <summary>Loads the profiles ordered by name.</summary>
        public void SelectAll()
        {
            Clear();
            DataTable dt = _db.Query("select id, nome from planos where activo and (@p0 = 0 or entidade_id = @p0 or entidade_id is null) order by nome",
                _db.EntidadeActual == null ? 0 : _db.EntidadeActual.ID);
            foreach (DataRow r in dt.Rows)
                Add(new PlanoProfile { ID = (int)r["id"], Nome = (string)r["nome"] });
        }
    }
}
