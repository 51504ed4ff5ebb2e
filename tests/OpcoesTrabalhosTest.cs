/*
 * Drives the till's main form through its option screens against a connected database. Each test
 * first hands Conduzir the steps to perform on the windows a screen opens, then runs that screen's
 * static Run method by reflection, and finally checks database rows and new printer files. The
 * constructor sets up the operator, the start mode and the photo lists and shows the main form,
 * and Dispose tears it down. Caixas, Etiquetas and Grelha walk a control's children recursively.
 * Premir insists a button is enabled before clicking it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;
using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// The till screen with the main form running: the till opened with a float and its balance shown,
    /// the Z listing created and reprinted, the sales listing printed, and an order placed and delivered.
    /// </summary>
    public class OpcoesTrabalhosTest : JanelasConduzidas
    {
        /// <summary>
        /// Read fresh on every access; every insert, count and scalar in these tests goes through
        /// it, so all of them depend on the connection opened in the constructor.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }
        private frmMain _main;


        /// <summary>
        /// Order matters: the connection comes first because the operator lookup, the parameter
        /// write and both photo loads read through it, and the main form is built only after
        /// ModoInicial is written, so it starts in POS mode.
        /// </summary>
        public OpcoesTrabalhosTest()
        {
            BaseDados.Ligar();
            // User 1 must exist in the test data, or GetByID gives the operator nothing to wrap.
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Parametros.Set(Db, "ModoInicial", Modos.POS);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            _main = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            _main.Show();
            Esperar(500);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets and releases its own main
        /// form here before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            _main.Hide();
            _main.Dispose();
            base.Dispose();
        }



        /// <summary>
        /// Matches the button text exactly and takes the first match; First throws when none
        /// matches, and the enabled check reports a disabled button with its text as the message
        /// instead of clicking it.
        /// </summary>
        private static void Premir(Control c, string texto)
        {
            MioBotao b = Botoes(c).First(x => x.Text == texto);
            Assert.True(b.Enabled, texto);
            b.PerformClick();
        }

        private static System.Collections.Generic.IEnumerable<MioBotao> Botoes(Control c)
        {
            return Todos(c).OfType<MioBotao>();
        }

        /// <summary>
        /// Resolves a class under the Opcoes namespace of the main form's assembly and invokes its
        /// parameterless static Run, public or not; an exception thrown inside Run reaches the test
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static void Correr(string classe)
        {
            typeof(frmMain).Assembly.GetType("QuabeLor.SIGE3.POS.App.Main2.Opcoes." + classe)
                .GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(null, null);
        }

        /// <summary>
        /// Returns an empty array while the printer folder does not exist yet; tests take this list
        /// before and after an action and use Except to isolate the files that action wrote.
        /// </summary>
        private static string[] Impressoes()
        {
            string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
            return Directory.Exists(pasta) ? Directory.GetFiles(pasta) : new string[0];
        }

        private static void Vender(string produto, decimal preco)
        {
            int u = Db.Insert("insert into utilizadores (nome, entidade_id) values ('Cliente', 1) returning id");
            UtilizadorConta conta = UtilizadorConta.GetByID(Db.Insert("insert into contas (utilizador_id, entidade_id, saldo) values (@p0, 1, 20) returning id", u));
            PosSession s = new PosSession(PosSession.Modes.Consumo, conta);
            s.AddProduct(Produto.GetByID(Db, Db.Insert("insert into produtos (nome, preco, iva) values (@p0, @p1, 23) returning id", produto, preco)), null);
            Assert.Equal(PosSessionResult.Results.Ok, s.Close(PosSession.CloseSessionMode.Ok, true).Result);
        }

        [Fact]
        public void ListagemZCriadaEReimpressa()
        {
            Vender("Tosta mista", 2.40m);
            // Counted before the screen runs so the later check can require exactly one new Z
            // listing.
            int zs = Convert.ToInt32(Db.Scalar("select count(*) from listagens_z"));
            string[] antes = Impressoes();
            Conduzir(z =>
            {
                // Whatever window opens first from the Z screen is answered with its first button,
                // whatever its text.
                Conduzir(m => Premir(m, Botoes(m).First().Text));
                Premir(z, MioResources.Nova);
                Conduzir(p =>
                {
                    DataGridView g = Grelha(p);
                    // The last grid row is selected so the print in this window acts on the newest
                    // listing.
                    g.Rows[g.Rows.Count - 1].Selected = true;
                    Premir(p, MioResources.Imprimir);
                    Premir(p, MioResources.Fechar);
                });
                Premir(z, MioResources.Imprimir);
                Premir(z, MioResources.Fechar);
            });
            // The screen only runs here, after all its steps were handed over above.
            Correr("ListagensZ.frmListagemZ");
            Assert.Equal(zs + 1, Convert.ToInt32(Db.Scalar("select count(*) from listagens_z")));
            string[] novas = Impressoes().Except(antes).ToArray();
            // Passes if any file printed during the run names the product sold by Vender.
            Assert.Contains(novas, f => File.ReadAllText(f).Contains("Tosta mista"));
        }

        [Fact]
        public void ListagemDeVendasImpressa()
        {
            Vender("Pão de queijo", 1.10m);
            string[] antes = Impressoes();
            Conduzir(l =>
            {
                DataGridView g = Grelha(l);
                // The first row is selected before printing so there is a selection for Imprimir
                // to act on.
                g.Rows[0].Selected = true;
                Premir(l, CalteviaResources.Imprimir);
                Premir(l, CalteviaResources.Fechar);
            });
            Correr("ListagemVendas.frmListagemVendas");
            string[] novas = Impressoes().Except(antes).ToArray();
            Assert.Contains(novas, f => File.ReadAllText(f).Contains("Pão de queijo"));
        }

        [Fact]
        public void CaixaAbertaComFundoEConsultadoOSaldo()
        {
            QuabeLor.Business.Planos.Plano caixa = MioApplication.SIGE.Params.Caixa;
            // The till must start closed, so a previous run that left it open breaks this test.
            Assert.False(caixa.IsInCaixaAberta());
            // The nesting mirrors the windows: the till window leads to a question, the question
            // to the float entry, and the float entry to a confirmation whose first button is
            // clicked.
            Conduzir(fc =>
            {
                Conduzir(pergunta =>
                {
                    Conduzir(fundo =>
                    {
                        TextBox valor = Caixas(fundo).First();
                        // 50 is typed as the opening float into the first text box met
                        // depth-first.
                        valor.Text = "50";
                        Conduzir(feito => Botoes(feito).First().PerformClick());
                        Premir(fundo, MioResources.Confirmar);
                    });
                    Premir(pergunta, MioResources.Sim);
                });
                Premir(fc, MioResources.AbrirCaixa);
            });
            // The cast matters: a bare null would become the params array itself, whereas
            // (object)null passes one null argument to Run.
            CorrerCom("FechosCaixa.frmFechoCaixa", (object)null);
            Assert.True(MioApplication.SIGE.Params.Caixa.IsInCaixaAberta());
            // Exactly one fechos_caixa row with tipo 0 must exist for the till's plan after
            // opening.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from fechos_caixa where plano_id = @p0 and tipo = 0", caixa.ID)));

            Conduzir(fc =>
            {
                Conduzir(saldo =>
                {
                    // The balance window must show the till plan's name somewhere among its
                    // labels.
                    Assert.Contains(Etiquetas(saldo), t => t.Contains(caixa.Nome));
                    Premir(saldo, MioResources.Fechar);
                });
                Premir(fc, MioResources.ConsultarSaldo);
                Premir(fc, MioResources.Fechar);
            });
            CorrerCom("FechosCaixa.frmFechoCaixa", (object)null);
        }

        [Fact]
        public void EncomendaFeitaEEntregueNosEcrasDeEncomendas()
        {
            Utilizador u = RefeicoesTest.NovoCliente(20);
            // Sums across all of the customer's accounts, so the check does not depend on which
            // account is charged.
            Func<decimal> saldo = () => (decimal)Db.Scalar("select sum(saldo) from contas where utilizador_id = @p0", u.ID);
            string[] antes = Impressoes();
            Conduzir(f =>
            {
                Botoes(f).First(b => b.Text == "Bolo de aniversário").PerformClick();
                Premir(f, MioResources.Confirmar);
            });
            CorrerCom("frmEncomendasOrder", u, null);
            // Worked numbers: the balance reads 14 after ordering and 8 after delivery, so
            // delivering takes a further 6.
            Assert.Equal(14.00m, saldo());
            Assert.Equal("Encomendada", Db.Scalar("select estado from encomendas where utilizador_id = @p0", u.ID));

            Conduzir(f =>
            {
                Botoes(f).First(b => b.Text == "Bolo de aniversário").PerformClick();
                Premir(f, MioResources.Confirmar);
            });
            CorrerCom("frmEncomendasDeliver", u, null);
            Assert.Equal(8.00m, saldo());
            Assert.Equal("Entregue", Db.Scalar("select estado from encomendas where utilizador_id = @p0", u.ID));
            // The printout is only checked when the POS parameters ask for tickets.
            if (MioApplication.SIGE.POS.Params.PrintTicket)
                Assert.Contains(Impressoes().Except(antes), f => File.ReadAllText(f).Contains("Bolo de aniversário"));
        }

        /// <summary>
        /// Unlike Correr, GetMethod is given no parameter types, so Run is found by name alone and
        /// an overloaded Run raises AmbiguousMatchException; args become Run's arguments.
        /// </summary>
        private static void CorrerCom(string classe, params object[] args)
        {
            typeof(frmMain).Assembly.GetType("QuabeLor.SIGE3.POS.App.Main2.Opcoes." + classe)
                .GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);
        }

        /// <summary>
        /// Depth-first in Controls order, a container's own text box coming before those nested
        /// inside later siblings; First on the result is the first one met that way.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<TextBox> Caixas(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is TextBox)
                    yield return (TextBox)x;
                foreach (TextBox t in Caixas(x))
                    yield return t;
            }
        }

        /// <summary>
        /// Label texts are collected depth-first, so labels inside panels are found through their
        /// containers.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> Etiquetas(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is Label)
                    yield return x.Text;
                foreach (string t in Etiquetas(x))
                    yield return t;
            }
        }

        /// <summary>
        /// Returns the first grid met depth-first, or null when the control holds none, in which
        /// case the callers' row access throws.
        /// </summary>
        private static DataGridView Grelha(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is DataGridView)
                    return (DataGridView)x;
                DataGridView g = Grelha(x);
                if (g != null)
                    return g;
            }
            return null;
        }
    }
}
