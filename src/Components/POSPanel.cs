/*
 * Provides POSPanel, a transparent, double-buffered panel. When drawBorderLine is set it paints a
 * filled, rounded, bordered box, and a title tab above it if Titulo is set. POSPanelTitle builds
 * on this to give a bordered header bar. The header keeps its width equal to its parent's width by
 * handling the parent's Resize event, and it holds a centred bold label inset 10 pixels on each
 * side.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.Forms.Containers;


namespace QuabeLor.SIGE3.POS.App.Components
{
    #region POSPanel

    /// <summary>
    /// POSPanel
    /// </summary>
    public class POSPanel : MioPanel
    {
        #region internal/private

        int TopMargin = 0;
        internal bool drawBorderLine;
        string titulo = "";

        internal Color BorderColor;
        internal Color BackColorIn;

        #endregion

        #region Construtores

        /// <summary>
        /// POSPanel
        /// </summary>
        public POSPanel()
            : base()
        {
            DoubleBuffered = true;
            // With ResizeRedraw off, a size change does not force a repaint of the whole surface.
            ResizeRedraw = false;

            BackColor = Color.Transparent;
            BackColorIn = Color.Gainsboro;
            DoubleBuffered = true;
            BorderColor = Color.FromArgb(180, 180, 180);
            Location = new Point(0, 0);
            // Panels start at location (0,0) with zero size. Callers must set their size or add
            // children that enlarge them.
            Width = 0;
            Height = 0;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Titulo
        /// </summary>
        public string Titulo
        {
            get { return titulo; }
            set { titulo = value; }
        }
        #endregion

        #region Paint

        /// <summary>
        /// On Paint
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (drawBorderLine)
                PaintBorder(e.Graphics);
        }

        /// <summary>
        /// Pinta uma linha na borda
        /// </summary>
        void PaintBorder(Graphics gr)
        {
            // A title pushes the box down 8 pixels to make room for the tab. This value is kept in
            // TopMargin, which PaintBorder2 also reads.
            TopMargin = titulo.Length > 0 ? 8 : 0;

            int x = 2;
            int y = 2 + TopMargin;
            int w = Width - 4;
            // The box is inset 2 pixels on each side. For a 200×100 panel with a title, x=2, y=10,
            // w=196, h=88.
            int h = Height - 4 - TopMargin;

            System.Drawing.Extended.ExtendedGraphics extGraphics = new System.Drawing.Extended.ExtendedGraphics(gr);
            extGraphics.FillRoundRectangle(new SolidBrush(BackColorIn), x, y, w, h, 7);
            extGraphics.DrawRoundRectangle(new Pen(new SolidBrush(BorderColor), 4), x, y, w, h, 7);

            if (titulo.Length > 0)
            {
                // Titulo
                Font tituloFont = new Font("Arial", 10, FontStyle.Bold);
                // A strip in the fill colour is painted behind the title text. It starts at x=10
                // and is the measured text width plus 10 wide, so the text at x=15 covers the
                // border line.
                gr.FillRectangle(new SolidBrush(BackColorIn), 10, 0, gr.MeasureString(Titulo, tituloFont).Width + 10, 15);
                gr.DrawString(Titulo, tituloFont, new SolidBrush(Color.Black), new RectangleF(15, 0, Width - 15, 15));
            }
        }

        /// <summary>
        /// Pinta uma linha na borda
        /// </summary>
        void PaintBorder2(Graphics gr)
        {
            int x = 2;
            int y = 2 + TopMargin;
            int w = Width - 4;
            int h = Height - 4 - TopMargin;
            gr.DrawRectangle(new Pen(new SolidBrush(BorderColor), 4), x, y, w, h);
        }

        #endregion
    }
    #endregion 

    /// <summary>
    /// POSPanelTitle
    /// </summary>
    internal class POSPanelTitle : POSPanel
    {
        #region private

        Control parent;
        Label labelTitle;

        #endregion

        /// <summary>
        /// POSPanelTitle
        /// </summary>
        public POSPanelTitle(Control parent, int heigth)
        {
            this.parent = parent;
            // The height is fixed here. Only the width follows the parent.
            this.Height = heigth;
            InitPanel();
        }

        /// <summary>
        /// Titulo
        /// </summary>
        public string Title
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        #region Inicia dados

        void InitPanel()
        {
            this.Location = new Point(0, 0);
            drawBorderLine = true;

            // ResizePanel runs before the label exists, so its ResizeLabel call returns early.
            // InitLabel sizes the label itself.
            ResizePanel();
            InitLabel();
            parent.Resize += new EventHandler(parent_Resize);
        }

        void parent_Resize(object sender, EventArgs e)
        {
            ResizePanel();
        }

        void ResizePanel()
        {
            if (parent == null)
                return;

            this.Width = parent.Width;
            ResizeLabel();
        }

        void InitLabel()
        {
            labelTitle = new Label();
            labelTitle.Location = new Point(10, 10);
            labelTitle.AutoSize = false;
            ResizeLabel();
            labelTitle.Font = new Font("Arial", 15.0f, FontStyle.Bold);
            labelTitle.ForeColor = Color.FromArgb(50, 50, 50);
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(labelTitle);
        }

        void ResizeLabel()
        {
            if (labelTitle == null)
                return;
            // The label fills the panel less 10 pixels on every side, matching its location at
            // (10,10).
            labelTitle.Size = new Size(Width - 20, Height - 20);
        }

        #endregion
    }

}
