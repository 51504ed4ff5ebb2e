/*
 * Drives the main form in kiosk mode with Unicard on. The parameters and the station operator are
 * set before frmMain is built. A card read then opens the customer's session and shows the Unicard
 * page. Its movements button opens the customer's document list, and the test reads the first
 * row's third cell from it. The session is cancelled and the form hidden at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>O quiosque de autosserviço (Unicard): o cliente lê o cartão e usa as opções da sua página.</summary>
    public class QuiosqueUnicardTest
    {
        /// <summary>
        /// Read on each access from the application's static database, not cached in the test.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        private static IEnumerable<MioBotao> Botoes(Control c)
        {
            return Todos(c).OfType<MioBotao>();
        }

        /// <summary>
        /// Depth-first search: each child is tested itself, then searched, before the next sibling
        /// is looked at. The first DataGridView found wins, and null means there is none.
        /// </summary>
        private static DataGridView Grelha(Control c)
        {
            foreach (Control x in c.Controls)
            {
                DataGridView g = x as DataGridView ?? Grelha(x);
                if (g != null) return g;
            }
            return null;
        }

        [Fact]
        public void ClienteLeOCartaoEVeOsMovimentosDaConta()
        {
            BaseDados.Ligar();
            // These parameters go in before frmMain is constructed, since its constructor receives
            // ModoInicial from the application parameters.
            Parametros.Set(Db, "ModoInicial", Modos.Kiosk);
            Parametros.Set(Db, "Unicard", true);
            // No quiosque parado o ecrã não está activo: só com troca de sessão por cartão as leituras passam.
            Parametros.Set(Db, "CartaoTrocaSessao", true);
            // O operador do posto (quem abriu o quiosque) dá as opções que o cliente vê.
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                // Reading card A1001 starts its owner's session. The pause before lets the shown
                // form settle, and the pause after lets the session and page appear.
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1000);
                Assert.Equal("Ana", frmMain.Utilizador.Nome);
                Control pagina = (Control)f.KioskSimples;
                Assert.IsType<PageKioskUnicard>(pagina);
                Assert.True(pagina.Visible);
                string descricao = null;
                // Registered before the click that opens the documents form. It copies the third
                // cell of the first row and closes the form, so descricao stays null if the form
                // never opened.
                Ecra.AoAbrir<frmUserDocuments>(d =>
                {
                    DataGridView g = Grelha(d);
                    descricao = g.Rows[0].Cells[2].Value.ToString();
                    d.Close();
                });
                // Requiring Visible skips any hidden button that shares the Movimentos text.
                Botoes(pagina).First(b => b.Text == MioResources.Movimentos && b.Visible).PerformClick();
                Assert.Equal("Saldo inicial", descricao);
                // Cancelling the session and hiding the form ends the test with no customer logged
                // in.
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
