/*
 * Prompts a user whose tax number fails validation to choose how to handle it. Each choice is
 * recorded in RegistoNIF and saved with Update. Run shows the form only when three conditions
 * hold: the state is not FoiAlterado or NaoAlterar, Validacao.IsValidNIF rejects the number, and
 * the PedirAlteracaoNIF POS parameter is on. Each of the three button handlers closes the form
 * after saving, except on cancel from the numpad, which closes it without saving.
 */
using QuabeLor.Forms.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Forms.NewForms;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Utils;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public class frmEscolherIntroducaoNIF : QuabeLor.Forms.NewForms.Dialog
    {
        #region Designer
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel cLabel1;
        private QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private MioBotao btnIntrozirNIF;
        private MioBotao btnPerguntarMaisTarde;
        private MioBotao btnNaoIntroduzir;

        public QuabeLor.Business.Utilizadores.Utilizador Utilizador {get; set;}

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Main

        public frmEscolherIntroducaoNIF()
        {
            InitializeComponent();
            this.cLabel1.Text = QuabeLor.Strings.MioResources.NumContribuinteEInválido;
        }

        /// <summary>
        /// utilizador is read before any check, so it must not be null. The checks run
        /// cheapest-first, and any one of them ends the call without showing the form.
        /// </summary>
        public static void Run(QuabeLor.Business.Utilizadores.Utilizador utilizador)
        {
            if (utilizador.RegistoNIF == EstadoNIF.FoiAlterado ||
                utilizador.RegistoNIF == EstadoNIF.NaoAlterar)
                return;

            if (Validacao.IsValidNIF(utilizador.NContribuinte))
                return;

            if (!QuabeLor.Business.MioApplication.SIGE.POS.Params.PedirAlteracaoNIF)
                return;

            frmEscolherIntroducaoNIF frm = new frmEscolherIntroducaoNIF();
            frm.Utilizador = utilizador;
            frm.ShowDialog();
        }

        #endregion

        /// <summary>
        /// NaoAlterar is one of the states Run skips, so this user is not asked again.
        /// </summary>
        private void btnNaoIntroduzir_Click(object sender, EventArgs e)
        {
            this.Utilizador.RegistoNIF = EstadoNIF.NaoAlterar;
            this.Utilizador.Update();
            this.Close();
        }

        /// <summary>
        /// AutorizacaoAlteracaoNIF is not among Run's skip states. The dialog therefore appears
        /// again on the next Run while the number stays invalid.
        /// </summary>
        private void btnPerguntarMaisTarde_Click(object sender, EventArgs e)
        {
            this.Utilizador.RegistoNIF = EstadoNIF.AutorizacaoAlteracaoNIF;
            this.Utilizador.Update();
            this.Close();
        }

        /// <summary>
        /// The numpad starts with the current number. On OK the typed text is stored as entered and
        /// the state becomes FoiAlterado, so Run stops asking even if IsValidNIF would still reject
        /// it. Any other numpad result closes the form and leaves the user unchanged.
        /// </summary>
        private void btnIntrozirNIF_Click(object sender, EventArgs e)
        {
            // The number is written to the user passed to Run.
            var utilizador = this.Utilizador;

            if (utilizador == null)
                return;

            // The form is disabled while the numpad is shown. It is never re-enabled because the
            // form closes right afterwards.
            this.Enabled = false;

            Numpad num = new Numpad(sender, Numpad.NumpadType.AlphaNumerico, "");
            num.SetValor(utilizador.NContribuinte);

            var result = ShowControl(num, this.BackColor);

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                utilizador.NContribuinte = num.ValorStr;
                utilizador.RegistoNIF = EstadoNIF.FoiAlterado;
                utilizador.Update();
            }
            this.Close();
        }


        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        /// <summary>
        /// Lays out a 357x207 borderless form with the message frame docked on top and the three
        /// choice buttons below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundFrame1 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.cLabel1 = new QuabeLor.Forms.NewForms.CommonControls.CLabel(this.components);
            this.roundFrame2 = new QuabeLor.Forms.NewForms.ToutchInterface.RoundFrame();
            this.btnIntrozirNIF = new QuabeLor.Forms.Common.MioBotao();
            this.btnPerguntarMaisTarde = new QuabeLor.Forms.Common.MioBotao();
            this.btnNaoIntroduzir = new QuabeLor.Forms.Common.MioBotao();
            this.roundFrame1.SuspendLayout();
            this.roundFrame2.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame1
            // 
            this.roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.BorderTickness = 3F;
            this.roundFrame1.Controls.Add(this.cLabel1);
            this.roundFrame1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame1.Location = new System.Drawing.Point(0, 0);
            this.roundFrame1.Name = "roundFrame1";
            this.roundFrame1.Size = new System.Drawing.Size(357, 84);
            this.roundFrame1.TabIndex = 0;
            this.roundFrame1.Text = "roundFrame1";
            // 
            // cLabel1
            // 
            this.cLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLabel1.Location = new System.Drawing.Point(0, 0);
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(357, 84);
            this.cLabel1.TabIndex = 0;
            this.cLabel1.Text = "Número de Identificação Fiscal Inválido";
            this.cLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // roundFrame2
            // 
            this.roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.BorderTickness = 3F;
            this.roundFrame2.Controls.Add(this.btnIntrozirNIF);
            this.roundFrame2.Controls.Add(this.btnPerguntarMaisTarde);
            this.roundFrame2.Controls.Add(this.btnNaoIntroduzir);
            this.roundFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            this.roundFrame2.Location = new System.Drawing.Point(0, 84);
            this.roundFrame2.Name = "roundFrame2";
            this.roundFrame2.Size = new System.Drawing.Size(357, 123);
            this.roundFrame2.TabIndex = 1;
            this.roundFrame2.Text = "roundFrame2";
            // 
            // btnIntrozirNIF
            // 
            this.btnIntrozirNIF.CheckPermission = true;
            this.btnIntrozirNIF.CommandID = ((long)(0));
            this.btnIntrozirNIF.CommandKey = "";
            this.btnIntrozirNIF.DefaultButton = false;
            this.btnIntrozirNIF.Enabled2 = true;
            this.btnIntrozirNIF.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemTopo;
            this.btnIntrozirNIF.Hash = null;
            this.btnIntrozirNIF.Icone = null;
            this.btnIntrozirNIF.IconKey = null;
            this.btnIntrozirNIF.Image = null;
            this.btnIntrozirNIF.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnIntrozirNIF.IsTranslated = false;
            this.btnIntrozirNIF.Location = new System.Drawing.Point(238, 14);
            this.btnIntrozirNIF.Name = "btnIntrozirNIF";
            this.btnIntrozirNIF.ShortcutText = "";
            this.btnIntrozirNIF.ShowShortcut = false;
            this.btnIntrozirNIF.Size = new System.Drawing.Size(105, 98);
            this.btnIntrozirNIF.TabIndex = 2;
            this.btnIntrozirNIF.Text = "Introduzir NIF";
            this.btnIntrozirNIF.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnIntrozirNIF.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnIntrozirNIF.UseVisualStyleBackColor = true;
            this.btnIntrozirNIF.Click += new System.EventHandler(this.btnIntrozirNIF_Click);
            // 
            // btnPerguntarMaisTarde
            // 
            this.btnPerguntarMaisTarde.CheckPermission = true;
            this.btnPerguntarMaisTarde.CommandID = ((long)(0));
            this.btnPerguntarMaisTarde.CommandKey = "";
            this.btnPerguntarMaisTarde.DefaultButton = false;
            this.btnPerguntarMaisTarde.Enabled2 = true;
            this.btnPerguntarMaisTarde.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemTopo;
            this.btnPerguntarMaisTarde.Hash = null;
            this.btnPerguntarMaisTarde.Icone = null;
            this.btnPerguntarMaisTarde.IconKey = null;
            this.btnPerguntarMaisTarde.Image = null;
            this.btnPerguntarMaisTarde.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPerguntarMaisTarde.IsTranslated = false;
            this.btnPerguntarMaisTarde.Location = new System.Drawing.Point(125, 14);
            this.btnPerguntarMaisTarde.Name = "btnPerguntarMaisTarde";
            this.btnPerguntarMaisTarde.ShortcutText = "";
            this.btnPerguntarMaisTarde.ShowShortcut = false;
            this.btnPerguntarMaisTarde.Size = new System.Drawing.Size(105, 98);
            this.btnPerguntarMaisTarde.TabIndex = 1;
            this.btnPerguntarMaisTarde.Text = "Perguntar mais tarde";
            this.btnPerguntarMaisTarde.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPerguntarMaisTarde.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnPerguntarMaisTarde.UseVisualStyleBackColor = true;
            this.btnPerguntarMaisTarde.Click += new System.EventHandler(this.btnPerguntarMaisTarde_Click);
            // 
            // btnNaoIntroduzir
            // 
            this.btnNaoIntroduzir.CheckPermission = true;
            this.btnNaoIntroduzir.CommandID = ((long)(0));
            this.btnNaoIntroduzir.CommandKey = "";
            this.btnNaoIntroduzir.DefaultButton = false;
            this.btnNaoIntroduzir.Enabled2 = true;
            this.btnNaoIntroduzir.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemTopo;
            this.btnNaoIntroduzir.Hash = null;
            this.btnNaoIntroduzir.Icone = null;
            this.btnNaoIntroduzir.IconKey = null;
            this.btnNaoIntroduzir.Image = null;
            this.btnNaoIntroduzir.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnNaoIntroduzir.IsTranslated = false;
            this.btnNaoIntroduzir.Location = new System.Drawing.Point(12, 14);
            this.btnNaoIntroduzir.Name = "btnNaoIntroduzir";
            this.btnNaoIntroduzir.ShortcutText = "";
            this.btnNaoIntroduzir.ShowShortcut = false;
            this.btnNaoIntroduzir.Size = new System.Drawing.Size(105, 98);
            this.btnNaoIntroduzir.TabIndex = 0;
            this.btnNaoIntroduzir.Text = "Não Introduzir NIF";
            this.btnNaoIntroduzir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNaoIntroduzir.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Normal;
            this.btnNaoIntroduzir.UseVisualStyleBackColor = true;
            this.btnNaoIntroduzir.Click += new System.EventHandler(this.btnNaoIntroduzir_Click);
            // 
            // frmEscolherIntroducaoNIF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 207);
            this.Controls.Add(this.roundFrame2);
            this.Controls.Add(this.roundFrame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmEscolherIntroducaoNIF";
            this.Text = "frmUtilizadorQueAutoriza";
            this.roundFrame1.ResumeLayout(false);
            this.roundFrame2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
