/*
 * Drives the meals page of the main window: a form is shown after a card read, the page is
 * selected, and a meal button is pressed or inspected. One test checks that pressing a meal writes
 * a paid booking, lowers the balance and updates the panel text, then that at zero balance the
 * same button is disabled. The other checks that the canteen dialog opens only once and that all
 * of its buttons lie inside it.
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
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes;
using QuabeLor.SIGE3.POS.App.ProductPages;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// The meals page on the main screen: the customer's card read, the page chosen, a meal pressed
    /// is booked and paid from the account.
    /// </summary>
    public class RefeicoesEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void RefeicaoMarcadaEPagaNaPaginaDasRefeicoes()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                // Balance of the user's first active account (lowest id), read before the press so
                // that the later check can require a strict drop.
                decimal antes = (decimal)Db.Scalar("select saldo from contas where utilizador_id = @p0 and activa order by id limit 1", u.ID);

                frmMain.PanelDesktop.SelectPage(new Page(Page.Tipos.refeicoes));
                Esperar(300);
                PageRefeicoes pagina = frmMain.PanelDesktop.Controls.OfType<PageRefeicoes>().Single();
                Assert.True(pagina.Visible);
                // The meal is the first button whose IBotTag carries a PosRefeicoesProdutos; every
                // button scanned before the match must have an IBotTag as its Tag, or the cast
                // throws.
                MioBotaoPOS refeicao = Todos(pagina).OfType<MioBotaoPOS>().First(b => ((IBotTag)b.Tag).Tag is PosRefeicoesProdutos);
                refeicao.PerformClick();
                Esperar(300);

                // Exactly one booking for today that is not cancelled and is linked to a document
                // means the meal was both booked and paid.
                Assert.Equal(1L, Db.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and data_refeicao = current_date and not anulada and documento_id is not null", u.ID));
                Assert.True(Saldo(u) < antes);
                Assert.Contains("Saldo: " + Saldo(u).ToString("0.00") + " €", Painel(f));

                // Sem dinheiro para a refeição, o operador sem a permissão de ignorar as regras não a pode marcar.
                Db.Execute("delete from refeicoes where utilizador_id = @p0", u.ID);
                // With the meals removed and the balance at zero, the session is cancelled and the
                // card is read again, so the page is reselected in a new session that has no
                // money.
                Db.Execute("update contas set saldo = 0 where utilizador_id = @p0", u.ID);
                frmMain.SessionCancel();
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(500);
                frmMain.PanelDesktop.SelectPage(new Page(Page.Tipos.refeicoes));
                Esperar(300);
                refeicao = Todos(pagina).OfType<MioBotaoPOS>().First(b => ((IBotTag)b.Tag).Tag is PosRefeicoesProdutos);
                Assert.False(refeicao.Enabled);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void RefeitorioPerguntadoUmaVezComOsBotoesAVista()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), "A1001"))
            {
                // A second canteen plus the RefeicoesChooseRefeitorio parameter make opening the
                // page ask which canteen to use.
                Db.Execute("insert into refeitorios (nome) values ('Cantina 2')");
                Parametros.Set(Db, "RefeicoesChooseRefeitorio", true);
                List<Form> vistos = new List<Form>();
                bool aVista = true;
                // Tick runs on the UI thread every 50 ms, so the handler can inspect and close the
                // canteen dialog while it is open.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
                t.Tick += (s, e) =>
                {
                    // ToList snapshots the matches, since closing forms changes
                    // Application.OpenForms during the loop; vistos stops a dialog from being
                    // counted twice.
                    foreach (frmShowRefeitorios r in Application.OpenForms.OfType<frmShowRefeitorios>().Where(x => x.Visible && !vistos.Contains(x)).ToList())
                    {
                        vistos.Add(r);
                        // Each button's client rectangle is mapped to the screen and back into the
                        // dialog's client coordinates; a single button outside the dialog's client
                        // area turns aVista false for good.
                        aVista &= Todos(r).OfType<MioBotaoPOS>().All(b => r.ClientRectangle.Contains(r.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))));
                        r.Close();
                    }
                };
                t.Start();
                frmMain.PanelDesktop.SelectPage(new Page(Page.Tipos.refeicoes));
                Esperar(300);
                // Sem refeitório escolhido, mudar de dia não volta a perguntar.
                PageRefeicoes pagina = frmMain.PanelDesktop.Controls.OfType<PageRefeicoes>().Single();
                // The last visible button tagged with a DateTime changes the day; the dialog must
                // not reopen, so vistos should still hold one entry.
                Todos(pagina).OfType<MioBotaoPOS>().Last(b => b.Visible && ((IBotTag)b.Tag).Tag is DateTime).PerformClick();
                Esperar(300);
                t.Stop();
                Assert.Single(vistos);
                Assert.True(aVista);
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
