using System;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>The external wallet (SIGA) balance last stored for a user (table utilizadores_siga).</summary>
    public static class SIGAUtilizador
    {
        /// <summary>The stored balance; 0 for a user the external system does not know.</summary>
        public static decimal SaldoGuardado(Utilizador ut)
        {
            if (ut == null) return 0;
            object v = ut.Database.Scalar("select saldo_guardado from utilizadores_siga where utilizador_id = @p0", ut.ID);
            return v == null || v is DBNull ? 0 : (decimal)v;
        }
    }
}
