/*
 * Modal form for entering free text on a touch screen. Run shows it and returns the text box
 * contents only when it closes with OK, otherwise an empty string. Clicking the text box opens an
 * on-screen keyboard seeded with the current text and copies its value back only when the keyboard
 * dialog returns OK.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using QuabeLor.Forms;
    using QuabeLor.Forms.NewForms;
    using QuabeLor.Forms.NewForms.ToutchInterface;

    public class frmObservacoes : System.Windows.Forms.Form
    {
        private QuabeLor.Forms.Common.MioBotao mioBotao2;
        private QuabeLor.Forms.Common.MioBotao mioBotao1;
        private QuabeLor.Forms.NewForms.CommonControls.CTextBox cTextBox1;
        private QuabeLor.SIGE3.POS.App.Components.POSPanel posPanel1;
        private System.ComponentModel.IContainer components = null;

        public frmObservacoes()
        {
            this.InitializeComponent();
            cTextBox1.Click += new EventHandler(cTextBox1_Click);
            // The icons are set here because InitializeComponent sets Icone to null, which would
            // overwrite any earlier assignment.
            this.mioBotao1.Icone = QuabeLor.Resources.Resources.GetIcon("Cancel");
            this.mioBotao2.Icone = QuabeLor.Resources.Resources.GetIcon("Ok");
        }

        private void cTextBox1_Click(object sender, EventArgs e)
        {
            // The form stays disabled while the keyboard dialog is open and is enabled again
            // whatever that dialog returns.
            Enabled = false;

            QuabeLor.Forms.NewForms.ToutchInterface.Keyboard k = new QuabeLor.Forms.NewForms.ToutchInterface.Keyboard((sender as TextBox).Text);

            var r = QuabeLor.Forms.NewForms.Dialog.ShowControl(k, BackColor);

            if (r == DialogResult.OK)
                (sender as TextBox).Text = k.ValorStr;

            Enabled = true;
        }

        public static string Run()
        {
            var f = new frmObservacoes();

            // The Ok button carries DialogResult.OK, so only it yields the text, and a cancel
            // looks the same to the caller as empty input.
            if (f.ShowDialog() == DialogResult.OK)
                return f.cTextBox1.Text;
            else
                return "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.cTextBox1 = new QuabeLor.Forms.NewForms.CommonControls.CTextBox(this.components);
            this.posPanel1 = new QuabeLor.SIGE3.POS.App.Components.POSPanel();
            this.mioBotao2 = new QuabeLor.Forms.Common.MioBotao();
            this.mioBotao1 = new QuabeLor.Forms.Common.MioBotao();
            this.posPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cTextBox1
            // 
            this.cTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cTextBox1.Location = new System.Drawing.Point(0, 0);
            this.cTextBox1.Multiline = true;
            this.cTextBox1.Name = "cTextBox1";
            this.cTextBox1.OnlyNumbers = false;
            this.cTextBox1.Size = new System.Drawing.Size(589, 320);
            this.cTextBox1.TabIndex = 3;
            // 
            // posPanel1
            // 
            this.posPanel1.BackColor = System.Drawing.Color.Transparent;
            this.posPanel1.Controls.Add(this.mioBotao2);
            this.posPanel1.Controls.Add(this.mioBotao1);
            this.posPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.posPanel1.Location = new System.Drawing.Point(0, 320);
            this.posPanel1.Name = "posPanel1";
            this.posPanel1.Size = new System.Drawing.Size(589, 84);
            this.posPanel1.TabIndex = 2;
            this.posPanel1.Titulo = "";
            // 
            // mioBotao2
            // 
            this.mioBotao2.CheckPermission = true;
            this.mioBotao2.CommandID = 0L;
            this.mioBotao2.CommandKey = "";
            this.mioBotao2.DefaultButton = true;
            this.mioBotao2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mioBotao2.Enabled2 = true;
            this.mioBotao2.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.TextoImagem;
            this.mioBotao2.Hash = "Ok";
            this.mioBotao2.Icone = null;
            this.mioBotao2.IconKey = null;
            this.mioBotao2.Image = null;
            this.mioBotao2.IsTranslated = false;
            this.mioBotao2.Location = new System.Drawing.Point(387, 6);
            this.mioBotao2.Name = "mioBotao2";
            this.mioBotao2.ShortcutText = "";
            this.mioBotao2.ShowShortcut = false;
            this.mioBotao2.Size = new System.Drawing.Size(79, 75);
            this.mioBotao2.TabIndex = 1;
            this.mioBotao2.Text = "Ok";
            this.mioBotao2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBotao2.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Ok;
            this.mioBotao2.UseVisualStyleBackColor = false;
            // 
            // mioBotao1
            // 
            this.mioBotao1.CheckPermission = false;
            this.mioBotao1.CommandID = 0L;
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = false;
            this.mioBotao1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.TextoImagem;
            this.mioBotao1.Hash = "Cancel";
            this.mioBotao1.Icone = null;
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = null;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new System.Drawing.Point(491, 6);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new System.Drawing.Size(75, 75);
            this.mioBotao1.TabIndex = 0;
            this.mioBotao1.Text = "Cancelar";
            this.mioBotao1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBotao1.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Cancelar;
            this.mioBotao1.UseVisualStyleBackColor = false;
            // 
            // frmObservacoes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 404);
            this.Controls.Add(this.cTextBox1);
            this.Controls.Add(this.posPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmObservacoes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Observações";
            this.posPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    }
}
