using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuabeLor.Forms.Common
{
    /// <summary>
    /// Product button of the sale pages: the product's image fills the face behind the name, the
    /// prices go at the bottom, and a ticked or selected button gets a mark and a gold border.
    /// </summary>
    public class MioBotaoPOS : MioBotao
    {
        private bool _check, _seleccionado;

        public MioBotaoPOS()
        {
            Formato = Formatos.Quadrado;
        }

        /// <summary>Ticked (a chosen option); drawn with a tick at the top left.</summary>
        public bool Check { get { return _check; } set { _check = value; Invalidate(); } }
        /// <summary>A ticked forced option can't be unticked by its owner.</summary>
        public bool Forced { get; set; }
        /// <summary>Drawn with a gold border.</summary>
        public bool Seleccionado { get { return _seleccionado; } set { _seleccionado = value; Invalidate(); } }

        /// <summary>Dotted pattern drawn on buttons with no product.</summary>
        public static Image GetPintas()
        {
            Bitmap b = new Bitmap(64, 64);
            using (Graphics g = Graphics.FromImage(b))
            using (SolidBrush br = new SolidBrush(Color.FromArgb(60, Color.Gray)))
            {
                for (int y = 4; y < 64; y += 8)
                {
                    for (int x = (y / 8) % 2 * 4 + 2; x < 64; x += 8)
                    {
                        g.FillEllipse(br, x, y, 3, 3);
                    }
                }
            }
            return b;
        }

        protected override void DesenharConteudo(Graphics g, bool activo)
        {
            base.DesenharConteudo(g, activo);
            if (_seleccionado)
            {
                using (Pen p = new Pen(Color.Goldenrod, 4))
                {
                    g.DrawRectangle(p, 2, 2, Width - 5, Height - 5);
                }
            }
            if (_check)
            {
                Rectangle r = new Rectangle(4, 4, 22, 22);
                g.FillEllipse(Brushes.ForestGreen, r);
                using (Pen p = new Pen(Color.White, 3))
                {
                    g.DrawLines(p, new[] { new Point(9, 15), new Point(13, 20), new Point(21, 9) });
                }
            }
        }
    }

    /// <summary>Second name of MioBotaoPOS.</summary>
    public class CalteviaBotaoPOS : MioBotaoPOS { }
}
