/*
 * Loads the restaurant rooms a terminal sees: rooms bound to it and rooms bound to no terminal.
 * Each row becomes a RestauranteSala with its display values.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Restaurantes
{
    /// <summary>A restaurant room and how many tables it has.</summary>
    public class RestauranteSala
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public string Sigla { get; set; }
        public int MaxMesas { get; set; }
        public Color Color { get; set; }
        /// <summary>
        /// Always null, so room buttons get no image.
        /// </summary>
        public Bitmap ImagemBmp { get { return null; } }
        public string TextoBotao { get { return Nome; } }
    }

    /// <summary>The rooms served by a terminal.</summary>
    public class RestauranteSalaList : List<RestauranteSala>
    {
        public static RestauranteSalaList GetByPosto(Sige3Database db, Posto posto)
        {
            RestauranteSalaList l = new RestauranteSalaList();
            // Rooms with a null posto_id are shared by every terminal.
            foreach (DataRow r in db.Query("select * from restaurante_salas where posto_id is null or posto_id = @p0 order by id", posto.ID).Rows)
                l.Add(new RestauranteSala
                {
                    ID = (int)r["id"],
                    Nome = (string)r["nome"],
                    Sigla = r["sigla"] as string ?? ((string)r["nome"]).Substring(0, 1),
                    MaxMesas = (int)r["mesas"],
                    Color = (int)r["cor"] == 0 ? Color.Peru : Color.FromArgb((int)r["cor"]),
                });
            return l;
        }
    }
}
