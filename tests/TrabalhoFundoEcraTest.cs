using System;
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

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// The main form's background work with a card terminal on the terminal: past the closing time
    /// the TPA timer closes the terminal's day once and keeps the merchant receipt.
    /// </summary>
    public class TrabalhoFundoEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        private static void Esperar(int ms)
        {
            DateTime fim = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < fim)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void TimerDoTPAFechaODiaUmaVezEGuardaOTalaoDoComerciante()
        {
            BaseDados.Ligar();
            Db.Execute("insert into postos_hardware (posto_id, tipo, porta) values (@p0, 'TPA', 'COM9')", Sige3AppBase.Info.Computer.ID);
            typeof(QuabeLor.Business.Config.RedeSIGE.Postos.Posto).GetField("_hardware", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Sige3AppBase.Info.Computer, null);
            Parametros.Set(Db, "HoraFechoDoTPA", new DateTime(2000, 1, 1, 0, 0, 0));
            Parametros.Set(Db, "ModoInicial", Modos.POS);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                Assert.True(frmMain.Tpa.PeriodIsOpen);
                MethodInfo tick = typeof(frmMain).GetMethod("timerTPA_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                tick.Invoke(f, new object[] { null, EventArgs.Empty });
                tick.Invoke(f, new object[] { null, EventArgs.Empty });
                Esperar(500);
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from tpa_recibos")));
                Assert.Contains("FECHO DE PERÍODO", (string)Db.Scalar("select recibo from tpa_recibos"));
                Assert.True(frmMain.Tpa.PeriodIsOpen);
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
