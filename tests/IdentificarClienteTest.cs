using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Identificar o cliente no ecrã principal: os cartões recusados.</summary>
    public class IdentificarClienteTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>Os textos das mensagens mostradas enquanto espera.</summary>
        private static readonly List<string> Mensagens = new List<string>();

        private static System.Windows.Forms.Timer _vigia;

        private static void Esperar(int ms)
        {
            if (_vigia == null)
            {
                // As mensagens são modais: só um temporizador as vê enquanto estão abertas.
                _vigia = new System.Windows.Forms.Timer { Interval = 50 };
                _vigia.Tick += (s, e) =>
                {
                    foreach (Form m in Application.OpenForms.OfType<Form>().Where(x => x.Visible && x.GetType().Name == "frmMsg").ToList())
                    {
                        string t = m.Controls.OfType<Label>().First().Text;
                        if (!Mensagens.Contains(t)) Mensagens.Add(t);
                    }
                };
                _vigia.Start();
            }
            DateTime fim = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < fim)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static frmMain Arrancar(Modos modo)
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", modo);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            frmMain f = new frmMain(MioApplication.SIGE.POS.Params.ModoInicial);
            f.Show();
            Esperar(500);
            return f;
        }

        /// <summary>Lê o cartão e devolve a mensagem mostrada (null se nenhuma).</summary>
        private static string Ler(string serial)
        {
            Mensagens.Clear();
            MioApplicationBase.Hardware.CardReaders.ReadManual(serial, true);
            Esperar(2500);
            return Mensagens.FirstOrDefault();
        }

        [Fact]
        public void CartaoExpiradoSuspensoInactivoOuSemPermissaoNaoAbreSessao()
        {
            using (frmMain f = Arrancar(Modos.POS))
            {
                Assert.Equal(MioResources.CartaoValidadeExpirada, Ler("A1003"));
                Assert.Equal(MioResources.UtilizadorSuspenso, Ler("A1004"));
                Db.Execute("update utilizadores set estado = 0 where nome = 'Ana'");
                Assert.Equal(MioResources.UtilizadorInvalido, Ler("A1001"));
                Db.Execute("update utilizadores set estado = 1, pode_pos = false where nome = 'Ana'");
                Assert.Equal(MioResources.UtilizadorSemPermissao, Ler("A1001"));
                Db.Execute("update utilizadores set pode_pos = true where nome = 'Ana'");
                Assert.Null(frmMain.Session);
                Assert.Null(Ler("A1001"));
                Assert.Equal("Ana", frmMain.Utilizador.Nome);
                frmMain.SessionCancel();
                f.Hide();
            }
        }
    }
}
