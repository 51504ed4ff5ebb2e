using System;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Runs each test of the products area inside a transaction rolled back at its end.</summary>
    public abstract class EmTransacao : IDisposable
    {
        protected EmTransacao()
        {
            BaseDados.Ligar();
            Sige3AppBase.Database.StartTransaction();
        }

        public void Dispose()
        {
            Sige3AppBase.Database.Rollback();
        }
    }
}
