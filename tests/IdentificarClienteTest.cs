/*
 * Feeds card numbers to the main POS form through Ler and checks the refusal message for each
 * rejected case: a blocked card, an expired card, a suspended user, an inactive user and a user
 * barred from the POS. It then checks that the same card is accepted once the user is restored.
 * Database updates between reads switch the user's state. The last step turns on PIN validation
 * and reads the number as if typed by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Identificar o cliente no ecrã principal: os cartões recusados.</summary>
    public class IdentificarClienteTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void CartaoBloqueadoExpiradoSuspensoInactivoOuSemPermissaoNaoAbreSessao()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), null))
            {
                Assert.Equal("Cartão bloqueado. Estado: Bloqueado", Ler("A1002"));
                Assert.Equal(MioResources.CartaoValidadeExpirada, Ler("A1003"));
                Assert.Equal(MioResources.UtilizadorSuspenso, Ler("A1004"));
                Db.Execute("update utilizadores set estado = 0 where nome = 'Ana'");
                Assert.Equal(MioResources.UtilizadorInvalido, Ler("A1001"));
                Db.Execute("update utilizadores set estado = 1, pode_pos = false where nome = 'Ana'");
                Assert.Equal(MioResources.UtilizadorSemPermissao, Ler("A1001"));
                Db.Execute("update utilizadores set pode_pos = true where nome = 'Ana'");
                Assert.Null(frmMain.Session);
                // A null from Ler means no refusal message, so the card is accepted and the user
                // is set.
                Assert.Null(Ler("A1001"));
                Assert.Equal("Ana", frmMain.Utilizador.Nome);
                frmMain.SessionCancel();

                // O número escrito à mão (como frmUserManual o dá) pede o PIN; sem ele não entra.
                Parametros.Set(Db, "ActivaValidacaoPinPOS", true);
                bool pin = false;
                Ecra.AoAbrir<frmValidacaoPIN>(p => { pin = true; p.Close(); });
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", false);
                Esperar(1000);
                // The parameter is reset before the asserts, so a failing assert cannot leave PIN
                // validation switched on.
                Parametros.Set(Db, "ActivaValidacaoPinPOS", false);
                Assert.True(pin);
                Assert.Null(frmMain.Utilizador);
                f.Hide();
            }
        }
    }
}
