using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Entidades
{
    public partial class Entidade
    {
        /// <summary>The entity with this id, read through the program's database.</summary>
        public static Entidade GetByID(int id)
        {
            return GetByID(Sige3AppBase.Database, id);
        }
    }
}
