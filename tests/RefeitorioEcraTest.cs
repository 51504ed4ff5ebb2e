/*
 * Drives the main form in canteen mode. A customer has lunch booked for today and for tomorrow.
 * Reading the card brings up the consumption question, and answering it marks today's meal
 * consumed. The cancellation list then cancels tomorrow's meal through a chain of dialogs, and the
 * account balance rises by the 2.50 lunch price. The parameters, photo lists and operator are all
 * set before frmMain is built.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Refeicoes;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// O refeitório pelo ecrã principal (ModoInicial Refeitorio): o cartão lido de quem tem a
    /// refeição marcada pergunta se consome (frmMensagemMenu) e o consumo fica registado; a marcação
    /// de amanhã é anulada na lista das refeições (frmRefeicoes) e o valor volta à conta.
    /// </summary>
    public class RefeitorioEcraTest
    {
        /// <summary>
        /// Read on each access from the application's static database.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        /// <summary>
        /// Depth-first search for a MioBotao with exactly this text. Each child is tested before
        /// its own descendants, and null means there is none.
        /// </summary>
        private static MioBotao Botao(Control c, string texto)
        {
            foreach (Control x in c.Controls)
            {
                if (x is MioBotao && x.Text == texto) return (MioBotao)x;
                MioBotao b = Botao(x, texto);
                if (b != null) return b;
            }
            return null;
        }

        /// <summary>
        /// The first gridx found depth-first, or null.
        /// </summary>
        private static gridx Grelha(Control c)
        {
            foreach (Control x in c.Controls)
            {
                gridx g = x as gridx ?? Grelha(x);
                if (g != null) return g;
            }
            return null;
        }

        [Fact]
        public void CartaoLidoConsomeARefeicaoMarcada()
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", Modos.Refeitorio);
            Parametros.Set(Db, "ModoRefeitorio", true);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            // O operador anula refeições (o botão da lista pede a sua permissão).
            Sige3AppBase.Info.Operator = new QuabeLor.Business.Config.Operadores.Operador(Utilizador.GetByID(Db, 1));
            Utilizador ana = Utilizador.GetByID(Db, Convert.ToInt32(Db.Scalar("select id from utilizadores where nome = 'Ana'")));
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            var almocoProd = ProdutosTest.Por("ALMOCO");
            // Two bookings, today and tomorrow: the first is consumed through the card read, the
            // second is cancelled in the list.
            Assert.True(ana.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            Assert.True(ana.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, Sige3AppBase.Now.AddDays(1), true, false, null, 1, false).IsOk());
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                // Registered before the card read, this handler answers the consumption question
                // with btnConsumo.
                Ecra.AoAbrir<frmMensagemMenu>(d => Ecra.Premir(d, "btnConsumo"));
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1500);
                // Exactly one of the customer's meals for today now has a consumed value.
                Assert.Equal(1L, Db.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and data_refeicao = current_date and consumida is not null", ana.ID));

                // The balance of the first active account is read before cancelling, so the refund
                // can be measured.
                decimal saldo = (decimal)Db.Scalar("select saldo from contas where utilizador_id = @p0 and activa order by id limit 1", ana.ID);
                // frmMsg is a non-public nested form of MsgBox, so its Type is taken by reflection
                // for use as a step below.
                Type frmMsg = typeof(QuabeLor.Forms.MsgBox).GetNestedType("frmMsg", System.Reflection.BindingFlags.NonPublic);
                // The steps answer the forms in order. First the list's first row is selected and
                // cancel is pressed, then the question is confirmed with Yes and the message
                // acknowledged with OK. Last, the list is closed.
                Conduzir(
                    Passo(typeof(frmRefeicoes), r => { Grelha(r).SelectedRowIndex = 0; Botao(r, QuabeLor.Strings.MioResources.Anular_refeicao).PerformClick(); }),
                    Passo(typeof(frmMensagem), m => m.DialogResult = DialogResult.Yes),
                    Passo(frmMsg, m => m.DialogResult = DialogResult.OK),
                    Passo(typeof(frmRefeicoes), r => Botao(r, QuabeLor.Strings.MioResources.Fechar).PerformClick()));
                // Opens the meals list that the steps above answer.
                frmMain.AnularRefeicoes();
                Assert.Equal(1L, Db.Scalar("select count(*) from refeicoes where utilizador_id = @p0 and data_refeicao = current_date + 1 and anulada", ana.ID));
                // The refund adds the 2.50 lunch price to the earlier balance.
                Assert.Equal(saldo + 2.50m, (decimal)Db.Scalar("select saldo from contas where utilizador_id = @p0 and activa order by id limit 1", ana.ID));
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
