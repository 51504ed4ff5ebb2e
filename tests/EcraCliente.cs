using System;
using System.Collections.Generic;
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

        public static decimal Saldo(Utilizador u)
        {
            return (decimal)Db.Scalar("select saldo from contas where utilizador_id = @p0 and activa order by id limit 1", u.ID);
        }
    }
}
