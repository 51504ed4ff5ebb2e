using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewHardwareLayer;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware;
using QuabeLor.Print.Status;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Carregamento em dinheiro no quiosque NewVision a partir do ecrã principal (um quiosque por processo):
    /// cartão, Carregamento, o modo do dinheiro, as moedas e notas no aceitador do quiosque, o talão na sua impressora.
    /// </summary>
    public class CarregamentoNewVisionEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void QuiosqueNewVisionCreditaODinheiroIntroduzidoEImprimeOTalao()
        {
            BaseDados.Ligar();
            // Só o NewVision no posto, sem moedeiro nem noteiro, e o modo do dinheiro.
            Db.Execute("insert into postos_hardware (posto_id, tipo, porta) values (@p0, 'NewVision', 'COM3');" +
                "insert into modos_pagamento (codigo, nome, tipo, ordem) values ('MR', 'Moedeiro', 6, 5)", Sige3AppBase.Info.Computer.ID);
            CarregamentosQuiosque();
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            string[] antes = Directory.GetFiles(StatusPrinter.Pasta, "*-NewVision.txt");
            // Como o arranque do programa (StartAfter) num posto com o NewVision.
            NewHardware.Start("COM3", "", false);
            decimal tubos = NewHardware.TotalTubos;
            using (frmMain f = Mostrar(new frmMain(Preparar(Modos.Kiosk)), "A1001"))
            {
                Utilizador u = frmMain.Utilizador;
                decimal saldo = Saldo(u);
                List<string> totais = new List<string>();
                Conduzir(
                    Passo(typeof(frmEscolheModoCarregamento), e => Todos(e).OfType<Button>().First(b => b.Tag is ModoPagamento && ((ModoPagamento)b.Tag).TipoEnum == ModoPagamentoTipos.MoneyReader).PerformClick()),
                    Passo(typeof(frmCarregamentoAutomatico), e =>
                    {
                        foreach (string v in new[] { "5", "2", "0.50" })
                        {
                            // Como a vigia das entradas: na sua thread, não na da interface.
                            Task.Run(() => Entradas.Entregar("dinheiro", v)).Wait();
                            Esperar(300);
                            totais.Add(Todos(e).OfType<Label>().First(l => l.Text.StartsWith("Total introduzido")).Text);
                        }
                        Todos(e).OfType<Button>().First(b => b.Text == "Confirmar").PerformClick();
                    }),
                    Passo(typeof(frmMensagem), e => Todos(e).OfType<Button>().First(b => b.Text == "Não").PerformClick()));
                Todos((Control)f.KioskSimples).OfType<Button>().First(b => b.Text == "Carregamento").PerformClick();
                Assert.Equal(new[] { "Total introduzido: 5,00", "Total introduzido: 7,00", "Total introduzido: 7,50" }, totais);
                Assert.Equal(saldo + 7.5M, Saldo(u));
                // O quiosque fica com as moedas (2 e 0,50 nos tubos): nada é devolvido depois de creditado.
                Assert.Equal(tubos + 2.5M, NewHardware.TotalTubos);
                string talao = Directory.GetFiles(StatusPrinter.Pasta, "*-NewVision.txt").Except(antes).Single();
                Assert.Contains("7,50 EUR", File.ReadAllText(talao));
                f.Hide();
            }
        }
    }
}
