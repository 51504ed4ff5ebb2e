/*
 * Works the meal-related forms as an operator would: delivering a senha, printing the meal
 * statistics, settling an incremental delivery from a read code, choosing a menu's components and
 * picking a canteen. Each form is answered by a handler given to Ecra.AoAbrir before the static
 * call that shows it. The test then checks the returned value or the stored data. The class
 * derives from EmTransacao, and several tests insert their own rows.
 */
using System;
using System.IO;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Senhas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes;
using QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS;
using QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>The meal, senha and delivery forms, worked as the operator does.</summary>
    public class RefeicoesFormsTest : EmTransacao
    {
        [Fact]
        public void SenhaEntregueUmaVezASegundaERecusada()
        {
            // The handler confirms, so this first delivery of code S0001 returns the senha.
            Ecra.AoAbrir<frmEntregaSenhas>(f => Ecra.Premir(f, "btnConfirmar"));
            Senha s = frmEntregaSenhas.Run("S0001");
            Assert.NotNull(s);
            // Saving the senha as consumed sets up the second delivery to be refused.
            s.Estado = SenhaEstados.Consumida;
            Assert.True(s.Update());

            bool confirmavel = true;
            string aviso = null;
            // On the consumed senha, confirm is hidden and lSemValidade gives the reason. Both
            // buttons are pressed, yet Run must still return null.
            Ecra.AoAbrir<frmEntregaSenhas>(f =>
            {
                confirmavel = Ecra.Achar(f, "btnConfirmar").Visible;
                aviso = Ecra.Achar(f, "lSemValidade").Text;
                Ecra.Premir(f, "btnConfirmar");
                Ecra.Premir(f, "btnClose");
            });
            Assert.Null(frmEntregaSenhas.Run("S0001"));
            Assert.False(confirmavel);
            Assert.Contains("Consumida", aviso);
            // An unknown code also yields null.
            Assert.Null(frmEntregaSenhas.Run("NAOEXISTE"));
        }
    
        [Fact]
        public void EstatisticaDasRefeicoesImpressa()
        {
            // One lunch is booked and served for a new customer with a balance of 10, so the day's
            // statistics hold one served meal.
            Utilizador u = RefeicoesTest.NovoCliente(10);
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            var almocoProd = ProdutosTest.Por("ALMOCO");
            Assert.True(u.Refeicoes.Comprar(false, refeitorios, almoco, almocoProd, Sige3AppBase.Now, true, false, null, 1, false).IsOk());
            Assert.True(Pos.Consumir(u, refeitorios, almoco, almocoProd, null).IsOk());

            RefeicaoEstatisticas2List lista = new RefeicaoEstatisticas2List(Sige3AppBase.Database);
            lista.SelectByDiaRefeitorio(Sige3AppBase.Now.Date, almoco, refeitorios[0].ID);
            // The statistics line is matched by product description, and Servidas counts the one
            // consumption made above.
            RefeicaoEstatisticas2 linha = lista.Find(e => e.Produto == almocoProd.Descricao);
            Assert.Equal(1, linha.Servidas);
            // Print returns the path of the file it wrote. Its text must hold the canteen, period
            // and product names and the day in dd-MM-yyyy form.
            string ficheiro = frmImprimirEstatistica.Print(lista, refeitorios[0], almoco, Sige3AppBase.Now.Date);
            string texto = File.ReadAllText(ficheiro);
            Assert.Contains(refeitorios[0].Nome, texto);
            Assert.Contains(almoco.Nome, texto);
            Assert.Contains(almocoProd.Descricao, texto);
            Assert.Contains(Sige3AppBase.Now.ToString("dd-MM-yyyy"), texto);
        }

        [Fact]
        public void EntregaTotalPeloCodigoLido()
        {
            var db = Sige3AppBase.Database;
            // One incremental delivery for an existing customer, with one detail of three CAFE at
            // 0.70, so its balance is 3 × 0.70 = 2.10.
            int ent = db.Insert("insert into entregas_incrementais (utilizador_id) values ((select id from utilizadores where nome = 'Cliente Exemplo')) returning id");
            db.Execute("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'CAFE'), 3, 0.70)", ent);
            // A code that does not match this delivery leaves the balance at 2.10.
            frmEntregaIncrementalTotal.Show("123");
            Assert.Equal(2.10m, EntregaIncremental.GetByID(ent).GetSaldo());
            // The matching code is the id padded to seven digits plus a trailing 1; for example,
            // id 42 gives 00000421. Delivering in full brings the balance to 0.
            frmEntregaIncrementalTotal.Show(ent.ToString("D7") + "1");
            Assert.Equal(0m, EntregaIncremental.GetByID(ent).GetSaldo());
        }
    
        [Fact]
        public void MenuEscolhidoComSopaEPrato()
        {
            Periodo almoco = ProdPeriodoList.GetAll()[0];
            MenuAgenda ma = MenuAgendaList.GetByDataPeriodo(Sige3AppBase.Now, almoco)[0];
            // Starts true so the later assertion fails unless the handler actually read the button
            // as disabled.
            bool okSemPrato = true;
            Ecra.AoAbrir<frmEscolheMenu>(f =>
            {
                // Read before any choice: bok stays disabled while nothing is picked.
                okSemPrato = Ecra.Achar(f, "bok").Enabled;
                foreach (string nome in new[] { "Sopa de legumes", "Frango assado" })
                {
                    // The component buttons sit one level below the panels inside roundFrame2.
                    // Each is clicked when its text matches one of the two names.
                    foreach (System.Windows.Forms.Control c in f.Controls.Find("roundFrame2", true)[0].Controls)
                    {
                        foreach (System.Windows.Forms.Control b in c.Controls)
                        {
                            if (b.Text == nome) ((System.Windows.Forms.Button)b).PerformClick();
                        }
                    }
                }
                Ecra.Premir(f, "bok");
            });
            MenuAgenda escolhido = frmEscolheMenu.Run(ma);
            Assert.False(okSemPrato);
            Assert.NotNull(escolhido);
            Assert.Equal("Sopa de legumes", escolhido.GetDescricao(MenuComponenteTipos.Sopa));
            Assert.Equal("Frango assado", escolhido.GetDescricao(MenuComponenteTipos.Prato));
            // Only the groups that were clicked report a selection; desserts stay unselected.
            Assert.True(escolhido.Sopas.HasSelected());
            Assert.False(escolhido.Sobremesas.HasSelected());
        }
    
        [Fact]
        public void RefeitorioEscolhidoNoEcra()
        {
            // A canteen named Bar is added so the list has a known entry to pick, and its new id
            // is kept for comparison.
            int bar = Sige3AppBase.Database.Insert("insert into refeitorios (nome) values ('Bar') returning id");
            var lista = new System.Collections.Generic.List<object>();
            // Every canteen is wrapped by id as PosRefeicoesRefeitorios, the item type the form
            // lists.
            foreach (Refeitorio r in RefeitorioList.SelectAll(Sige3AppBase.Database)) lista.Add(new PosRefeicoesRefeitorios(r.ID));
            Ecra.AoAbrir<frmShowRefeitorios>(f =>
            {
                // The canteen buttons are the controls of the first child of roundFrame2.
                foreach (System.Windows.Forms.Button b in Ecra.Achar(f, "roundFrame2").Controls[0].Controls)
                {
                    if (b.Text == "Bar") b.PerformClick();
                }
            });
            PosRefeicoesRefeitorios escolhido = frmShowRefeitorios.Run(lista);
            Assert.Equal(bar, escolhido.ID);
            // An empty list gives null.
            Assert.Null(frmShowRefeitorios.Run(new System.Collections.Generic.List<object>()));
        }
    }
}
