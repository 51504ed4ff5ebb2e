using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.SIGE3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// The main form of a test started as DuringSplash does, with a customer's card read. Each test
    /// file makes its own frmMain (so .ci/run runs its class in a process of its own).
    /// </summary>
    internal static class EcraCliente
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        /// <summary>Fresh database and the mode the main form is made in.</summary>
        public static Modos Preparar(Modos modo)
        {
            BaseDados.Ligar();
            Parametros.Set(Db, "ModoInicial", modo);
            Produto.LoadFotoList(Db);
            Utilizador.LoadFotoList(Db);
            return MioApplication.SIGE.POS.Params.ModoInicial;
        }

        /// <summary>The kiosk's top-up as the README gives it: CartaoTrocaSessao and KioskModoSimplificado (the example holds the grant).</summary>
        public static void CarregamentosQuiosque()
        {
            Parametros.Set(Db, "CartaoTrocaSessao", true);
            Parametros.Set(Db, "KioskModoSimplificado", true);
        }

        /// <summary>Shows the form and reads the card (none when null).</summary>
        public static frmMain Mostrar(frmMain f, string cartao)
        {
            f.Show();
            Esperar(500);
            if (cartao == null) return f;
            MioApplicationBase.Hardware.CardReaders.ReadManual(cartao, true);
            Esperar(500);
            return f;
        }

        public static void Esperar(int ms)
        {
            DateTime fim = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < fim)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static IEnumerable<Control> Todos(Control c)
        {
            foreach (Control f in c.Controls)
            {
                yield return f;
                foreach (Control n in Todos(f)) yield return n;
            }
        }

        /// <summary>Os textos das mensagens (frmMsg) mostradas desde o último Ler.</summary>
        public static readonly List<string> Mensagens = new List<string>();

        private static Timer _vigia;

        /// <summary>Lê o cartão e devolve a primeira mensagem mostrada (null se nenhuma).</summary>
        public static string Ler(string serial)
        {
            if (_vigia == null)
            {
                // As mensagens são modais: só um temporizador as vê enquanto estão abertas.
                _vigia = new Timer { Interval = 50 };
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
            Mensagens.Clear();
            MioApplicationBase.Hardware.CardReaders.ReadManual(serial, true);
            Esperar(2500);
            return Mensagens.FirstOrDefault();
        }

        /// <summary>
        /// O que o operador faz nas janelas modais que se seguem, cada passo na primeira janela do seu
        /// tipo que fique por cima (5 s no máximo).
        /// </summary>
        public static void Conduzir(params Tuple<Type, Action<Form>>[] passos)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            int i = 0, n = 0;
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
                if (++n > 50 || i >= passos.Length)
                {
                    t.Stop();
                    return;
                }
                if (f == null || !passos[i].Item1.IsInstanceOfType(f))
                    return;
                Action<Form> accao = passos[i++].Item2;
                f.BeginInvoke(new Action(() => accao(f)));
            };
            t.Start();
        }

        public static Tuple<Type, Action<Form>> Passo(Type tipo, Action<Form> accao)
        {
            return Tuple.Create(tipo, accao);
        }

        /// <summary>O texto do painel do cliente (nome, grupo, conta, saldo).</summary>
        public static string Painel(Control f)
        {
            return Todos(f).OfType<fotografia>().First(x => x.Name == "foto_actual").texto_detalhes;
        }

        public static decimal Saldo(Utilizador u)
        {
            return (decimal)Db.Scalar("select saldo from contas where utilizador_id = @p0 and activa order by id limit 1", u.ID);
        }
    }
}
