/*
 * Collects a final customer's name, address, locality, two-part postal code and tax number (NIF)
 * on a touch screen, and exposes them as public fields for the caller. Each box's TextChanged
 * handler copies its text into the matching field and, except the second postal-code box, calls
 * CanFacturar. CanFacturar enables the OK and invoice buttons from the NIF rule in CanOK and the
 * required-field check. Clicking a box opens a modal on-screen keyboard or numpad. The search
 * button fills the fields from a stored third party or user with the same NIF.
 */
using System;
using System.Windows.Forms;

using QuabeLor.Data.Sige3;
using QuabeLor.Utils;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Strings;
using QuabeLor.Forms.Common;
using QuabeLor.Business;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Utilizadores;


namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public partial class frmVDNovoCliente : Form
    {
        /// <summary>
        /// AtribuirNomes must run after InitializeComponent because it sets controls created there
        /// and calls CanFacturar to set the first button states from the designer defaults.
        /// </summary>
        public frmVDNovoCliente()
        {
            InitializeComponent();
            AtribuirNomes();
        }


        #region properties

        /// <summary>
        /// These fields are written only by the TextChanged handlers below, so the caller reads
        /// them after the dialog closes; CAE is never assigned in this class.
        /// </summary>
        public string CAE;
        public string nome;
        public string morada;
        public string nif;
        public string CodPostal;
        public string CodPostal1;
        public string Localidade;
        /// <summary>
        /// Set to true only by the invoice button; closing with OK or Cancel leaves it unchanged.
        /// </summary>
        public bool Facturar { get; set; }

        #endregion

        private void AtribuirNomes()
        {
            CanFacturar();
            this.mioBtnOK.Text = MioResources.Confirmar;
            this.lblCodPostal.Text = MioResources.CodigoPostal + ":";
            this.lblLocalidade.Text = MioResources.Localidade + ":";
            this.lblNIF.Text = MioResources.Num_contribuinte +":";
            this.lblMorada.Text = MioResources.Morada +":";
            this.lblNome.Text = MioResources.Nome +":";
            this.Text = MioResources.Novo_cliente_final;
            this.btPesquisa.Icone = QuabeLor.Resources.Resources.GetIcon("find");

            this.btnFactura.Icone = QuabeLor.Resources.Resources.GetIcon("documento");
            this.btCancel.Icone = QuabeLor.Resources.Resources.GetIcon("Cancel");
            this.lbInfoNif.Text = MioResources.invalido;
            this.btCancel.Text = MioResources.Cancel;

            this.txtBoxNIF.KeyPress += new KeyPressEventHandler(txtBoxNIF_KeyPress);
            
        }

        /// <summary>
        /// KeyPress fires before the key changes the text, so this check sees the old text; the
        /// TextChanged handler checks again with the new value.
        /// </summary>
        private void txtBoxNIF_KeyPress(object sender, KeyPressEventArgs e)
        {
            CanFacturar();
        }

        private void txtBoxCAP_Click(object sender, EventArgs e)
        {
            // The form stays disabled while the modal keyboard is open, and the box text is
            // replaced only when the keyboard returns OK.
            this.Enabled = false;
            Keyboard n = new Keyboard((sender as TextBox).Text, true, "");
            DialogResult w = Dialog.ShowControl(n, this.BackColor);
            if (w == DialogResult.OK) (sender as TextBox).Text = n.ValorStr;

            this.Enabled = true;
        }

        private void txtBox_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            Keyboard n = new Keyboard((sender as TextBox).Text);
            DialogResult w = Dialog.ShowControl(n, this.BackColor);
            if (w == DialogResult.OK) (sender as TextBox).Text = n.ValorStr;

            this.Enabled = true;
        }

        private void txtboxNumpad_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            // The numpad receives the box itself as sender; its value is copied back only on OK.
            Numpad n = new Numpad(sender, Numpad.NumpadType.Num, "");
            DialogResult w = Dialog.ShowControl(n, this.BackColor);
            if (w == DialogResult.OK) (sender as TextBox).Text = n.ValorStr;

            this.Enabled = true;
        }

        private void txtboxNIF_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            Numpad n = new Numpad(sender, Numpad.NumpadType.Num, "");
            // Lets the numpad switch to the full keyboard through n_OnChangeClick.
            n.OnChangeClick += new Sub<object>(n_OnChangeClick);
            DialogResult w = Dialog.ShowControl(n, this.BackColor);
            if (w == DialogResult.OK) (sender as TextBox).Text = n.ValorStr;

            this.Enabled = true;
        }

        /// <summary>
        /// Opens the full keyboard for the object the numpad passes, treating it as a TextBox, and
        /// copies the result back on OK.
        /// </summary>
        void n_OnChangeClick(object sender)
        {
            Keyboard n = new Keyboard((sender as TextBox).Text);
            DialogResult w = Dialog.ShowControl(n, this.BackColor);
            if (w == DialogResult.OK) (sender as TextBox).Text = n.ValorStr;

            this.Enabled = true;
        }
        private void txtBoxNIF_TextChanged(object sender, EventArgs e)
        {
            CanFacturar();
            nif = this.txtBoxNIF.Text;
        }

        private void txtBoxMorada_TextChanged(object sender, EventArgs e)
        {
            CanFacturar();
            morada = this.txtBoxMorada.Text;
        }

        private void txtBoxNome_TextChanged(object sender, EventArgs e)
        {
            CanFacturar();
            nome = this.txtBoxNome.Text;
        }

        private void txtbLocalidade_TextChanged(object sender, EventArgs e)
        {
            CanFacturar();
            Localidade = this.txtbLocalidade.Text;
        }

        private void txtbZip_TextChanged(object sender, EventArgs e)
        {
            CanFacturar();
            CodPostal = this.txtbZip.Text;
        }

        /// <summary>
        /// The postal-code extension is not a required field, so it does not trigger CanFacturar.
        /// </summary>
        private void txtbZip1_TextChanged(object sender, EventArgs e)
        {
            CodPostal1 = this.txtbZip1.Text;
        }

        /// <summary>
        /// Handler of the invoice button: marks the dialog for invoicing and closes it with OK.
        /// </summary>
        private void mioBotao1_Click(object sender, EventArgs e)
        {
            this.Facturar = true;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Order matters here: CanOK runs first, then this field check can only disable
        /// btnFactura, so CanOK's NIF check is kept.
        /// </summary>
        public void CanFacturar()
        {
            //validar NIF
            CanOK();
            // Example: a valid NIF with an empty locality makes CanOK enable both buttons, then
            // this check disables only the invoice button, so OK stays usable. The postal-code
            // extension is not checked.
            if (!(!string.IsNullOrEmpty(this.txtbLocalidade.Text)
                && !string.IsNullOrEmpty(this.txtBoxMorada.Text)
                && !string.IsNullOrEmpty(this.txtBoxNIF.Text)
                && !string.IsNullOrEmpty(this.txtBoxNome.Text)
                && !string.IsNullOrEmpty(this.txtbZip.Text)))
                this.btnFactura.Enabled = false;
        }

        private void CanOK()
        { 
             // With the ValidaNIF parameter off, any NIF is accepted and both buttons are enabled.
             if (MioApplication.SIGE.Params.Contabilidade.ValidaNIF)
             {
                 if (!Utils.Validacao.IsValidNIF(this.txtBoxNIF.Text))
                 {
                     // Example: when IsValidNIF rejects "0" or "999999990", OK stays enabled
                     // without the warning but invoicing is blocked; for an entry such as "123",
                     // both buttons are disabled and the "invalid" label shows.
                     if (this.txtBoxNIF.Text == "0" || this.txtBoxNIF.Text == "999999990")
                     {
                         this.btnFactura.Enabled = false;
                         this.mioBtnOK.Enabled = true;
                         lbInfoNif.Visible = false;
                         
                     }
                     else
                     {
                         this.btnFactura.Enabled = false;
                         this.mioBtnOK.Enabled = false;
                         lbInfoNif.Visible = true;
                     }
                    
                 }
                 else
                 {
                     this.btnFactura.Enabled = true;
                     this.mioBtnOK.Enabled = true;
                     lbInfoNif.Visible = false;
                 }
             }
             else
             {
                 this.btnFactura.Enabled = true;
                 this.mioBtnOK.Enabled = true;
                 lbInfoNif.Visible = false;
             }
        }

        private void mioBtnOK_Click(object sender, EventArgs e)
        {            
        }

        private void btPesquisa_Click(object sender, EventArgs e)
        {
            // Third parties are searched first, and users only when no third party has this NIF.
            if (!string.IsNullOrEmpty(this.txtBoxNIF.Text))
            {
                 tblTerceiro tmp = Terceiro.GetByNIF(this.txtBoxNIF.Text);
                 if (tmp != null)
                 {
                      this.txtBoxMorada.Text = tmp.Morada;
                      this.txtBoxNome.Text= tmp.Nome;
                      this.txtbLocalidade.Text = tmp.Localidade;
                      // Each Text assignment fires its TextChanged handler, which updates the
                      // public field; this path leaves the postal-code extension untouched.
                      this.txtbZip.Text = tmp.CodigoPostal;
                 }
                 else
                 {
                     tblUtilizador u = Utilizador.GetByNIF(this.txtBoxNIF.Text);
                     if (u != null)
                     {
                         this.txtBoxMorada.Text = u.Morada;
                         this.txtBoxNome.Text = u.Nome;
                         this.txtbLocalidade.Text = u.Localidade;
                         this.txtbZip.Text = u.CodigoPostal;
                         this.txtbZip1.Text = u.CodigoPostalExtencao;
                     }
                 }
            }
             // Runs even when the NIF is empty or nothing was found, so the button states always
             // match the current boxes.
             CanFacturar();
        }

    }
}
