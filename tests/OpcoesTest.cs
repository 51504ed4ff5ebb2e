/*
 * Drives option screens of the POS: stock transfer, operator password change, coin tube loading,
 * deposit choice, final customer details and the price keypad. It also tests the NIF validator on
 * its own. Each UI test arms Conduzir before the static Run or ShowDialog that blocks on the modal
 * form. The driver then fills controls found by Controlo and clicks the button that ends the form.
 * Screens in the FechosCaixa namespace are reached by reflection through Correr.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NewHardwareLayer;
using QuabeLor.Business.Armazems;
using QuabeLor.Business.CAES;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Hardware;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Caucoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Utils;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>The till, stock and customer screens of the options, driven as the operator would.</summary>
    public class OpcoesTest : JanelasConduzidas
    {
        public OpcoesTest()
        {
            BaseDados.Ligar();
        }

        /// <summary>
        /// Searches depth-first for the first control of type T that passes teste, checking a
        /// control before its children. Returns null if none matches.
        /// </summary>
        private static T Controlo<T>(Control c, Func<T, bool> teste) where T : Control
        {
            foreach (Control x in c.Controls)
            {
                T r = x as T;
                if (r != null && teste(r))
                    return r;
                r = Controlo(x, teste);
                if (r != null)
                    return r;
            }
            return null;
        }

        private static object Correr(string classe, params object[] args)
        {
            // Looks the type up by name in the assembly of frmTransferirStock and calls its static
            // Run, public or not. Exceptions from Run arrive wrapped in TargetInvocationException,
            // and a wrong name leaves t null.
            Type t = typeof(frmTransferirStock).Assembly.GetType("QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa." + classe);
            return t.GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);
        }

        [Fact]
        public void TransferenciaDeStockEscolheOOutroArmazemEOSentido()
        {
            Conduzir(f =>
            {
                DataGridView g = Controlo<DataGridView>(f, x => true);
                // Only the other warehouse is offered.
                Assert.Equal(new[] { "Armazém central" }, g.Rows.Cast<DataGridViewRow>().Select(r => ((Armazem)r.DataBoundItem).Nome));
                g.Rows[0].Selected = true;
                Controlo<MioBotao>(f, b => b.Text == "Enviar").PerformClick();
            });
            TransferArmazem envio = frmTransferirStock.Run();
            Assert.Equal("Armazém central", envio.Armazem.Nome);
            // Enviar sets From to true; Receber below gives false.
            Assert.True(envio.From);

            Conduzir(f => Controlo<MioBotao>(f, b => b.Text == "Receber").PerformClick());
            Assert.False(frmTransferirStock.Run().From);
        }

        [Fact]
        public void OperadorMudaAPalavraPasseSoComAActualCerta()
        {
            string salt = Validacao.GenerateSalt();
            // Stores the SHA-256 of 0000 with a fresh salt, in the form GetOperadorByLogin checks
            // against.
            int id = Convert.ToInt32(Sige3AppBase.Database.Scalar("insert into utilizadores (nome, login, password, salt, operador, entidade_id) values ('Caixa 2', 'caixa2', @p0, @p1, true, 1) returning id",
                Validacao.CalculateSha256("0000", salt), salt));
            Utilizador op = Utilizador.GetOperadorByLogin(Sige3AppBase.Database, "caixa2", "0000");
            Assert.Equal(id, op.ID);

            // Each call arms its own driver before Run, so the three attempts run one after
            // another.
            Func<string, string, string, bool> alterar = (actual, nova, confirmar) =>
            {
                Conduzir(f =>
                {
                    // Only direct children are taken, in Controls order: current password, new
                    // password, confirmation.
                    TextBox[] caixas = f.Controls.OfType<TextBox>().ToArray();
                    caixas[0].Text = actual;
                    caixas[1].Text = nova;
                    caixas[2].Text = confirmar;
                    Controlo<MioBotao>(f, b => b.Text == "OK").PerformClick();
                    // A rejected change leaves the form open. Cancel then closes it so Run returns
                    // false.
                    if (f.Visible)
                        Controlo<MioBotao>(f, b => b.Text == "Cancelar").PerformClick();
                });
                return (bool)Correr("frmSetPasswordOperador", op);
            };
            Assert.False(alterar("1111", "9876", "9876"));
            Assert.False(alterar("0000", "9876", "9870"));
            // Both rejected attempts leave the old password working.
            Assert.NotNull(Utilizador.GetOperadorByLogin(Sige3AppBase.Database, "caixa2", "0000"));
            Assert.True(alterar("0000", "9876", "9876"));
            Assert.Null(Utilizador.GetOperadorByLogin(Sige3AppBase.Database, "caixa2", "0000"));
            Assert.NotNull(Utilizador.GetOperadorByLogin(Sige3AppBase.Database, "caixa2", "9876"));
        }

        [Fact]
        public void CarregarTubosPoeAsMoedasNosTubos()
        {
            // The tube total is read right after the hardware layer starts, so the loaded amount
            // can be compared afterwards.
            NewHardware.Start("COM5", "", false);
            decimal tubos = NewHardware.TotalTubos;
            Conduzir(f =>
            {
                Entradas.Entregar("dinheiro", "2");
                Entradas.Entregar("dinheiro", "0.5");
                // DoEvents lets the screen process the two inserted coins before its label is
                // read. The expected text uses a comma, so it assumes a culture with comma
                // decimals.
                Application.DoEvents();
                Assert.Equal("Carregado: 2,50 €", Controlo<Label>(f, l => l.Text.StartsWith("Carregado")).Text);
                Controlo<MioBotao>(f, b => b.Text == "Terminar").PerformClick();
            });
            Correr("frmCarregarTubos");
            Assert.Equal(tubos + 2.5M, NewHardware.TotalTubos);
            Assert.False(NewHardware.IsProcessing());
        }

        [Fact]
        public void CaucaoPagaComTalaoEEscolhidaParaDevolver()
        {
            Utilizador u = RefeicoesTest.NovoCliente(8);
            CaucoesForSale caucoes = new CaucoesForSale(u, null);
            caucoes[0].Selected = true;
            // Orders the first deposit for sale to the new customer. The document total must be
            // 5.00.
            PosCaucaoOrderSessionResult r = caucoes.Order(false);
            Assert.True(r.Ok, r.GetErrorMsg());
            Assert.Equal(5.00m, r.PosDocumentOrderResult.Documento.Totais.TotalComIva);

            Conduzir(f =>
            {
                DataGridView g = Controlo<DataGridView>(f, x => true);
                Assert.Equal(1, g.Rows.Count);
                g.Rows[0].Selected = true;
                Controlo<MioBotao>(f, b => b.Text == "Ok").PerformClick();
            });
            // The paid deposit is the only row, and choosing it returns it with its amount and
            // owner. Cancel below returns null.
            Caucao c = frmEscolherCaucao.Run(u, "Devolver");
            Assert.Equal(5.00m, c.ValorEntregue);
            Assert.Equal(u.ID, c.refUtilizador);

            Conduzir(f => Controlo<MioBotao>(f, b => b.Text == "Cancelar").PerformClick());
            Assert.Null(frmEscolherCaucao.Run(u, "Devolver"));
        }

        [Fact]
        public void ClienteFinalSoConfirmaComNIFValidoEFacturaComOsDadosTodos()
        {
            using (frmVDNovoCliente frm = new frmVDNovoCliente())
            {
                Conduzir(f =>
                {
                    Func<string, Control> c = nome => f.Controls.Find(nome, true)[0];
                    c("txtBoxNome").Text = "Ana Silva";
                    // A NIF the validator rejects keeps OK disabled. A valid one enables OK, but
                    // invoicing also needs the address, postcode and locality.
                    c("txtBoxNIF").Text = "123456780";
                    Assert.False(c("mioBtnOK").Enabled);
                    c("txtBoxNIF").Text = "501964843";
                    Assert.True(c("mioBtnOK").Enabled);
                    Assert.False(c("btnFactura").Enabled);
                    c("txtBoxMorada").Text = "Rua A, 1";
                    c("txtbZip").Text = "1000";
                    c("txtbZip1").Text = "100";
                    c("txtbLocalidade").Text = "Lisboa";
                    Assert.True(c("btnFactura").Enabled);
                    // Making the NIF invalid again turns invoicing off, so the check is redone on
                    // each change.
                    c("txtBoxNIF").Text = "123456780";
                    Assert.False(c("btnFactura").Enabled);
                    c("txtBoxNIF").Text = "501964843";
                    ((Button)c("btnFactura")).PerformClick();
                });
                Assert.Equal(DialogResult.OK, frm.ShowDialog());
                Assert.True(frm.Facturar);
                Assert.Equal("501964843", frm.nif);
                Assert.Equal("Ana Silva", frm.nome);
                Assert.Equal("Lisboa", frm.Localidade);
            }
        }

        [Fact]
        public void PrecoEscritoNoTecladoLeUmaCasaDecimalComoDecimas()
        {
            Conduzir(f =>
            {
                // Apagar clears the shown price before 2.5 is keyed, and the result is read as
                // 2.50.
                foreach (string tecla in new[] { "Apagar", "2", ".", "5", "Ok" })
                    Controlo<Button>(f, b => b.Text == tecla).PerformClick();
            });
            Assert.Equal(2.50m, frmPreco.Run(1.25m));
            // Pressing Ok alone keeps the price passed in.
            Conduzir(f => Controlo<Button>(f, b => b.Text == "Ok").PerformClick());
            Assert.Equal(1.25m, frmPreco.Run(1.25m));
        }

        [Fact]
        public void NIFPortuguesConfereODigitoDeControlo()
        {
            Assert.True(Validacao.IsValidNIF("501964843"));
            // Surrounding spaces are tolerated. The rejected cases are a nine-digit number that
            // fails the check, eight digits, a letter, and null.
            Assert.True(Validacao.IsValidNIF(" 123456789 "));
            Assert.False(Validacao.IsValidNIF("123456780"));
            Assert.False(Validacao.IsValidNIF("12345678"));
            Assert.False(Validacao.IsValidNIF("12345678A"));
            Assert.False(Validacao.IsValidNIF(null));
        }
    }
}
