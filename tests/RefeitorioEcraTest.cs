using System;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// O refeitório pelo ecrã principal (ModoInicial Refeitorio): o cartão lido de quem tem a
    /// refeição marcada pergunta se consome (frmMensagemMenu) e o consumo fica registado.
    /// </summary>
    public class RefeitorioEcraTest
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
        public void CartaoLidoConsomeARefeicaoMarcada()
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", Modos.Refeitorio);
            Parametros.Set(Db, "ModoRefeitorio", true);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            Utilizador ana = Utilizador.GetByID(Db, Convert.ToInt32(Db.Scalar("select id from utilizadores where nome = 'Ana'")));
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            var almocoProd = ProdutosTest.Por("ALMOCO");
            Assert.True(ana.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                Ecra.AoAbrir<frmMensagemMenu>(d => Ecra.Premir(d, "btnConsumo"));
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1500);
                Assert.Equal(1L, Db.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and data_refeicao = current_date and consumida is not null", ana.ID));
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
