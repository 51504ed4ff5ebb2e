/*
 * Starts the main form the way the start-up does, in POS or Kiosk mode, and checks what it shows:
 * the visible panels, a page strip that does not clip a chosen button, the kiosk error screen
 * after an exception on the UI thread, card sessions, and the stop when a series counter is off.
 * Every test builds its form through Arrancar, which reconnects the database, stores ModoInicial
 * and reloads the photo lists before the constructor reads the mode back. Waits go through
 * EcraCliente.Esperar, which pumps the message loop so that timers, painting and card events run
 * on the test's own thread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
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
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Arranque do programa: o ecrã principal no modo de ModoInicial (como DuringSplash o faz), a
    /// faixa das páginas, a leitura de um cartão, o ecrã de erro do quiosque e a paragem com séries
    /// inconsistentes (pelo Program).
    /// Fora da compilação dos testes enquanto frmMain e Program.cs não estão no build (ver POS.Tests.csproj).
    /// </summary>
    public class EcraPrincipalArranqueTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        /// <summary>Um painel do ecrã principal pelo método (interno) que o dá.</summary>
        private static Control Painel(frmMain f, string metodo)
        {
            // The name must match a non-public instance method of frmMain exactly, or GetMethod
            // gives null and the call cannot go through.
            return (Control)typeof(frmMain).GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
        }

        /// <summary>O que IMioAppForms.DuringSplash faz, e a janela mostrada.</summary>
        private static frmMain Arrancar(Modos modo)
        {
            // These are the same steps as EcraCliente.Preparar followed by Mostrar with no card.
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", modo);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            // The mode is read back from the application parameters, not taken from the argument,
            // so frmMain.Mode also shows whether the parameter was saved.
            frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            f.Show();
            // Half a second of pumped events lets the form finish showing and laying out before
            // the asserts run.
            Esperar(500);
            return f;
        }

        [Fact]
        public void ModoPOSMostraAsPaginasEOPainelDaDireitaSemQuiosque()
        {
            using (frmMain f = Arrancar(Modos.POS))
            {
                // Mode is static on frmMain, so it holds the mode of the last form made in this
                // process.
                Assert.Equal(Modos.POS, frmMain.Mode);
                Assert.True(Painel(f, "GetPanelDesktop").Visible);
                Assert.True(Painel(f, "GetPanelButtons").Visible);
                // In POS mode the kiosk control still exists, but it stays hidden.
                Assert.IsType<QuabeLor.SIGE3.POS.App.Main2.Kiosk.Kiosk>(f.kiosk);
                Assert.False(((Control)f.kiosk).Visible);
                f.Hide();
            }
        }

        [Fact]
        public void ModoQuiosqueMostraOEcraDoQuiosque()
        {
            using (frmMain f = Arrancar(Modos.Kiosk))
            {
                Assert.Equal(Modos.Kiosk, frmMain.Mode);
                Assert.True(((Control)f.kiosk).Visible);
                Assert.False(frmMain.Active);
                f.Hide();
            }
        }

        [Fact]
        public void FaixaDasPaginasArranjadaAoMostrarEComAPaginaDoCentroEscolhido()
        {
            using (frmMain f = Arrancar(Modos.POS))
            {
                // The Direcção page is chosen first, so the check below runs on the strip as it is
                // arranged after a page click.
                Todos(f).OfType<Button>().First(b => b.Visible && b.Text == "Direcção").PerformClick();
                Esperar(200);
                Button bar = Todos(f).OfType<Button>().First(b => b.Visible && b.Text == "Bar");
                // O que se vê do botão: cortado por cada painel que o contém.
                Rectangle r = bar.RectangleToScreen(bar.ClientRectangle);
                // Intersecting with each ancestor's on-screen client area leaves only the part of
                // Bar that can be seen. For example, a 100×40 button inside a panel that shows
                // only 60 px of it gives a 60×40 rectangle, and the assert fails.
                for (Control c = bar.Parent; c != null; c = c.Parent)
                    r.Intersect(c.RectangleToScreen(c.ClientRectangle));
                Assert.Equal(bar.Size, r.Size);
                f.Hide();
            }
        }

        [Fact]
        public void ErroNoQuiosqueMostraOEcraDeErroDoQuiosque()
        {
            using (frmMain f = Arrancar(Modos.Kiosk))
            {
                // Um erro que o programa não trata na thread da interface (aqui ao pintar a janela).
                PaintEventHandler falha = null;
                // The handler removes itself before it throws, so only one paint fails. Without
                // that, every repaint would throw again.
                falha = (s, e) => { f.Paint -= falha; throw new InvalidOperationException("Erro de teste"); };
                f.Paint += falha;
                f.Invalidate();
                Esperar(500);
                // Exactly one kiosk message window must be open, and it must carry the exception's
                // text.
                Form m = Assert.Single(Application.OpenForms.OfType<frmMensagemKiosk>());
                Assert.Contains(Todos(m), c => c.Text == "Erro de teste");
                // The test expects the message window to have closed by itself within 5.5 s.
                Esperar(5500);
                Assert.Empty(Application.OpenForms.OfType<frmMensagemKiosk>());
                f.Hide();
            }
        }

        [Fact]
        public void CartaoValidoAbreSessaoEBloqueadoERecusado()
        {
            using (frmMain f = Arrancar(Modos.POS))
            {
                // A1002 is expected to open no session and A1001 to open Ana's. The first wait is
                // longer than the second.
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1002", true);
                Esperar(2500);
                Assert.Null(frmMain.Session);
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(500);
                Assert.NotNull(frmMain.Session);
                Assert.Equal("Ana", frmMain.Utilizador.Nome);
                // SessionCancel clears the static session at once, with no wait needed.
                frmMain.SessionCancel();
                Assert.Null(frmMain.Session);
                f.Hide();
            }
        }

        [Fact]
        public void StartAfterParaOProgramaComSerieInconsistente()
        {
            BaseDados.Ligar();
            // The FS2026 counter is saved, then moved three ahead so the series no longer matches.
            object ultimo = Db.Scalar("select ultimo_numero from series where codigo = 'FS2026'");
            Db.Execute("update series set ultimo_numero = ultimo_numero + 3 where codigo = 'FS2026'");
            try
            {
                using (frmMain f = Arrancar(Modos.POS))
                {
                    // RunStartAfter is non-public on Sige3AppBase, so it is called by reflection
                    // on the program object that BaseDados holds.
                    typeof(Sige3AppBase).GetMethod("RunStartAfter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(BaseDados.Programa, null);
                    Assert.True(BaseDados.Programa.IsStopped);
                }
            }
            finally
            {
                // This class has no transaction around it, so the counter is put back in finally.
                // Otherwise later tests in the process would start with the moved counter,
                // including after a failed assert.
                Db.Execute("update series set ultimo_numero = @p0 where codigo = 'FS2026'", ultimo);
            }
        }
    }
}
