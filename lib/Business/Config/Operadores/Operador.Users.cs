using System;

namespace QuabeLor.Business.Config.Operadores
{
    public partial class Operador
    {
        /// <summary>The operator is limited to some terminals (has rows in operador_postos).</summary>
        public bool PostoFilterActive
        {
            get { return Convert.ToInt64(Utilizador.Database.Scalar("select count(*) from operador_postos where operador_id = @p0", ID)) > 0; }
        }
    }
}
