/*
 * Puts the terminal in refectory mode and adds a fish meal to every scheduled menu slot. It buys a
 * lunch for Ana, then opens frmMain and presents card A1001 by a manual read. Conduzir queues the
 * two dialog steps in order before the read: the menu message is answered with the swap button,
 * and the meal chooser with the fish option followed by mioBotao1. Queries then check that the
 * original lunch is cancelled and the fish meal consumed.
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
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Troca da refeição marcada no refeitório (ModoInicial Refeitorio): o cartão lido, "Trocar" em
    /// frmMensagemMenu e outra refeição escolhida em frmEscolheRefeicao anulam a marcação e
    /// consomem a nova.
    /// </summary>
    public class TrocaRefeicaoEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        /// <summary>
        /// Depth-first walk that yields every MioBotaoPOS nested anywhere under the control, each
        /// button before its own children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<MioBotaoPOS> Botoes(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is MioBotaoPOS) yield return (MioBotaoPOS)x;
                foreach (MioBotaoPOS b in Botoes(x)) yield return b;
            }
        }

        [Fact]
        public void RefeicaoMarcadaTrocadaPorOutra()
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", Modos.Refeitorio);
            Parametros.Set(Db, "ModoRefeitorio", true);
            // A fish meal product at 2.50 with VAT 13, and on the next line a menu linked to it.
            Db.Execute("insert into produtos (codigo, nome, preco, iva, tipo) values ('PEIXE', 'Almoço de peixe', 2.50, 13, 'Refeicao')");
            Db.Execute("insert into menus (nome, produto_id) select 'Peixe', id from produtos where codigo = 'PEIXE'");
            // Copies each existing agenda row with the Peixe menu, so fish is on offer in every
            // date, period and refectory that already has a menu.
            Db.Execute("insert into menus_agenda (data, periodo_id, menu_id, refeitorio_id) select data, periodo_id, (select id from menus where nome = 'Peixe'), refeitorio_id from menus_agenda");
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            Utilizador ana = Utilizador.GetByID(Db, Convert.ToInt32(Db.Scalar("select id from utilizadores where nome = 'Ana'")));
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            // Buys ALMOCO in the first period for now; the purchase must succeed so the swap has a
            // booking to replace.
            Assert.True(ana.Refeicoes.Comprar(false, refeitorios, ProdPeriodoList.GetAll()[0], ProdutosTest.Por("ALMOCO"), Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);
                Conduzir(
                    Passo(typeof(frmMensagemMenu), m => Ecra.Premir(m, "btnTroca")),
                    Passo(typeof(frmEscolheRefeicao), e => { Botoes(e).First(b => b.Text.Contains("peixe")).PerformClick(); Ecra.Premir(e, "mioBotao1"); }));
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                // A long wait covers the card read and both dialogs.
                Esperar(2500);
                // Exactly one of Ana's ALMOCO rows is cancelled, and exactly one PEIXE row has a
                // consumption time.
                Assert.Equal(1L, Db.Scalar("select count(*) from refeicoes r join produtos p on p.id = r.produto_id where r.utilizador_id = @p0 and p.codigo = 'ALMOCO' and r.anulada", ana.ID));
                Assert.Equal(1L, Db.Scalar("select count(*) from refeicoes r join produtos p on p.id = r.produto_id where r.utilizador_id = @p0 and p.codigo = 'PEIXE' and r.consumida is not null", ana.ID));
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
