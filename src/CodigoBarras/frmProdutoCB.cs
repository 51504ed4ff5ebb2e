/*
 * Shows a product's details in a modal screen with a single OK button. Run hands the product to a
 * new form, shows it modally, and restores frmMain.Active when the form closes. InitDesktop builds
 * a centred panel that holds a ucProdutoCB showing the product and a strip with the OK button.
 * Pressing OK, or any key followed by Enter or Space on the focused button, closes the form with
 * DialogResult.OK.
 */
using QuabeLor.Business.Produtos;
using QuabeLor.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using System;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using System.Drawing;

namespace QuabeLor.SIGE3.POS.App.CodigoBarras
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    /// <summary>
    /// frmProdutoCB
    /// </summary>
    class frmProdutoCB : frmBase
    {
        #region Codigo de barras

        POSPanel panel;
        Produto _produto;
        ucProdutoCB ucproduto;

        #endregion

        public frmProdutoCB()
            : base(MioResources.Informacao_de_produtos)
        {
            // KeyPreview lets the form see key releases before the focused child control does, so
            // KeyUp fires whatever control has focus.
            this.KeyPreview = true;
            this.KeyUp += new KeyEventHandler(frmProdutoCB_KeyUp);
        }

        void frmProdutoCB_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release moves focus to the OK button, so a later confirming key acts on
            // that button.
            _botOk.Focus();
        }

        void botOk()
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #region Init Main2 ......................... ///////

        /// <summary>
        /// Inicia os componente do ecr
        /// </summary>
        protected override void InitDesktop()
        {
            // The outer panel starts at the form's size. ResizeDesktop later centres it inside
            // panelDesktop.
            panel = new POSPanel();
            panel.Width = this.Width;
            panel.Height = this.Height;
            InitPanelDisplay();

            panelDisplay.Left = botMargin;

            panelDesktop.Controls.Add(panel);
        }

        /// <summary>
        /// Resize dos componentes
        /// </summary>
        protected override void ResizeDesktop()
        {
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;

            panelDisplay.Top = panel.Top + panel.Height - panelDisplay.Height;
            // ucproduto sits inside panel, so a negative Top equal to the panel's offset puts its
            // top level with the top edge of panelDesktop.
            ucproduto.Top = -panel.Top;
        }

        #endregion

        #region Init Main2 ......................... ///////

        /// <summary>
        /// Painel do Titulo
        /// </summary>
        POSPanel panelDisplay;
        POSPanel pDisplay;
        Label labelDisplay;
        Control _botOk;

        void InitPanelDisplay()
        {
            panelDisplay = new POSPanel();
            panelDisplay.Width = this.Width;
            {
                _botOk = Addbot(panelDisplay, 2, 2, 1, MioResources.Ok, Resources.IconOk, new TagBot(TagBot.Results.Ok));
            }

            panel.Controls.Add(panelDisplay);

            {
                ucproduto = new ucProdutoCB();
                ucproduto.CalteviaPanel = panel;
                panel.Controls.Add(ucproduto);
                // Shows whatever _produto holds when InitPanelDisplay runs. Run assigns it after
                // the constructor.
                ucproduto.ShowProduto(_produto);
            }
        }

        int botSize = 75;
        int botMargin = 5;
        System.Drawing.Bitmap botBack = Resources.POSButtonLightBlue;
        Color botTextColor = Color.Black;
        MioBotao Addbot(POSPanel formcb, int x, int y, int xx, string texto, Icon icon, TagBot tag)
        {
            MioBotao botao = new MioBotao();
            botao.Formato = MioBotao.Formatos.Icone;
            // x and y are not used. The button is placed two button widths from the panel's right
            // edge, at the top margin.
            botao.Location = new Point(formcb.Width - botSize - botSize, botMargin);
            // The width spans xx buttons plus the gaps between them. With xx = 1 it is 75.
            botao.Size = new Size(botSize * xx + botMargin * (xx - 1), botSize);
            botao.ForeColor = botTextColor;
            botao.Text = texto;
            botao.BackgroundImage = botBack;
            botao.BackgroundImageLayout = ImageLayout.Stretch;
            botao.Icone = icon;
            botao.Tag = tag;
            botao.Enabled = (tag != null);
            botao.Click += new EventHandler(bot_Click);

            if (formcb.Width < botao.Right)
                formcb.Width = botao.Right;
            if (formcb.Height < botao.Bottom)
                formcb.Height = botao.Height + (2 * botMargin);

            formcb.Controls.Add(botao);

            return botao;
        }

        void bot_Click(object sender, EventArgs e)
        {
            Button botao = (Button)sender;
            TagBot tag = (TagBot)botao.Tag;
            // Only TagBot.Results.Ok has a case. Any other result does nothing.
            switch (tag.Result)
            {
                case TagBot.Results.Ok:
                    {
                        botOk();
                        break;
                    }
            }
        }

        #endregion

        protected override void AddBots()
        {
        }

        public static void Run(QuabeLor.Business.Produtos.Produto prod)
        {
            bool oldActive = frmMain.Active;
            // frmMain is marked inactive while the dialog is open. Its previous value is restored
            // afterwards, whatever the dialog returned.
            frmMain.Active = false;
            {
                frmProdutoCB form_produtocb = new frmProdutoCB();
                form_produtocb._produto = prod;
                if (form_produtocb.ShowDialog() == DialogResult.OK)
                {
                }
                form_produtocb.Close();
                form_produtocb.Dispose();
            }
            frmMain.Active = oldActive;
        }
    }

    /// <summary>
    /// Tags formcb
    /// </summary>
    class TagBot
    {
        // Vars
        Results result;
        char ch;
        decimal value;

        /// <summary>
        /// Only the result is set. Ch and Value keep their defaults, '\0' and 0.
        /// </summary>
        public TagBot(Results result)
        {
            this.result = result;
        }

        public Results Result
        {
            get { return result; }
        }

        public char Ch
        {
            get { return ch; }
        }
        public decimal Value
        {
            get { return value; }
        }
        public enum Results
        {
            Ok,
        }
    }

}
