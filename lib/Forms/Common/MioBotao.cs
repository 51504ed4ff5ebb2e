using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuabeLor.Multilanguage;

namespace QuabeLor.Forms.Common
{
    /// <summary>
    /// Touch button drawn by itself: Formato chooses the layout (text, icon, icon beside or above
    /// the text) and the corners, Tipo the colour. It stays inert while Enabled2 is false or, unless
    /// CheckPermission is turned off, while the operator lacks the permission named by CommandKey.
    /// </summary>
    public class MioBotao : Button
    {
        /// <summary>Layouts; several names of one layout are aliases.</summary>
        public enum Formatos
        {
            Normal, Quadrado, Square = Quadrado, H1x1 = Quadrado, bt50 = Quadrado, Formato3 = Quadrado,
            Touch, blue100, Small, Arredondado, Redondo = Arredondado,
            Horizontal, ICONLEFT = Horizontal, ImagemEsquerda = Horizontal, Text_And_Icon = Horizontal,
            TextoImagem = Horizontal, Imagem_Texto = Horizontal,
            Vertical, IconTop = Vertical, ImagemTopo = Vertical, ImagemEmCima = Vertical, ImagemComTexto = Vertical, Imagem = Vertical,
            Icone, Icon = Icone, IconeCentrado = Icone, SoIcone = Icone,
            Texto, SemImagem = Texto, Simple = Texto, Linha, SemImagemNemTexto
        }

        /// <summary>Colour schemes; several names of one scheme are aliases.</summary>
        public enum Tipos
        {
            Normal, Button = Normal, media,
            Ok, Confirmar = Ok, Positivo = Ok,
            Cancelar, Cancel = Cancelar, Negativo = Cancelar, Sair = Cancelar,
            Cinzento, Informação, Outline, Painel, Imagem, Write
        }

        /// <summary>
        /// Permission check for CommandKey (set once by the program's security layer); while it is
        /// null every command is allowed.
        /// </summary>
        public static Func<string, bool> VerificaPermissao;

        private Formatos _formato = Formatos.Normal;
        private Tipos _tipo = Tipos.Normal;
        private Icon _icone;
        private bool _enabled2 = true;
        private bool _pressed;
        private string _preco = "", _preco2 = "", _mensagem = "";
        private Image _imagemErro;

        public MioBotao()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            iconeSize = 32;
            CommandKey = "";
            ShortcutText = "";
            DisableColor = Color.Gainsboro;
            DescricaoColor = Color.Empty;
            PrecoColor = Color.Empty;
        }

        public Formatos Formato { get { return _formato; } set { _formato = value; Invalidate(); } }
        public Tipos Tipo { get { return _tipo; } set { _tipo = value; Invalidate(); } }
        public Icon Icone { get { return _icone; } set { _icone = value; Invalidate(); } }
        /// <summary>Side in pixels of the drawn icon.</summary>
        public int iconeSize { get; set; }
        /// <summary>Security name of the command this button runs.</summary>
        public string CommandKey { get; set; }
        public long CommandID { get; set; }
        public string IconKey { get; set; }
        /// <summary>Name of the button's role ("Ok", "Cancel": it becomes the form's accept/cancel button).</summary>
        public string Hash { get; set; }
        public string ShortcutText { get; set; }
        public bool ShowShortcut { get; set; }
        /// <summary>Drawn with a thick border, and the form's accept button.</summary>
        public bool DefaultButton { get; set; }
        /// <summary>On unless turned off: a button given a CommandKey asks for its permission.</summary>
        public bool CheckPermission { get; set; } = true;
        /// <summary>Disabled while its Click handlers run, so a second touch is not taken.</summary>
        public bool AutoDisable { get; set; }
        public bool IsTranslated { get; set; }
        public bool OnlyText { get; set; }
        public Color DescricaoColor { get; set; }
        public Color DisableColor { get; set; }
        public Color PrecoColor { get; set; }

        /// <summary>Second enable switch: while false the button is drawn disabled and ignores clicks.</summary>
        public bool Enabled2 { get { return _enabled2; } set { _enabled2 = value; Invalidate(); } }
        /// <summary>Price line drawn at the bottom left.</summary>
        public string Preco { get { return _preco; } set { _preco = value ?? ""; Invalidate(); } }
        /// <summary>Second price line drawn at the bottom right.</summary>
        public string Preco2 { get { return _preco2; } set { _preco2 = value ?? ""; Invalidate(); } }
        /// <summary>Message drawn in red over the text (why the button can't be used).</summary>
        public string Mensagem { get { return _mensagem; } set { _mensagem = value ?? ""; Invalidate(); } }
        /// <summary>Small image drawn at the top right corner (sold out, locked ...).</summary>
        public Image Imagem_erro { get { return _imagemErro; } set { _imagemErro = value; Invalidate(); } }

        /// <summary>True when the button takes clicks: Enabled, Enabled2 and the permission.</summary>
        public bool Activo
        {
            get { return Enabled && _enabled2 && Permitido; }
        }

        private bool Permitido
        {
            get { return !CheckPermission || string.IsNullOrEmpty(CommandKey) || VerificaPermissao == null || VerificaPermissao(CommandKey); }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!Activo)
            {
                return;
            }
            if (!AutoDisable)
            {
                base.OnClick(e);
                return;
            }
            Enabled = false;
            try
            {
                base.OnClick(e);
            }
            finally
            {
                Enabled = true;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Form f = FindForm();
            if (f != null && (DefaultButton || Hash == "Ok") && f.AcceptButton == null)
            {
                f.AcceptButton = this;
            }
            if (f != null && Hash == "Cancel" && f.CancelButton == null)
            {
                f.CancelButton = this;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>The first opaque background behind the button (a transparent parent shows its own parent's).</summary>
        private Color CorDoPai()
        {
            Control c = Parent;
            while (c != null && c.BackColor.A < 255)
            {
                c = c.Parent;
            }
            return c != null ? c.BackColor : SystemColors.Control;
        }

        /// <summary>Face colour of the Tipo (the BackColor for Normal).</summary>
        protected virtual Color CorFundo()
        {
            switch (_tipo)
            {
                case Tipos.Ok: return Color.FromArgb(60, 150, 60);
                case Tipos.Cancelar: return Color.FromArgb(190, 50, 50);
                case Tipos.Cinzento: return Color.FromArgb(150, 150, 150);
                case Tipos.Informação: return Color.FromArgb(40, 110, 190);
                case Tipos.Write: return Color.White;
                case Tipos.Outline:
                case Tipos.Imagem: return Color.Transparent;
            }
            if (_formato == Formatos.blue100)
            {
                return Color.FromArgb(30, 90, 170);
            }
            return BackColor == SystemColors.Control ? Color.FromArgb(235, 235, 235) : BackColor;
        }

        private int Raio()
        {
            switch (_formato)
            {
                case Formatos.Quadrado:
                case Formatos.Linha:
                    return 0;
                case Formatos.Arredondado:
                    return Math.Min(Width, Height) / 2;
                case Formatos.Touch:
                case Formatos.blue100:
                    return 12;
            }
            return 6;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(CorDoPai());
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            Color fundo = Activo ? CorFundo() : DisableColor;
            if (_pressed)
            {
                fundo = Desenho.Tom(fundo, -0.2f);
            }
            using (GraphicsPath path = Desenho.Arredondado(r, Raio()))
            {
                if (_formato == Formatos.Linha)
                {
                    using (Pen p = new Pen(ForeColor, 2))
                    {
                        g.DrawLine(p, 0, Height - 2, Width, Height - 2);
                    }
                }
                else
                {
                    if (fundo.A > 0)
                    {
                        using (SolidBrush b = new SolidBrush(fundo))
                        {
                            g.FillPath(b, path);
                        }
                    }
                    if (BackgroundImage != null)
                    {
                        g.SetClip(path);
                        g.DrawImage(BackgroundImage, r);
                        g.ResetClip();
                    }
                    using (Pen p = new Pen(Desenho.Tom(fundo.A > 0 ? fundo : ForeColor, -0.35f), DefaultButton || Focused ? 3 : 1))
                    {
                        g.DrawPath(p, path);
                    }
                }
            }
            DesenharConteudo(g, Activo);
        }

        /// <summary>Icon, text, prices, message and corner marks, laid out by Formato.</summary>
        protected virtual void DesenharConteudo(Graphics g, bool activo)
        {
            Color corTexto = !activo ? SystemColors.GrayText
                : (DescricaoColor != Color.Empty ? DescricaoColor : (_tipo == Tipos.Normal || _tipo == Tipos.media || _tipo == Tipos.Write || _tipo == Tipos.Outline ? ForeColor : Desenho.Contraste(CorFundo())));
            Image img = Image ?? (_icone != null ? _icone.ToBitmap() : null);
            bool comImagem = img != null && !OnlyText && _formato != Formatos.Texto && _formato != Formatos.Linha && _formato != Formatos.SemImagemNemTexto;
            bool comTexto = _formato != Formatos.Icone && _formato != Formatos.SemImagemNemTexto && !string.IsNullOrEmpty(Text);
            int lado = Math.Min(iconeSize > 0 ? iconeSize : 32, Math.Min(Width, Height) - 8);
            int rodape = Preco.Length + Preco2.Length > 0 ? Font.Height + 2 : 0;
            Rectangle area = new Rectangle(4, 4, Width - 8, Height - 8 - rodape);
            Rectangle texto = area;
            if (comImagem)
            {
                Rectangle ri;
                bool topo = _formato == Formatos.Vertical || _formato == Formatos.Quadrado || _formato == Formatos.Touch || _formato == Formatos.blue100;
                if (!comTexto)
                {
                    ri = new Rectangle(area.X + (area.Width - lado) / 2, area.Y + (area.Height - lado) / 2, lado, lado);
                }
                else if (topo)
                {
                    ri = new Rectangle(area.X + (area.Width - lado) / 2, area.Y + 2, lado, lado);
                    texto = new Rectangle(area.X, ri.Bottom + 2, area.Width, area.Bottom - ri.Bottom - 2);
                }
                else
                {
                    ri = new Rectangle(area.X + 4, area.Y + (area.Height - lado) / 2, lado, lado);
                    texto = new Rectangle(ri.Right + 4, area.Y, area.Right - ri.Right - 4, area.Height);
                }
                g.DrawImage(img, ri);
            }
            if (comTexto)
            {
                Font f = _formato == Formatos.Small ? new Font(Font.FontFamily, Math.Max(6f, Font.Size - 2)) : Font;
                TextRenderer.DrawText(g, IsTranslated ? Text : Translator.Translate(Text), f, texto, corTexto,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
            if (rodape > 0)
            {
                Color cp = PrecoColor != Color.Empty ? PrecoColor : corTexto;
                Rectangle rp = new Rectangle(4, Height - rodape - 4, Width - 8, rodape);
                TextRenderer.DrawText(g, Preco, Font, rp, cp, TextFormatFlags.Left | TextFormatFlags.Bottom);
                TextRenderer.DrawText(g, Preco2, Font, rp, cp, TextFormatFlags.Right | TextFormatFlags.Bottom);
            }
            if (Mensagem.Length > 0)
            {
                TextRenderer.DrawText(g, Mensagem, Font, new Rectangle(2, 2, Width - 4, Font.Height), Color.Red, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            }
            if (_imagemErro != null)
            {
                int s = Math.Min(24, Height / 3);
                g.DrawImage(_imagemErro, new Rectangle(Width - s - 3, 3, s, s));
            }
            if (ShowShortcut && !string.IsNullOrEmpty(ShortcutText))
            {
                TextRenderer.DrawText(g, ShortcutText, SystemFonts.SmallCaptionFont, new Point(3, 3), corTexto);
            }
        }
    }

    /// <summary>Second name of MioBotao.</summary>
    public class CalteviaBotao : MioBotao { }
}
