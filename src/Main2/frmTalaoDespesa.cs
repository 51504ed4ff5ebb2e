/*
 * Shows a modal expense-receipt form and turns the user and entity details typed into it into a
 * multi-line text block. Run opens the form and waits for it to close. Only an OK result leads Run
 * to build the text; any other result gives an empty string. The text boxes edit their values
 * through keyboard or numpad dialogs. The search button can fill the entity name and NIF from a
 * third-party lookup. The OK button closes the form only when the required fields are filled.
 */
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch;
using QuabeLor.Strings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Properties;
namespace QuabeLor.SIGE3.POS.App.Main2
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public class frmTalaoDespesa : Form
    {
        #region Main Methods

        private IContainer components = null;
        private MioTextBox tbUtNome;
        private MioLabel lblNome;
        private MioTextBox tbUtBI;
        private MioLabel lbBI;
        private MioTextBox tbUtTipo;
        private MioLabel lbTipo;
        private MioTextBox tbEntNome;
        private MioLabel lbEntNome;
        private MioTextBox tbEntNIF;
        private MioLabel lbNif;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RoundFrame roundFrame1;
        private MioLabel mioLabel5;
        private RoundFrame Content;
        private MioBotao btOK;
        private MioBotao mioBtnCancel;
        private MioBotao btPesquisar;

        public frmTalaoDespesa()
        {
            InitializeComponent();

            // Localized resource strings replace the designer's fixed label and button texts.
            lblNome.Text = MioResources.Nome;
            lbEntNome.Text = MioResources.Nome;
            groupBox2.Text = MioResources.Utilizador;
            groupBox1.Text = MioResources.Entidade;
            lbNif.Text = MioResources.NIF;
            lbBI.Text = MioResources.Numero;
            lbTipo.Text = MioResources.Tipo;
            mioLabel5.Text = MioResources.TalaoDespesa;
            btOK.Text = MioResources.Ok;
            mioBtnCancel.Text = MioResources.Cancel;

            // Name, type and number open the full keyboard, while the NIF field opens the numeric
            // pad.
            tbUtNome.Click += tb_Click;
            tbEntNome.Click += tb_Click;
            tbUtTipo.Click += tb_Click;

            tbEntNIF.Click += txtboxNumpad_Click;
            tbUtBI.Click += tb_Click;

            btPesquisar.Text = MioResources.Pesquisa;
            btPesquisar.Icone = Resources.icon_utilizadores_pesquisa;
        }

        private void txtboxNumpad_Click(object sender, EventArgs e)
        {
            // The form is disabled while the input dialog is open and re-enabled afterwards. The
            // box text changes only on OK, so cancelling keeps the old value.
            Enabled = false;

            Numpad KeyboardForm = new Numpad(sender, Numpad.NumpadType.Numerico, "");

            DialogResult result = Dialog.ShowControl(KeyboardForm, BackColor);

            if (result == DialogResult.OK)
                (sender as TextBox).Text = KeyboardForm.ValorStr;

            Enabled = true;
        }

        private void tb_Click(object sender, EventArgs e)
        {
            Enabled = false;

            // The keyboard is seeded with the box's current text so it can be edited rather than
            // retyped.
            Keyboard KeyboardForm = new Keyboard((sender as TextBox).Text);

            DialogResult result = Dialog.ShowControl(KeyboardForm, BackColor);

            if (result == DialogResult.OK)
                (sender as TextBox).Text = KeyboardForm.ValorStr;

            Enabled = true;
        }

        public static string Run()
        {
            frmTalaoDespesa frmTalaoDespesa = new frmTalaoDespesa();

            // The Cancel button's DialogResult closes the form with Cancel, which makes Run return
            // an empty string.
            if (frmTalaoDespesa.ShowDialog() != DialogResult.OK)
                return "";

            string text = "";

            // The type box's text is the label for the number. For example, type "BI" and number
            // "123" give the line "BI: 123".
            if (!string.IsNullOrEmpty(frmTalaoDespesa.tbUtNome.Text))
                text += MioResources.Nome + ": " + frmTalaoDespesa.tbUtNome.Text + "\n"
                      + frmTalaoDespesa.tbUtTipo.Text + ": " + frmTalaoDespesa.tbUtBI.Text + "\n";

            if (!string.IsNullOrEmpty(frmTalaoDespesa.tbEntNome.Text))
                text += MioResources.Entidade + " " + MioResources.Nome + ": " + frmTalaoDespesa.tbEntNome.Text + "\n";

            // The NIF line is appended last and has no trailing newline.
            if (!string.IsNullOrEmpty(frmTalaoDespesa.tbEntNIF.Text))
                text += MioResources.Entidade + " " + MioResources.NIF + ": " + frmTalaoDespesa.tbEntNIF.Text;

            return text;
        }

        private void btPesquisar_Click(object sender, EventArgs e)
        {
            // A null result or a result that is not OK leaves both entity fields unchanged.
            UserSearchResult searchResult = frmTerceiro.Run();

            if (searchResult != null && searchResult.IsOk)
            {
                tbEntNIF.Text = ((tblTerceiro)searchResult.Terceiro).NIF;
                tbEntNome.Text = ((tblTerceiro)searchResult.Terceiro).Nome;
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // When validation fails, the form stays open and a warning is shown.
            if (ValidaOK())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MsgBox.GoPOS(MsgTipo.Warning, MioResources.ExistemCamposObrigatoriosPorPreencher, MsgBots.Ok);
            }
        }

        /// <summary>
        /// Only the user name and the entity name are required. Type, number and NIF may be left
        /// empty.
        /// </summary>
        private bool ValidaOK()
        {
            if (string.IsNullOrEmpty(tbUtNome.Text))
                return false;

            if (string.IsNullOrEmpty(tbEntNome.Text))
                return false;

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components is object))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tbUtNome = new MioTextBox();
            lblNome = new MioLabel();
            tbUtBI = new MioTextBox();
            lbBI = new MioLabel();
            tbUtTipo = new MioTextBox();
            lbTipo = new MioLabel();
            tbEntNome = new MioTextBox();
            lbEntNome = new MioLabel();
            tbEntNIF = new MioTextBox();
            lbNif = new MioLabel();
            groupBox1 = new GroupBox();
            groupBox2 = new GroupBox();
            roundFrame1 = new RoundFrame();
            mioLabel5 = new MioLabel();
            Content = new RoundFrame();
            btPesquisar = new MioBotao();
            btOK = new MioBotao();
            mioBtnCancel = new MioBotao();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            roundFrame1.SuspendLayout();
            Content.SuspendLayout();
            SuspendLayout();
            // 
            // tbUtNome
            // 
            tbUtNome.DataType = MioTextBox.DataTypes.Text;
            tbUtNome.DecimalPlaces = 2;
            tbUtNome.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tbUtNome.HasSearchDelay = false;
            tbUtNome.HourFormat = "HH:MM";
            tbUtNome.Location = new Point(142, 31);
            tbUtNome.Name = "tbUtNome";
            tbUtNome.Size = new Size(488, 30);
            tbUtNome.TabIndex = 5;
            // 
            // lblNome
            // 
            lblNome.AutoEllipsis = true;
            lblNome.AutoSize = true;
            lblNome.DoNotTranslate = false;
            lblNome.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblNome.IsTranslated = false;
            lblNome.Location = new Point(35, 34);
            lblNome.Name = "lblNome";
            lblNome.Size = new Size(70, 25);
            lblNome.TabIndex = 4;
            lblNome.Text = "Nome:";
            // 
            // tbUtBI
            // 
            tbUtBI.DataType = MioTextBox.DataTypes.Text;
            tbUtBI.DecimalPlaces = 2;
            tbUtBI.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tbUtBI.HasSearchDelay = false;
            tbUtBI.HourFormat = "HH:MM";
            tbUtBI.Location = new Point(142, 89);
            tbUtBI.Name = "tbUtBI";
            tbUtBI.Size = new Size(488, 30);
            tbUtBI.TabIndex = 7;
            // 
            // lbBI
            // 
            lbBI.AutoEllipsis = true;
            lbBI.AutoSize = true;
            lbBI.DoNotTranslate = false;
            lbBI.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbBI.IsTranslated = false;
            lbBI.Location = new Point(35, 92);
            lbBI.Name = "lbBI";
            lbBI.Size = new Size(62, 25);
            lbBI.TabIndex = 6;
            lbBI.Text = "Nº BI:";
            // 
            // tbUtTipo
            // 
            tbUtTipo.DataType = MioTextBox.DataTypes.Text;
            tbUtTipo.DecimalPlaces = 2;
            tbUtTipo.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tbUtTipo.HasSearchDelay = false;
            tbUtTipo.HourFormat = "HH:MM";
            tbUtTipo.Location = new Point(142, 144);
            tbUtTipo.Name = "tbUtTipo";
            tbUtTipo.Size = new Size(488, 30);
            tbUtTipo.TabIndex = 9;
            // 
            // lbTipo
            // 
            lbTipo.AutoEllipsis = true;
            lbTipo.AutoSize = true;
            lbTipo.DoNotTranslate = false;
            lbTipo.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbTipo.IsTranslated = false;
            lbTipo.Location = new Point(35, 147);
            lbTipo.Name = "lbTipo";
            lbTipo.Size = new Size(57, 25);
            lbTipo.TabIndex = 8;
            lbTipo.Text = "Tipo:";
            // 
            // tbEntNome
            // 
            tbEntNome.DataType = MioTextBox.DataTypes.Text;
            tbEntNome.DecimalPlaces = 2;
            tbEntNome.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tbEntNome.HasSearchDelay = false;
            tbEntNome.HourFormat = "HH:MM";
            tbEntNome.Location = new Point(142, 41);
            tbEntNome.Name = "tbEntNome";
            tbEntNome.Size = new Size(488, 30);
            tbEntNome.TabIndex = 11;
            // 
            // lbEntNome
            // 
            lbEntNome.AutoEllipsis = true;
            lbEntNome.AutoSize = true;
            lbEntNome.DoNotTranslate = false;
            lbEntNome.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbEntNome.IsTranslated = false;
            lbEntNome.Location = new Point(35, 44);
            lbEntNome.Name = "lbEntNome";
            lbEntNome.Size = new Size(70, 25);
            lbEntNome.TabIndex = 10;
            lbEntNome.Text = "Nome:";
            // 
            // tbEntNIF
            // 
            tbEntNIF.DataType = MioTextBox.DataTypes.Text;
            tbEntNIF.DecimalPlaces = 2;
            tbEntNIF.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tbEntNIF.HasSearchDelay = false;
            tbEntNIF.HourFormat = "HH:MM";
            tbEntNIF.Location = new Point(142, 102);
            tbEntNIF.Name = "tbEntNIF";
            tbEntNIF.Size = new Size(488, 30);
            tbEntNIF.TabIndex = 13;
            // 
            // lbNif
            // 
            lbNif.AutoEllipsis = true;
            lbNif.AutoSize = true;
            lbNif.DoNotTranslate = false;
            lbNif.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbNif.IsTranslated = false;
            lbNif.Location = new Point(35, 105);
            lbNif.Name = "lbNif";
            lbNif.Size = new Size(49, 25);
            lbNif.TabIndex = 12;
            lbNif.Text = "NIF:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(tbEntNome);
            groupBox1.Controls.Add(tbEntNIF);
            groupBox1.Controls.Add(lbEntNome);
            groupBox1.Controls.Add(lbNif);
            groupBox1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            groupBox1.Location = new Point(19, 238);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(671, 167);
            groupBox1.TabIndex = 14;
            groupBox1.TabStop = false;
            groupBox1.Text = "Entidade";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(tbUtNome);
            groupBox2.Controls.Add(lblNome);
            groupBox2.Controls.Add(tbUtTipo);
            groupBox2.Controls.Add(lbBI);
            groupBox2.Controls.Add(lbTipo);
            groupBox2.Controls.Add(tbUtBI);
            groupBox2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            groupBox2.Location = new Point(19, 19);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(671, 204);
            groupBox2.TabIndex = 15;
            groupBox2.TabStop = false;
            groupBox2.Text = "Utilizador";
            // 
            // roundFrame1
            // 
            roundFrame1.BackColor = SystemColors.Control;
            roundFrame1.BorderTickness = 4F;
            roundFrame1.Controls.Add(mioLabel5);
            roundFrame1.Dock = DockStyle.Top;
            roundFrame1.InnerBackColor = SystemColors.Control;
            roundFrame1.Location = new Point(0, 0);
            roundFrame1.Name = "roundFrame1";
            roundFrame1.Size = new Size(716, 114);
            roundFrame1.TabIndex = 16;
            roundFrame1.Text = "roundFrame1";
            // 
            // mioLabel5
            // 
            mioLabel5.Anchor = (AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right);
            mioLabel5.AutoEllipsis = true;
            mioLabel5.DoNotTranslate = false;
            mioLabel5.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            mioLabel5.IsTranslated = false;
            mioLabel5.Location = new Point(18, 39);
            mioLabel5.Name = "mioLabel5";
            mioLabel5.Size = new Size(678, 31);
            mioLabel5.TabIndex = 0;
            mioLabel5.Text = "Fechar Conta";
            mioLabel5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Content
            // 
            Content.BackColor = SystemColors.Control;
            Content.BorderTickness = 4F;
            Content.Controls.Add(btPesquisar);
            Content.Controls.Add(btOK);
            Content.Controls.Add(mioBtnCancel);
            Content.Controls.Add(groupBox2);
            Content.Controls.Add(groupBox1);
            Content.Dock = DockStyle.Fill;
            Content.InnerBackColor = SystemColors.Control;
            Content.Location = new Point(0, 114);
            Content.Name = "Content";
            Content.Size = new Size(716, 525);
            Content.TabIndex = 17;
            Content.Text = "roundFrame2";
            // 
            // btPesquisar
            // 
            btPesquisar.CheckPermission = false;
            btPesquisar.CommandID = 0L;
            btPesquisar.CommandKey = "";
            btPesquisar.DefaultButton = true;
            btPesquisar.Enabled2 = true;
            btPesquisar.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btPesquisar.Formato = MioBotao.Formatos.Normal;
            btPesquisar.Hash = "Ok";
            btPesquisar.Icone = null;
            btPesquisar.IconKey = null;
            btPesquisar.Image = null;
            btPesquisar.ImageAlign = ContentAlignment.BottomCenter;
            btPesquisar.IsTranslated = false;
            btPesquisar.Location = new Point(24, 425);
            btPesquisar.Name = "btPesquisar";
            btPesquisar.ShortcutText = "";
            btPesquisar.ShowShortcut = false;
            btPesquisar.Size = new Size(75, 75);
            btPesquisar.TabIndex = 18;
            btPesquisar.Text = "Ok";
            btPesquisar.TextImageRelation = TextImageRelation.ImageAboveText;
            btPesquisar.Tipo = MioBotao.Tipos.Ok;
            btPesquisar.UseVisualStyleBackColor = true;
            btPesquisar.Click += btPesquisar_Click;
            // 
            // btOK
            // 
            btOK.CheckPermission = false;
            btOK.CommandID = 0L;
            btOK.CommandKey = "";
            btOK.DefaultButton = true;
            btOK.Enabled2 = true;
            btOK.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btOK.Formato = MioBotao.Formatos.Normal;
            btOK.Hash = "Ok";
            btOK.Icone = null;
            btOK.IconKey = null;
            btOK.Image = null;
            btOK.ImageAlign = ContentAlignment.BottomCenter;
            btOK.IsTranslated = false;
            btOK.Location = new Point(508, 425);
            btOK.Name = "btOK";
            btOK.ShortcutText = "";
            btOK.ShowShortcut = false;
            btOK.Size = new Size(75, 75);
            btOK.TabIndex = 17;
            btOK.Text = "Ok";
            btOK.TextImageRelation = TextImageRelation.ImageAboveText;
            btOK.Tipo = MioBotao.Tipos.Ok;
            btOK.UseVisualStyleBackColor = true;
            btOK.Click += btOK_Click;
            // 
            // mioBtnCancel
            // 
            mioBtnCancel.CheckPermission = false;
            mioBtnCancel.CommandID = 0L;
            mioBtnCancel.CommandKey = "";
            mioBtnCancel.DefaultButton = true;
            mioBtnCancel.DialogResult = DialogResult.Cancel;
            mioBtnCancel.Enabled2 = true;
            mioBtnCancel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            mioBtnCancel.Formato = MioBotao.Formatos.Normal;
            mioBtnCancel.Hash = "Cancel";
            mioBtnCancel.Icone = null;
            mioBtnCancel.IconKey = null;
            mioBtnCancel.Image = null;
            mioBtnCancel.ImageAlign = ContentAlignment.BottomCenter;
            mioBtnCancel.IsTranslated = false;
            mioBtnCancel.Location = new Point(615, 425);
            mioBtnCancel.Name = "mioBtnCancel";
            mioBtnCancel.ShortcutText = "";
            mioBtnCancel.ShowShortcut = false;
            mioBtnCancel.Size = new Size(75, 75);
            mioBtnCancel.TabIndex = 16;
            mioBtnCancel.Text = "Cancelar";
            mioBtnCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            mioBtnCancel.Tipo = MioBotao.Tipos.Cancel;
            mioBtnCancel.UseVisualStyleBackColor = true;
            // 
            // frmTalaoDespesa
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(716, 639);
            Controls.Add(Content);
            Controls.Add(roundFrame1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "frmTalaoDespesa";
            Text = "frmTalaoDespesa";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            roundFrame1.ResumeLayout(false);
            Content.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion Main Methods
    }
}
