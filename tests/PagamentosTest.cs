/*
 * Checks the payment steps that run when a sale closes. The cash-machine form is stepped by hand
 * against a local client: Iniciar starts the operation, each simulated insert on the client is
 * followed by Actualizar before checking, and Concluir or Cancelar end it. Once an operation ends,
 * the tests read Terminado and Resultado. The payment-mode form is driven by its buttons for cash,
 * cheque, card and cancel. A kiosk till statement is printed from seeded movements and read back
 * from the printer folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Print.Status;
using QuabeLor.Sige3.Business;
using QuabeLor.Forms.Common;
using QuabeLor.Hardware.Ethernets.CashDro;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Types.Enums;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Pagamentos ao fechar: escolha do modo (frmModosPagamento) e a máquina CashDro (frmCashDro).</summary>
    public class PagamentosTest
    {
        /// <summary>
        /// Each test builds its own client on the local host, so no operation carries over between
        /// tests.
        /// </summary>
        private static CashDroClient NovaCashDro()
        {
            return new CashDroClient("127.0.0.1", "vendas", "vendas", 1, 1);
        }

        [Fact]
        public void CashDroPagamentoComTrocoTerminaQuandoOValorChegaEFicaNoRegisto()
        {
            // Worked numbers: 7.30 is due, one 5 is not enough, and the second 5 ends the payment
            // with 10 taken in and 2.70 given back.
            CashDroClient cashDro = NovaCashDro();
            using (frmCashDro f = new frmCashDro(cashDro, CashDroOperationType.Payment, 7.30M, false))
            {
                f.Iniciar();
                Assert.False(f.Terminado);
                cashDro.Introduzir(5M);
                f.Actualizar();
                Assert.False(f.Terminado);
                cashDro.Introduzir(5M);
                f.Actualizar();
                Assert.True(f.Terminado);
                Assert.True(f.Resultado.Ok);
                Assert.Equal(10M, f.Resultado.Value.Total);
                Assert.Equal(2.70M, f.Resultado.Value.Troco);
                // The money in and out must net to the 7.30 due.
                Assert.Equal(7.30M, f.Resultado.Value.TotalIn + f.Resultado.Value.TotalOut);
                // No operation may be left open on the client once the payment ends.
                Assert.Equal(0, cashDro.OperacaoEmCurso);
                // Commas are turned into dots before comparing, so the log matches whichever
                // decimal separator the culture writes.
                Assert.Contains("OperationID: " + f.Resultado.Value.OperationID + " | Total: 10.00 | Troco: 2.70",
                    File.ReadAllText(frmCashDro.LogFile).Replace(',', '.'));
            }
        }

        [Fact]
        public void CashDroCancelarDevolveOIntroduzidoECarregamentoEsperaPeloOk()
        {
            CashDroClient cashDro = NovaCashDro();
            using (frmCashDro f = new frmCashDro(cashDro, CashDroOperationType.Payment, 20M, false))
            {
                f.Iniciar();
                cashDro.Introduzir(5M);
                // Concluir before the 20 due is reached does not end a payment.
                f.Concluir();
                Assert.False(f.Terminado);
                // Cancelling gives back what was inserted: the 5 comes out as Troco and Ok is
                // false.
                f.Cancelar();
                Assert.False(f.Resultado.Ok);
                Assert.Equal(5M, f.Resultado.Value.Troco);
            }
            // For ReceiveMoney with the last argument true, reaching 10 is not enough; the form
            // only ends on Concluir, and all 20 inserted is kept.
            using (frmCashDro f = new frmCashDro(cashDro, CashDroOperationType.ReceiveMoney, 10M, true))
            {
                f.Iniciar();
                cashDro.Introduzir(20M);
                f.Actualizar();
                Assert.False(f.Terminado);
                f.Concluir();
                Assert.True(f.Resultado.Ok);
                Assert.Equal(20M, f.Resultado.Value.TotalIn + f.Resultado.Value.TotalOut);
            }
            // GiveMoney of 3.5 ends right at Iniciar with no insert.
            using (frmCashDro f = new frmCashDro(cashDro, CashDroOperationType.GiveMoney, 3.5M, false))
            {
                f.Iniciar();
                Assert.True(f.Terminado);
                Assert.Equal(3.5M, f.Resultado.Value.Total);
            }
        }

        /// <summary>
        /// Single throws unless the form has exactly one FlowLayoutPanel among its direct controls
        /// and exactly one button with this text in it, so a missing or duplicated button fails the
        /// test.
        /// </summary>
        private static void Clicar(Form f, string texto)
        {
            f.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<MioBotao>().Single(b => b.Text == texto).PerformClick();
        }

        [Fact]
        public void ModosPagamentoNumerarioDaTrocoChequePedeDadosCartaoVaiAoPlanoDoTerminal()
        {
            BaseDados.Ligar();
            using (frmModosPagamento f = new frmModosPagamento(true) { Total = 7.5M, Valor = 7.5M })
            {
                f.Show();
                // 10 is typed as the amount given into the first text box placed directly on the
                // form.
                f.Controls.OfType<TextBox>().First().Text = "10";
                Clicar(f, "Numerário");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(ModoPagamentoTipos.Numerario, f.Modo.TipoEnum);
                // Worked numbers: 10 given on 7.5 due leaves 2.5 change.
                Assert.Equal(2.5M, f.Troco);
                var pagamento = f.GetPagamento();
                Assert.Equal(10M, pagamento.ValorEntregue);
                Assert.Equal(7.5M, pagamento.Valor);
                Assert.Equal(MioApplication.SIGE.Params.Caixa.PlanoID, pagamento.refPlano);
            }
            using (frmModosPagamento f = new frmModosPagamento(false) { Total = 7.5M, Valor = 7.5M })
            {
                f.Show();
                Clicar(f, "Cheque");
                // With false passed to the constructor, Cheque leaves Modo null.
                Assert.Null(f.Modo);
                Clicar(f, "Multibanco");
                Assert.Equal(ModoPagamentoTipos.TPA, f.Modo.TipoEnum);
                Assert.Equal(0M, f.Troco);
                // A card payment books to the till's plan as its terminal plan.
                Assert.Equal(MioApplication.SIGE.Params.Caixa.PlanoID, f.PlanoTPA.PlanoID);
            }
            using (frmModosPagamento f = new frmModosPagamento(true) { Total = 7.5M, Valor = 7.5M })
            {
                f.Show();
                // 5 given on 7.5 due is short, so Numerário sets no mode and only Cancelar closes
                // the form.
                f.Controls.OfType<TextBox>().First().Text = "5";
                Clicar(f, "Numerário");
                Assert.Null(f.Modo);
                Clicar(f, "Cancelar");
                Assert.Equal(DialogResult.Cancel, f.DialogResult);
            }
        }


        [Fact]
        public void ExtractoDeCaixaNoQuiosqueNewVisionImprimeDataEDescricaoDeCadaMovimento()
        {
            BaseDados.Ligar();
            var db = Sige3AppBase.Database;
            // The code takes the next sequence value so repeated runs never clash on it.
            int plano = Convert.ToInt32(db.Scalar("insert into planos (codigo, nome, tipo, entidade_id) values ('NV' || nextval('planos_id_seq'), 'Caixa do quiosque', 'Caixa', 1) returning id"));
            // Both movements are dated on the same day as the closing created below, and earlier
            // than it.
            db.Execute("insert into movimentos_plano (plano_id, data, valor, descricao) values (@p0, @p1, 12.50, 'Carregamento NV'), (@p0, @p1, 5, 'Venda NV')", plano, new DateTime(2026, 3, 4, 10, 0, 0));
            FechoCaixa fc = new FechoCaixa(db) { refPlano = plano, Data = new DateTime(2026, 3, 4, 18, 0, 0), refPosto = Sige3AppBase.Info.Computer.ID };

            QuabeLor.NewVision.PrintNewVision.Print(fc);

            // Sorts the printer's statement files by name and keeps the last one that mentions the
            // loading movement; Last throws if none does.
            string talao = Directory.GetFiles(StatusPrinter.Pasta, "*NewVision.txt").OrderBy(f => f).Select(File.ReadAllText).Last(t => t.Contains("Carregamento NV"));
            Assert.Contains("04/03 Carregamento NV", talao);
            Assert.Contains("04/03 Venda NV", talao);
            // 17.50 is the two movements summed: 12.50 + 5.
            Assert.Contains("17.50", talao);
        }
    }
}
