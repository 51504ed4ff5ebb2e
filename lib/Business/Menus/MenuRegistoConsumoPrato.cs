using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Menus
{
    /// <summary>
    /// A user class whose menus are registered dish by dish (table menus_registo_consumo_prato):
    /// each chosen component becomes a line of its own, and the canteen's view is used.
    /// </summary>
    public class MenuRegistoConsumoPrato
    {
        public int ID { get; set; }
        public int refUtilizadorClasse { get; set; }
    }

    public class MenuRegistoConsumoPratoList : List<MenuRegistoConsumoPrato>
    {
        public MenuRegistoConsumoPratoList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        public void SelectAll()
        {
            Clear();
            foreach (DataRow r in Database.Query("select * from menus_registo_consumo_prato order by id").Rows)
                Add(new MenuRegistoConsumoPrato { ID = (int)r["id"], refUtilizadorClasse = (int)r["utilizador_classe_id"] });
        }
    }
}
