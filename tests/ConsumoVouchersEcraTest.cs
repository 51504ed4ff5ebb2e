/*
 * Consumes meal vouchers through the main form's screens and prints the canteen statistics.
 * MarcarRefeicao books a meal for a new customer and returns its id. The voucher code is that id
 * in six digits plus a 5. Quiosque opens the main form in kiosk mode with the operator's card,
 * whose Caixa button opens the till screen. Each test registers Ecra.AoAbrir handlers, nested in
 * the order the forms open, before the click that opens the outer form. Each test then checks the
 * database and ends with Fechar, which cancels any session and unhooks the form's card reader.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Menus;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Consumo;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Meal vouchers from the main form: one typed by its number (Options, frmSelectSenha,
    /// frmConsumo); from the till screen of the kiosk's operator, one consumed for a chosen period
    /// and date (frmConsumoPeriodoData; in menu mode through the meal's session), the canteen
    /// period, and the meal statistics printed.
    /// </summary>
    public class ConsumoVouchersEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>A new customer's meal booked for today in the station's canteen; gives its id.</summary>
        private static int MarcarRefeicao()
        {
            // Each call creates its own customer, so a test can book several meals and the id
            // query below finds exactly one row per customer.
            Utilizador u = RefeicoesTest.NovoCliente(20);
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            // Books the first period with product MENU for Sige3AppBase.Now in the station's
            // canteens. The booking must succeed, or the test stops here.
            Assert.True(u.Refeicoes.Comprar(false, refeitorios, ProdPeriodoList.GetAll()[0], ProdutosTest.Por("MENU"), Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            return Convert.ToInt32(Db.Scalar("select id from refeicoes where utilizador_id = @p0", u.ID));
        }

        private static DateTime? Consumida(int refeicao)
        {
            // Returns null both when the meal is not consumed and when the value is not a
            // DateTime.
            return Db.Scalar("select consumida from refeicoes where id = @p0", refeicao) as DateTime?;
        }

        private static void Clicar(Control c, string texto)
        {
            // Matches visible buttons only, because a form can hold hidden buttons with the same
            // text. First throws when none matches.
            Todos(c).OfType<Button>().First(b => b.Text == texto && b.Visible).PerformClick();
        }

        /// <summary>Types the code on the keypad of the form and presses its OK.</summary>
        private static void Digitar(Control c, string codigo)
        {
            Numpad n = Todos(c).OfType<Numpad>().First();
            // Puts the whole code into the first Numpad's value at once, instead of pressing
            // digits, and then presses that Numpad's OK.
            n.SetValor(codigo);
            Clicar(n, "OK");
        }

        /// <summary>The kiosk page of the station's operator (card OP01), whose Caixa button opens the till screen.</summary>
        private static frmMain Quiosque()
        {
            Modos modo = Preparar(Modos.Kiosk);
            // These parameters are stored before the main form is built, for the kiosk page that
            // Mostrar shows with card OP01.
            Parametros.Set(Db, "Unicard", true);
            Parametros.Set(Db, "CartaoTrocaSessao", true);
            Parametros.Set(Db, "ModoRefeitorio", true);
            Parametros.Set(Db, "TipoDeRefeicoes", TipoRefeicoes.RefeicoesMarcadas);
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            // The OP01 card and user 1's account are inserted only on first use. Later tests in
            // the same process reuse them instead of adding duplicate rows.
            if (Db.Scalar("select id from cartoes where serial = 'OP01'") != null)
                return Mostrar(new frmMain(modo), "OP01");
            Db.Execute("insert into cartoes (numero, serial, utilizador_id, bloqueado, estado) values ('9001', 'OP01', 1, false, 1)");
            Db.Execute("insert into contas (utilizador_id, entidade_id, tipo, saldo) values (1, 1, 'Normal', 0)");
            return Mostrar(new frmMain(modo), "OP01");
        }

        private static void Fechar(frmMain f)
        {
            // Cancels only when a session is open; a test may end without one.
            if (frmMain.Session != null) frmMain.SessionCancel();
            // The next test's main form reads the cards alone (a disposed form stays connected).
            Sige3AppBase.Instance.CardReadersDisConnect((Sige3AppBase.EventCardReaded)Delegate.CreateDelegate(typeof(Sige3AppBase.EventCardReaded), f, "lercartao"));
            f.Hide();
        }

        [Fact]
        public void SenhaDigitadaConsomeARefeicaoEEmiteANota()
        {
            // The main form starts in Consulta mode and Mostrar gets no card, so no customer
            // session is opened.
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.Consulta)), null))
            {
                Parametros.Set(Db, "FuncionamentoCodigoBarras", FuncionamentoCodigoBarras.ConsumoCB);
                int refeicao = MarcarRefeicao();
                Ecra.AoAbrir<frmOpcoes>(o =>
                {
                    // frmSelectSenha's handler is registered inside the options handler, before
                    // the voucher button that opens it. frmConsumo's handler in turn precedes the
                    // typing that opens frmConsumo.
                    Ecra.AoAbrir<frmSelectSenha>(s =>
                    {
                        Ecra.AoAbrir<frmConsumo>(c => Ecra.Premir(c, "btnConfirmar"));
                        Digitar(s, refeicao.ToString("D6") + "5");
                    });
                    Clicar(o, MioResources.Consumir + " " + MioResources.Senha);
                    Clicar(o, MioResources.Fechar);
                });
                Clicar(f, MioResources.Opcoes);
                Assert.NotNull(Consumida(refeicao));
                // Exactly one document of series NR2026 exists for the meal's customer, with a
                // zero-price line that carries a period.
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from documentos d join series s on s.id = d.serie_id join documento_linhas l on l.documento_id = d.id where s.codigo = 'NR2026' and d.utilizador_id = (select utilizador_id from refeicoes where id = @p0) and l.preco = 0 and l.periodo_id is not null", refeicao)));
                // A code of twenty nines plus 5 builds frmConsumo directly, and the form's
                // lSemValidade label must show the invalid-voucher text.
                using (frmConsumo c = new frmConsumo(new string('9', 20) + "5"))
                    Assert.Equal(MioResources.Senha + " " + MioResources.Invalida, Ecra.Achar(c, "lSemValidade").Text);
                Fechar(f);
            }
        }

        [Fact]
        public void SenhaDoPeriodoEDataEscolhidosEConsumidaSoNesseDia()
        {
            using (frmMain f = Quiosque())
            {
                int refeicao = MarcarRefeicao();
                string erro = null;
                // Starts as true and the error as null, so both checks fail if the handler never
                // runs.
                bool antes = true;
                Ecra.AoAbrir<frmConsumoPeriodoData>(c =>
                {
                    DateTimePicker data = (DateTimePicker)Ecra.Achar(c, "Data");
                    // First tries tomorrow's date. The voucher is booked for today, so reading it
                    // must leave an error in lSemValidade and the meal unconsumed.
                    data.Value = DateTime.Today.AddDays(1);
                    // Each press of mioBotao1 opens a new keypad Dialog, so a fresh handler is
                    // registered before each press.
                    Ecra.AoAbrir<Dialog>(d => Digitar(d, refeicao.ToString("D6") + "5"));
                    Ecra.Premir(c, "mioBotao1");
                    erro = Ecra.Achar(c, "lSemValidade").Text;
                    antes = Consumida(refeicao) != null;
                    // Switches to today's date, reads the code again, and confirms the
                    // consumption.
                    data.Value = DateTime.Today;
                    Ecra.AoAbrir<Dialog>(d => Digitar(d, refeicao.ToString("D6") + "5"));
                    Ecra.Premir(c, "mioBotao1");
                    Ecra.Premir(c, "btnConfirmar");
                });
                Ecra.AoAbrir<frmFechoCaixa>(fc =>
                    Clicar(fc, MioResources.Consumir + " " + MioResources.Senhas + " " + MioResources.Refeicoes));
                // Caixa opens frmFechoCaixa, whose consume-vouchers button opens
                // frmConsumoPeriodoData.
                Clicar(f, MioResources.Caixa);
                Assert.False(antes);
                Assert.False(string.IsNullOrEmpty(erro));
                Assert.NotNull(Consumida(refeicao));
                // Exactly one zero-total document of series RF2026 exists for the meal's customer.
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from documentos d join series s on s.id = d.serie_id where s.codigo = 'RF2026' and d.total = 0 and d.utilizador_id = (select utilizador_id from refeicoes where id = @p0)", refeicao)));
                Fechar(f);
            }
        }

        [Fact]
        public void PorMenusASenhaAbreASessaoDaRefeicaoOndeEConsumida()
        {
            using (frmMain f = Quiosque())
            {
                // Switches to PorMenus after Quiosque, so this test books and reads the voucher in
                // menu mode.
                Parametros.Set(Db, "TipoDeRefeicoes", TipoRefeicoes.PorMenus);
                int refeicao = MarcarRefeicao();
                Ecra.AoAbrir<frmConsumoPeriodoData>(c =>
                {
                    Ecra.AoAbrir<Dialog>(d =>
                    {
                        // frmMensagemMenu's handler must be registered before the code is typed,
                        // because reading the code in this mode opens it. Its btnConsumo leads to
                        // the meal's session, which the test then checks by SessionMode.
                        Ecra.AoAbrir<frmMensagemMenu>(m => Ecra.Premir(m, "btnConsumo"));
                        Digitar(d, refeicao.ToString("D6") + "5");
                    });
                    Ecra.Premir(c, "mioBotao1");
                });
                Ecra.AoAbrir<frmFechoCaixa>(fc =>
                    Clicar(fc, MioResources.Consumir + " " + MioResources.Senhas + " " + MioResources.Refeicoes));
                Clicar(f, MioResources.Caixa);
                Assert.NotNull(Consumida(refeicao));
                Assert.Equal(QuabeLor.Sige3.Pos.PosSession.Modes.Sessao, frmMain.SessionMode);
                Fechar(f);
            }
        }

        [Fact]
        public void PeriodoEscolhidoNoEcraDaCaixaFicaOPeriodoDoRefeitorio()
        {
            using (frmMain f = Quiosque())
            {
                // Adds a Jantar period only when none exists, so repeated runs do not duplicate
                // it.
                if (Db.Scalar("select id from periodos where nome = 'Jantar'") == null)
                    Db.Execute("insert into periodos (nome, hora_inicio, hora_fim, ordem) values ('Jantar', '19:00', '22:00', 2)");
                // Before the choice, the main form's selected period is Almoço.
                Assert.Equal("Almoço", frmMain.PeriodoSelecionado.Nome);
                Ecra.AoAbrir<frmFechoCaixa>(fc =>
                {
                    Ecra.AoAbrir<frmRefeitorioPeriodoSelect>(p =>
                    {
                        DataGridView g = Todos(p).OfType<DataGridView>().First();
                        // Selects the grid row whose second cell is Jantar; the cast assumes that
                        // cell holds a string.
                        g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "Jantar").Selected = true;
                        Clicar(p, MioResources.Ok);
                    });
                    Clicar(fc, MioResources.EscolherPeriodo);
                    Clicar(fc, MioResources.Fechar);
                });
                Clicar(f, MioResources.Caixa);
                Assert.Equal("Jantar", frmMain.PeriodoSelecionado.Nome);
                Fechar(f);
            }
        }

        [Fact]
        public void EstatisticaDoDiaImprimeAsRefeicoesMarcadasEServidas()
        {
            using (frmMain f = Quiosque())
            {
                int refeicao = MarcarRefeicao();
                // Two meals are booked and only the first is consumed, so the served count is
                // lower than the booked count.
                MarcarRefeicao();
                Assert.True(QuabeLor.Sige3.Pos.Pos.Consumir(null, RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer), null, null, Refeicao.GetByID(refeicao)).IsOk());
                // Counts all of today's meals that are not cancelled, and those with a consumption
                // date. The expected numbers are read from the database because earlier tests may
                // have left other meals for today.
                System.Data.DataRow n = Db.QueryRow("select count(*), count(consumida) from refeicoes where data_refeicao = current_date and not anulada");
                string pasta = QuabeLor.Print.Status.StatusPrinter.Pasta;
                // Lists the printer folder's files before printing. Any file that is new
                // afterwards is treated as printed output.
                string[] antes = System.IO.Directory.Exists(pasta) ? System.IO.Directory.GetFiles(pasta) : new string[0];
                Ecra.AoAbrir<frmFechoCaixa>(fc =>
                {
                    Ecra.AoAbrir<frmListarEstatistica>(e =>
                    {
                        Clicar(e, MioResources.Imprimir);
                        Clicar(e, MioResources.Fechar);
                    });
                    Clicar(fc, MioResources.Estatistica);
                    Clicar(fc, MioResources.Fechar);
                });
                Clicar(f, MioResources.Caixa);
                // Among the new files, exactly one must mention Estatistica. Single throws when
                // there is none or more than one.
                string impresso = System.IO.Directory.GetFiles(pasta).Except(antes).Select(System.IO.File.ReadAllText).Single(t => t.Contains(MioResources.Estatistica));
                Assert.Contains("Menu do dia", impresso);
                // The total label must be followed by the booked count and then the served count,
                // with whitespace between them. For example, 5 booked and 3 served match "Total 5
                // 3".
                Assert.Matches(MioResources.Total + @"\s+" + n[0] + @"\s+" + n[1], impresso);

                // With no canteen linked to this terminal the screen opens with an empty grid.
                object posto = Db.Scalar("select posto_id from refeitorios where posto_id is not null");
                // Unlinks every canteen from its station, after keeping one linked station id to
                // restore afterwards.
                Db.Execute("update refeitorios set posto_id = null");
                // Starts at -1, so the zero-row check fails if the statistics handler never runs.
                int linhas = -1;
                Ecra.AoAbrir<frmFechoCaixa>(fc =>
                {
                    Ecra.AoAbrir<frmListarEstatistica>(e =>
                    {
                        linhas = Todos(e).OfType<DataGridView>().First().Rows.Count;
                        Clicar(e, MioResources.Fechar);
                    });
                    Clicar(fc, MioResources.Estatistica);
                    Clicar(fc, MioResources.Fechar);
                });
                Clicar(f, MioResources.Caixa);
                // The link is restored before the assertion, so a failed check still leaves the
                // canteens linked for later tests.
                Db.Execute("update refeitorios set posto_id = @p0 where posto_id is null", posto);
                Assert.Equal(0, linhas);
                Fechar(f);
            }
        }
    }
}
