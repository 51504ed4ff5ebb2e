/*
 * A Windows Forms control that shows one received message. A header panel holds bold captions next
 * to sender, sent date, type and subject values, and a body label fills the rest of the control.
 * The constructor fills the captions from localized resources, and load then writes the message's
 * values into the value labels.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.Containers;
using QuabeLor.Strings;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Data.Sige3;

using labels=QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public class MensagemView : UserControl
    {
        private MioLabel mioLabel1;
        private MioLabel lbRementente;
        private MioLabel lbEnviada;
        private MioLabel mioLabel3;
        private MioLabel mioLabel4;
        private MioLabel lbMensagem;
        private MioPanel panel1;
        private MioLabel lbAssunto;
        private MioLabel mioLabel2;
        private MioLabel lbTipo;
        private IContainer components = null;

        /// <summary>
        /// Until load runs, every value label shows the localized Remetente text as a placeholder.
        /// </summary>
        public MensagemView()
        {
            InitializeComponent();

            mioLabel1.Text = labels.MioResources.De + ":";
            lbRementente.Text = labels.MioResources.Remetente;
            lbEnviada.Text = labels.MioResources.Remetente;
            mioLabel3.Text = labels.MioResources.Enviada + ":";
            mioLabel4.Text = labels.MioResources.Assunto + ":";
            lbMensagem.Text = labels.MioResources.Remetente;
            mioLabel2.Text = labels.MioResources.Tipo + ":";
            lbTipo.Text = labels.MioResources.Remetente;
            lbAssunto.Text = labels.MioResources.Remetente;
        }

        /// <summary>
        /// Sent date, type and body text are read from mesg.Origem, so a null Origem throws here;
        /// the labels are only overwritten, so calling again replaces the previous message.
        /// </summary>
        public void load(MensagemDestino mesg)
        {
            lbRementente.Text = mesg.NomeDe;
            lbEnviada.Text = MioConv.DateToStr(mesg.Origem.DataEnvio, "");
            lbTipo.Text = mesg.Origem.refMensagemTipoAsStr;
            lbAssunto.Text = mesg.Assunto;
            lbMensagem.Text = mesg.Origem.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is added after lbMensagem, so it docks first and takes the top 85 pixels, and the
        /// Fill body gets the rest; reversing the Add order would let the body cover the header.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mioLabel1 = new MioLabel();
            this.lbRementente = new MioLabel();
            this.lbEnviada = new MioLabel();
            this.mioLabel3 = new MioLabel();
            this.mioLabel4 = new MioLabel();
            this.lbMensagem = new MioLabel();
            this.panel1 = new MioPanel();
            this.mioLabel2 = new MioLabel();
            this.lbTipo = new MioLabel();
            this.lbAssunto = new MioLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mioLabel1
            // 
            this.mioLabel1.AutoEllipsis = true;
            this.mioLabel1.AutoSize = true;
            this.mioLabel1.DoNotTranslate = false;
            this.mioLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioLabel1.IsTranslated = false;
            this.mioLabel1.Location = new System.Drawing.Point(3, 3);
            this.mioLabel1.Name = "mioLabel1";
            this.mioLabel1.Size = new System.Drawing.Size(42, 24);
            this.mioLabel1.TabIndex = 0;
            this.mioLabel1.Text = "De:";
            // 
            // lbRementente
            // 
            this.lbRementente.AutoEllipsis = true;
            this.lbRementente.AutoSize = true;
            this.lbRementente.DoNotTranslate = false;
            this.lbRementente.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRementente.IsTranslated = false;
            this.lbRementente.Location = new System.Drawing.Point(95, 2);
            this.lbRementente.Name = "lbRementente";
            this.lbRementente.Size = new System.Drawing.Size(113, 24);
            this.lbRementente.TabIndex = 1;
            this.lbRementente.Text = "Rementente";
            // 
            // lbEnviada
            // 
            this.lbEnviada.AutoEllipsis = true;
            this.lbEnviada.AutoSize = true;
            this.lbEnviada.DoNotTranslate = false;
            this.lbEnviada.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbEnviada.IsTranslated = false;
            this.lbEnviada.Location = new System.Drawing.Point(95, 29);
            this.lbEnviada.Name = "lbEnviada";
            this.lbEnviada.Size = new System.Drawing.Size(113, 24);
            this.lbEnviada.TabIndex = 3;
            this.lbEnviada.Text = "Rementente";
            // 
            // mioLabel3
            // 
            this.mioLabel3.AutoEllipsis = true;
            this.mioLabel3.AutoSize = true;
            this.mioLabel3.DoNotTranslate = false;
            this.mioLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioLabel3.IsTranslated = false;
            this.mioLabel3.Location = new System.Drawing.Point(3, 29);
            this.mioLabel3.Name = "mioLabel3";
            this.mioLabel3.Size = new System.Drawing.Size(91, 24);
            this.mioLabel3.TabIndex = 2;
            this.mioLabel3.Text = "Enviada:";
            // 
            // mioLabel4
            // 
            this.mioLabel4.AutoEllipsis = true;
            this.mioLabel4.AutoSize = true;
            this.mioLabel4.DoNotTranslate = false;
            this.mioLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioLabel4.IsTranslated = false;
            this.mioLabel4.Location = new System.Drawing.Point(4, 58);
            this.mioLabel4.Name = "mioLabel4";
            this.mioLabel4.Size = new System.Drawing.Size(91, 24);
            this.mioLabel4.TabIndex = 4;
            this.mioLabel4.Text = "Assunto:";
            // 
            // lbMensagem
            // 
            this.lbMensagem.AutoEllipsis = true;
            this.lbMensagem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMensagem.DoNotTranslate = false;
            this.lbMensagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMensagem.IsTranslated = false;
            this.lbMensagem.Location = new System.Drawing.Point(0, 85);
            this.lbMensagem.Name = "lbMensagem";
            this.lbMensagem.Size = new System.Drawing.Size(631, 242);
            this.lbMensagem.TabIndex = 5;
            this.lbMensagem.Text = "Rementente";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.mioLabel2);
            this.panel1.Controls.Add(this.lbTipo);
            this.panel1.Controls.Add(this.lbAssunto);
            this.panel1.Controls.Add(this.lbRementente);
            this.panel1.Controls.Add(this.mioLabel1);
            this.panel1.Controls.Add(this.mioLabel4);
            this.panel1.Controls.Add(this.mioLabel3);
            this.panel1.Controls.Add(this.lbEnviada);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(631, 85);
            this.panel1.TabIndex = 6;
            // 
            // mioLabel2
            // 
            this.mioLabel2.AutoEllipsis = true;
            this.mioLabel2.AutoSize = true;
            this.mioLabel2.DoNotTranslate = false;
            this.mioLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mioLabel2.IsTranslated = false;
            this.mioLabel2.Location = new System.Drawing.Point(440, 30);
            this.mioLabel2.Name = "mioLabel2";
            this.mioLabel2.Size = new System.Drawing.Size(58, 24);
            this.mioLabel2.TabIndex = 6;
            this.mioLabel2.Text = "Tipo:";
            // 
            // lbTipo
            // 
            this.lbTipo.AutoEllipsis = true;
            this.lbTipo.AutoSize = true;
            this.lbTipo.DoNotTranslate = false;
            this.lbTipo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTipo.IsTranslated = false;
            this.lbTipo.Location = new System.Drawing.Point(496, 30);
            this.lbTipo.Name = "lbTipo";
            this.lbTipo.Size = new System.Drawing.Size(113, 24);
            this.lbTipo.TabIndex = 7;
            this.lbTipo.Text = "Rementente";
            // 
            // lbAssunto
            // 
            this.lbAssunto.AutoEllipsis = true;
            this.lbAssunto.AutoSize = true;
            this.lbAssunto.DoNotTranslate = false;
            this.lbAssunto.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbAssunto.IsTranslated = false;
            this.lbAssunto.Location = new System.Drawing.Point(95, 58);
            this.lbAssunto.Name = "lbAssunto";
            this.lbAssunto.Size = new System.Drawing.Size(113, 24);
            this.lbAssunto.TabIndex = 5;
            this.lbAssunto.Text = "Rementente";
            // 
            // MensagemView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbMensagem);
            this.Controls.Add(this.panel1);
            this.Name = "MensagemView";
            this.Size = new System.Drawing.Size(631, 327);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
