/*
 * Loads a terminal by name from postos, turning its nullable columns into plain values. Its
 * devices load lazily: Hardware queries postos_hardware on its first read and then keeps that list
 * for the object's life, so devices added later are not seen by the same object.
 */
using System.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Config.RedeSIGE.Postos
{
    /// <summary>A terminal (PC) of the SIGE network, found by the name set in App.config.</summary>
    public partial class Posto : BusinessBase
    {
        public Posto(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int PostoID { get { return ID; } }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public int refArmazem { get; set; }
        public PostoDadosExtra PostoDadosExtra { get; set; }

        private PostoHardwareList _hardware;

        /// <summary>The devices connected to this terminal.</summary>
        public PostoHardwareList Hardware
        {
            // The cached list is built once per Posto object, on the first read of this property.
            get { return _hardware ?? (_hardware = PostoHardwareList.SelectByPosto(Database, ID)); }
        }

        public static Posto GetByNome(Sige3Database db, string nome)
        {
            DataRow r = db.QueryRow("select * from postos where nome = @p0", nome);
            // No terminal with that name gives null rather than an empty object.
            if (r == null) return null;
            Posto p = new Posto(db);
            p.ID = (int)r["id"];
            p.Nome = (string)r["nome"];
            p.Descricao = r["descricao"] as string;
            // A null armazem_id becomes 0, which the Armazem property treats as no warehouse.
            p.refArmazem = r["armazem_id"] is int ? (int)r["armazem_id"] : 0;
            // A null dados_extra gives default settings, so refPontoEntrega stays 0.
            p.PostoDadosExtra = PostoDadosExtra.Ler(r["dados_extra"] as string);
            return p;
        }
    }
}
