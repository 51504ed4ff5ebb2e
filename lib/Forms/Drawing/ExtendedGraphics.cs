/*
 * Wraps a Graphics it does not dispose and fills or outlines rounded rectangles on it. Each
 * outline is built by Desenho.Arredondado and the path is disposed after one use.
 */
using System.Drawing.Drawing2D;

namespace System.Drawing.Extended
{
    /// <summary>Rounded rectangles drawn on a Graphics (corner radius in pixels).</summary>
    public class ExtendedGraphics
    {
        private readonly Graphics _g;

        public ExtendedGraphics(Graphics g)
        {
            _g = g;
        }

        public void FillRoundRectangle(Brush brush, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath p = Caminho(x, y, width, height, radius))
            {
                _g.FillPath(brush, p);
            }
        }

        public void DrawRoundRectangle(Pen pen, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath p = Caminho(x, y, width, height, radius))
            {
                _g.DrawPath(pen, p);
            }
        }

        private static GraphicsPath Caminho(float x, float y, float w, float h, float r)
        {
            // The casts truncate toward zero: a rectangle at 10.7,5.2 sized 99.9 by 40.5 with
            // radius 6.8 becomes 10,5,99,40 with radius 6.
            return QuabeLor.Forms.Common.Desenho.Arredondado(new Rectangle((int)x, (int)y, (int)w, (int)h), (int)r);
        }
    }
}
