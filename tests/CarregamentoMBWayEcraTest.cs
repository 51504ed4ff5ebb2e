using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware.Servicos;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;
using Timer = System.Windows.Forms.Timer;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// Carregamento MB WAY no quiosque a partir do ecrã principal: cartão, Carregamento, MB WAY,
    /// telemóvel e valor, "Solicitar Transação"; o pedido fica por pagar até o serviço o dar por pago.
    /// </summary>
    public class CarregamentoMBWayEcraTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        private static decimal Saldo()
        {
            return Convert.ToDecimal(Db.Scalar("select saldo from contas where utilizador_id = 2"));
        }

        /// <summary>
        /// Carrega 5 por MB WAY no quiosque, um pedido por cartão lido; cada valor de pagos diz se o teste dá
        /// o seu pedido por pago. Devolve as janelas vistas.
        /// </summary>
        private static List<string> CarregarMBWay(params bool[] pagos)
        {
            BaseDados.Ligar();
            MioApplicationBase.IniciarServicosSubstitutos(BaseDados.ConnectionString);
            CarregamentosQuiosque();
            Parametros.Set(Db, "MBWayTimeoutTransacao", 2000);
            Parametros.Set(Db, "ModoInicial", Modos.Kiosk);
            Sige3AppBase.Info.Operator = new Operador(Utilizador.GetByID(Db, 1));
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            List<string> vistas = new List<string>();
            Queue<string> teclas = new Queue<string>(pagos.SelectMany(p => new[] { "912345678", "5" }));
            bool pago = false;
            HashSet<Form> feitas = new HashSet<Form>();
            Timer t = new Timer { Interval = 150 };
            t.Tick += (s, e) =>
            {
                // O cliente aceita na aplicação o pedido que ficou à espera.
                try
                {
                    object pendente = pago ? Db.Scalar("select max(id) from documentos_api where estado = '001'") : null;
                    if (pendente != null && !(pendente is DBNull))
                        ServicosSubstitutos.Pagamentos.MarcarPago(Convert.ToInt64(pendente));
                }
                catch (Exception ex)
                {
                    vistas.Add("ERRO " + ex.Message);
                }
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !feitas.Contains(x)).ToArray())
                {
                    if (f is frmMain) continue;
                    feitas.Add(f);
                    vistas.Add(f.GetType().Name + ":" + f.Text + "[" + string.Join("|", Todos(f).Select(b => b.Text)) + "]");
                    try
                    {
                        switch (f.GetType().Name)
                        {
                            case "frmEscolheModoCarregamento":
                                // Com um só modo a escolha fecha-se sozinha.
                                Todos(f).OfType<Button>().FirstOrDefault(b => b.Tag is ModoPagamento && ((ModoPagamento)b.Tag).TipoEnum == QuabeLor.Types.Enums.ModoPagamentoTipos.MBWay)?.PerformClick();
                                break;
                            case "frmPagamentoMBWaySmall":
                            case "frmPagamentoMBWay":
                                f.BeginInvoke(new Action(() =>
                                {
                                    MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                                    click.Invoke(f.Controls.Find("tbTelemovel", true)[0], new object[] { EventArgs.Empty });
                                    click.Invoke(f.Controls.Find("tbValor", true)[0], new object[] { EventArgs.Empty });
                                    vistas.Add("valor " + f.Controls.Find("tbValor", true)[0].Text + " tel " + f.Controls.Find("tbTelemovel", true)[0].Text);
                                    ((Button)f.Controls.Find("mioBtnOK", true)[0]).PerformClick();
                                }));
                                break;
                            case "Dialog":
                                Button[] bs = Todos(f).OfType<Button>().ToArray();
                                bs.First(b => b.Text == "C").PerformClick();
                                foreach (char c in teclas.Dequeue() + "K")
                                    bs.First(b => b.Text == (c == 'K' ? "OK" : c.ToString())).PerformClick();
                                break;
                            case "frmMensagem":
                                Todos(f).OfType<Button>().FirstOrDefault(b => b.Text == "Não")?.PerformClick();
                                break;
                            case "frmPedidoMBWay":
                                break;
                            default:
                                if (f.Modal) f.DialogResult = DialogResult.Cancel;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        vistas.Add("ERRO " + ex);
                    }
                }
            };
            using (frmMain ecra = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial))
            {
                ecra.Show();
                Esperar(500);
                t.Start();
                foreach (bool p in pagos)
                {
                    pago = p;
                    DateTime inicio = DateTime.Now;
                    MioApplicationBase.Hardware.CardReaders.ReadManual("A1001", true);
                    Esperar(1500);
                    Assert.NotNull(frmMain.Session);
                    Todos((Control)ecra.KioskSimples).OfType<Button>().First(b => b.Text == "Carregamento").PerformClick();
                    // O quiosque volta ao início quando o pedido acaba, não ao fim da inatividade da janela MB WAY.
                    Assert.Null(frmMain.Session);
                    Assert.True(DateTime.Now < inicio.AddSeconds(30));
                }
                t.Stop();
                frmMain.SessionCancel();
                ecra.Hide();
            }
            Assert.DoesNotContain(vistas, v => v.StartsWith("ERRO"));
            return vistas;
        }

        /// <summary>
        /// Um pedido por pagar é anulado no fim do tempo e o quiosque lê o cartão seguinte; um pedido dado
        /// por pago carrega a conta uma vez com o valor e escreve o documento do carregamento.
        /// </summary>
        [Fact]
        public void PedidoPorPagarVoltaAoInicioEOPagoCarregaAConta()
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "Timeout", 60);
            decimal saldo = Saldo();
            CarregarMBWay(false, true);
            Assert.Equal(saldo + 5M, Saldo());
            Assert.Equal("200,004", Db.Scalar("select string_agg(estado, ',' order by id) from documentos_api"));
            Assert.NotNull(Db.Scalar("select ref_documento from documentos_api order by id desc limit 1"));
        }
    }
}
