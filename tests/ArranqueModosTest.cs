/*
 * Starts the main screen in each start mode against the test database. It checks that each one
 * comes up with no other modal window open, and that in kiosk mode an error shows as a single
 * kiosk message that closes by itself. Arrancar is the shared path: connect, write ModoInicial to
 * the parameters, load the photo lists, then build and show frmMain. Each test hides the form and
 * lets its using block dispose it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Arranque nos outros modos de ModoInicial e o erro mostrado no quiosque.</summary>
    public class ArranqueModosTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        private static frmMain Arrancar(Modos modo)
        {
            // Ligar has an empty body, but calling it runs BaseDados' static constructor on first
            // use, which creates, fills and connects the test database.
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", modo);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            // The form is built from Params.ModoInicial rather than from modo, so the later check
            // on frmMain.Mode proves the parameter written just above is the one the program
            // reads.
            frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            f.Show();
            Esperar(500);
            return f;
        }

        [Fact]
        public void CadaModoInicialChegaAoEcraPrincipalSemErro()
        {
            // Kiosk is left out of this list because the next test starts it.
            foreach (Modos modo in new[] { Modos.Restaurante, Modos.Refeitorio, Modos.Consulta, Modos.Contextual, Modos.Venda })
            {
                using (frmMain f = Arrancar(modo))
                {
                    Assert.Equal(modo, frmMain.Mode);
                    Assert.True(f.Visible);
                    // Any visible modal form other than the main one would mean start-up stopped
                    // on a dialog.
                    Assert.Empty(Application.OpenForms.OfType<Form>().Where(x => x.Visible && x != f && x.Modal));
                    f.Hide();
                }
            }
        }

        [Fact]
        public void ErroNoQuiosqueMostraMensagemQueFechaAoFimDe5s()
        {
            using (frmMain f = Arrancar(Modos.Kiosk))
            {
                // In kiosk mode ShowError returns false and leaves a frmMensagemKiosk open; Single
                // fails if there is none or more than one.
                Assert.False(BaseDados.Programa.ShowError("Leitor sem ligação", true));
                frmMensagemKiosk m = Application.OpenForms.OfType<frmMensagemKiosk>().Single();
                Assert.Equal("Leitor sem ligação", Ecra.Achar(m, "labelinfo").Text);
                // A second error while the first message is open must not open another window.
                Assert.False(BaseDados.Programa.ShowError("Segundo erro", true));
                Assert.Single(Application.OpenForms.OfType<frmMensagemKiosk>());
                // The wait is one second longer than the 5 s in the test name, so the message has
                // had time to close.
                Esperar(6000);
                Assert.Empty(Application.OpenForms.OfType<frmMensagemKiosk>());
                Assert.True(((Control)f.kiosk).Visible);
                f.Hide();
            }
        }
    }
}
