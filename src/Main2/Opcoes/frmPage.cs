/*
 * Page layout with a title label in a top frame, a fill frame for content and a bottom frame
 * holding an Ok button whose DialogResult is OK.
 */
namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using QuabeLor.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using QuabeLor.Forms.NewForms;
    using QuabeLor.SIGE3.POS.App.Main2.Desktop;
    using QuabeLor.Forms.Common;
    using QuabeLor.Forms.NewForms.ToutchInterface;

    public class frmPage : QuabeLor.SIGE3.POS.App.Main2.Desktop.frmPageBase
    {
        public QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame3;
        /// <summary>
        /// The Ok button is anchored bottom-right, so it keeps its place in the bottom frame when
        /// the page is resized.
        /// </summary>
        public QuabeLor.Forms.Common.MioBotao mioBotao1;
        public QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        public QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
        public QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private IContainer components;

        public frmPage()
        {
            this.InitializeComponent();
        }

        private void botOk()
        {
            this.Close();
        }

        /// <summary>
        /// The fill frame is added first and the top frame last, so the docked top and bottom
        /// frames take their edges before the fill frame gets the remaining space.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new Container();
            this.roundFrame3 = new RoundFrame();
            this.mioBotao1 = new MioBotao();
            this.roundFrame2 = new RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame1 = new RoundFrame();
            this.roundFrame2.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            base.SuspendLayout();
            this.roundFrame3.BackColor = Color.Gainsboro;
            this.roundFrame3.BorderTickness = 4f;
            this.roundFrame3.Dock = DockStyle.Fill;
            this.roundFrame3.InnerBackColor = Color.Gainsboro;
            this.roundFrame3.Location = new Point(0, 0x4a);
            this.roundFrame3.Name = "roundFrame3";
            this.roundFrame3.Padding = new Padding(10);
            this.roundFrame3.Size = new Size(0x35c, 0x193);
            this.roundFrame3.TabIndex = 1;
            this.roundFrame3.Text = "roundFrame3";
            this.mioBotao1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mioBotao1.CheckPermission = true;
            this.mioBotao1.CommandID = 0L;
            this.mioBotao1.CommandKey = "";
            this.mioBotao1.DefaultButton = true;
            this.mioBotao1.DialogResult = DialogResult.OK;
            this.mioBotao1.Enabled2 = true;
            this.mioBotao1.Formato = MioBotao.Formatos.Imagem;
            this.mioBotao1.Hash = "Ok";
            this.mioBotao1.Icone = null;
            this.mioBotao1.IconKey = null;
            this.mioBotao1.Image = null;
            this.mioBotao1.ImageAlign = ContentAlignment.BottomCenter;
            this.mioBotao1.IsTranslated = false;
            this.mioBotao1.Location = new Point(0x304, 13);
            this.mioBotao1.Name = "mioBotao1";
            this.mioBotao1.ShortcutText = "";
            this.mioBotao1.ShowShortcut = false;
            this.mioBotao1.Size = new Size(0x4b, 0x4b);
            this.mioBotao1.TabIndex = 0;
            this.mioBotao1.Text = "Ok";
            this.mioBotao1.TextImageRelation = TextImageRelation.ImageAboveText;
            this.mioBotao1.Tipo = MioBotao.Tipos.Ok;
            this.mioBotao1.UseVisualStyleBackColor = false;
            this.roundFrame2.BackColor = Color.Gainsboro;
            this.roundFrame2.BorderTickness = 4f;
            this.roundFrame2.Controls.Add(this.mioBotao1);
            this.roundFrame2.Dock = DockStyle.Bottom;
            this.roundFrame2.InnerBackColor = Color.Gainsboro;
            this.roundFrame2.Location = new Point(0, 0x1dd);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Padding = new Padding(10);
            this.roundFrame2.Size = new Size(0x35c, 0x62);
            this.roundFrame2.TabIndex = 1;
            this.roundFrame2.Text = "roundFrame2";
            this.cLabel1.Dock = DockStyle.Fill;
            this.cLabel1.Font = new Font("Microsoft Sans Serif", 20.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cLabel1.Location = new Point(10, 10);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new Size(840, 0x36);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Título";
            this.cLabel1.TextAlign = ContentAlignment.MiddleCenter;
            this.roundFrame1.BackColor = Color.Gainsboro;
            this.roundFrame1.BorderTickness = 4f;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = DockStyle.Top;
            this.roundFrame1.InnerBackColor = Color.Gainsboro;
            this.roundFrame1.Location = new Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Padding = new Padding(10);
            this.roundFrame1.Size = new Size(0x35c, 0x4a);
            this.roundFrame1.TabIndex = 0;
            this.roundFrame1.Text = "roundFrame1";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.ClientSize = new Size(0x35c, 0x23f);
            base.Controls.Add(this.roundFrame3);
            base.Controls.Add(this.roundFrame2);
            base.Controls.Add(this.roundFrame1);
            base.Name = "frmPage";
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
