/*
 * Drives the main form in Consulta mode and feeds codes through Entradas.Entregar as if they were
 * scanned. It checks how each barcode setting handles incremental deliveries of three coffees for
 * Ana. Dialogs that a code opens are answered in advance with Ecra.AoAbrir, whose timer fires
 * while Esperar pumps events after the read. Results are checked in the delivery tables, in the
 * static sale session and in the latest document.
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
using QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Entregas incrementais pelo ecrã principal: o código lido no leitor (modo Consulta, onde o
    /// ecrã trata os códigos) abre a entrega total, parcial ou por valor.
    /// </summary>
    public class EntregasEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }


        /// <summary>Uma entrega de 3 cafés da Ana.</summary>
        private static int NovaEntrega()
        {
            // Each call makes a new delivery, so steps do not share delivered amounts. The call
            // returns the new delivery's id.
            int entrega = Db.Insert("insert into entregas_incrementais (utilizador_id) values ((select id from utilizadores where nome = 'Ana')) returning id");
            Db.Execute("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'CAFE'), 3, 0.70)", entrega);
            return entrega;
        }

        private static decimal Entregue(int entrega)
        {
            // This is the total delivered over the delivery's lines; for the single line of 3 it
            // runs from 0 to 3.
            return (decimal)Db.Scalar("select sum(entregue) from entregas_incrementais_detalhes where entrega_id = @p0", entrega);
        }

        /// <summary>O código lido como pelo leitor, com o funcionamento do leitor dado.</summary>
        private static void Ler(string codigo, FuncionamentoCodigoBarras funcionamento, bool total)
        {
            // Both parameters are set before every read, so each read uses the mode passed in.
            Parametros.Set(Db, "FuncionamentoCodigoBarras", funcionamento);
            Parametros.Set(Db, "CodigoDeBarrasEntregaTotal", total);
            Entradas.Entregar("codigo", codigo);
            // 1.2 s of pumped events gives the code time to be handled and any dialog time to open
            // and be answered.
            Esperar(1200);
        }

        [Fact]
        public void CodigoLidoEntregaTotalParcialEPorValor()
        {
            // These are the same steps as Preparar followed by Mostrar with no card.
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", Modos.Consulta);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            using (frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                f.Show();
                Esperar(500);

                int parcial = NovaEntrega();
                // The answer for the partial dialog is set up before the read that opens it.
                Ecra.AoAbrir<frmEntregaIncrementalParcial>(d => Ecra.Premir(d, "btnEntregarTudo"));
                // The code is the delivery id followed by 1, so id 42 reads as 421. With ConsumoCB
                // and the total setting off, it opens the partial dialog, where delivering
                // everything moves all 3 in one movement.
                Ler(parcial + "1", FuncionamentoCodigoBarras.ConsumoCB, false);
                Assert.Equal(3m, Entregue(parcial));
                Assert.Equal(1L, Db.Scalar("select count(*) from entregas_incrementais_movimentos m join entregas_incrementais_detalhes d on d.id = m.detalhe_id where d.entrega_id = @p0", parcial));

                int total = NovaEntrega();
                // A short code that is not a delivery is read first, and the total delivery still
                // works afterwards.
                Ler("123", FuncionamentoCodigoBarras.ConsumoCB, true);
                // With the total setting on, the id is padded to seven digits and followed by 1,
                // so 42 becomes 00000421. This delivers all 3 without any dialog being answered,
                // and the total form is hidden afterwards.
                Ler(total.ToString("D7") + "1", FuncionamentoCodigoBarras.ConsumoCB, true);
                Assert.Equal(3m, Entregue(total));
                Application.OpenForms.OfType<frmEntregaIncrementalTotal>().Single().Hide();

                // Por valor: 1 café marcado vai para a venda; ao confirmar sai da entrega, sem se pagar outra vez.
                int valor = NovaEntrega();
                // By value: one coffee is marked, then confirmed, which puts one coffee into the
                // sale.
                Ecra.AoAbrir<frmEntregaIncrementalValorParcial>(d =>
                {
                    Ecra.Premir(d, "btnEntregar");
                    Ecra.Premir(d, "btnConfirmar");
                });
                Ler(valor + "1", FuncionamentoCodigoBarras.ConsumoCBValorParcial, false);
                Assert.Equal(1.0, frmMain.Session.Lines.Single(l => l.Produto.Codigo == "CAFE").Quant);
                // Payments are counted before the sale is closed, to show that closing it adds
                // none.
                object pagamentos = Db.Scalar("select count(*) from documento_pagamentos");
                // SessionOk ends the sale and clears the session, and the delivery then shows 1
                // delivered.
                frmMain.SessionOk();
                Esperar(300);
                Assert.Null(frmMain.Session);
                Assert.Equal(1m, Entregue(valor));
                Assert.Equal(pagamentos, Db.Scalar("select count(*) from documento_pagamentos"));

                // Facturado e pago em numerário, o resto da entrega é vendido (documento e caixa) e fica por entregar.
                Ecra.AoAbrir<frmEntregaIncrementalValorParcial>(d => Ecra.Premir(d, "btnEntregarTudo"));
                // The same delivery is read again, this time choosing to deliver everything, so
                // the 2 coffees left go into the sale.
                Ler(valor + "1", FuncionamentoCodigoBarras.ConsumoCBValorParcial, false);
                // The payment dialog is answered with Numerário before Facturar opens it.
                Ecra.AoAbrir<frmModosPagamento>(m => Todos(m).OfType<Button>().First(b => b.Text == "Numerário").PerformClick());
                Todos(f).OfType<Button>().First(b => b.Visible && b.Text == "Facturar").PerformClick();
                Esperar(300);
                // Delivered stays at 1, and the last document totals 1.40, which is 2 × 0.70,
                // matched by the sum of its movimentos_plano rows.
                Assert.Equal(1m, Entregue(valor));
                Assert.Equal(new object[] { 1.40m, 1.40m }, Db.QueryRow("select d.total, (select sum(valor) from movimentos_plano where documento_id = d.id) from documentos d order by d.id desc limit 1").ItemArray);
                f.Hide();
            }
        }

        [Fact]
        public void CadaCodigoLidoChegaUmaVez()
        {
            // Preparar and Mostrar with no card build the same Consulta form as the test above.
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.Consulta)), null))
            {
                // With ConsumoSenha, a card code opens Ana's session and a product barcode sells
                // that product.
                Parametros.Set(Db, "FuncionamentoCodigoBarras", FuncionamentoCodigoBarras.ConsumoSenha);
                // O código de um cartão abre a sua sessão; o de um produto vende-o uma vez.
                Entradas.Entregar("codigo", "A1001");
                Esperar(1000);
                Assert.Equal("Ana", frmMain.Utilizador.Nome);
                Entradas.Entregar("codigo", "5600000000028");
                Esperar(1000);
                // A single line with quantity 1 shows the code arrived once; a second arrival
                // would have raised the quantity or added a line.
                Assert.Equal(1.0, frmMain.Session.Lines.Single().Quant);
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
