using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.Forms.Containers
{
    /// <summary>
    /// Double-buffered panel; drawBorderLine draws a line round its edge and Titulo, when set, is
    /// written at the top left.
    /// </summary>
    public class MioPanel : Panel
    {
        private bool _drawBorderLine;

        public MioPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public bool drawBorderLine { get { return _drawBorderLine; } set { _drawBorderLine = value; Invalidate(); } }

        private string _titulo = "";

        public string Titulo { get { return _titulo; } set { _titulo = value ?? ""; Invalidate(); } }

        /// <summary>Height taken by the title (0 without one).</summary>
        public int AlturaTitulo { get { return _titulo.Length > 0 ? Font.Height + 12 : 0; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_titulo.Length > 0)
            {
                using (Font f = new Font(Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(e.Graphics, _titulo, f, new Point(6, 6), ForeColor);
                }
            }
            if (_drawBorderLine)
            {
                using (Pen p = new Pen(Color.FromArgb(160, 160, 160)))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }

    /// <summary>Second name of MioPanel.</summary>
    public class CalteviaPanel : MioPanel { }

    /// <summary>Double-buffered table layout panel.</summary>
    public class MioTableLayoutPanel : TableLayoutPanel
    {
        public MioTableLayoutPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }

    /// <summary>Second name of MioTableLayoutPanel.</summary>
    public class CalteviaTableLayoutPanel : MioTableLayoutPanel { }
}
