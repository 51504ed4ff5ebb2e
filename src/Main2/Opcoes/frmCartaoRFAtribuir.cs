using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Applications.Hard;
using QuabeLor.Business.Cartoes;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Hardware;
using QuabeLor.Strings;
using QuabeLor.Types.Enums2;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    /// <summary>
    /// Links an RF card to the user's card: waits for a card on the terminal's readers and stores
    /// its serial on the first card of the list, which becomes active. A serial already used by
    /// another card is refused and the form keeps waiting.
    /// </summary>
    public class frmCartaoRFAtribuir : Form
    {
        private readonly CartaoList cartoes;
        private RoundFrame frame;
        private CalteviaLabel label;
        private CalteviaBotao btCancelar;

        public frmCartaoRFAtribuir(CartaoList cartoes)
        {
            this.cartoes = cartoes;
            InitializeComponent();
        }

        /// <summary>Shows the form until a card is linked or the operator cancels; true when linked.</summary>
        public static bool Run(CartaoList cartoes)
        {
            if (cartoes == null || cartoes.Count == 0) return false;
            using (frmCartaoRFAtribuir f = new frmCartaoRFAtribuir(cartoes))
            {
                // The readers are listened to only while the dialog is open.
                MioApplicationBase.Hardware.CardReaders.Connect(f.CartaoLido);
                try
                {
                    return f.ShowDialog() == DialogResult.OK;
                }
                finally
                {
                    MioApplicationBase.Hardware.CardReaders.Disconnect(f.CartaoLido);
                }
            }
        }

        /// <summary>A card read on a reader: its serial goes to the user's card.</summary>
        internal void CartaoLido(Periferico leitor, Card card)
        {
            if (card == null || !card.HasSerial) return;
            Cartao c = cartoes[0];
            Cartao existente = Cartao.GetBySerial(cartoes.Database, card.Serial);
            if (existente != null && existente.ID != c.ID)
            {
                label.Text = "Este cartão já está atribuído a outro utilizador.";
                return;
            }
            c.Serial = card.Serial;
            c.Estado = CartaoEstados.Activo;
            if (!c.Update())
            {
                label.Text = c.ErrorMsg();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.frame = new RoundFrame();
            this.label = new CalteviaLabel();
            this.btCancelar = new CalteviaBotao();
            this.frame.SuspendLayout();
            this.SuspendLayout();

            this.frame.BorderTickness = 4F;
            this.frame.Dock = DockStyle.Fill;
            this.frame.Controls.Add(this.label);
            this.frame.Controls.Add(this.btCancelar);

            this.label.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular);
            this.label.Location = new Point(18, 30);
            this.label.Size = new Size(580, 80);
            this.label.Text = CalteviaResources.Aproxime_o_cartao_do_leitor_2;
            this.label.TextAlign = ContentAlignment.MiddleCenter;

            this.btCancelar.DialogResult = DialogResult.Cancel;
            this.btCancelar.Location = new Point(620, 35);
            this.btCancelar.Size = new Size(75, 75);
            this.btCancelar.Text = MioResources.Cancel;

            this.ClientSize = new Size(720, 145);
            this.Controls.Add(this.frame);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = this.btCancelar;
            this.frame.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
