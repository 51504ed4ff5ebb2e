/*
 * Runs the point-of-sale main window through top-up, refund and transfer scenarios against the
 * test database. Arrancar sets the operator and start mode and shows frmMain, and Operador starts
 * a WinForms timer that answers each new dialog by its type name. Each test reads card A1001 with
 * ReadManual and presses a button. The flow finishes inside that click, and the test then checks
 * balances, movements and documents. All tests share the static Sige3AppBase.Database, so
 * BaseDados.Ligar must run before Db is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Hardware;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;
using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Carregamentos e retornos a partir do ecrã principal: carregamento no quiosque com dinheiro,
    /// retorno do saldo no POS, pagamento de vale.
    /// </summary>
    public class CarregamentosEcraTest
    {
        /// <summary>
        /// Read on every access, because BaseDados' static constructor sets Sige3AppBase.Database
        /// only after rebuilding the database.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        /// <summary>
        /// Pass ligar false when the test has already called BaseDados.Ligar. The operator and the
        /// ModoInicial parameter are set first because frmMain takes its mode from
        /// MioApplication.SIGE.POS.Params.ModoInicial, which is read back after the write.
        /// </summary>
        private static frmMain Arrancar(Modos modo, bool ligar = true)
        {
            if (ligar) BaseDados.Ligar();
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Parametros.Set(Db, "ModoInicial", modo);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            f.Show();
            Esperar(500);
            return f;
        }

        /// <summary>Cada janela nova visível (por tipo) recebe o passo dado; as outras ficam no registo.</summary>
        private static Timer Operador(Dictionary<string, Action<Form>> passos, List<string> vistas)
        {
            // Forms already handled stay here, so a form that remains open over several ticks gets
            // its step only once.
            HashSet<Form> feitas = new HashSet<Form>();
            Timer t = new Timer { Interval = 150 };
            // The timer ticks on the UI thread and also fires while a modal ShowDialog pumps
            // messages, so the dialogs a test click opens are answered before that click returns.
            t.Tick += (s, e) =>
            {
                // The list is copied first because a step can open or close forms while the loop
                // runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !feitas.Contains(x)).ToArray())
                {
                    // The main window is never logged or answered.
                    if (f is frmMain) continue;
                    feitas.Add(f);
                    string nome = f.GetType().Name;
                    // Each log entry has the form "type:title[button texts]", and the tests match
                    // it with StartsWith or Contains.
                    vistas.Add(nome + ":" + f.Text + "[" + string.Join("|", Botoes(f).Select(b => b.Text)) + "]");
                    Action<Form> p;
                    try
                    {
                        // A form with no step is cancelled if modal, so an unexpected dialog can't
                        // block the test. A non-modal one is only logged.
                        if (passos.TryGetValue(nome, out p)) p(f);
                        else if (f.Modal) f.DialogResult = DialogResult.Cancel;
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged with the "ERRO" prefix instead of being thrown out of
                        // the tick, and the tests assert that no such entry exists.
                        vistas.Add("ERRO " + ex);
                    }
                }
            };
            // The timer is already started when returned. Callers Stop it after each flow and may
            // Start it again for a second round.
            t.Start();
            return t;
        }

        private static int Impressoes()
        {
            string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
            // A missing print folder counts as 0, so before-and-after comparisons still hold when
            // nothing has been printed yet.
            return System.IO.Directory.Exists(pasta) ? System.IO.Directory.GetFiles(pasta).Length : 0;
        }

        private static IEnumerable<Button> Botoes(Control c)
        {
            return Todos(c).OfType<Button>();
        }

        /// <summary>
        /// Quiosque: o cartão abre a sessão, o botão Carregamento leva à escolha do modo (moedeiro),
        /// o dinheiro introduzido (5 + 2) soma-se no ecrã e é creditado na conta ao confirmar.
        /// </summary>
        [Fact]
        public void QuiosqueCarregaAContaComODinheiroIntroduzido()
        {
            BaseDados.Ligar();
            // Registers coin and note readers for this computer's station, so the kiosk offers
            // cash top-up.
            Db.Execute("insert into postos_hardware (posto_id, tipo) values (@p0, 'LeitorMoedas'), (@p0, 'LeitorNotas')", Sige3AppBase.Info.Computer.ID);
            // Type 6 mode named "Moedeiro", which the frmEscolheModoCarregamento step picks by
            // name. Its code MR is checked later.
            Db.Execute("insert into modos_pagamento (codigo, nome, tipo, ordem) values ('MR', 'Moedeiro', 6, 5)");
            CarregamentosQuiosque();
            // Baseline balance. Both rounds are measured from it: +7 after the first and +9 after
            // the second.
            decimal saldo = Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2"));
            using (frmMain f = Arrancar(Modos.Kiosk, false))
            {
                List<string> vistas = new List<string>();
                bool devolucao = false;
                Timer t = Operador(new Dictionary<string, Action<Form>>
                {
                    { "frmEscolheModoCarregamento", e => Botoes(e).First(b => b.Tag is ModoPagamento && ((ModoPagamento)b.Tag).Nome == "Moedeiro").PerformClick() },
                    {
                        "frmCarregamentoAutomatico", e =>
                        {
                            // Second round: a 2 coin is inserted, then the reader's cancel.
                            if (devolucao)
                            {
                                // O botão de devolução do leitor depois de uma moeda: a moeda fica paga pelo moedeiro.
                                System.Threading.Tasks.Task.Run(() => Entradas.Entregar("dinheiro", "2")).Wait();
                                // The coin is kept and credited anyway, so the balance ends at 7 +
                                // 2 = 9 over the baseline.
                                System.Threading.Tasks.Task.Run(() => Entradas.Entregar("dinheiro", "cancelar")).Wait();
                                return;
                            }
                            // Como a vigia das entradas: na sua thread, não na da interface.
                            System.Threading.Tasks.Task.Run(() => Entradas.Entregar("dinheiro", "5")).Wait();
                            System.Threading.Tasks.Task.Run(() => Entradas.Entregar("dinheiro", "2")).Wait();
                            Esperar(300);
                            vistas.Add(Todos(e).OfType<Label>().First(l => l.Text.StartsWith("Total introduzido")).Text);
                            Botoes(e).First(b => b.Text == "Confirmar").PerformClick();
                        }
                    },
                }, vistas);
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1500);
                Assert.NotNull(frmMain.Session);
                // Returns only after the whole top-up flow, because every dialog in it runs
                // modally and is answered by the timer.
                Botoes((Control)f.KioskSimples).First(b => b.Text == "Carregamento").PerformClick();
                t.Stop();
                Assert.DoesNotContain(vistas, v => v.StartsWith("ERRO"));
                Assert.Contains("Total introduzido: 7,00", vistas);
                Assert.Equal(saldo + 7M, Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2")));
                // Exactly one movement of 7 shows that the confirmed amount was credited once.
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from movimentos_conta where valor = 7")));

                // The flag is set before restarting, so the new frmCarregamentoAutomatico instance
                // takes the cancel branch. Old forms in feitas don't stop new instances.
                devolucao = true;
                t.Start();
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1500);
                Botoes((Control)f.KioskSimples).First(b => b.Text == "Carregamento").PerformClick();
                t.Stop();
                Assert.Equal(saldo + 9M, Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2")));
                // The newest payment line must use the MR mode, even for the cancelled-with-coin
                // case.
                Assert.Equal("MR", Db.Scalar("select modo from documento_pagamentos order by id desc limit 1"));
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        /// <summary>
        /// POS: com a caixa aberta e a sessão do cliente, Retornar saldo (botão das opções) pede
        /// confirmação e devolve todo o saldo: a conta fica a zero e o documento é impresso.
        /// </summary>
        [Fact]
        public void RetornarSaldoDevolveTodoOSaldoDaContaEImprime()
        {
            BaseDados.Ligar();
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            decimal saldo = Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2"));
            // A cash register opening is made before the POS starts, with opening amount 0.
            Assert.True(FechoCaixa.ExecutaAbertura(true, MioApplication.SIGE.Params.Caixa, Sige3AppBase.Now, Sige3AppBase.Info.Operator, 0).Ok);
            using (frmMain f = Arrancar(Modos.POS, false))
            {
                List<string> vistas = new List<string>();
                Timer t = Operador(new Dictionary<string, Action<Form>>
                {
                    { "frmMensagem", e => Botoes(e).First(b => b.Text == "Sim").PerformClick() },
                }, vistas);
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1000);
                // Checks that the refund is accepted for this session before it is run.
                Assert.True(frmMain.RetornarSaldoTest());
                int impressoes = Impressoes();
                frmMain.RetornarSaldo();
                t.Stop();
                Assert.DoesNotContain(vistas, v => v.StartsWith("ERRO"));
                Assert.Equal(0M, Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2")));
                // The RS2026 document for the customer must total the whole former balance, and
                // the account is then 0.
                Assert.Equal(saldo, Convert.ToDecimal(Db.Scalar("select max(d.total) from documentos d join series s on s.id = d.serie_id where s.codigo = 'RS2026' and d.utilizador_id = 2")));
                Assert.True(Impressoes() > impressoes);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        /// <summary>
        /// POS: a transferência para a conta Equitrac (opções) tira o valor da conta e termina a
        /// sessão; as opções fecham-se com ela, em vez de ficarem com os botões do cliente.
        /// </summary>
        [Fact]
        public void TransferenciaEquitracNasOpcoesFechaAsOpcoesComASessao()
        {
            BaseDados.Ligar();
            // Adds 5 so the transfer of 5 below is covered by the balance.
            Db.Execute("update contas set saldo = saldo + 5 where utilizador_id = 2");
            decimal saldo = Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2"));
            using (frmMain f = Arrancar(Modos.POS, false))
            {
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1000);
                bool ficouAberta = false;
                // Steps in order: Equitrac transfer from the options, amount 5 and Ok, then sector
                // "Reprografia".
                Conduzir(Passo(typeof(App.Main2.Opcoes.frmOpcoes), o => Botoes(o).First(b => b.Text == Strings.MioResources.TransferenciaParaContaEquitrac).PerformClick()),
                    Passo(typeof(App.Main2.Opcoes.frmCarregamentoEquitrac), e =>
                    {
                        Botoes(e).First(b => b.Text == "5").PerformClick();
                        Botoes(e).First(b => b.Text == Strings.CalteviaResources.Ok).PerformClick();
                    }),
                    Passo(typeof(frmChooseSectorEquitrac), c =>
                    {
                        // Passado o fecho da sessão, as opções que ainda estejam abertas ficaram.
                        Timer depois = new Timer { Interval = 3000 };
                        depois.Tick += (s, e) =>
                        {
                            depois.Stop();
                            foreach (Form o in Application.OpenForms.OfType<App.Main2.Opcoes.frmOpcoes>().ToArray()) { ficouAberta = true; o.Close(); }
                        };
                        depois.Start();
                        Botoes(c).First(b => b.Text == "Reprografia").PerformClick();
                    }));
                // Picks the visible "Opcoes" button, since the window may hold more than one with
                // that text.
                Botoes(f).First(b => b.Text == Strings.MioResources.Opcoes && b.Visible).PerformClick();
                Assert.Equal(saldo - 5M, Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2")));
                Assert.Null(frmMain.Utilizador);
                Assert.False(ficouAberta);
                f.Hide();
            }
        }

        /// <summary>Ao arrancar em modo Contextual, os carregamentos pendentes são creditados e ligados ao seu documento.</summary>
        [Fact]
        public void ArranqueContextualProcessaOsCarregamentosPendentes()
        {
            BaseDados.Ligar();
            decimal saldo = Convert.ToDecimal(Db.Scalar("select saldo from contas where id = 1"));
            // A pending top-up of 4 for account 1, read back by its returned id.
            int pendente = Db.Insert("insert into carregamentos_pendentes (conta_id, valor) values (1, 4) returning id");
            using (frmMain f = Arrancar(Modos.Contextual, false))
            {
                // A filled documento_id shows that startup processed the row and linked it to a
                // document.
                Assert.NotNull(Db.Scalar("select documento_id from carregamentos_pendentes where id = @p0", pendente));
                Assert.Equal(saldo + 4M, Convert.ToDecimal(Db.Scalar("select saldo from contas where id = 1")));
                f.Hide();
            }
        }

        /// <summary>
        /// PosCartao com VerificaSaldoFimCompra: a venda acima do saldo pergunta se carrega (Sim; às outras
        /// perguntas, Não); o carregamento manual (4, Ok) credita a conta e a venda fecha pelo saldo novo.
        /// </summary>
        [Fact]
        public void VendaSemSaldoCarregaAContaAMao()
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "VerificaSaldoFimCompra", true);
            Db.Execute("update contas set saldo = 0 where utilizador_id = 2");
            using (frmMain f = Arrancar(Modos.PosCartao, false))
            {
                List<string> vistas = new List<string>();
                Timer t = Operador(new Dictionary<string, Action<Form>>
                {
                    { "frmMsg", e => Botoes(e).First(b => (b.Text == "Sim") == e.Controls.OfType<Label>().First().Text.Contains("Deseja carregar")).PerformClick() },
                    { "frmCarregamentoManual", e => { Botoes(e).First(b => b.Text == "4").PerformClick(); Botoes(e).First(b => b.Text == "Ok").PerformClick(); } },
                }, vistas);
                MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                Esperar(1000);
                // With a zero balance the sale goes over the balance, which triggers the top-up
                // question.
                Botoes(f).First(b => b.Text == "Sumo de laranja" && b.Visible).PerformClick();
                frmMain.SessionOk();
                t.Stop();
                Assert.DoesNotContain(vistas, v => v.StartsWith("ERRO"));
                Assert.Contains(vistas, v => v.StartsWith("frmCarregamentoManual"));
                Assert.Null(frmMain.Session);
                // One movement of 4 for this customer: the manual top-up was credited once.
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from movimentos_conta m join contas c on c.id = m.conta_id where c.utilizador_id = 2 and m.valor = 4")));
                // The balance was 0, plus the 4 top-up, minus the sale, leaves 2.92. So the sale
                // took 1.08.
                Assert.Equal(2.92M, Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2")));
                f.Hide();
            }
        }
    }
}
