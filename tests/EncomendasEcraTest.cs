/*
 * Three tests each work the main form the way an operator would, then check the database. Every
 * modal form is worked by an Ecra.AoAbrir handler that is registered before the click that opens
 * it, because that click only returns once the form closes. A handler on an outer form registers
 * the handler for the inner form before it clicks, so the steps run nested inside one another. The
 * assertions that follow each blocking call read the rows the forms wrote. The static application
 * database, the operator and frmMain's static Utilizador and Session are shared between the test
 * and the forms.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.TakeawayPedido;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Orders, the online store and takeaway from the main form: an order placed and cancelled in
    /// the customer's options, the online sales listed in the options and a ready one offered at the
    /// card read and handed out, and the takeaway orders printed by the terminal and moved on in
    /// their list.
    /// </summary>
    public class EncomendasEcraTest
    {
        /// <summary>
        /// This is the application's static database, so rows the test inserts here are the same
        /// rows the forms read.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>The operator holds the grants of the buttons the tests press.</summary>
        public EncomendasEcraTest()
        {
            // xUnit makes a new instance for each test, so every test connects and sets user 1 as
            // the operator before it does anything else.
            BaseDados.Ligar();
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
        }

        private static void Clicar(Control c, string texto)
        {
            // Searches every nested control for the first visible, enabled button whose text
            // matches exactly; if none matches, First throws and that step fails.
            Todos(c).OfType<Button>().First(b => b.Visible && b.Enabled && b.Text == texto).PerformClick();
        }

        private static void Opcoes(frmMain f)
        {
            // Options opens frmOpcoes modally, so this call returns only once that form is closed,
            // and any AoAbrir handlers must already be registered.
            Clicar(f, MioResources.Opcoes);
            Esperar(300);
        }

        [Fact]
        public void EncomendaFeitaEAnuladaNasOpcoes()
        {
            // The card read in Mostrar makes the owner of card A1001 the current
            // frmMain.Utilizador.
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), "A1001"))
            {
                Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
                Utilizador u = frmMain.Utilizador;
                decimal antes = Saldo(u);
                // Inside the options form, the order form is worked while the Encomendar click is
                // still blocked, so the balance check that follows sees the order already placed.
                Ecra.AoAbrir<frmOpcoes>(o =>
                {
                    Ecra.AoAbrir<frmEncomendasOrder>(e =>
                    {
                        Clicar(e, "Bolo de aniversário");
                        Clicar(e, MioResources.Confirmar);
                    });
                    Clicar(o, MioResources.Encomendar);
                    Assert.Equal(antes - 6.00m, Saldo(u));
                    Ecra.AoAbrir<frmEncomendasOrderCancel>(c =>
                    {
                        Clicar(c, "Bolo de aniversário");
                        Clicar(c, MioResources.Confirmar);
                    });
                    Clicar(o, MioResources.Anular);
                    Clicar(o, MioResources.Fechar);
                });
                Opcoes(f);
                // Opcoes has returned here, so the options form is closed; the order is marked
                // cancelled and the balance is back to its starting value, meaning the 6.00 was
                // returned.
                Assert.Equal("Cancelada", Db.Scalar("select estado from encomendas where utilizador_id = @p0", u.ID));
                Assert.Equal(antes, Saldo(u));
                // A entrega das encomendas abre a sua janela.
                string aberta = null;
                // Because the step matches the type Form, it catches whatever modal form opens
                // first, records its type name and closes it, which lets EncomendasDeliver return.
                Conduzir(Passo(typeof(Form), x => { aberta = x.GetType().Name; x.Close(); }));
                frmMain.EncomendasDeliver();
                Assert.Equal("frmEncomendasDeliver", aberta);
                // Ends the session that the card read opened, so no session is left over when the
                // form is hidden and disposed.
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void VendaDoPortalProntaEntregueAoLerOCartao()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), null))
            {
                // The card's owner is read from the database, since the form was shown without
                // reading a card.
                int ut = (int)Db.Scalar("select utilizador_id from cartoes where serial = 'A1001'");
                // Builds a portal sale for that owner: a document with a total of 1.80, one line
                // priced from the product, and a vendas_portal row in state 2.
                int doc = Db.Insert("insert into documentos (numero, utilizador_id, total) values (1, @p0, 1.80) returning id", ut);
                Db.Execute("insert into documento_linhas (documento_id, ordem, produto_id, descricao, preco, total) select @p0, 1, id, nome, preco, preco from produtos where nome = 'Sanduíche mista'", doc);
                Db.Execute("insert into vendas_portal (utilizador_id, numero_pedido, documento_id, estado) values (@p0, 'P-7', @p1, 2)", ut, doc);
                object numero = null;
                Ecra.AoAbrir<frmOpcoes>(o =>
                {
                    Ecra.AoAbrir<frmVendasPortal>(v =>
                    {
                        // Column 3 of the grid's first row must hold the order number P-7, as
                        // checked once the options form is closed.
                        numero = Todos(v).OfType<DataGridView>().First().Rows[0].Cells[3].Value;
                        Clicar(v, MioResources.Fechar);
                    });
                    Clicar(o, "Vendas Portal");
                    Clicar(o, MioResources.Fechar);
                });
                Opcoes(f);
                Assert.Equal("P-7", numero);

                // The card read opens the portal-sale message, whose Entregar button opens the
                // sales list; there, Entregue asks for a confirmation, which is answered Sim.
                Ecra.AoAbrir<frmMensagemVendaPortal>(m =>
                {
                    Ecra.AoAbrir<frmVendasPortal>(v =>
                    {
                        Ecra.AoAbrir<frmMensagem>(s => Clicar(s, MioResources.Sim));
                        Clicar(v, "Entregue");
                        Clicar(v, MioResources.Fechar);
                    });
                    Ecra.Premir(m, "btnEntregar");
                });
                // The form is already shown, so this call mainly waits and then reads the card,
                // which starts the chain of handlers above.
                Mostrar(f, "A1001");
                // The delivery moves the sale from state 2 to state 3 and leaves the user an alert
                // that names the product.
                Assert.Equal(3, Db.Scalar("select estado from vendas_portal where numero_pedido = 'P-7'"));
                Assert.Contains("Sanduíche mista", (string)Db.Scalar("select texto from alertas where utilizador_id = @p0", ut));
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void TakeawayImpressoEAvancadoNosPedidos()
        {
            // Preparar is called before the inserts so they go into the freshly connected
            // database; frmMain is then made in Modos.POS directly.
            Preparar(Modos.POS);
            // Sets up a takeaway station for this computer and an order for user 2 in state 1, due
            // for delivery now.
            int tp = Db.Insert("insert into takeaway_postos (posto_id, nome) values (@p0, 'Balcão') returning id", Sige3AppBase.Info.Computer.ID);
            int id = Db.Insert("insert into takeaway_encomendas (takeaway_posto_id, utilizador_id, data_entrega, estado) values (@p0, 2, localtimestamp, 1) returning id", tp);
            string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
            Directory.CreateDirectory(pasta);
            // Lists the printer folder first, so that Except(antes) later keeps only the files
            // written during this test.
            string[] antes = Directory.GetFiles(pasta);
            using (frmMain f = Mostrar(new frmMain(Modos.POS), null))
            {
                Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
                // Reflection reads TakeawayPrinter's private static polling timer; Enabled being
                // true shows that showing the form started it, and the 100 ms interval makes it
                // fire several times during the 1.5 s wait.
                System.Timers.Timer impressao = (System.Timers.Timer)typeof(TakeawayPrinter).GetField("_tmrPooling", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Assert.True(impressao.Enabled);
                impressao.Interval = 100;
                Esperar(1500);
                Assert.Equal(true, Db.Scalar("select emitido from takeaway_encomendas where id = @p0", id));
                // The order is now marked as printed, and a new file in the folder holds the
                // customer's name.
                Assert.Contains(Directory.GetFiles(pasta).Except(antes), a => File.ReadAllText(a).Contains("Nome: Ana"));

                Ecra.AoAbrir<frmOpcoes>(o =>
                {
                    Ecra.AoAbrir<frmTakeawayPedidos>(p =>
                    {
                        DataGridView g = Todos(p).OfType<DataGridView>().First();
                        Assert.Equal("Ana", g.Rows[0].Cells[1].Value);
                        // The message that follows Alterar estado is answered Ok from a handler
                        // registered before the click.
                        Ecra.AoAbrir<frmMensagem>(m => Clicar(m, MioResources.Ok));
                        Clicar(p, MioResources.Alterar_estado);
                        Clicar(p, MioResources.Fechar);
                    });
                    Clicar(o, MioResources.Pedidos);
                    Clicar(o, MioResources.Fechar);
                });
                Opcoes(f);
                // Changing the state moved the order from state 1 to state 2.
                Assert.Equal(2, Db.Scalar("select estado from takeaway_encomendas where id = @p0", id));
                TakeawayPrinter.Stop();
                // Static fields outlive the form, so the printer is stopped and frmMain's private
                // station list is cleared by reflection, keeping this test's state out of any
                // later frmMain in the same process.
                typeof(frmMain).GetField("_TakeawayPostos", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                f.Hide();
            }
        }
    }
}
