/*
 * Drives a kiosk top-up paid through the card terminal, starting from the main form, and checks
 * the result in the balance and the session. The test prepares kiosk mode, registers a TPA for
 * this station, sets user 1 as operator and shows the main form with card A1001. It then queues
 * one action per form (mode choice, manual keypad, closing message) and only afterwards presses
 * Carregamento, which opens the first of those forms.
 */
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Carregamento pelo TPA no quiosque a partir do ecrã principal (um quiosque por processo): cartão,
    /// Carregamento, o modo do TPA, o valor escrito no carregamento manual.
    /// </summary>
    public class CarregamentoTPAEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void QuiosqueCarregaPeloTPAOValorEscrito()
        {
            Modos modo = Preparar(Modos.Kiosk);
            // Inserts a TPA device on COM1 for the station whose ID fills @p0.
            Db.Execute("insert into postos_hardware (posto_id, tipo, porta) values (@p0, 'TPA', 'COM1')", Sige3AppBase.Info.Computer.ID);
            CarregamentosQuiosque();
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            using (frmMain f = Mostrar(new frmMain(modo), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                decimal saldo = Saldo(u);
                // The steps are registered before the Carregamento click below, because that click
                // opens the first of these forms. Each step pairs a form type with the action
                // taken on it, in the order given.
                Conduzir(
                    Passo(typeof(frmEscolheModoCarregamento), e => Todos(e).OfType<Button>().First(b => b.Tag is ModoPagamento && ((ModoPagamento)b.Tag).TipoEnum == ModoPagamentoTipos.TPA).PerformClick()),
                    Passo(typeof(frmCarregamentoManual), e => { foreach (string t in new[] { "5", "Ok" }) Todos(e).OfType<Button>().First(b => b.Text == t).PerformClick(); }),
                    Passo(typeof(frmMensagem), e => Todos(e).OfType<Button>().First(b => b.Text == "Não").PerformClick()));
                Todos((Control)f.KioskSimples).OfType<Button>().First(b => b.Text == "Carregamento").PerformClick();
                // The balance grows by exactly the 5 typed. The session is null afterwards, so
                // answering "Não" leaves no customer session open.
                Assert.Equal(saldo + 5M, Saldo(u));
                Assert.Null(frmMain.Session);
                f.Hide();
            }
        }
    }
}
