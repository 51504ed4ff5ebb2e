/*
 * Lets the user split the current sale into a second list. The left grid starts with the session's
 * lines, and arrow buttons move one unit or a whole line between the left and right grids. Every
 * button click goes through bot_Click, which dispatches on the button's Tag string and then
 * enables OK only while the right grid holds lines. Lines are matched across grids by ProdutoID,
 * so moving into a grid that already has the product raises that line's quantity instead of adding
 * a row. Run shows the form modally and returns the right grid's list on OK, or null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmFacturaDividida : Form
    {
        PanelGridFactura _gridorigem;
        PanelGridFactura _griddestino;
        /// <summary>
        /// Width of each grid column: the frame's width minus a 75-pixel strip for the arrow
        /// buttons, halved. It is set in InitPanels and used to place both grids and the arrow
        /// buttons.
        /// </summary>
        int janela = 0;
        MioBotao bok;
        RoundFrame roundFrame1;
        MioLabel lbTitulo;
        RoundFrame roundFrame3;

        public frmFacturaDividida()
        {
            InitializeComponent();
            lbTitulo.Text = MioResources.FacturaDividida;
            this.InitPanels();
        }

        void InitPanels()
        {
            // With the designer width of 764, (764 - 75) / 2 = 344. The left grid then spans 10 to
            // 344, the arrows start at 349, and the right grid starts at 764 - 344 = 420 with
            // width 334.
            janela = (roundFrame3.Width - 75) / 2;
            _gridorigem = new PanelGridFactura(false, MioResources.ProdutosVendaSuspensa);
            roundFrame3.Controls.Add(this._gridorigem);
            _gridorigem.Top = 15;
            _gridorigem.Left = 10;
            _gridorigem.Height = roundFrame3.Height - 100;
            _gridorigem.Width = janela - 10;

            // A new list is built so that moves add and remove entries here without touching the
            // session's own Lines list; each entry is taken through Clone.
            var linhas = new List<PosSessionProdutc>();

            for (int i = 0; i < frmMain.Session.Lines.Count; i++)
            {
                linhas.Add(frmMain.Session.Lines[i].Clone());
            }

            _gridorigem.Linhas = linhas;
            _gridorigem.RefreshPanel();
            _gridorigem.RunTester();

            // Arrow buttons are stacked at Top 75, 150, 225 and 300, and their Tag strings must
            // match the cases in bot_Click.
            NewBot(1, "", QuabeLor.Resources.Resources.GetIcon("Right"), "AllRight");
            NewBot(2, "", QuabeLor.Resources.Resources.GetIcon("navigate_right"), "Right");
            NewBot(3, "", QuabeLor.Resources.Resources.GetIcon("navigate_left"), "Left");
            NewBot(4, "", QuabeLor.Resources.Resources.GetIcon("Left"), "AllLeft");

            _griddestino = new PanelGridFactura(true, MioResources.ProdutosFacturar);
            roundFrame3.Controls.Add(this._griddestino);
            _griddestino.Top = 15;
            _griddestino.Left = roundFrame3.Width - janela;
            _griddestino.Height = roundFrame3.Height - 100;
            _griddestino.Width = janela - 10;
            _griddestino.Linhas = new List<PosSessionProdutc>();
            _griddestino.RefreshPanel();
            _griddestino.RunTester();

            // Bottom-row buttons are counted from the right edge, with Cancel at x 0 and OK at x
            // 1. OK starts disabled because the right grid is empty.
            NewBot2(0, MioResources.Cancel, QuabeLor.Resources.Resources.GetIcon("Cancel"), "Cancelar");
            bok = NewBot2(1, MioResources.Ok, QuabeLor.Resources.Resources.GetIcon("Ok"), "OK");
            bok.Enabled = false;
        }

        void refreshBotOK()
        {
            bok.Enabled = this._griddestino.Linhas.Count > 0;
        }

        MioBotao NewBot(int y, string texto, Icon icon, string tag)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Square;
            bot.Width = 65;
            bot.Height = 65;
            bot.Left = janela + 5;
            bot.Top = (y * 75);
            bot.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.ImageAlign = ContentAlignment.MiddleCenter;
            bot.Text = texto;
            bot.Tag = tag;
            roundFrame3.Controls.Add(bot);
            bot.Click += bot_Click;
            return bot;
        }

        MioBotao NewBot2(int x, string texto, Icon icon, string tag)
        {
            MioBotao bot = new MioBotao();
            bot.Formato = MioBotao.Formatos.Square;
            bot.Width = 65;
            bot.Height = 65;
            // With the designer width, x = 0 gives 764 - 75 = 689 and x = 1 gives 614.
            bot.Left = roundFrame3.Width - (x + 1) * 75;
            bot.Top = roundFrame3.Height - 75;
            bot.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            bot.Icone = icon;
            bot.Text = texto;
            bot.Tag = tag;
            roundFrame3.Controls.Add(bot);
            bot.Click += bot_Click;
            return bot;
        }

        /// <summary>
        /// Casts the sender to MioBotao and its Tag to string, so only buttons built by NewBot and
        /// NewBot2 should be wired to this handler.
        /// </summary>
        void bot_Click(object sender, EventArgs e)
        {
            switch ((string)((MioBotao)sender).Tag)
            {
                case "OK":
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;

                case "Cancelar":
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;

                case "AllLeft":
                    this.SendAllToLeft();
                    break;

                case "Left":
                    this.SendToLeft();
                    break;

                case "Right":
                    this.SendToRight();
                    break;

                case "AllRight":
                    this.SendAllToRight();
                    break;
            }

            // Runs after every case, including OK and Cancel, so the OK button tracks whether the
            // right grid has any line.
            this.refreshBotOK();
        }

        /// <summary>
        /// Moves one unit of the selected left line. The right grid gets a clone with quantity 1,
        /// or its matching line is incremented; then the source line is decremented and removed
        /// when it reaches 0. For example, a line of 3 takes three clicks to leave the left grid
        /// and ends as a right line of 3.
        /// </summary>
        void SendToRight()
        {
            PosSessionProdutc linha = _gridorigem.GetSelected();
            if (linha == null)
                return;

            int posicao = this.ExisteProduto(linha.Produto, _griddestino.Linhas);
            if (posicao == -1)
            {
                PosSessionProdutc linhaclone = linha.Clone();
                linhaclone.SetQuant(1);
                _griddestino.Linhas.Add(linhaclone);
            }
            else
            {
                _griddestino.Linhas[posicao].IncQuant();
            }

            linha.DecQuant();
            if (linha.Quant == 0)
            {
                posicao = this.ExisteProduto(linha.Produto, _gridorigem.Linhas);
                if (posicao != -1)
                    _gridorigem.Linhas.RemoveAt(posicao);
            }

            _gridorigem.RefreshPanel();
            _griddestino.RefreshPanel();
        }

        /// <summary>
        /// Mirror of SendToRight, moving one unit from the right grid back to the left.
        /// </summary>
        void SendToLeft()
        {
            PosSessionProdutc linha = _griddestino.GetSelected();
            if (linha == null)
                return;

            int posicao = this.ExisteProduto(linha.Produto, _gridorigem.Linhas);
            if (posicao == -1)
            {
                PosSessionProdutc linhaclone = linha.Clone();
                linhaclone.SetQuant(1);
                _gridorigem.Linhas.Add(linhaclone);
            }
            else
            {
                _gridorigem.Linhas[posicao].IncQuant();
            }

            linha.DecQuant();
            if (linha.Quant == 0)
            {
                posicao = this.ExisteProduto(linha.Produto, _griddestino.Linhas);
                if (posicao != -1)
                    _griddestino.Linhas.RemoveAt(posicao);
            }

            _gridorigem.RefreshPanel();
            _griddestino.RefreshPanel();
        }

        /// <summary>
        /// Moves the whole selected right line. When the left grid lacks the product, the same
        /// object is handed over. Otherwise the left line gets one IncQuant per unit (Quant 2 means
        /// two calls), and the right line is dropped.
        /// </summary>
        void SendAllToLeft()
        {
            PosSessionProdutc linha = _griddestino.GetSelected();
            if (linha == null)
                return;

            int posicao = this.ExisteProduto(linha.Produto, _gridorigem.Linhas);
            if (posicao == -1)
                _gridorigem.Linhas.Add(linha);
            else
            {
                for (int q = 0; q < linha.Quant; q++)
                {
                    _gridorigem.Linhas[posicao].IncQuant();
                }
            }

            _griddestino.Linhas.Remove(linha);
            _gridorigem.RefreshPanel();
            _griddestino.RefreshPanel();
        }

        /// <summary>
        /// Mirror of SendAllToLeft, moving the whole selected line from left to right.
        /// </summary>
        void SendAllToRight()
        {
            PosSessionProdutc linha = _gridorigem.GetSelected();
            if (linha == null)
                return;

            int posicao = this.ExisteProduto(linha.Produto, _griddestino.Linhas);
            if (posicao == -1)
                _griddestino.Linhas.Add(linha);
            else
            {
                for (int q = 0; q < linha.Quant; q++)
                {
                    _griddestino.Linhas[posicao].IncQuant();
                }
            }

            _gridorigem.Linhas.Remove(linha);
            _gridorigem.RefreshPanel();
            _griddestino.RefreshPanel();
        }

        /// <summary>
        /// Linear search that returns the index of the first line whose product has the same
        /// ProdutoID, or -1 when there is none, including for an empty list.
        /// </summary>
        int ExisteProduto(QuabeLor.Business.Produtos.Produto produto, List<PosSessionProdutc> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Produto.ProdutoID == produto.ProdutoID)
                    return i;
            }

            return -1;
        }
        /// <summary>
        /// Shows the form modally. On OK it returns the right grid's list, which the OK button
        /// allows only while it holds lines; on Cancel or any other result it returns null, which
        /// callers must check.
        /// </summary>
        internal static List<PosSessionProdutc> Run()
        {
            frmFacturaDividida frm = new frmFacturaDividida();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                return frm._griddestino.Linhas;
            }
            else
                return null;
        }
    }
}
