/*
 * Tests the user options dialogs by opening each one through its static Run or helper method and
 * answering it from QuandoAbrir. QuandoAbrir polls for the form and acts on it once the form is
 * visible. Card reads go through the shared CardReaders object, which the constructor makes sure
 * exists. UtilizadorOpcoesTest derives from EmTransacao; PedidoDocumentoTest does not, and
 * connects the database itself before requesting a document for a new account and checking the
 * printed slip.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>The user's options: choosing among users, linking an RF card, requesting a document.</summary>
    public class UtilizadorOpcoesTest : EmTransacao
    {
        public UtilizadorOpcoesTest()
        {
            // The terminal's readers listen for presented cards on no particular thread, as in the
            // program, and not on a test form's thread that ends with the test.
            SynchronizationContext antes = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            // Reading CardReaders while the context is null is what the comment above relies on;
            // the earlier context is then put back for the test itself.
            Assert.NotNull(MioApplicationBase.Hardware.CardReaders);
            SynchronizationContext.SetSynchronizationContext(antes);
        }

        /// <summary>Runs the action once the modal form of type T is open (as the operator would act on it).</summary>
        private static void QuandoAbrir<T>(Action<T> accao) where T : Form
        {
            // Polls every 50 ms on the UI thread, which keeps running inside the modal loop of the
            // Run call that follows. The timer is stopped and disposed before the action, so the
            // action runs once even if it opens or closes forms.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault();
                // A form that has been created but is not yet visible is skipped until a later
                // tick.
                if (f == null || !f.Visible) return;
                t.Stop();
                t.Dispose();
                accao(f);
            };
            t.Start();
        }

        /// <summary>The touch buttons anywhere inside the control.</summary>
        private static System.Collections.Generic.IEnumerable<MioBotaoPOS> Botoes(Control c)
        {
            // Recursive walk that yields every MioBotaoPOS nested under the control.
            foreach (Control f in c.Controls)
            {
                if (f is MioBotaoPOS) yield return (MioBotaoPOS)f;
                foreach (MioBotaoPOS b in Botoes(f)) yield return b;
            }
        }

        [Fact]
        public void NumeroDeProcessoPartilhadoEscolheOUtilizador()
        {
            var db = Sige3AppBase.Database;
            // A second user with process number 101 is added next to the existing one, so the
            // lookup finds two.
            db.Execute("insert into utilizadores (nome, nome_completo, processo, tipo, entidade_id) values ('Ana P', 'Ana Silva (professora)', 101, 2, 1)");
            UtilizadorList l = UtilizadorList.GetListaByProcesso(101);
            Assert.Equal(2, l.Count);
            QuandoAbrir<frmChooseTipoUtilizador>(f =>
                Botoes(f).Single(b => b.Text.StartsWith("Professor")).PerformClick());
            Utilizador escolhido = frmChooseTipoUtilizador.Run(l);
            Assert.Equal("Ana P", escolhido.Nome);

            // Closing the chooser without a choice makes Run return null.
            QuandoAbrir<frmChooseTipoUtilizador>(f => f.Close());
            Assert.Null(frmChooseTipoUtilizador.Run(l));
        }

        [Fact]
        public void CartaoRFAtribuidoFicaActivoComOSerialLido()
        {
            var db = Sige3AppBase.Database;
            Utilizador carla = Utilizador.GetByID(db, 4);
            // As frmOpcoes.AtribuirCartaoRF: a new inactive card given to the user.
            Cartao c = new Cartao(db);
            c.CardNumber = Cartao.GetNextCardNumber();
            c.Estado = QuabeLor.Types.Enums2.CartaoEstados.Cartao_nao_activo;
            c.Tipo = CartaoTipoList.GetByTipo(1);
            // Atribuir links the card to Carla before the list is handed to the form.
            c.Atribuir(carla, null);
            CartaoList l = new CartaoList(db) { c };

            QuandoAbrir<frmCartaoRFAtribuir>(f =>
            {
                // A serial already on another card is refused and the form keeps waiting.
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Assert.True(f.Visible);
                MioApplicationBase.Hardware.CardReaders.ReadManual("RF7777", true);
            });
            Assert.True(frmCartaoRFAtribuir.Run(l));

            // The new serial is stored on the card created above, linked to user 4 and now active,
            // while A1001 still belongs to its own card.
            Cartao lido = Cartao.GetBySerial(db, "RF7777");
            Assert.Equal(c.ID, lido.ID);
            Assert.Equal(4, lido.refUtilizador);
            Assert.True(lido.IsActivo);
            Assert.Equal("A1001", Cartao.GetBySerial(db, "A1001").Serial);

            // Cancelling the dialog makes Run return false.
            QuandoAbrir<frmCartaoRFAtribuir>(f => f.CancelButton.PerformClick());
            Assert.False(frmCartaoRFAtribuir.Run(l));
        }

        [Fact]
        public void ArmazemEscolhidoPassaAServirOPosto()
        {
            var db = Sige3AppBase.Database;
            // A new warehouse, Loja, is added to group 1 so the chooser offers it.
            int loja = db.Insert("insert into armazens (nome, entidade_id) values ('Loja', 1) returning id");
            db.Execute("insert into grupo_armazens (grupo_id, armazem_id) values (1, @p0)", loja);
            // The terminal's warehouse is saved here and restored in finally, because
            // Info.Computer is shared across tests.
            int antes = Sige3AppBase.Info.Computer.refArmazem;
            try
            {
                bool aVista = false;
                QuandoAbrir<frmChooseArmazem>(f =>
                {
                    // Checks that every button lies inside the form's client area by converting
                    // each button's screen rectangle to form client coordinates.
                    aVista = Botoes(f).All(b => f.ClientRectangle.Contains(f.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))));
                    Botoes(f).Single(b => b.Text == "Loja").PerformClick();
                });
                frmChooseArmazem.MudarArmazemSeNecessario(Utilizador.GetByID(db, 1));
                Assert.Equal(loja, Sige3AppBase.Info.Computer.refArmazem);
                Assert.True(aVista);

                // Closing without a choice keeps the terminal's warehouse.
                QuandoAbrir<frmChooseArmazem>(f => f.Close());
                frmChooseArmazem.MudarArmazemSeNecessario(Utilizador.GetByID(db, 1));
                Assert.Equal(loja, Sige3AppBase.Info.Computer.refArmazem);
            }
            finally
            {
                Sige3AppBase.Info.Computer.refArmazem = antes;
            }
        }

        [Fact]
        public void SectorEquitracEscolhido()
        {
            // Run returns the sector whose button was clicked.
            QuandoAbrir<frmChooseSectorEquitrac>(f => Botoes(f).Single(b => b.Text == "Reprografia").PerformClick());
            Assert.Equal("Reprografia", frmChooseSectorEquitrac.Run().Nome);
        }

        [Fact]
        public void NovoCartaoLidoNoLeitorFicaNoCartaoDoUtilizador()
        {
            Utilizador ana = Utilizador.GetByID(Sige3AppBase.Database, 2);
            // The card is presented on the Legic reader while the form waits.
            QuandoAbrir<frmAssociarNovoCartao>(f => QuabeLor.Hardware.Entradas.Entregar("cartao", "LEGIC42"));
            frmAssociarNovoCartao.Run(ana);
            Cartao c = Cartao.GetBySerial(Sige3AppBase.Database, "LEGIC42");
            // The card read is stored with number 1001 and linked to user 2.
            Assert.Equal("1001", c.CardNumber.ToString());
            Assert.Equal(2, c.refUtilizador);
        }

        [Fact]
        public void UtilizadorEscolhidoAMaoChegaComoLeitura()
        {
            ConnectCardResponse lido = null;
            // As Sige3AppBase.CardReadersConnect hands each read to the main form.
            QuabeLor.Applications.Hard.EventCardReaded h = (p, c) => lido = new ConnectCardResponse(Sige3AppBase.Database, c, p, false);
            MioApplicationBase.Hardware.CardReaders.Connect(h);
            try
            {
                // frmUserManual.Run, a user picked by name search.
                MioApplicationBase.Hardware.CardReaders.ReadUserID("3");
                Assert.Equal("Bruno", lido.Utilizador.Nome);
                Assert.Null(lido.Cartao);
            }
            finally
            {
                MioApplicationBase.Hardware.CardReaders.Disconnect(h);
            }
        }

        [Fact]
        public void SaldoDaCarteiraExternaSoComLigacao()
        {
            var db = Sige3AppBase.Database;
            Utilizador bruno = Utilizador.GetByID(db, 3);
            // With no utilizadores_siga row the stored balance is 0; after a row with a wallet is
            // added, its saved 12.40 is returned.
            Assert.Equal(0m, SIGAUtilizador.SaldoGuardado(bruno));
            db.Execute("insert into utilizadores_siga (utilizador_id, tem_wallet, saldo_guardado) values (3, true, 12.40)");
            Assert.Equal(12.40m, SIGAUtilizador.SaldoGuardado(bruno));
        }
    }

    /// <summary>A document request as frmRequererDocumentos makes it: the sale writes its own transaction.</summary>
    public class PedidoDocumentoTest
    {
        [Fact]
        public void PedidoDeDocumentoImprimeOTalao()
        {
            BaseDados.Ligar();
            Sige3AppBase.Info.Operator = new QuabeLor.Business.Config.Operadores.Operador(Utilizador.GetByID(Sige3AppBase.Database, 1));
            // A new account from VendasTest provides the requesting user.
            Utilizador ut = VendasTest.NovaConta(5m).Utilizador;
            Requisicao req = RequisicaoList.GetByUtilizador(ut).Single(r => r.Nome == "Certificado de matrícula");
            // Requerer returns a result whose Dados holds the RequisicaoUtilizador; its Message is
            // shown if the assertion fails.
            var res = req.Requerer(ut);
            Assert.True(res.Ok, res.Message);
            // Print returns the path of a text file, whose content is then read and searched.
            string talao = File.ReadAllText(PrintRequisicao.Print(res.Dados as RequisicaoUtilizador, new QuabeLor.Print.ReportSettings()));
            Assert.Contains("Certificado de matrícula", talao);
            Assert.Contains(((RequisicaoUtilizador)res.Dados).ID.ToString(), talao);
            // The slip carries the date three days after today, in dd-MM-yyyy.
            Assert.Contains(Sige3AppBase.Now.Date.AddDays(3).ToString("dd-MM-yyyy"), talao);
            // Given no request, Print returns null instead of a path.
            Assert.Null(PrintRequisicao.Print(null, new QuabeLor.Print.ReportSettings()));
        }
    }
}
