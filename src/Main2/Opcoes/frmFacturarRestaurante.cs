/*
 * Shows a full-screen modal menu for closing an account and returns the mode the user picks. Each
 * of the four buttons stores its mode in _ModoEscolhido and closes the form, and Run then reads
 * that field after ShowDialog returns. A SizeChanged handler spreads the buttons across four equal
 * columns and centres them vertically.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public partial class frmFacturarRestaurante : Form
    {
        /// <summary>
        /// Run returns Facturar if the form closes without any button click.
        /// </summary>
        private ModosFactura _ModoEscolhido = ModosFactura.Facturar;

        public frmFacturarRestaurante()
        {
            InitializeComponent();
          


           


            // Subscribed before ClientSize is set below, so that resize can trigger the layout.
            SizeChanged += ucEscolherModoCarregamento_SizeChanged;
            btConsulta.Image = Properties.Resources.Consulta;
            btFacturar.Image = QuabeLor.Resources.Properties.Resources.CC_2;
            btCancelar.Image = Properties.Resources.cancel;
            btSenha.Image = Properties.Resources.senhaPNG;
            Top = 10;
            Left = 10;
            // The form is 20 pixels larger than the desktop panel in each dimension and sits at
            // offset 10,10.
            ClientSize = new Size(frmMain.PanelDesktop.Width + 20, frmMain.PanelDesktop.Height + 20);
            Content.InnerBackColor = frmMain.fmain.BackColor;
            roundFrame1.InnerBackColor = frmMain.fmain.BackColor;
            BackColor = frmMain.fmain.BackColor;
            calteviaLabel1.BackColor = frmMain.fmain.BackColor;
            calteviaLabel1.Text = QuabeLor.Strings.CalteviaResources.FecharAConta;
            btFacturar.Text = QuabeLor.Strings.CalteviaResources.Facturar;
            btConsulta.Text = QuabeLor.Strings.CalteviaResources.Consulta;
            btCancelar.Text = QuabeLor.Strings.CalteviaResources.Cancel;
            btSenha.Text = QuabeLor.Strings.CalteviaResources.Senha;
           
           
        }


        void ucEscolherModoCarregamento_SizeChanged(object sender, EventArgs e)
        {
            // Example: Content height 497 gives 248.5 - 96, so Top is 152.
            btFacturar.Top = (int)((Content.Height / 2f) - (btFacturar.Height / 2));
            btConsulta.Top = btFacturar.Top;
            btCancelar.Top = btFacturar.Top;
            btSenha.Top = btFacturar.Top;
            // The width is split into four columns, and every button is centred in its column
            // using btFacturar's width, which assumes all buttons are the same size. Example:
            // Width 876 gives partes 209 and an offset of 10, so the buttons sit at 10, 219, 428
            // and 637.
            int partes = (int)(Width / 4f) - 10;
            btFacturar.Left = (partes - btFacturar.Width) / 2;
            btConsulta.Left = ((partes - btFacturar.Width) / 2) + partes;
            btSenha.Left = ((partes - btFacturar.Width) / 2) + (2 * partes);
            btCancelar.Left = ((partes - btFacturar.Width) / 2) + (3 * partes);
        }

        public static ModosFactura Run()
        {
            frmFacturarRestaurante UC = new frmFacturarRestaurante();
            // Blocks until a click handler calls Close.
            UC.ShowDialog();

           
            return UC._ModoEscolhido;

        }

        private void btFacturar_Click(object sender, EventArgs e)
        {
            _ModoEscolhido = ModosFactura.Facturar;
            Close();
        }

        private void btConsulta_Click(object sender, EventArgs e)
        {
            _ModoEscolhido = ModosFactura.Consulta;
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            _ModoEscolhido = ModosFactura.Cancelar;
            Close();
        }

        /// <summary>
        /// Closing here returns control to Run.
        /// </summary>
        private void btSenha_Click(object sender, EventArgs e)
        {
            _ModoEscolhido = ModosFactura.Senhas;
            Close();
        }

    }
}
