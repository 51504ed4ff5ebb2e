/*
 * Shows a borderless modal dialog for entering a code by touch and returns the entered text. Run
 * builds the form and shows it. The OK button's DialogResult closes the form with OK, and Run then
 * reads the text box. Clicking the text box opens a numeric pad dialog, and its value replaces the
 * box text.
 */
namespace QuabeLor.SIGE3.POS.App.Main2
{
    using System;
    using System.Windows.Forms;
    using QuabeLor.Forms.NewForms;
    using QuabeLor.Strings;
    using QuabeLor.Forms.NewForms.ToutchInterface;

    public class frmCBManual : Form
    {
        private RoundFrame roundFrame1;
        private QuabeLor.Forms.Common.MioLabel lbTitulo;
        private QuabeLor.Forms.Common.MioBotao btOK;
        private QuabeLor.Forms.Common.MioBotao mioBtnCancel;
        private QuabeLor.Forms.Common.MioTextBox tbUtNome;
        private QuabeLor.Forms.Common.MioLabel lblNome;
        private RoundFrame roundFrame2;
        private System.ComponentModel.IContainer components = null;

        public frmCBManual()
        {
            this.InitializeComponent();
            // The title is four localized words joined by single spaces; this replaces the
            // designer texts set in InitializeComponent.
            this.lbTitulo.Text = MioResources.Entrada + " " + MioResources.Manual + " " + MioResources.De + " " + MioResources.Senha;
            this.lblNome.Text = MioResources.Codigo + ":";
            this.btOK.Text = MioResources.Ok;
            this.mioBtnCancel.Text = MioResources.Cancel;
        }

        private void tbUtNome_Click(object sender, EventArgs e)
        {
            // The form stays disabled while the pad dialog is open and is re-enabled afterwards,
            // whether or not the pad returned OK.
            this.Enabled = false;
            Numpad inputTypeCC = new Numpad(sender, QuabeLor.Forms.NewForms.ToutchInterface.Numpad.NumpadType.Decimal_nSymbols, "");
            DialogResult result = Dialog.ShowControl(inputTypeCC, this.BackColor);
            if (result == DialogResult.OK)
            {
                (sender as TextBox).Text = inputTypeCC.ValorStr;
            }
            this.Enabled = true;
        }

        public static string Run()
        {
            frmCBManual f = new frmCBManual();
            // Any result other than OK yields an empty string, so a cancel looks the same to
            // callers as an empty code.
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.tbUtNome.Text;
            }
            else
                return "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.lbTitulo = new QuabeLor.Forms.Common.MioLabel();
            this.btOK = new QuabeLor.Forms.Common.MioBotao();
            this.mioBtnCancel = new QuabeLor.Forms.Common.MioBotao();
            this.tbUtNome = new QuabeLor.Forms.Common.MioTextBox();
            this.lblNome = new QuabeLor.Forms.Common.MioLabel();
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.roundFrame1.SuspendLayout();
            this.roundFrame2.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 4F;
            this.roundFrame1.Controls.Add(this.lbTitulo);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(655, 76);
            this.roundFrame1.TabIndex = 17;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // lbTitulo
            // 
            this.lbTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitulo.AutoEllipsis = true;
            this.lbTitulo.DoNotTranslate = false;
            this.lbTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitulo.IsTranslated = false;
            this.lbTitulo.Location = new System.Drawing.Point(18, 20);
            this.lbTitulo.Name = "lbTitulo";
            this.lbTitulo.Size = new System.Drawing.Size(617, 31);
            this.lbTitulo.TabIndex = 0;
            this.lbTitulo.Text = "Entrada Manual";
            this.lbTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btOK
            // 
            this.btOK.CheckPermission = false;
            this.btOK.CommandID = 0;
            this.btOK.CommandKey = "";
            this.btOK.DefaultButton = true;
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Enabled2 = true;
            this.btOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btOK.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Text_And_Icon;
            this.btOK.Hash = "Ok";
            this.btOK.Icone = null;
            this.btOK.IconKey = null;
            this.btOK.Image = null;
            this.btOK.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btOK.IsTranslated = false;
            this.btOK.Location = new System.Drawing.Point(449, 106);
            this.btOK.Name = "btOK";
            this.btOK.ShortcutText = "";
            this.btOK.ShowShortcut = false;
            this.btOK.Size = new System.Drawing.Size(75, 75);
            this.btOK.TabIndex = 19;
            this.btOK.Text = "Ok";
            this.btOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btOK.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Positivo;
            this.btOK.UseVisualStyleBackColor = true;
            // 
            // mioBtnCancel
            // 
            this.mioBtnCancel.CheckPermission = false;
            this.mioBtnCancel.CommandID = 0;
            this.mioBtnCancel.CommandKey = "";
            this.mioBtnCancel.DefaultButton = true;
            this.mioBtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mioBtnCancel.Enabled2 = true;
            this.mioBtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioBtnCancel.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Text_And_Icon;
            this.mioBtnCancel.Hash = "Cancel";
            this.mioBtnCancel.Icone = null;
            this.mioBtnCancel.IconKey = null;
            this.mioBtnCancel.Image = null;
            this.mioBtnCancel.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBtnCancel.IsTranslated = false;
            this.mioBtnCancel.Location = new System.Drawing.Point(556, 106);
            this.mioBtnCancel.Name = "mioBtnCancel";
            this.mioBtnCancel.ShortcutText = "";
            this.mioBtnCancel.ShowShortcut = false;
            this.mioBtnCancel.Size = new System.Drawing.Size(75, 75);
            this.mioBtnCancel.TabIndex = 18;
            this.mioBtnCancel.Text = "Cancelar";
            this.mioBtnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBtnCancel.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Negativo;
            this.mioBtnCancel.UseVisualStyleBackColor = true;
            // 
            // tbUtNome
            // 
            this.tbUtNome.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.String;
            this.tbUtNome.DecimalPlaces = 2;
            this.tbUtNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbUtNome.HasSearchDelay = false;
            this.tbUtNome.HourFormat = "HH:MM";
            this.tbUtNome.Location = new System.Drawing.Point(143, 34);
            this.tbUtNome.Name = "tbUtNome";
            this.tbUtNome.Size = new System.Drawing.Size(488, 30);
            this.tbUtNome.TabIndex = 21;
            this.tbUtNome.Click += new System.EventHandler(this.tbUtNome_Click);
            // 
            // lblNome
            // 
            this.lblNome.AutoEllipsis = true;
            this.lblNome.AutoSize = true;
            this.lblNome.DoNotTranslate = false;
            this.lblNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNome.IsTranslated = false;
            this.lblNome.Location = new System.Drawing.Point(36, 37);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(81, 25);
            this.lblNome.TabIndex = 20;
            this.lblNome.Text = "Código:";
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 4F;
            this.roundFrame2.Controls.Add(this.mioBtnCancel);
            this.roundFrame2.Controls.Add(this.tbUtNome);
            this.roundFrame2.Controls.Add(this.btOK);
            this.roundFrame2.Controls.Add(this.lblNome);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 76);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Size = new System.Drawing.Size(655, 200);
            this.roundFrame2.TabIndex = 22;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // frmCBManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 276);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCBManual";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCBManual";
            this.roundFrame1.ResumeLayout(false);
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
