/*
 * Owner-drawn panel that paints itself as a rounded rectangle with a 12 px corner radius. The
 * panel's BackColor shows in the corners and InnerBackColor fills the shape. A border
 * BorderTickness wide is stroked in a tone Desenho.Tom derives from InnerBackColor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.Forms.NewForms.ToutchInterface
{
    /// <summary>
    /// Container drawn as a rounded frame: a border BorderTickness wide in ForeColor's darker
    /// tone, filled with InnerBackColor, on the BackColor.
    /// </summary>
    public class RoundFrame : Panel
    {
        private float _border = 2f;
        private Color _inner = Color.White;

        public RoundFrame()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public float BorderTickness { get { return _border; } set { _border = value; Invalidate(); } }
        public Color InnerBackColor { get { return _inner; } set { _inner = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // UserPaint with AllPaintingInWmPaint means no background is erased beforehand, so the
            // corners outside the path are cleared here.
            g.Clear(BackColor);
            int b = (int)System.Math.Ceiling(_border);
            // The pen is centred on the path, so insetting by half the rounded-up width keeps the
            // stroke inside the control. A 2.5 border gives b = 3 and a rectangle at 1,1 that is 4
            // px smaller than the control.
            Rectangle r = new Rectangle(b / 2, b / 2, Width - b - 1, Height - b - 1);
            using (GraphicsPath p = Desenho.Arredondado(r, 12))
            using (SolidBrush br = new SolidBrush(_inner))
            using (Pen pen = new Pen(Desenho.Tom(_inner, -0.3f), _border))
            {
                g.FillPath(br, p);
                // A zero border only fills.
                if (_border > 0)
                {
                    g.DrawPath(pen, p);
                }
            }
        }
    }
}
