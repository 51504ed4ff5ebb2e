using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms.ToutchInterface;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// Several users share one process number (a student who is also staff...): one button per
    /// user, showing its kind and name, picks the one meant.
    /// </summary>
    public class frmChooseTipoUtilizador : Form
    {
        private RoundFrame frame;
        private FlowLayoutPanel flow;

        public Utilizador UtilizadorSelected { get; private set; }

        public frmChooseTipoUtilizador(UtilizadorList lista)
        {
            frame = new RoundFrame();
            frame.BorderTickness = 3F;
            frame.Dock = DockStyle.Fill;
            flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.Padding = new Padding(6);
            frame.Controls.Add(flow);
            Controls.Add(frame);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            lista.ForEach(u => AddButton(u));
            // Two buttons of 150 with 6 of margin each side and the frame's padding.
            Size = new Size(lista.Count * 162 + 24, 186);
        }

        private void AddButton(Utilizador u)
        {
            MioBotaoPOS bot = new MioBotaoPOS();
            bot.Width = 150;
            bot.Height = 150;
            bot.Text = ((UtilizadorTipos)u.TipoAsInt).ToString() + "\r\n" + u.Nome;
            bot.ForeColor = Color.Black;
            bot.Tag = u;
            bot.Click += new EventHandler(bot_Click);
            flow.Controls.Add(bot);
        }

        void bot_Click(object sender, EventArgs e)
        {
            UtilizadorSelected = ((Control)sender).Tag as Utilizador;
            if (UtilizadorSelected != null)
                DialogResult = DialogResult.OK;
        }

        /// <summary>The user picked, or null when the choice is cancelled.</summary>
        public static Utilizador Run(UtilizadorList lista)
        {
            if (lista.Count == 1)
                return lista[0];
            using (frmChooseTipoUtilizador f = new frmChooseTipoUtilizador(lista))
                return f.ShowDialog() == DialogResult.OK ? f.UtilizadorSelected : null;
        }
    }
}
