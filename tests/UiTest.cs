/*
 * Checks shared UI parts outside the main form: the numeric pad and keyboard dialogs, the grid,
 * timed messages, permission-checked buttons, barcode decoding, embedded resources and
 * translations. The constructor connects the database before each test. Dialogs are driven by
 * Premir, which schedules the key clicks on a timer before opening the dialog modally, because
 * ShowControl returns only when the dialog closes.
 */
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Multilanguage;
using QuabeLor.Regional;
using QuabeLor.Strings;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    public class UiTest
    {
        public UiTest()
        {
            BaseDados.Ligar();
        }

        /// <summary>Shows <paramref name="c"/> as a dialog and presses its keys with these texts.</summary>
        private static DialogResult Premir(Control c, params string[] teclas)
        {
            // A WinForms timer ticks on the UI thread inside the modal loop run by ShowControl, so
            // the clicks happen while the dialog is open. The tick stops the timer first, so the
            // keys are pressed only once.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                t.Stop();
                foreach (string k in teclas)
                {
                    // Only direct children of the control are searched; a key with no visible
                    // button makes First throw.
                    c.Controls.OfType<MioBotao>().First(b => b.Text == k && b.Visible).PerformClick();
                }
            };
            t.Start();
            return Dialog.ShowControl(c, System.Drawing.Color.White);
        }

        [Fact]
        public void NumpadDevolveOQueSeEscreve()
        {
            Numpad np = new Numpad(null, Numpad.NumpadType.Decimal, "Valor");
            // After 1, 2, comma, 5 and 0, the extra 7 leaves the text at 12,50, which Valor gives
            // as 12.5.
            Assert.Equal(DialogResult.OK, Premir(np, "1", "2", ",", "5", "0", "7", "OK"));
            Assert.Equal("12,50", np.ValorStr);
            Assert.Equal(12.5m, np.Valor);

            Numpad nif = new Numpad(Numpad.NumpadType.NIF, "NIF");
            // Ten digits are pressed and the value keeps the first nine; X closes with Cancel, yet
            // ValorStr still holds what was typed.
            Assert.Equal(DialogResult.Cancel, Premir(nif, "5", "0", "0", "1", "2", "3", "4", "5", "6", "7", "X"));
            Assert.Equal("500123456", nif.ValorStr);
        }

        [Fact]
        public void TecladoDevolveOTextoEEscondePalavraPasse()
        {
            Keyboard k = new Keyboard("", true, "Nome");
            k.TextIsPassword = true;
            // The arrow key removes the 5, leaving "ANA " with its trailing space; typing does not
            // change the password flag.
            Assert.Equal(DialogResult.OK, Premir(k, "A", "N", "A", " ", "5", "←", "OK"));
            Assert.Equal("ANA ", k.ValorStr);
            Assert.True(k.TextIsPassword);
        }

        [Fact]
        public void GrelhaAvisaQuandoMudaALinhaSeleccionada()
        {
            using (Form f = new Form())
            {
                // The first column is added hidden, and the third formats dates as dd/MM/yyyy.
                var grid = new QuabeLor.SIGE3.POS.App.Components.Gridx2 { Dock = DockStyle.Fill };
                grid.AddCol(MioResources.Obj, false);
                grid.AddCol(MioResources.Nome, QuabeLor.SIGE3.POS.App.Components.Gridx2.Align.Left);
                grid.AddCol(MioResources.Data, true, QuabeLor.SIGE3.POS.App.Components.Gridx2.Align.Center, 0, "dd/MM/yyyy");
                f.Controls.Add(grid);
                f.Show();
                foreach (string n in new[] { "Ana", "Rui", "Eva" })
                {
                    grid.Rows.Add(n, n, new System.DateTime(2026, 12, 14));
                }
                int mudancas = 0;
                // The handler is attached after the rows are added, so only changes from
                // ForceSelection are counted.
                grid.ChangeSelecion += () => mudancas++;
                grid.ForceSelection(2);
                Assert.True(mudancas > 0);
                Assert.Equal(2, grid.SelectedRowIndex);
                Assert.Equal("Eva", grid.FirstSelectedRow.Cells[0].Value);
                Assert.False(grid.Columns[0].Visible);
                // 14 December 2026 is shown as 14/12/2026.
                Assert.Equal("14/12/2026", grid.Rows[0].Cells[2].FormattedValue);
            }
        }

        [Fact]
        public void MensagemTemporizadaFechaSozinha()
        {
            // The same message returns the flag it is given; GoPOS, given 300 as its last
            // argument, returns No with nobody pressing a button.
            Assert.True(QuabeLor.Forms.MsgBox.ShowErrorTemporizado("1|Impressora fora de serviço", true));
            Assert.False(QuabeLor.Forms.MsgBox.ShowErrorTemporizado("1|Impressora fora de serviço", false));
            Assert.Equal(DialogResult.No, QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.YesNo, "Deseja continuar?", QuabeLor.Forms.MsgBots.Yes | QuabeLor.Forms.MsgBots.No, 300));
        }

        [Fact]
        public void BotaoSoCorreComEnabled2EPermissao()
        {
            int cliques = 0;
            MioBotao b = new MioBotao { CommandKey = "POS.Anular", CheckPermission = true };
            b.Click += (s, e) => cliques++;
            // VerificaPermissao is static and shared by every button, so the current delegate is
            // saved here and restored in finally.
            System.Func<string, bool> doPrograma = MioBotao.VerificaPermissao;
            MioBotao.VerificaPermissao = k => k != "POS.Anular";
            try
            {
                // The checker denies POS.Anular, so this click runs no handler.
                b.PerformClick();
                Assert.Equal(0, cliques);
                // With no checker set, Enabled2 false still blocks the click, and only Enabled2
                // true lets one through.
                MioBotao.VerificaPermissao = null;
                b.Enabled2 = false;
                b.PerformClick();
                Assert.Equal(0, cliques);
                b.Enabled2 = true;
                b.PerformClick();
                Assert.Equal(1, cliques);
            }
            finally
            {
                MioBotao.VerificaPermissao = doPrograma;
            }
        }

        [Fact]
        public void DecodeCBDasSenhasELidas()
        {
            // "0000123455" with 5 gives "123455"; changing the last digit, putting a letter among
            // the digits, a shorter code or an empty string each give "".
            Assert.Equal("123455", MioConv.DecodeCB("0000123455", 5));
            // GetCBFromBuffer pulls the code out of a raw reader buffer before DecodeCB is applied
            // with 7.
            Assert.Equal("77", MioConv.DecodeCB(MioConv.GetCBFromBuffer("\u00027\u00037\r\n"), 7));
            Assert.Equal("", MioConv.DecodeCB("0000123454", 5));
            Assert.Equal("", MioConv.DecodeCB("00A0123455", 5));
            Assert.Equal("", MioConv.DecodeCB("00005", 5));
            Assert.Equal("", MioConv.DecodeCB("", 5));
        }

        [Fact]
        public void ImagensDosFormulariosCarregam()
        {
            // Loads the POS assembly by name and reads its resources directly: project images, a
            // form's button icon and a form label's text.
            System.Reflection.Assembly pos = System.Reflection.Assembly.Load("SIGE3POS");
            var rm = new System.Resources.ResourceManager("QuabeLor.SIGE3.POS.App.Properties.Resources", pos);
            Assert.IsType<System.Drawing.Icon>(rm.GetObject("IconOk"));
            Assert.IsType<System.Drawing.Bitmap>(rm.GetObject("POSButtonGold75"));
            var form = new System.Resources.ResourceManager("QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas.frmEntregaSenhas", pos);
            Assert.IsType<System.Drawing.Icon>(form.GetObject("btnClose.Icone"));
            Assert.Contains("MB WAY", new System.Resources.ResourceManager("QuabeLor.SIGE3.POS.App.Main2.frmPagamentoMBWay", pos).GetString("lInfo.Text"));
            Assert.NotNull(QuabeLor.Resources.Properties.Resources.CartaoRF.ToBitmap());
        }

        [Fact]
        public void TextosETraducoes()
        {
            Assert.Equal("Saldo insuficiente", MioResources.SaldoInsuficiente);
            Assert.Equal("Deseja abrir a caixa?", CalteviaResources.Deseja_abrir_a_caixa_);
            Assert.Equal("Março", MioConv.MonthToStr(3));
            // Loads the translations from the database before switching the language to English.
            Translator.FillFromDB();
            RegionalSettings.SelectedLanguage = RegionalSettings.FindBySigla("EN");
            try
            {
                Assert.Equal("Top-up", Translator.Translate("Carregamento"));
                Assert.Equal("Venda", Translator.Translate("Venda"));
                Assert.Equal("en-GB", MioResources.Culture.Name);
            }
            finally
            {
                // Portuguese is set back in finally so later tests see the default language;
                // afterwards Carregamento comes back untranslated.
                RegionalSettings.SelectedLanguage = RegionalSettings.FindBySigla("pt");
            }
            Assert.Equal("Carregamento", Translator.Translate("Carregamento"));
        }
    }
}
