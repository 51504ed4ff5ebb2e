using QuabeLor.Data.Sige3;

namespace QuabeLor.Business
{
    /// <summary>Base of the business objects: each is bound to the database it was read from.</summary>
    public abstract class BusinessBase
    {
        protected BusinessBase(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; protected set; }
    }
}
