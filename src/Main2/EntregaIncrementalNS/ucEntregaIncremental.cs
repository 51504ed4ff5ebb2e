/*
 * Keeps the lines of one incremental delivery and, per line, a count of units marked to deliver
 * now, and redraws the customer text and the grid from that state. Load, Load(detalhe) and
 * LoadInvalid all go through Mostrar, which replaces the lines and drops every mark. Mark and
 * Unmark change the count of the selected line and redraw through Preencher. GetSelected builds
 * marked copies for the caller, while Entregar applies the marks to the lines themselves and then
 * clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.EntregaIncrementalNS
{
    /// <summary>
    /// Card of an incremental delivery: the customer (photo, name, group, class, validity, card)
    /// over a grid of its products with the quantity left and the quantity marked to deliver now.
    /// Mark/Unmark change the marked quantity of the selected line, Entregar delivers what is marked.
    /// </summary>
    public class ucEntregaIncremental : UserControl
    {
        private readonly PictureBox _foto = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label _dados = new Label { Font = new Font(FontFamily.GenericSansSerif, 11f) };
        protected readonly Gridx2 grid = new Gridx2();
        /// <summary>
        /// Units marked per line, keyed by the objects in _linhas; a line with no entry counts as
        /// 0, and the map is emptied whenever a new list is shown or a delivery is made.
        /// </summary>
        private readonly Dictionary<EntregaIncrementalDetalhe, int> _marcados = new Dictionary<EntregaIncrementalDetalhe, int>();
        private readonly List<EntregaIncrementalDetalhe> _linhas = new List<EntregaIncrementalDetalhe>();
        private string _nome = "", _grupo = "", _turma = "", _validade = "";
        private long _cartao;

        public ucEntregaIncremental()
        {
            _foto.Bounds = new Rectangle(4, 4, 80, 96);
            _dados.Location = new Point(90, 4);
            _dados.Size = new Size(200, 96);
            _dados.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            grid.Location = new Point(4, 104);
            grid.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            // Column 0 holds the line object itself, which Seleccionado reads back to find the
            // selected line.
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Produto, Gridx2.Align.Left);
            grid.AddCol(MioResources.Qtd, Gridx2.Align.Right, 30);
            grid.AddCol(MioResources.Entregar, Gridx2.Align.Right, 30);
            Controls.Add(_foto);
            Controls.Add(_dados);
            Controls.Add(grid);
        }

        /// <summary>
        /// Each setter stores the value, with null becoming empty, and rebuilds the whole text
        /// label.
        /// </summary>
        public string Nome { get { return _nome; } set { _nome = value ?? ""; MostrarDados(); } }
        public string Grupo { get { return _grupo; } set { _grupo = value ?? ""; MostrarDados(); } }
        public string Turma { get { return _turma; } set { _turma = value ?? ""; MostrarDados(); } }
        public string Validade { get { return _validade; } set { _validade = value ?? ""; MostrarDados(); } }
        public long Cartao { get { return _cartao; } set { _cartao = value; MostrarDados(); } }
        public Image Imagem { get { return _foto.Image; } set { _foto.Image = value; } }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The offsets follow the constructor's layout: text from x 90 and grid from y 104,
            // each with a 4 pixel margin; the minimum of 10 keeps sizes positive on a very small
            // control.
            _dados.Width = Math.Max(10, Width - 94);
            grid.Size = new Size(Math.Max(10, Width - 8), Math.Max(10, Height - 108));
        }

        private void MostrarDados()
        {
            _dados.Text = _nome + "\r\n" + MioResources.Grupo + ": " + _grupo + "\r\n" + MioResources.Turma + ": " + _turma
                + "\r\n" + MioResources.Validade + ": " + _validade + "\r\n" + MioResources.Cartao + ": " + (_cartao == 0 ? "-" : _cartao.ToString());
        }

        /// <summary>Shows the delivery's customer and the lines still to deliver.</summary>
        public void Load(EntregaIncremental entrega)
        {
            Nome = entrega.Utilizador == null ? "" : entrega.Utilizador.Nome;
            Mostrar(entrega.Detalhes);
        }

        /// <summary>Shows one line of a delivery.</summary>
        public void Load(EntregaIncrementalDetalhe detalhe)
        {
            Mostrar(new[] { detalhe });
        }

        /// <summary>Shows that the code read is not a delivery.</summary>
        public void LoadInvalid()
        {
            Nome = MioResources.Leitura_invalida;
            Grupo = Turma = Validade = "";
            Cartao = 0;
            // An empty list clears the grid and any marks.
            Mostrar(new EntregaIncrementalDetalhe[0]);
        }

        private void Mostrar(IEnumerable<EntregaIncrementalDetalhe> detalhes)
        {
            _linhas.Clear();
            _linhas.AddRange(detalhes);
            _marcados.Clear();
            Preencher();
        }

        private void Preencher()
        {
            // Rows.Clear loses the selection, so its index is taken first and restored after the
            // rebuild, keeping repeated Mark or Unmark on the same line; it is dropped when the
            // new list is shorter.
            int sel = grid.SelectedRowIndex;
            grid.Rows.Clear();
            foreach (EntregaIncrementalDetalhe d in _linhas)
            {
                int m;
                // TryGetValue leaves m at 0 for an unmarked line, so the grid shows 0.
                _marcados.TryGetValue(d, out m);
                grid.Rows.Add(d, d.ProdutoNome, d.QuantidadeDisponivel.ToString("0.##"), m.ToString());
            }
            if (sel >= 0 && sel < grid.Rows.Count)
            {
                grid.ForceSelection(sel);
            }
        }

        private EntregaIncrementalDetalhe Seleccionado
        {
            get { return grid.FirstSelectedRow == null ? null : grid.FirstSelectedRow.Cells[0].Value as EntregaIncrementalDetalhe; }
        }

        /// <summary>One more unit of the selected line to deliver (up to what is left).</summary>
        public void Mark()
        {
            EntregaIncrementalDetalhe d = Seleccionado;
            int m;
            // Refused with no selection, when the marks already reach the quantity left, or when
            // nothing is left; with 2 left, presses take the mark to 1 and 2, and a third does
            // nothing.
            if (d == null || (_marcados.TryGetValue(d, out m) && m >= d.QuantidadeDisponivel) || d.QuantidadeDisponivel <= 0)
            {
                return;
            }
            // For a line not yet in the map m is 0 here, so the first mark stores 1.
            _marcados[d] = m + 1;
            Preencher();
        }

        /// <summary>One unit less of the selected line to deliver.</summary>
        public void Unmark()
        {
            EntregaIncrementalDetalhe d = Seleccionado;
            int m;
            if (d == null || !_marcados.TryGetValue(d, out m) || m <= 0)
            {
                return;
            }
            _marcados[d] = m - 1;
            Preencher();
        }

        /// <summary>The lines with units marked to deliver, each with what is marked as its quantity left.</summary>
        public List<EntregaIncrementalDetalhe> GetSelected()
        {
            List<EntregaIncrementalDetalhe> l = new List<EntregaIncrementalDetalhe>();
            foreach (EntregaIncrementalDetalhe d in _linhas)
            {
                int m;
                if (_marcados.TryGetValue(d, out m) && m > 0)
                {
                    // New objects are returned, so the shown lines and marks stay as they are;
                    // Entregue is Quantidade minus the marked count, so Quantidade 5 with 2 marked
                    // gives 3.
                    l.Add(new EntregaIncrementalDetalhe { ID = d.ID, refEntrega = d.refEntrega, refProduto = d.refProduto, ProdutoNome = d.ProdutoNome,
                        Quantidade = d.Quantidade, Entregue = d.Quantidade - m, Preco = d.Preco, refArmazem = d.refArmazem });
                }
            }
            return l;
        }

        /// <summary>Delivers the marked units of each line and clears the marks.</summary>
        public void Entregar()
        {
            foreach (EntregaIncrementalDetalhe d in _linhas)
            {
                int m;
                // Each marked line is changed by its own Intregar with the marked count; unmarked
                // lines are skipped.
                if (_marcados.TryGetValue(d, out m) && m > 0) d.Intregar(m);
            }
            _marcados.Clear();
            // Redrawing reads QuantidadeDisponivel again, so the grid shows what each line reports
            // after the delivery.
            Preencher();
        }
    }

    /// <summary>The delivery card of the by-value partial delivery.</summary>
    public class ucEntregaValorIncremental : ucEntregaIncremental { }
}
