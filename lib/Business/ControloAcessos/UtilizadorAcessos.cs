using System;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.ControloAcessos
{
    /// <summary>The entries and exits of one user (table acessos).</summary>
    public class UtilizadorAcessos
    {
        private readonly Sige3Database _db;
        private readonly int _utilizador;

        public UtilizadorAcessos(Sige3Database db, int utilizador)
        {
            _db = db;
            _utilizador = utilizador;
        }

        /// <summary>True when the user's last access was an entry.</summary>
        public bool IsIn()
        {
            return _db.Scalar("select entrada from acessos where utilizador_id = @p0 order by data desc, id desc limit 1", _utilizador) as bool? ?? false;
        }
    }
}
