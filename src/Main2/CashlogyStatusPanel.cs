using QuabeLor.Forms.Containers;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// Quadrado no canto do ecrã principal com o estado do Cashlogy: verde ligado e iniciado,
    /// amarelo ligado mas não iniciado, vermelho desligado.
    /// </summary>
    public class CashlogyStatusPanel : MioPanel
    {
        private readonly Label lEstado = new Label();

        public CashlogyStatusPanel()
        {
            Size = new Size(120, 28);
            lEstado.Dock = DockStyle.Fill;
            lEstado.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lEstado);
            StatusUpdate(false, false);
            RefreshPanel();
        }

        public bool Ligado { get; private set; }

        public bool Iniciado { get; private set; }

        /// <summary>Guarda o último estado lido do cliente Cashlogy.</summary>
        public void StatusUpdate(bool ligado, bool iniciado)
        {
            Ligado = ligado;
            Iniciado = iniciado;
        }

        /// <summary>Mostra o estado guardado.</summary>
        public void RefreshPanel()
        {
            if (!Ligado)
            {
                BackColor = Color.Red;
                lEstado.Text = "Cashlogy: desligado";
            }
            else if (!Iniciado)
            {
                BackColor = Color.Yellow;
                lEstado.Text = "Cashlogy: a iniciar";
            }
            else
            {
                BackColor = Color.LightGreen;
                lEstado.Text = "Cashlogy: OK";
            }
        }
    }
}
