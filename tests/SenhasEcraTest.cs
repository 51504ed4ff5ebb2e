/*
 * Drives the main POS form end to end to check how a meal ticket read at the barcode input is
 * handled. The test connects the database, sets the start mode and barcode behaviour, clones
 * ticket S0001 as S0002, loads the photo lists and then opens frmMain. Before each read,
 * Ecra.AoAbrir registers a handler that answers the confirmation dialog as soon as it appears.
 * Fixed waits give the form time to process the read. SenhaRefeicaoSemEscolha is switched between
 * reads on the same open form, so each scenario runs under a different setting.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Senhas de refeição lidas no leitor do ecrã principal (modo Consulta, funcionamento
    /// ConsumoSenha): confirmada em frmEntregaSenhas, fica emitida (sem escolha) ou abre a sessão
    /// paga pela senha.
    /// </summary>
    public class SenhasEcraTest
    {
        /// <summary>
        /// Shortcut to the shared application database, used by every parameter change and query in
        /// the test.
        /// </summary>
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        [Fact]
        public void SenhaLidaEmitidaOuAbreASessaoDaSenha()
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", Modos.Consulta);
            Parametros.Set(Db, "FuncionamentoCodigoBarras", FuncionamentoCodigoBarras.ConsumoSenha);
            // S0002 copies the product, value and validity of S0001, so the later scenarios have a
            // still-valid ticket after the first scenario has marked S0001 Emitida.
            Db.Execute("insert into senhas (codigo, serie, numero, produto_id, valor, validade) select 'S0002', 'SR', 2, produto_id, valor, validade from senhas where codigo = 'S0001'");
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);

                Parametros.Set(Db, "SenhaRefeicaoSemEscolha", true);
                // The handler is registered before the read so that it is already waiting when
                // frmEntregaSenhas opens.
                Ecra.AoAbrir<frmEntregaSenhas>(d => Ecra.Premir(d, "btnConfirmar"));
                Entradas.Entregar("codigo", "S0001");
                Esperar(1200);
                // With SenhaRefeicaoSemEscolha on, confirming only marks the ticket Emitida and
                // leaves no sale session open.
                Assert.Equal("Emitida", Db.Scalar("select estado from senhas where codigo = 'S0001'"));
                Assert.Null(frmMain.Session);

                Parametros.Set(Db, "SenhaRefeicaoSemEscolha", false);
                // Clicks the first visible button with the given caption anywhere in the form's
                // control tree; First throws when none matches, which fails the test.
                Action<string> premir = t => Todos(f).OfType<Button>().First(b => b.Visible && b.Text == t).PerformClick();
                // Shared by both later scenarios: reads S0002 with the dialog confirmed, then
                // checks that a session in Senha mode tied to that ticket is open.
                Action ler = () =>
                {
                    Ecra.AoAbrir<frmEntregaSenhas>(d => Ecra.Premir(d, "btnConfirmar"));
                    Entradas.Entregar("codigo", "S0002");
                    Esperar(1200);
                    Assert.Equal(PosSession.Modes.Senha, frmMain.Session.Mode);
                    Assert.Equal("S0002", frmMain.Session.Senha.Codigo);
                };
                // Facturada e paga por multibanco, a venda não gasta a senha.
                ler();
                premir("Sanduíche mista");
                premir("Sumo de laranja");
                // Answers the payment-method dialog that Facturar opens by clicking Multibanco.
                Ecra.AoAbrir<frmModosPagamento>(m => Todos(m).OfType<Button>().First(b => b.Text == "Multibanco").PerformClick());
                premir("Facturar");
                Esperar(300);
                Assert.Equal("Valida", Db.Scalar("select estado from senhas where codigo = 'S0002'"));
                // A venda fecha paga pela senha (consumida), sem pagamento em numerário.
                ler();
                premir("Sanduíche mista");
                // Closes the session through the static form API rather than through a button.
                frmMain.SessionOk();
                Esperar(300);
                Assert.Null(frmMain.Session);
                Assert.Equal("Consumida", Db.Scalar("select estado from senhas where codigo = 'S0002'"));
                // The newest document totals 1.80 and has zero payment rows, so the ticket alone
                // settled the sale; the count comes back from the database as a long, hence 0L.
                Assert.Equal(new object[] { 1.80m, 0L }, Db.QueryRow("select d.total, (select count(*) from documento_pagamentos where documento_id = d.id) from documentos d order by d.id desc limit 1").ItemArray);
                f.Hide();
            }
        }
    }
}
