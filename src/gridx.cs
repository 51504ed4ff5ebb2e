/*
 * Presents a touch-style grid with hidden scrollbars, 35-pixel rows and single full-row selection,
 * moved through by two large translucent triangles painted over its top and bottom halves. Each
 * paint redraws the triangles and stores their bounds in cima and baixo; a mouse press is
 * hit-tested against those bounds and move_cursor shifts the selection one row. The row index
 * indice is kept apart from the grid's selection: clicou_rato stops OnSelectionChanged from
 * overwriting it during mouse and forced moves, and muda_estado lets OnCellValidating resync it
 * after a press outside both triangles. Small left-edge arrows show rows above or below.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace QuabeLor.SIGE3.POS.App
{
    public class gridx : DataGridView
    {
        protected enum scrolls_visible { ambas, horizontal, vertical, nenhuma, ns }
        private enum setas_informacao { up, down }

        /// <summary>
        /// Hit areas of the big up and down triangles, recomputed on every paint; they are empty
        /// until the first paint, so earlier presses miss both.
        /// </summary>
        private Rectangle cima;
        private Rectangle baixo;
        /// <summary>
        /// Row the triangles move from; it can differ from the grid's selection while a mouse press
        /// is being handled.
        /// </summary>
        private int indice;
        private Color _ArrowsBackColor;
        private bool cursor_visivel = true;
        /// <summary>
        /// Set when a press misses both triangles, so that OnCellValidating resyncs indice to the
        /// row the grid selected.
        /// </summary>
        private bool muda_estado = false;

        private Timer timer_scroll;
        private bool _timer_em_uso;
        private Point _posicao_rato;
        private bool clicou_botao;
        /// <summary>
        /// True when the selection sits on the first or last row; the matching big triangle is then
        /// filled grey.
        /// </summary>
        private bool bateu_em_cima = false;
        private bool bateu_em_baixo = false;
        private bool clicou_rato;
        private int _transparencia_setas;
        private scrolls_visible scroll_visiveis = scrolls_visible.ns;
        private IContainer components = null;
        private DataGridViewCellStyle dataGridViewCellStyle1;

        public gridx()
        {
            InitializeComponent();
            inicializa_grid();
            inicializa_timer_scroll();
            indice = 0;
            _ArrowsBackColor = Color.FromArgb(82, 164, 0);
            _posicao_rato = new Point(0, 0);
            clicou_botao = false;
            clicou_rato = false;
            _transparencia_setas = 70;

            // Repeats some settings from inicializa_grid and adds Fill sizing, so the columns
            // share the full width of the control.
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            AllowUserToOrderColumns = false;
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;

            ResizeRedraw = true;
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Enter is left unprocessed by the grid, so it does not move the selection down a row;
            // every other key keeps the default handling.
            if (e.KeyValue == 13) //ENTER
                return false;

            return base.ProcessDataGridViewKey(e);
        }

        // acrescentado o property FirstSelectedRow para facilitar a utilização do grid
        public DataGridViewRow FirstSelectedRow
        {
            get {
                if (SelectedRows.Count == 0)
                    return null;
                else
                    return SelectedRows[0];
            }
        }

        #region Inicializacoes

        private void inicializa_grid()
        {
            dataGridViewCellStyle1 = new DataGridViewCellStyle();

            AllowUserToAddRows = false;
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ArrowsBackColor = Color.FromArgb(82, 164, 0);
            ColumnHeadersHeight = 35;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(64, 64, 64);
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            dataGridViewCellStyle1.ForeColor = Color.FromArgb(200, 200, 200);
            dataGridViewCellStyle1.SelectionBackColor = Color.Gray;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            DefaultCellStyle = dataGridViewCellStyle1;
            MultiSelect = false;
            RowHeadersVisible = false;
            // Rows are fixed at 35 pixels, the same step GetYValue uses.
            RowTemplate.Height = 35;
            RowTemplate.MinimumHeight = 35;
            // Scrollbars are hidden; rows are reached through the painted triangles or
            // ForceSelection.
            ScrollBars = ScrollBars.None;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Index of the first visible column, or -1 when there is none; move_cursor selects a cell
        /// in this column, which under full-row selection selects the whole row, so it needs at
        /// least one visible column.
        /// </summary>
        private int indice_coluna_visivel
        {
            get
            {
                if (ColumnCount == 0)
                    return -1;

                for (int i=0; i < ColumnCount; i++)
                    if (Columns[i].Visible)
                        return i;
                    
                return -1;
            }
        }


        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Selects a row by index and scrolls it to the top. For example, ForceSelection(3) on ten
        /// rows selects row 3, sets indice to 3 and makes row 3 the first displayed. An index past
        /// the last row leaves the current selection, which must exist, and scrolls to it.
        /// </summary>
        public void ForceSelection(int indexrow)
        {
            //guardar indice...
            clicou_rato = true;
            if (indexrow < 0)
                return;
            
            // clicou_rato, set just above, keeps OnSelectionChanged from updating indice; it is
            // assigned from the selection right after.
            if (Rows.Count > indexrow)
            {
                ClearSelection();
                Rows[indexrow].Selected = true;
            }

            indice = SelectedRows[0].Index;

            if (indice >= 0)
                FirstDisplayedScrollingRowIndex = indice;
            this.Refresh();
            clicou_rato = false;
        }

        public int SelectedRowIndex
        {
            get {
                if (MultiSelect)
                    return -1;

                if (SelectedRows.Count == 0)
                    return -1;
                else
                    return SelectedRows[0].Index;
            }
            set {
                ForceSelection(value);
            }
        }

        public Color ArrowsBackColor
        {
            get {
                return _ArrowsBackColor;
            }
            set {
                _ArrowsBackColor = value;
            }
        }

        #endregion


        #region Overrides
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {

            // The whole control is filled grey, then the base draws the cells, then both arrow
            // sets are drawn on top; escreve_cursor also refreshes the hit areas move_cursor
            // relies on.
            DoubleBuffered = true;
            e.Graphics.FillRectangle(new SolidBrush(Color.Gray), 0, 0, Width, Height); 
            
            base.OnPaint(e);
            mostra_informacao_scroll(e.Graphics);
            escreve_cursor(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Set before the base call so the selection the click causes does not overwrite
            // indice.
            this.clicou_rato = true;
            base.OnMouseDown(e);
            if (Rows.Count == 0)
                return;

            // The press point is shifted 5 pixels right and down before hit-testing.
            actualiza_posicao_rato(e.X, e.Y);            
            move_cursor(_posicao_rato);
            activa_timer(true);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            activa_timer(false);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            // With no selection the base handler, and with it the SelectionChanged event, is
            // skipped.
            if (SelectedRows.Count == 0)
                return;

            base.OnSelectionChanged(e);
            if (SelectedRows[0].Index <= (Rows.Count-1))// Nao da erro, o metodo OnCellValidating é chamado antes de OnSelectionChanged e da erro apesar da condição... .Index é 0, e Rows.Count é 0!
            {
                // indice only follows the grid's selection for changes not started by a mouse
                // press or ForceSelection.
                if (!clicou_rato)
                {
                    indice = SelectedRows[0].Index;
                }
            }

            clicou_rato = false;
            actualiza_cima_baixo();
            OnChangeSelecion();
            Invalidate();
        }

        /// <summary>
        /// Override point called after each selection change that leaves a row selected.
        /// </summary>
        public virtual void OnChangeSelecion()
        { }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            scroll_visiveis = scrolls_visible.ns;
            actualiza_cima_baixo();
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
           base.OnScroll(e);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
           // Consumes the flag set by a press outside both triangles and copies the grid's current
           // row into indice; the base method is not called, so the CellValidating event is not
           // raised.
           if (muda_estado)
           {
              muda_estado = false;
              indice = SelectedRows[0].Index;
           }
        }

        #endregion

        #region Metodos de Processamento

        private void actualiza_cima_baixo()
        {
            // With nothing selected the flags keep their last values. Examples: one row, selected
            // at 0, sets both true; row 4 of 5 sets bottom true and top false; row 2 of 5 sets
            // both false.
            if (SelectedRows.Count > 0)
            {
                switch (SelectedRows[0].Index)
                {
                    case 0:
                        bateu_em_cima = true;
                        if (Rows.Count == 1)
                            bateu_em_baixo = true;
                        else
                            bateu_em_baixo = false;
                        break;
                    default:
                    
                        if (SelectedRows[0].Index == (Rows.Count-1))
                            bateu_em_baixo = true;
                        else
                            bateu_em_baixo = false;
                        bateu_em_cima = false;
                        break;
                }
            }
        }

        private void actualiza_posicao_rato(int X, int Y)
        {
            _posicao_rato.X = X+5;
            _posicao_rato.Y = Y+5;
        }

        private void inicializa_timer_scroll()
        {
            timer_scroll = new Timer();
            timer_scroll.Interval = 200;
            timer_scroll.Tick += new EventHandler(timer_scroll_Tick);
            _timer_em_uso = false;
        }

        private void timer_scroll_Tick(object sender, EventArgs e)
        {
        }
      
        private void activa_timer(bool activa)
        {
            if (!_timer_em_uso)
               timer_scroll.Enabled = activa;
        }

        #endregion

        /// <summary>
        /// Hit-tests a point against the triangle areas, edges included, and moves indice one row.
        /// With ten rows and indice 3, a press in the top area selects row 2; with indice 8, a
        /// press in the bottom area selects row 9 and marks the bottom edge as reached. At the
        /// first or last row the same row is reselected. A point outside both only sets
        /// muda_estado.
        /// </summary>
        protected void move_cursor(Point e)
        {
            clicou_botao = false;
            if (indice < 0)
                indice = 0;

            if ((e.X>= cima.X) && (e.X <= (cima.X + cima.Width)) && (e.Y >= cima.Y) && (e.Y <= (cima.Y + cima.Height)))//cima
            {
                clicou_botao = true;
                if (indice > 0)
                {
                    indice--;
                    this[indice_coluna_visivel, indice].Selected = true;
                }
                else
                    this[indice_coluna_visivel, 0].Selected = true;

                if (indice == 0)
                    bateu_em_cima = true;
                bateu_em_baixo = false;
            }
            else
            {
                if ((e.X >= baixo.X) && (e.X <= (baixo.X + baixo.Width)) && (e.Y >= baixo.Y) && (e.Y <= (baixo.Y + baixo.Height)))//baixo
                {
                    clicou_botao = true;
                    if (indice < Rows.Count - 1)
                    {
                        indice++;
                        this[indice_coluna_visivel, indice].Selected = true;
                    }
                    else
                        this[indice_coluna_visivel, Rows.Count - 1].Selected = true;

                    if (indice == Rows.Count - 1)
                    {
                        bateu_em_baixo = true;
                    }
                    bateu_em_cima = false;
                }
                else
                muda_estado = true;
            }

            // If nothing ended up selected, the row at indice is selected so that the grid is left
            // with a selection.
            if (SelectedRows.Count == 0)
            {
               this[indice_coluna_visivel, indice].Selected = true;
            }
            clicou_botao = false;
        }

        /// <summary>
        /// Draws the small arrows only when all rows plus the header are taller than the control:
        /// ten 35-pixel rows and a 35-pixel header give 385, which exceeds a height of 300.
        /// </summary>
        protected void mostra_informacao_scroll(Graphics gr)
        {
            gr.SmoothingMode = SmoothingMode.HighQuality;
           int linhas_displayadas = 0;

            for (int i = 0; i < Rows.Count; i++)
            {
                linhas_displayadas += Rows[i].Height;
            }

            linhas_displayadas += ColumnHeadersHeight;

            if (linhas_displayadas > Height)
            {
                //desenha a seta para cima na posição x = 10, y = 5 - ColumnHeadersHeight
                mostra_inf_setas_scroll(gr, setas_informacao.up);
                mostra_inf_setas_scroll(gr, setas_informacao.down);
            }


        }


        private void mostra_inf_setas_scroll(Graphics gr, setas_informacao seta)
        {
            // Needs a row and a selection; the up arrow is skipped at the first row and the down
            // arrow at the last.
            if (Rows.Count == 0 || SelectedRows.Count == 0)
                return;

            int x = 10;
            int y = 5;
            const int t = 5;    //dimensao da seta
            PointF[] curvePoints;
            SolidBrush b, c;
            Pen p;

            switch (seta)
            {
                case setas_informacao.up  :
                    // A selected row is guaranteed by the check above.
                    if (SelectedRows[0].Index == 0)
                        return;

                    // With a 35-pixel header the up triangle has its apex at (10, 40) and its base
                    // from x 5 to 15 at y 45, pointing up just under the header.
                    y = ColumnHeadersHeight + t;
                    curvePoints = new PointF[]{
                                         new PointF(x-t, y+t),
									     new PointF(x+t, y+t),
									     new PointF(x, y)};
                

                    b = new SolidBrush(Color.FromArgb(200, _ArrowsBackColor));
                    c = new SolidBrush(_ArrowsBackColor);
                    p = new Pen(c, (float)1);

                    gr.FillPolygon(b, curvePoints);
                    gr.DrawPolygon(p, curvePoints);

                    b.Dispose();
                    c.Dispose();
                    p.Dispose();
                    break;

                case setas_informacao.down:
                    if (SelectedRows[0].Index == (Rows.Count - 1))
                        return;

                    // With a height of 300 the down triangle has its apex at (10, 290) and its
                    // base at y 285, pointing down near the bottom edge.
                    y = Height - (2 * t);
                    curvePoints = new PointF[]{
                                         new PointF(x-t, y-t),
									     new PointF(x+t, y-t),
									     new PointF(x, y)};
                

                    b = new SolidBrush(Color.FromArgb(200, _ArrowsBackColor));
                    c = new SolidBrush(_ArrowsBackColor);
                    p = new Pen(c, (float)1);

                    gr.FillPolygon(b, curvePoints);
                    gr.DrawPolygon(p, curvePoints);

                    b.Dispose();
                    c.Dispose();
                    p.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Reduces the height below the header in 35-pixel steps until it is at most 35: 300 minus
        /// 35 gives 265, which ends at 20; a result of 0 or less returns 0.
        /// </summary>
        private int GetYValue()
        {
            int y = Height - ColumnHeadersHeight;
            if (y <= 0)
                return 0;

            while (y > 35)
                y -= 35;

            return y;
        }

        /// <summary>
        /// Reports vertical in every case and stores it in scroll_visiveis.
        /// </summary>
        protected scrolls_visible verifica_existencia_scrollbars()
        {
            scroll_visiveis = scrolls_visible.vertical; // a propriedade visible não está a funcionar bem...

            return scroll_visiveis;
        }

        /// <summary>
        /// Draws the two big navigation triangles and records their bounds as the hit areas.
        /// posicao_y is half the header, 17 for 35. For a 200 by 300 control the top triangle has
        /// its base at y 147 from x 20 to 180 and its apex at (100, 54), giving cima = (20, 54,
        /// 160, 93); the bottom one has its base at y 187 and its apex at (100, 280), giving baixo
        /// = (20, 187, 160, 93).
        /// </summary>
        protected void escreve_cursor(Graphics e)
        {
            e.SmoothingMode = SmoothingMode.HighQuality;
            int dif_linhas = 20;
            int dif_colunas = 20;
            int posicao_y = ColumnHeadersHeight/2;

            if (scroll_visiveis == scrolls_visible.ns)
                scroll_visiveis = verifica_existencia_scrollbars();

            if (cursor_visivel==false)
               return;

            //*** Desenha as setas cima e baixo
		      if ((scroll_visiveis == scrolls_visible.vertical) || (scroll_visiveis == scrolls_visible.ambas))
		      {
                //cima
                Color c = bateu_em_cima ? Color.Gray : _ArrowsBackColor;
                // Each triangle is filled grey at alpha _transparencia_setas when its edge row is
                // selected, otherwise in the arrow colour.
                PointF[] curvePoints2 = new PointF[]{
                                         new PointF(dif_colunas , Height/2-dif_linhas + posicao_y),
									     new PointF(Width-dif_colunas , Height/2-dif_linhas + posicao_y),
									     new PointF(Width/2, dif_linhas + (2 * posicao_y))};

                e.FillPolygon(new SolidBrush(Color.FromArgb(_transparencia_setas, c)), curvePoints2);           //box de cor escura
                e.DrawPolygon(new Pen(new SolidBrush(_ArrowsBackColor), (float)1), curvePoints2);           //box de cor escura

                //baixo
                c = bateu_em_baixo ? Color.Gray : _ArrowsBackColor;
                PointF[] curvePoints3 = new PointF[]{
                                         new PointF(dif_colunas , Height/2+dif_linhas + posicao_y),
									     new PointF(Width-dif_colunas , Height/2+dif_linhas + posicao_y),
									     new PointF(Width/2, Height - dif_linhas)};

                e.FillPolygon(new SolidBrush(Color.FromArgb(_transparencia_setas, c)), curvePoints3);           //box de cor escura
                e.DrawPolygon(new Pen(new SolidBrush(_ArrowsBackColor), (float)1), curvePoints3);           //box de cor escura


                // Hit areas match each triangle's bounding box, so presses inside the box but
                // beside the triangle still count.
                this.cima = new Rectangle(new Point(dif_colunas, dif_linhas + (2 * posicao_y)), new Size(Width - (2 * dif_colunas) , Height/2 - (2*dif_linhas) - posicao_y));
                this.baixo = new Rectangle(new Point(dif_colunas, Height / 2 + dif_linhas + posicao_y), new Size(Width - (2 * dif_colunas), Height / 2 - (2 * dif_linhas) - posicao_y));
		      }
        }


        #region VisualStudio
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // gridx
            // 
            this.Name = "gridx";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
