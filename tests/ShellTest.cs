using QuabeLor.Forms.SIGE3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    public class ShellTest
    {
        public ShellTest()
        {
            BaseDados.Ligar();
        }

        [Fact]
        public void LoginDoOperadorExemploEntraEPalavraPasseErradaERecusada()
        {
            using (frmLogin f = new frmLogin(AplicacaoTipos.POS) { EntidadeVisible = true })
            {
                f.Login = "admin";
                f.Password = "errada";
                Assert.False(f.Entrar());
                Assert.Null(f.Utilizador);
                f.Password = "1234";
                Assert.True(f.Entrar());
                Assert.Equal("Administrador", f.Utilizador.Nome);
                Assert.Equal("Escola Exemplo", f.Entidade.Nome);
            }
        }

        [Fact]
        public void SerieInconsistenteEContada()
        {
            Assert.Equal(0, Sige3AppBase.Database.PropertiesProvider.GetSerriesComErro());
            object antes = Sige3AppBase.Database.Scalar("select ultimo_numero from series where codigo = 'FS2026'");
            Sige3AppBase.Database.Execute("update series set ultimo_numero = ultimo_numero + 3 where codigo = 'FS2026'");
            try
            {
                Assert.Equal(1, Sige3AppBase.Database.PropertiesProvider.GetSerriesComErro());
            }
            finally
            {
                Sige3AppBase.Database.Execute("update series set ultimo_numero = @p0 where codigo = 'FS2026'", antes);
            }
        }
    }
}
