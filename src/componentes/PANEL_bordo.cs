/*
 * Panel that paints its own rounded frame: a filled body, an optional inner ring in a second
 * colour and an outer ring, plus, when a header title is set, a 70-pixel rounded band at the top
 * holding that title. OnPaint runs the base painting, then the body frame, then the header, so
 * each later layer covers the one before. Colours, border width and the ring switch are plain
 * fields read on each paint; only HeaderTitle requests a repaint when changed, so the others show
 * on the next repaint.
 */
using System;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.componentes
{
    public class PANEL_bordo : QuabeLor.Forms.Containers.MioPanel
    {
        private bool _border2_visible;
        private System.Drawing.Color _cor_border;
                private System.Drawing.Color _cor_inside;
        private System.Drawing.Color _cor_border_2;
        /// <summary>
        /// Container released in Dispose; InitializeComponent only creates it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private int _borderWidth;
        /// <summary>
        /// Starts as an empty string; an empty title skips all header drawing.
        /// </summary>
        private string _headerTitle;

        public bool Border2_Visible
        {
            get { return _border2_visible; }
            set { _border2_visible = value; }
        }
        public System.Drawing.Color Cor_border_2
        {
            get { return _cor_border_2; }
            set { _cor_border_2 = value; }
        }
        public System.Drawing.Color Cor_inside
        {
            get { return _cor_inside; }
            set { _cor_inside = value; }
        }
        public int BorderWidth
        {
            get { return _borderWidth; }
            set { _borderWidth = value; }
        }

        public System.Drawing.Color Cor_border
        {
            get { return _cor_border; }
            set { _cor_border = value; }
        }

        public string HeaderTitle { 
            get 
            {
                return _headerTitle;
            }
            set
            {
                _headerTitle = value;
                // Forces a repaint so the new title appears at once.
                Invalidate();
            }
        }

        public PANEL_bordo()
        {
            InitializeComponent();
            // Defaults are set after InitializeComponent: dark grey body and outer ring, green
            // inner ring and title text, 6-pixel borders, no title.
            inicializar();
        }

        private void inicializar()
        {
            _cor_border = System.Drawing.Color.FromArgb(33, 33, 33);
            _cor_inside = System.Drawing.Color.FromArgb(33, 33, 33);
            _cor_border_2 = System.Drawing.Color.FromArgb(64,128,0);
            _border2_visible = true;
            _borderWidth = 6;
            _headerTitle = "";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            pinta_bordo(e.Graphics);
            DrawHeaderTitle(e.Graphics);
        }

        private void DrawHeaderTitle(System.Drawing.Graphics gr)
        {
            // Created on every paint and disposed at the end of the method.
            System.Drawing.Font fontF = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The band spans the width inset by 3 pixels per side and is always 70 pixels high,
            // whatever the panel's height.
            System.Drawing.Rectangle rec = new System.Drawing.Rectangle(new System.Drawing.Point(3, 3), new System.Drawing.Size(this.Width - 6, 70));
            System.Drawing.Extended.ExtendedGraphics ext = new System.Drawing.Extended.ExtendedGraphics(gr);

            if (_headerTitle.Length > 0)
            {
                using (System.Drawing.SolidBrush fillBrush = new System.Drawing.SolidBrush(_cor_border))
                {
                    ext.FillRoundRectangle(fillBrush, rec.X, rec.Y, rec.Width, rec.Height, 15);
                }

                if (_border2_visible)
                {
                    using (System.Drawing.SolidBrush brush2 = new System.Drawing.SolidBrush(_cor_border_2))
                    using (System.Drawing.Pen pen2 = new System.Drawing.Pen(brush2, _borderWidth))
                    {
                        // Inner ring sits borderWidth - 1 pixels inside the band: with width 6 and
                        // a 200-pixel panel the band runs from x 3 to 197 and the ring from x 8 to
                        // 192, radius 8.
                        ext.DrawRoundRectangle(pen2, (rec.X + _borderWidth) - 1, (rec.Y + _borderWidth) - 1, (rec.Width - 2 * _borderWidth) + 2, (rec.Height - 2 * _borderWidth) + 2, 8);
                    }
                }

                using (System.Drawing.SolidBrush brush1 = new System.Drawing.SolidBrush(_cor_border))
                using (System.Drawing.Pen pen1 = new System.Drawing.Pen(brush1, _borderWidth))
                {
                    // Drawn after the inner ring so the outer stroke lies on top where the two
                    // meet.
                    ext.DrawRoundRectangle(pen1, rec.X, rec.Y, rec.Width, rec.Height, 15);
                }

                using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(_cor_border_2))
                {
                    // Title is drawn last, at a fixed point 10 pixels from the top-left, in the
                    // inner-ring colour.
                    gr.DrawString(_headerTitle, fontF, 
                        textBrush,
                        new System.Drawing.PointF(10,10));              
                }
            }
            fontF.Dispose();
        }

        private void pinta_bordo(System.Drawing.Graphics gr)
        {
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The client area inset by 3 pixels per side, so a 6-pixel pen centred on this edge
            // covers x 0 to 6 and reaches the panel's border.
            System.Drawing.Rectangle rec = new System.Drawing.Rectangle(new System.Drawing.Point(3, 3), new System.Drawing.Size(this.Width - 6, this.Height - 6));
            System.Drawing.Extended.ExtendedGraphics ext = new System.Drawing.Extended.ExtendedGraphics(gr);

            using (System.Drawing.SolidBrush insideBrush = new System.Drawing.SolidBrush(_cor_inside))
            {
                ext.FillRoundRectangle(insideBrush, rec.X, rec.Y, rec.Width, rec.Height, 15);
            }

            if (_border2_visible)
            {
                using (System.Drawing.SolidBrush brush2 = new System.Drawing.SolidBrush(_cor_border_2))
                using (System.Drawing.Pen pen2 = new System.Drawing.Pen(brush2, _borderWidth))
                {
                    // Same geometry as the header's inner ring: with a 6-pixel border it is inset
                    // 5 pixels from the body edge and both sizes shrink by 10.
                    ext.DrawRoundRectangle(pen2, (rec.X + _borderWidth) - 1, (rec.Y + _borderWidth) - 1, (rec.Width - 2 * _borderWidth) + 2, (rec.Height - 2 * _borderWidth) + 2, 8);
                }
            }
            
            using (System.Drawing.SolidBrush brush1 = new System.Drawing.SolidBrush(_cor_border))
            using (System.Drawing.Pen pen1 = new System.Drawing.Pen(brush1, _borderWidth))
            {
                // Outer ring at radius 15 matches the fill's corners and is painted over the inner
                // ring's outer edge.
                ext.DrawRoundRectangle(pen1, rec.X, rec.Y, rec.Width, rec.Height, 15);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
