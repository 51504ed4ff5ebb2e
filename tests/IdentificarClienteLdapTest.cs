/*
 * An unknown card read at the kiosk is registered through the LDAP login. One UI timer answers
 * every new frmMsg that has a Yes button with the next reply from a queue, and types the next
 * queued text into each Dialog's keyboard before pressing OK. On the first read the test declines
 * to replace the card the user already holds, so no card is made; on the second read it accepts,
 * and the new card replaces the old one. The parameters the test turns on are turned off again in
 * a finally block.
 */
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
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using Xunit;
using static QuabeLor.SIGE3.POS.Tests.EcraCliente;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>Cartão desconhecido lido no quiosque, registado pelo LDAP (o processo do diretório dá o utilizador).</summary>
    public class IdentificarClienteLdapTest
    {
        private static Sige3Database Db { get { return Sige3AppBase.Database; } }

        [Fact]
        public void CartaoDesconhecidoNoQuiosqueRegistaSePeloLDAP()
        {
            BaseDados.Ligar();
            // O processo 1001 (do LDAP) fica número do cartão novo: o da Ana passa a outro.
            Db.Execute("update cartoes set numero = '9001' where serial = 'A1001'");
            Db.Execute("insert into utilizadores (nome, processo, tipo, entidade_id) values ('Aluno Um', 1001, 0, 1)");
            // O Aluno Um já tem um cartão: substitui-o só quando responde Sim.
            Db.Execute("insert into cartoes (numero, serial, utilizador_id) values ('Y1001', 'Y1001', (select id from utilizadores where processo = 1001))");
            Parametros.Set(Db, "LDAPUsa", true);
            // No quiosque parado o ecrã não está activo: só com troca de sessão por cartão as leituras passam.
            Parametros.Set(Db, "CartaoTrocaSessao", true);
            // The parameters are stored in the database rather than inside a rolled-back
            // transaction, so the finally block resets them even when an assertion fails.
            try
            {
                using (frmMain f = Mostrar(new frmMain(Preparar(Modos.Kiosk)), null))
                {
                    Queue<string> textos = new Queue<string>(new[] { "aluno1", "ldap123" });
                    // Associar o cartão: Sim; substituir o que já tem: Não, e na segunda leitura Sim.
                    Queue<DialogResult> respostas = new Queue<DialogResult>(new[] { DialogResult.Yes, DialogResult.No, DialogResult.Yes, DialogResult.Yes });
                    // Remembers the message already answered, so the same frmMsg, still visible
                    // until its click is handled, is not given the next reply as well.
                    Form respondida = null;
                    System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
                    t.Tick += (s, e) =>
                    {
                        Form msg = Application.OpenForms.OfType<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "frmMsg");
                        // Only messages that offer Yes are answered; other messages are left
                        // alone, and Ler's watcher records their text.
                        if (msg != null && msg != respondida && msg.Controls.OfType<Button>().Any(b => b.DialogResult == DialogResult.Yes))
                        {
                            respondida = msg;
                            DialogResult resposta = respostas.Dequeue();
                            msg.Controls.OfType<Button>().First(b => b.DialogResult == resposta).PerformClick();
                            return;
                        }
                        // A message is answered and the tick returns, so each tick does at most
                        // one thing; a Dialog gets one queued text and OK per tick until the queue
                        // is empty.
                        Dialog d = Application.OpenForms.OfType<Dialog>().FirstOrDefault(x => x.Visible);
                        if (d == null || textos.Count == 0) return;
                        Keyboard k = d.Controls.OfType<Keyboard>().First();
                        k.Tecla(textos.Dequeue());
                        ((Button)k.Controls.OfType<Control>().First(b => b.Text == "OK")).PerformClick();
                    };
                    t.Start();
                    // Ler clears Mensagens, reads the card and waits 2.5 s, and the extra 2 s
                    // covers the rest of the dialog chain.
                    Ler("Z9001");
                    Esperar(2000);
                    // Replacing the card was declined, so no Z9001 card exists and the user's old
                    // card is still in state 1.
                    Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from cartoes where serial = 'Z9001'")));
                    Assert.Equal(1, Convert.ToInt32(Db.Scalar("select estado from cartoes where serial = 'Y1001'")));
                    // Both texts were used up on the first read; the replies are not refilled, and
                    // the two Yes answers left serve the second read.
                    textos = new Queue<string>(new[] { "aluno1", "ldap123" });
                    Ler("Z9001");
                    Esperar(2000);
                    // The timer is stopped before the checks, so no later dialog is answered.
                    t.Stop();
                    Assert.Contains(MioResources.OperacaoEfectuadaComSucesso, Mensagens);
                    // Z9001 now belongs to the user with processo 1001, in state 1, valid until
                    // one year from today, and the old card has left state 1.
                    Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from cartoes c join utilizadores u on u.id = c.utilizador_id where c.serial = 'Z9001' and u.processo = 1001 and c.estado = 1 and c.validade = current_date + interval '1 year'")));
                    Assert.NotEqual(1, Convert.ToInt32(Db.Scalar("select estado from cartoes where serial = 'Y1001'")));
                    f.Hide();
                }
            }
            finally
            {
                Parametros.Set(Db, "LDAPUsa", false);
                Parametros.Set(Db, "CartaoTrocaSessao", false);
            }
        }
    }
}
