/*
 * Draws a week timetable on a custom-painted control and reports which class block the mouse is
 * over or clicks. LoadSchedule copies the classes into _aulas and repaints. OnPaint draws the day
 * header, one line per whole hour, and a block for each class whose DiaSemana is between 1 and
 * numero_dias. Bloco turns a class into pixels, and both OnPaint and the hit test Em use it, so
 * the drawn areas and the clickable areas match. Setting the layout properties does not repaint
 * the control by itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Strings;

namespace QuabeLor.Forms.SIGE3
{
    /// <summary>The class under the mouse in a timetable.</summary>
    public class BlocoMOArguments : EventArgs
    {
        public DateTime hora_inicio { get; set; }
        public DateTime hora_fim { get; set; }
        public string Disciplina { get; set; }
    }

    /// <summary>
    /// Week timetable: numero_dias day columns (from Monday) under a header altura_cabecalho
    /// high, hours hora_inicio to hora_fim down the side, one block per class. Moving over or
    /// clicking a block raises ItemMouseOver / ItemMouseClick; ToolTipText shows at the mouse.
    /// </summary>
    public class horario : Control
    {
        public delegate void BlocoMouseOver(object sender, BlocoMOArguments e);
        public delegate void BlocoMouseClick(object sender, BlocoMOArguments e);

        public event BlocoMouseOver ItemMouseOver;
        public event BlocoMouseClick ItemMouseClick;

        /// <summary>
        /// The ToolTip is owned by the control and disposed with it.
        /// </summary>
        private readonly ToolTip _tip = new ToolTip();
        private readonly List<Horario> _aulas = new List<Horario>();
        private Horario _sobre, _seleccionado;
        private const int Margem = 50;

        public horario()
        {
            // Double buffering with user painting avoids flicker, and ResizeRedraw repaints on
            // every resize so the columns and rows follow the control's size.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            numero_dias = 5;
            altura_cabecalho = 30;
            // Blocks are placed from hora_inicio's time of day, but Horas and the hour labels use
            // the full DateTime values, so start and end should fall on the same date.
            hora_inicio = DateTime.Today.AddHours(8);
            hora_fim = DateTime.Today.AddHours(18);
            BackColor = Color.White;
        }

        public DateTime hora_inicio { get; set; }
        public DateTime hora_fim { get; set; }
        public int numero_dias { get; set; }
        public int altura_cabecalho { get; set; }
        /// <summary>The clicked block is drawn in another colour.</summary>
        public bool AlteraCorBlocoSeleccionado { get; set; }

        public string ToolTipText
        {
            get { return _tip.GetToolTip(this); }
            set { _tip.SetToolTip(this, value); }
        }

        /// <summary>Shows these classes.</summary>
        public void LoadSchedule(HorarioList lista)
        {
            // A null list leaves the timetable empty.
            _aulas.Clear();
            if (lista != null)
            {
                _aulas.AddRange(lista);
            }
            // Hover and selection point at the old objects, so both are reset.
            _seleccionado = _sobre = null;
            Invalidate();
        }

        private double Horas
        {
            // The span is kept at least 1 hour so an equal or reversed range cannot divide by zero
            // or go negative; the defaults of 8:00 to 18:00 give 10.
            get { return Math.Max(1, (hora_fim - hora_inicio).TotalHours); }
        }

        /// <summary>Rectangle of a class on the control.</summary>
        private Rectangle Bloco(Horario h)
        {
            // Example: with Width 550, Margem 50 and 5 days each column is 100 px; with Height
            // 330, header 30 and 10 hours each hour is 30 px. A class from 10:00 to 11:30 on day 2
            // gives y1 = 30 + 2*30 = 90 and y2 = 30 + 3.5*30 = 135, so the block is (152, 91, 96,
            // 43).
            float dia = (Width - Margem) / (float)Math.Max(1, numero_dias);
            float hora = (Height - altura_cabecalho) / (float)Horas;
            float y1 = altura_cabecalho + (float)(h.HoraInicio - hora_inicio.TimeOfDay).TotalHours * hora;
            float y2 = altura_cabecalho + (float)(h.HoraFim - hora_inicio.TimeOfDay).TotalHours * hora;
            return Rectangle.Round(new RectangleF(Margem + (h.DiaSemana - 1) * dia + 2, y1 + 1, dia - 4, y2 - y1 - 2));
        }

        private Horario Em(Point p)
        {
            // When blocks overlap, the first one in list order wins; null means the point is over
            // no block.
            foreach (Horario h in _aulas)
            {
                // This is the same day filter that OnPaint uses, so classes that are not drawn
                // cannot be hit.
                if (h.DiaSemana >= 1 && h.DiaSemana <= numero_dias && Bloco(h).Contains(p))
                {
                    return h;
                }
            }
            return null;
        }

        private static BlocoMOArguments Args(Horario h)
        {
            // The class's times of day are placed on today's date for the event.
            return new BlocoMOArguments { hora_inicio = DateTime.Today + h.HoraInicio, hora_fim = DateTime.Today + h.HoraFim, Disciplina = h.Disciplina };
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Horario h = Em(e.Location);
            // Handlers fire only when the pointer moves onto a different block, not on every move;
            // moving onto empty space resets _sobre without raising the event.
            if (h != _sobre)
            {
                _sobre = h;
                if (h != null && ItemMouseOver != null)
                {
                    ItemMouseOver(this, Args(h));
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Horario h = Em(e.Location);
            if (h == null)
            {
                return;
            }
            // Repainting lets the selected block take its colour when AlteraCorBlocoSeleccionado
            // is set.
            _seleccionado = h;
            Invalidate();
            if (ItemMouseClick != null)
            {
                ItemMouseClick(this, Args(h));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // Index 0 is Monday. The d < 7 bound keeps the header inside this array even when
            // numero_dias is larger.
            string[] dias = { "Segunda", "Terça", "Quarta", "Quinta", "Sexta", "Sábado", "Domingo" };
            float dia = (Width - Margem) / (float)Math.Max(1, numero_dias);
            float hora = (Height - altura_cabecalho) / (float)Horas;
            for (int d = 0; d < numero_dias && d < 7; d++)
            {
                Rectangle r = Rectangle.Round(new RectangleF(Margem + d * dia, 0, dia, altura_cabecalho));
                g.FillRectangle(Brushes.LightSteelBlue, r);
                g.DrawRectangle(Pens.Gray, r);
                TextRenderer.DrawText(g, dias[d], Font, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            // Lines fall on whole hours, including both ends, with the span cut down to whole
            // hours; 8:00 to 18:00 gives 11 lines.
            for (int h = 0; h <= (int)Horas; h++)
            {
                int y = (int)(altura_cabecalho + h * hora);
                g.DrawLine(Pens.Gainsboro, 0, y, Width, y);
                TextRenderer.DrawText(g, MioConv.TimeToStr(hora_inicio.AddHours(h), "hm"), Font, new Point(2, y + 2), Color.DimGray);
            }
            foreach (Horario a in _aulas)
            {
                if (a.DiaSemana < 1 || a.DiaSemana > numero_dias)
                {
                    continue;
                }
                Rectangle r = Bloco(a);
                // Orange marks the clicked block only while AlteraCorBlocoSeleccionado is true.
                Color c = AlteraCorBlocoSeleccionado && a == _seleccionado ? Color.Orange : Color.FromArgb(120, 160, 210);
                using (SolidBrush b = new SolidBrush(c))
                {
                    g.FillRectangle(b, r);
                }
                g.DrawRectangle(Pens.DimGray, r);
                TextRenderer.DrawText(g, a.Disciplina, Font, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _tip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
