/*
 * Reads a booked meal's voucher code through the main form's input and checks that the meal is
 * marked consumed. Ana buys a meal for now, the main form starts in Consulta mode with barcode
 * consumption, and a confirm action for frmConsumo is registered before the code arrives. The code
 * is the meal id padded to six digits followed by a 5: id 42 gives "0000425".
 */
using System;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Consumo;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// O talão de uma refeição marcada lido no leitor do ecrã principal (código do tipo 5): em
    /// frmConsumo a refeição é consumida.
    /// </summary>
    public class ConsumoSenhaRefeicaoEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        [Fact]
        public void TalaoLidoConsomeARefeicao()
        {
            BaseDados.Ligar();
            // ModoInicial is stored before the form is built, because the constructor is given
            // MioApplication.SIGE.POS.Params.ModoInicial.
            Parametros.Set(Db, "ModoInicial", Modos.Consulta);
            Parametros.Set(Db, "FuncionamentoCodigoBarras", FuncionamentoCodigoBarras.ConsumoCB);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            Utilizador ana = Utilizador.GetByID(Db, Convert.ToInt32(Db.Scalar("select id from utilizadores where nome = 'Ana'")));
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            Assert.True(ana.Refeicoes.Comprar(false, refeitorios, ProdPeriodoList.GetAll()[0], ProdutosTest.Por("MENU"), Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            int refeicao = Convert.ToInt32(Db.Scalar("select id from refeicoes where utilizador_id = @p0", ana.ID));
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                Ecra.AoAbrir<frmConsumo>(d => Ecra.Premir(d, "btnConfirmar"));
                // Delivers the code on the "codigo" input. With FuncionamentoCodigoBarras set to
                // ConsumoCB, this code opens frmConsumo, whose confirm button the handler presses.
                Entradas.Entregar("codigo", refeicao.ToString("D6") + "5");
                // Gives the input handling and frmConsumo time to finish before the database is
                // read.
                Esperar(1500);
                // The consumed column must hold a date. A null or non-date value becomes null
                // through "as" and fails the check.
                Assert.NotNull(Db.Scalar("select consumida from refeicoes where id = @p0", refeicao) as DateTime?);
                f.Hide();
            }
        }
    }
}
