/*
 * Shared key factory and closer for the touch keypads. Nova builds a bold 16 pt MioBotao at the
 * given bounds, wires the click handler, adds it to the parent and returns it, so callers can keep
 * keys they later hide or reuse. Fechar ends the hosting form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.Forms.NewForms.ToutchInterface
{
    /// <summary>Key buttons of the keypads.</summary>
    internal static class Teclas
    {
        public static MioBotao Nova(Control pai, string texto, Rectangle r, EventHandler clique, MioBotao.Tipos tipo = MioBotao.Tipos.Normal)
        {
            MioBotao b = new MioBotao();
            b.Text = texto;
            b.IsTranslated = true;
            b.Tipo = tipo;
            b.Bounds = r;
            b.Font = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold);
            b.Click += clique;
            pai.Controls.Add(b);
            return b;
        }

        /// <summary>Ends the dialog that holds <paramref name="c"/> with <paramref name="r"/>.</summary>
        public static void Fechar(Control c, DialogResult r)
        {
            Form f = c.FindForm();
            // Only a form shown modally is closed; in a non-modal host the OK and X keys do
            // nothing.
            if (f != null && f.Modal)
            {
                f.DialogResult = r;
            }
        }
    }
}
