/*
 * Owner-drawn card whose plain auto-properties are read only at paint time, so after changing them
 * the caller calls RefreshPanel, or ResizePanel after a resize, to redraw. Zonas turns the photo
 * size and posicao_detalhe into the photo and details rectangles. OnPaint draws, in order, the
 * details box, the photo with its frame and corner icon, and the name band. ResizePanel only
 * shrinks tamanho_foto to fit, never enlarges it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.Forms.SIGE3
{
    /// <summary>
    /// Customer card: the photo (imagem, tamanho_foto), the name (texto) on or under it, and a
    /// details box (texto_detalhes, one item a line) in a gradient of cor_fundo_detalhe_1 to _2,
    /// placed by posicao_detalhe; icone_imagem goes at the photo's corner.
    /// </summary>
    public class fotografia : Panel
    {
        /// <summary>Where the details box goes.</summary>
        public enum posicao_detalhes { extremo_esquerdo, Detalhes_SE, Navigate }
        /// <summary>Where the name goes: over the bottom of the photo, or below it.</summary>
        public enum posicoes_texto { centro, Centro = centro, Below }

        public fotografia()
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing, background included, to
            // OnPaint.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            tamanho_foto = new SizeF(90, 110);
            opacidade = 100;
            mostra_detalhes = true;
            cor_fundo_detalhe_1 = Color.FromArgb(175, 188, 208);
            cor_fundo_detalhe_2 = Color.FromArgb(85, 115, 145);
            cor_fundo_texto = Color.White;
            cor_texto_detalhes = Color.Black;
        }

        public Image imagem { get; set; }
        public Image icone_imagem { get; set; }
        public string texto { get; set; }
        public string texto_detalhes { get; set; }
        public bool mostra_detalhes { get; set; }
        /// <summary>Opacity of the details box, 0 to 100.</summary>
        public int opacidade { get; set; }
        public posicao_detalhes posicao_detalhe { get; set; }
        public posicoes_texto posicao_texto { get; set; }
        public SizeF tamanho_foto { get; set; }
        public Color cor_fundo_detalhe_1 { get; set; }
        public Color cor_fundo_detalhe_2 { get; set; }
        public Color cor_fundo_texto { get; set; }
        /// <summary>
        /// Left as Color.Empty by default, in which case the name is drawn in ForeColor.
        /// </summary>
        public Color cor_texto { get; set; }
        public Color cor_texto_detalhes { get; set; }
        /// <summary>The customer shown (kept for the owner).</summary>
        public object utilizador { get; set; }

        /// <summary>Draws again with the current values.</summary>
        public void RefreshPanel()
        {
            Invalidate();
        }

        /// <summary>Keeps the photo inside the panel after a size change.</summary>
        public void ResizePanel()
        {
            // The factor is capped at 1 and divides by at least 1. An 80x200 panel with a 90x110
            // photo gives min(72/90, 192/110) = 0.8, so the photo becomes 72x88. A panel 8 px or
            // smaller gives f <= 0 and leaves the size alone, and a larger panel never grows the
            // photo back.
            float f = System.Math.Min(1f, System.Math.Min((Width - 8) / System.Math.Max(1f, tamanho_foto.Width), (Height - 8) / System.Math.Max(1f, tamanho_foto.Height)));
            if (f > 0 && f < 1)
            {
                tamanho_foto = new SizeF(tamanho_foto.Width * f, tamanho_foto.Height * f);
            }
            Invalidate();
        }

        /// <summary>Rectangles of the photo and of the details for posicao_detalhe.</summary>
        private void Zonas(out Rectangle foto, out Rectangle detalhes)
        {
            Size t = Size.Round(tamanho_foto);
            // With the name below the photo, a band one font height plus 6 px is reserved under
            // it.
            int abaixo = posicao_texto == posicoes_texto.Below ? Font.Height + 6 : 0;
            switch (posicao_detalhe)
            {
                // Photo centred at the top, details under the photo and name band. A 200x300
                // panel, 90x110 photo and 13 px font with the name below put the photo at 55,4 and
                // details at 4,137 sized 192x159.
                case posicao_detalhes.Navigate:
                    foto = new Rectangle((Width - t.Width) / 2, 4, t.Width, t.Height);
                    detalhes = new Rectangle(4, foto.Bottom + abaixo + 4, Width - 8, Height - foto.Bottom - abaixo - 8);
                    break;
                // Photo flush with the top and its height cut to fit the panel; details to its
                // right over the full height.
                case posicao_detalhes.Detalhes_SE:
                    foto = new Rectangle(4, 0, t.Width, System.Math.Min(t.Height, Height - 1));
                    detalhes = new Rectangle(foto.Right + 6, 0, Width - foto.Right - 10, Height);
                    break;
                // extremo_esquerdo, the default value: photo at 4,4 and details to its right with
                // 4 px margins.
                default:
                    foto = new Rectangle(4, 4, t.Width, t.Height);
                    detalhes = new Rectangle(foto.Right + 6, 4, Width - foto.Right - 10, Height - 8);
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackColor);
            Rectangle foto, det;
            Zonas(out foto, out det);
            // A panel too narrow or short for the details rectangle skips the box and its text.
            if (mostra_detalhes && det.Width > 0 && det.Height > 0)
            {
                // opacidade is clamped to 0..100 and scaled to an alpha byte: 60 gives 153 and 150
                // gives 255.
                int a = System.Math.Max(0, System.Math.Min(100, opacidade)) * 255 / 100;
                using (LinearGradientBrush b = new LinearGradientBrush(det, Color.FromArgb(a, cor_fundo_detalhe_1), Color.FromArgb(a, cor_fundo_detalhe_2), LinearGradientMode.Vertical))
                using (GraphicsPath p = Desenho.Arredondado(det, 8))
                {
                    g.FillPath(b, p);
                }
                // Each '|' in texto_detalhes starts a new line; text wraps inside a 6 px inset.
                TextRenderer.DrawText(g, (texto_detalhes ?? "").Replace("|", "\r\n"), Font, Rectangle.Inflate(det, -6, -6), cor_texto_detalhes,
                    TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
            }
            using (SolidBrush b = new SolidBrush(cor_fundo_texto))
            {
                // The photo area is filled first, so a missing or transparent image shows
                // cor_fundo_texto.
                g.FillRectangle(b, foto);
            }
            if (imagem != null)
            {
                // The image is stretched to the photo rectangle without keeping its proportions.
                g.DrawImage(imagem, foto);
            }
            g.DrawRectangle(Pens.Gray, foto);
            if (icone_imagem != null)
            {
                // The icon is a 20x20 square inset 4 px from the photo's bottom-right corner.
                g.DrawImage(icone_imagem, new Rectangle(foto.Right - 24, foto.Bottom - 24, 20, 20));
            }
            if (!string.IsNullOrEmpty(texto))
            {
                Color c = cor_texto == Color.Empty ? ForeColor : cor_texto;
                // Below puts a band 20 px wider on each side under the photo; otherwise the band
                // sits over the photo's bottom edge.
                Rectangle rt = posicao_texto == posicoes_texto.Below
                    ? new Rectangle(foto.X - 20, foto.Bottom + 2, foto.Width + 40, Font.Height + 4)
                    : new Rectangle(foto.X, foto.Bottom - Font.Height - 6, foto.Width, Font.Height + 4);
                if (posicao_texto != posicoes_texto.Below)
                {
                    // Over the photo the band is a semi-transparent fill of cor_fundo_texto, so
                    // the name stays readable.
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(160, cor_fundo_texto)))
                    {
                        g.FillRectangle(b, rt);
                    }
                }
                // A name longer than the band ends in an ellipsis.
                TextRenderer.DrawText(g, texto, Font, rt, c, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
