using QuabeLor.Business;
using QuabeLor.Business.Terceiros;

namespace QuabeLor.Data.Sige3
{
    /// <summary>The stored row of a third party (table terceiros): a customer who is not a user.</summary>
    public class tblTerceiro : BusinessBase
    {
        public tblTerceiro(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        public string Localidade { get; set; }
        public string CodigoPostal { get; set; }
        public TerceiroTipos Tipo { get; set; }
    }
}
