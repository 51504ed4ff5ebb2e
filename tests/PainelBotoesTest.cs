/*
 * Tests two touch controls. The first is a paged button panel, reached through small subclasses
 * that expose its buttons and its selection. The second is the incremental-delivery card, which
 * marks units and then delivers them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using Xunit;

namespace QuabeLor.SIGE3.POS.Tests
{
    public class PainelBotoesTest
    {
        /// <summary>
        /// Bare page that only hosts the panel; opening and closing it do nothing.
        /// </summary>
        private class Pagina : Panel, IPageBase
        {
            public void Open() { }
            public void Close() { }
        }

        /// <summary>
        /// Button text is the item kept in Tag, or empty when Tag is null, which is how unused
        /// slots show blank.
        /// </summary>
        private class Etiqueta : IBotTag
        {
            public Etiqueta(int x, int y, int i, Tipos t) { _x = x; _y = y; _index = i; _tipo = t; }
            public override string GetText() { return (string)Tag ?? ""; }
            public override IResultBase GetResult() { return null; }
        }

        private class Painel : PanelBotsBase
        {
            public Painel(IPageBase p, List<object> l) : base(p, l, 2, 2, Orientations.Vertical) { maximizeX = true; }
            public override IBotTag NewBotTag(int x, int y, int index, IBotTag.Tipos tipo) { return new Etiqueta(x, y, index, tipo); }
            /// <summary>
            /// Exposes the base class's protected bots and selected fields for the assertions.
            /// </summary>
            public List<MioBotaoPOS> Botoes { get { return bots; } }
            public IBotTag Escolhido { get { return selected; } }
        }

        [Fact]
        public void PainelDeBotoesPaginaESelecciona()
        {
            using (Pagina pg = new Pagina { Width = 400, Height = 400 })
            {
                Painel p = new Painel(pg, new List<object> { "A", "B", "C", "D", "E" });
                // Resize is not public on the base class, so it is called by reflection to lay the
                // buttons out.
                typeof(PanelBotsBase).GetMethod("Resize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p, null);
                Assert.Same(pg, p.MioPanel.Parent);
                // Worked layout: four slots with five items keep the first and last for the up and
                // down arrows, leaving two item buttons; A and B show first, and up starts
                // disabled.
                Assert.Equal(new[] { "▲", "A", "B", "▼" }, p.Botoes.Select(b => b.Text));
                Assert.False(p.Botoes[0].Enabled);
                // Two clicks on down move two items each time, showing C and D and then E with one
                // blank slot; down is then disabled.
                p.Botoes[3].PerformClick();
                p.Botoes[3].PerformClick();
                Assert.Equal(new[] { "▲", "E", "", "▼" }, p.Botoes.Select(b => b.Text));
                Assert.False(p.Botoes[3].Enabled);
                p.Botoes[1].PerformClick();
                Assert.Equal("E", p.Escolhido.Tag);
                Assert.True(p.Botoes[1].Seleccionado);
            }
        }
    
        [Fact]
        public void CartaoDeEntregaMarcaEEntregaAsUnidades()
        {
            BaseDados.Ligar();
            var db = QuabeLor.Sige3.Business.Sige3AppBase.Database;
            // The delivery belongs to the seeded user 'Cliente Exemplo' and holds 2 CAFE at 0.70
            // and 1 SUMO at 1.20.
            int ent = db.Insert("insert into entregas_incrementais (utilizador_id) values ((select id from utilizadores where nome = 'Cliente Exemplo')) returning id");
            db.Execute("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'CAFE'), 2, 0.70)", ent);
            db.Execute("insert into entregas_incrementais_detalhes (entrega_id, produto_id, quantidade, preco) values (@p0, (select id from produtos where codigo = 'SUMO'), 1, 1.20)", ent);
            var ei = QuabeLor.Business.EntregaIncrementals.EntregaIncremental.GetByID(ent);
            using (Form f = new Form())
            {
                var uc = new QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS.ucEntregaIncremental { Dock = DockStyle.Fill };
                f.Controls.Add(uc);
                f.Show();
                uc.Load(ei);
                // After three marks and one unmark, the selection ends as a single line priced
                // 0.70.
                uc.Mark();
                uc.Mark();
                uc.Mark();
                uc.Unmark();
                Assert.Equal(new[] { 0.70m }, uc.GetSelected().Select(d => d.Preco));
                // Delivering takes that unit: CAFE drops from 2 to 1 available, SUMO keeps its 1,
                // and the selection is cleared.
                uc.Entregar();
                Assert.Equal(new[] { 1m, 1m }, ei.Detalhes.Select(d => d.QuantidadeDisponivel));
                Assert.Empty(uc.GetSelected());
            }
        }
    }
}
