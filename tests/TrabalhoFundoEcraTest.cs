/*
 * Adds a card terminal and a Cashlogy for this terminal, a two-month-old log file, a closing time
 * of midnight and an all-day direct-sale schedule. It then opens frmMain in sale mode and drives
 * its timers. Private timer handlers and fields are reached by reflection, and the handlers are
 * invoked directly, so each tick runs on the test thread at a chosen moment. All files and
 * hardware rows are set up before the form is built, because the cleanup at start-up and the
 * hardware state are checked only after the form is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
    /// <summary>
    /// The main form's background work with a card terminal and a Cashlogy on the terminal: past the
    /// closing time the TPA timer closes the terminal's day once and keeps the merchant receipt, the
    /// Cashlogy timer shows the machine's state, the start clears the logs older than a month, and
    /// in sale mode the direct-sale polling hides its button when the printer runs out of paper.
    /// </summary>
    public class TrabalhoFundoEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        [Fact]
        public void TimersFechamODiaDoTPAUmaVezMostramACashlogyEAImpressoraELimpamOsLogs()
        {
            BaseDados.Ligar();
            // Adds two hardware rows for this terminal: a TPA on COM9 and a Cashlogy with no port.
            Db.Execute("insert into postos_hardware (posto_id, tipo, porta) values (@p0, 'TPA', 'COM9'), (@p0, 'CashLogy', null)", Sige3AppBase.Info.Computer.ID);
            string pasta = Path.GetDirectoryName(Application.ExecutablePath);
            // carregamento.log is back-dated two months and WH_NOTAS is left fresh, so the later
            // checks can tell an old log from a recent one.
            string velho = Path.Combine(pasta, "carregamento.log"), novo = Path.Combine(pasta, "WH_NOTAS");
            File.WriteAllText(velho, "");
            File.SetLastWriteTime(velho, DateTime.Now.AddMonths(-2));
            File.WriteAllText(novo, "");
            // Nulls the private _hardware field of the current Posto, dropping any hardware list
            // already held there before the form is built.
            typeof(QuabeLor.Business.Config.RedeSIGE.Postos.Posto).GetField("_hardware", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Sige3AppBase.Info.Computer, null);
            Parametros.Set(Db, "HoraFechoDoTPA", new DateTime(2000, 1, 1, 0, 0, 0));
            Parametros.Set(Db, "ModoInicial", Modos.Venda);
            Parametros.Set(Db, "KIOSKVD", true);
            Db.Execute("insert into agendas (tipo, hora_inicio, hora_fim) values ('VendaDirecta', '00:00', '23:59:59')");
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                Assert.True(frmMain.Tpa.PeriodIsOpen);
                MethodInfo tick = typeof(frmMain).GetMethod("timerTPA_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                // The tick handler is invoked twice in a row. A single stored receipt shows the
                // day was closed only once, and the period is open again afterwards.
                tick.Invoke(f, new object[] { null, EventArgs.Empty });
                tick.Invoke(f, new object[] { null, EventArgs.Empty });
                Esperar(500);
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from tpa_recibos")));
                Assert.Contains("FECHO DE PERÍODO", (string)Db.Scalar("select recibo from tpa_recibos"));
                Assert.True(frmMain.Tpa.PeriodIsOpen);

                // Gives the Cashlogy status timer time to fill in the status panel on its own.
                Esperar(4500);
                Control estado = (Control)typeof(frmMain).GetField("CashlogyStatus", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                Assert.Contains(estado.Controls.Cast<Control>(), c => c.Text == "Cashlogy: OK");
                System.Timers.Timer t = (System.Timers.Timer)typeof(frmMain).GetField("CashlogyStatusTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                // Waits until the System.Timers timer is enabled again and then switches it off,
                // so it stops firing on pool threads once the checks are done.
                while (!t.Enabled)
                    Esperar(50);
                t.Enabled = false;

                Assert.True(f.kiosk.StatusBotaoVD);
                // An empty SEM_PAPEL file in the printer status folder makes the printer report no
                // paper; finally deletes it even if the tick throws.
                string semPapel = Path.Combine(QuabeLor.Print.Status.StatusPrinter.Pasta, "SEM_PAPEL");
                File.WriteAllText(semPapel, "");
                try
                {
                    typeof(frmMain).GetMethod("_timerVendaDirecta_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
                }
                finally
                {
                    File.Delete(semPapel);
                }
                // After one direct-sale tick the button is hidden and the printer status is NOTOK.
                Assert.False(f.kiosk.StatusBotaoVD);
                Assert.Equal(QuabeLor.SIGE3.POS.App.Main2.KioskUnicard.ImpressoraStatus.NOTOK, f.kiosk.StatusImpressora);

                // Only the old log was removed at start-up; the recent file is still there, and
                // the test deletes it itself.
                Assert.False(File.Exists(velho));
                Assert.True(File.Exists(novo));
                File.Delete(novo);
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
