using QuabeLor.Forms.Common;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public class frmEntradaStockDetalhes : System.Windows.Forms.Form
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MioTextBox tbNumero;
        private Forms.NewForms.ToutchInterface.RoundFrame roundFrame1;
        private MioLabel mioLbNDocumento;
        private MioLabel mioLbFornecedor;
        private Forms.NewForms.ToutchInterface.RoundFrame roundFrame2;
        private MioBotao btConfirmar;
        private MioBotao btCancelar;
        private MioLabel mioLbComplementarEntrada;
        private Forms.NewForms.CommonControls.CComboBox mioCbFornecedores;

        public frmEntradaStockDetalhes()
        {

            InitializeComponent();
            ComboFornecedoresRefresh();
            AtribuirNomes();
        }

        public static StockDetalhes Run()
        {
            frmEntradaStockDetalhes frm = new frmEntradaStockDetalhes();
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return new StockDetalhes()
                {
                    NumeroEncomenda = frm.tbNumero.Text,
                    Fornecedor = (Business.Terceiros.Terceiro)frm.mioCbFornecedores.SelectedItem
                };
            }

            return null;
        }

        private void AtribuirNomes()
        {
            mioLbFornecedor.Text = Strings.MioResources.Fornecedor;
            mioLbNDocumento.Text = Strings.MioResources.NumeroDocumento;
            btConfirmar.Text = Strings.MioResources.Confirmar;
            btCancelar.Text = Strings.MioResources.Cancel;
        }

        public void ComboFornecedoresRefresh()
        {
            var Fornecedores = Business.Terceiros.TerceiroList.GetFornecedores();
            Fornecedores.Insert(0, new Business.Terceiros.Terceiro(Sige3.Business.Sige3AppBase.Database));

            mioCbFornecedores.DisplayMember = "Nome";
            mioCbFornecedores.ValueMember = "TerceiroID";
            mioCbFornecedores.DataSource = Fornecedores;
        }

        /// <summary>
        /// Limpar os recursos que estão sendo utilizados.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEntradaStockDetalhes));
            roundFrame2 = new Forms.NewForms.ToutchInterface.RoundFrame();
            btConfirmar = new QuabeLor.Forms.Common.MioBotao();
            btCancelar = new QuabeLor.Forms.Common.MioBotao();
            roundFrame1 = new Forms.NewForms.ToutchInterface.RoundFrame();
            mioCbFornecedores = new Forms.NewForms.CommonControls.CComboBox(components);
            mioLbComplementarEntrada = new MioLabel();
            mioLbNDocumento = new MioLabel();
            mioLbFornecedor = new MioLabel();
            tbNumero = new MioTextBox();
            roundFrame2.SuspendLayout();
            roundFrame1.SuspendLayout();
            SuspendLayout();
            // 
            // roundFrame2
            // 
            roundFrame2.BackColor = System.Drawing.SystemColors.Control;
            roundFrame2.BorderTickness = 1F;
            roundFrame2.Controls.Add(btConfirmar);
            roundFrame2.Controls.Add(btCancelar);
            roundFrame2.InnerBackColor = System.Drawing.SystemColors.Control;
            roundFrame2.Location = new System.Drawing.Point(12, 203);
            roundFrame2.Name = "roundFrame2";
            roundFrame2.Size = new System.Drawing.Size(592, 100);
            roundFrame2.TabIndex = 8;
            roundFrame2.Text = "roundFrame2";
            // 
            // btConfirmar
            // 
            btConfirmar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btConfirmar.CheckPermission = true;
            btConfirmar.CommandID = 0L;
            btConfirmar.CommandKey = "";
            btConfirmar.DefaultButton = true;
            btConfirmar.DialogResult = System.Windows.Forms.DialogResult.OK;
            btConfirmar.Enabled2 = true;
            btConfirmar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Formato3;
            btConfirmar.Hash = null;
            btConfirmar.Icone = (System.Drawing.Icon)resources.GetObject("btConfirmar.Icone");
            btConfirmar.IconKey = null;
            btConfirmar.Image = (System.Drawing.Image)resources.GetObject("btConfirmar.Image");
            btConfirmar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            btConfirmar.IsTranslated = false;
            btConfirmar.Location = new System.Drawing.Point(421, 13);
            btConfirmar.Name = "btConfirmar";
            btConfirmar.ShortcutText = "";
            btConfirmar.ShowShortcut = false;
            btConfirmar.Size = new System.Drawing.Size(75, 75);
            btConfirmar.TabIndex = 5;
            btConfirmar.Text = "Confirmar";
            btConfirmar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btConfirmar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Informação;
            btConfirmar.UseVisualStyleBackColor = true;
            // 
            // btCancelar
            // 
            btCancelar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btCancelar.CheckPermission = false;
            btCancelar.CommandID = 0L;
            btCancelar.CommandKey = "";
            btCancelar.DefaultButton = false;
            btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btCancelar.Enabled2 = true;
            btCancelar.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.Formato3;
            btCancelar.Hash = null;
            btCancelar.Icone = (System.Drawing.Icon)resources.GetObject("btCancelar.Icone");
            btCancelar.IconKey = null;
            btCancelar.Image = (System.Drawing.Image)resources.GetObject("btCancelar.Image");
            btCancelar.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            btCancelar.IsTranslated = false;
            btCancelar.Location = new System.Drawing.Point(506, 13);
            btCancelar.Name = "btCancelar";
            btCancelar.ShortcutText = "";
            btCancelar.ShowShortcut = false;
            btCancelar.Size = new System.Drawing.Size(75, 75);
            btCancelar.TabIndex = 1;
            btCancelar.Text = "Cancelar";
            btCancelar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btCancelar.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Informação;
            btCancelar.UseVisualStyleBackColor = true;
            // 
            // roundFrame1
            // 
            roundFrame1.BackColor = System.Drawing.SystemColors.Control;
            roundFrame1.BorderTickness = 1F;
            roundFrame1.Controls.Add(mioCbFornecedores);
            roundFrame1.Controls.Add(mioLbComplementarEntrada);
            roundFrame1.Controls.Add(mioLbNDocumento);
            roundFrame1.Controls.Add(mioLbFornecedor);
            roundFrame1.Controls.Add(tbNumero);
            roundFrame1.InnerBackColor = System.Drawing.SystemColors.Control;
            roundFrame1.Location = new System.Drawing.Point(12, 12);
            roundFrame1.Name = "roundFrame1";
            roundFrame1.Size = new System.Drawing.Size(592, 184);
            roundFrame1.TabIndex = 2;
            roundFrame1.Text = "roundFrame1";
            // 
            // mioCbFornecedores
            // 
            mioCbFornecedores.AutoSort = true;
            mioCbFornecedores.CanHaveNull = true;
            mioCbFornecedores.ConstrutorVazio = false;
            mioCbFornecedores.DisableSearch = false;
            mioCbFornecedores.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            mioCbFornecedores.FormattingEnabled = true;
            mioCbFornecedores.InListRefresh = false;
            mioCbFornecedores.Location = new System.Drawing.Point(252, 69);
            mioCbFornecedores.Name = "mioCbFornecedores";
            mioCbFornecedores.NullName = "Nenhum";
            mioCbFornecedores.Size = new System.Drawing.Size(329, 28);
            mioCbFornecedores.TabIndex = 5;
            // 
            // mioLbComplementarEntrada
            // 
            mioLbComplementarEntrada.Anchor = System.Windows.Forms.AnchorStyles.Top;
            mioLbComplementarEntrada.AutoEllipsis = true;
            mioLbComplementarEntrada.AutoSize = true;
            mioLbComplementarEntrada.DoNotTranslate = false;
            mioLbComplementarEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            mioLbComplementarEntrada.IsTranslated = false;
            mioLbComplementarEntrada.Location = new System.Drawing.Point(122, 11);
            mioLbComplementarEntrada.Name = "mioLbComplementarEntrada";
            mioLbComplementarEntrada.Size = new System.Drawing.Size(328, 25);
            mioLbComplementarEntrada.TabIndex = 4;
            mioLbComplementarEntrada.Text = "Complemente a entrada de stock";
            // 
            // mioLbNDocumento
            // 
            mioLbNDocumento.AutoEllipsis = true;
            mioLbNDocumento.AutoSize = true;
            mioLbNDocumento.DoNotTranslate = false;
            mioLbNDocumento.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
            mioLbNDocumento.IsTranslated = false;
            mioLbNDocumento.Location = new System.Drawing.Point(17, 122);
            mioLbNDocumento.Name = "mioLbNDocumento";
            mioLbNDocumento.Size = new System.Drawing.Size(156, 25);
            mioLbNDocumento.TabIndex = 3;
            mioLbNDocumento.Text = "Nº Documento:";
            // 
            // mioLbFornecedor
            // 
            mioLbFornecedor.AutoEllipsis = true;
            mioLbFornecedor.AutoSize = true;
            mioLbFornecedor.DoNotTranslate = false;
            mioLbFornecedor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
            mioLbFornecedor.IsTranslated = false;
            mioLbFornecedor.Location = new System.Drawing.Point(17, 72);
            mioLbFornecedor.Name = "mioLbFornecedor";
            mioLbFornecedor.Size = new System.Drawing.Size(128, 25);
            mioLbFornecedor.TabIndex = 2;
            mioLbFornecedor.Text = "Fornecedor:";
            // 
            // tbNumero
            // 
            tbNumero.DataType = QuabeLor.Forms.Common.MioTextBox.DataTypes.Texto;
            tbNumero.DecimalPlaces = 2;
            tbNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            tbNumero.HasSearchDelay = false;
            tbNumero.HourFormat = "HH:MM";
            tbNumero.Location = new System.Drawing.Point(252, 122);
            tbNumero.Name = "tbNumero";
            tbNumero.Size = new System.Drawing.Size(329, 26);
            tbNumero.TabIndex = 0;
            // 
            // frmEntradaStockDetalhes
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(616, 315);
            Controls.Add(roundFrame2);
            Controls.Add(roundFrame1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ImeMode = System.Windows.Forms.ImeMode.Disable;
            MinimizeBox = false;
            Name = "frmEntradaStockDetalhes";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "frmEntradaSaidaStockDetalhes";
            roundFrame2.ResumeLayout(false);
            roundFrame1.ResumeLayout(false);
            roundFrame1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
