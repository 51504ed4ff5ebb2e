/*
 * Drives two customer-account screens from the main POS form for the customer whose card is A1001:
 * the account statement and the points ledger. Each test registers a handler with Ecra.AoAbrir
 * before it calls the screen's static Run. Run shows the screen modally and only returns after
 * that handler has read the grid and closed the form. FindGrid walks the form's controls to reach
 * the grid.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>O extracto da conta do cliente identificado no ecrã principal.</summary>
    public class ExtractoContaTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void ExtractoMostraOsMovimentosDaContaComOSaldo()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), "A1001"))
            {
                Assert.Equal("Ana", frmMain.Utilizador.Nome);
                string[] linha = null;
                Ecra.AoAbrir<frmUserDocuments>(d =>
                {
                    Gridx2 g = FindGrid(d);
                    DataGridViewRow r = g.Rows.Cast<DataGridViewRow>().Single();
                    // Cells 2 to 4 are taken as text with commas turned into dots, so the amounts
                    // compare the same whatever decimal separator the culture uses. Single() fails
                    // the test if the statement has more or fewer than one row.
                    linha = new[] { r.Cells[2].Value.ToString(), r.Cells[3].Value.ToString().Replace(",", "."), r.Cells[4].Value.ToString().Replace(",", ".") };
                    d.Close();
                });
                frmUserDocuments.Run(frmMain.Utilizador, frmMain.Conta);
                Assert.Equal(new[] { "Saldo inicial", "25.50", "25.50" }, linha);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        [Fact]
        public void PontosNaoContamOsForaDaValidade()
        {
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.POS)), "A1001"))
            {
                object saldo = null;
                Ecra.AoAbrir<frmContaCorrentePontos>(p =>
                {
                    Gridx2 g = FindGrid(p);
                    // The bottom-right cell is read as the running points balance. Assert.Equal
                    // compares it as an object, so the cell must hold an Int32 20, not a decimal
                    // 20.
                    saldo = g[g.ColumnCount - 1, g.RowCount - 1].Value;
                    p.Close();
                });
                frmContaCorrentePontos.Run(frmMain.Utilizador);
                // Ana: 30 valid, 10 used, 50 expired.
                Assert.Equal(20, saldo);
                frmMain.SessionCancel();
                f.Hide();
            }
        }

        /// <summary>
        /// Searches depth-first and returns the first Gridx2 in control order, checking a control
        /// before its children. It returns null when there is none.
        /// </summary>
        private static Gridx2 FindGrid(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is Gridx2) return (Gridx2)x;
                Gridx2 g = FindGrid(x);
                if (g != null) return g;
            }
            return null;
        }
    }
}
