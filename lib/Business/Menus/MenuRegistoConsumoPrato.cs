using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Menus
{
    /// <summary>
    /// Uma classe de utilizador cujo menu se regista prato a prato: sopa, sobremesa, bebida e
    /// outros entram na venda como linhas próprias (os outros só consomem o prato).
    /// </summary>
    public class MenuRegistoConsumoPrato
    {
        public int ID { get; set; }
        public int refUtilizadorClasse { get; set; }
    }

    /// <summary>As classes com registo prato a prato.</summary>
    public class MenuRegistoConsumoPratoList : List<MenuRegistoConsumoPrato>
    {
        private readonly Sige3Database _db;

        public MenuRegistoConsumoPratoList(Sige3Database db)
        {
            _db = db;
        }

        public void SelectAll()
        {
            Clear();
            foreach (DataRow r in _db.Query("select id, classe_id from menus_registo_consumo_prato order by id").Rows)
                Add(new MenuRegistoConsumoPrato { ID = (int)r["id"], refUtilizadorClasse = (int)r["classe_id"] });
        }
    }
}
