/*
 * Confirmation area for the monthly-pass page: a bordered panel under the PanelPrepago grid with a
 * gray label and a round image button. SetInfo shows the selected pass's details. A click with a
 * user logged in calls frmMain.SellParquePre for that pass. The label then shows the error message
 * or is cleared.
 */
using System;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Business;
using QuabeLor.Strings;


using System.Windows.Forms;

using QuabeLor.Business.Produtos;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Pos;


using QuabeLor.Sige3.Pos;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class PanelPreConfirm
    {
        PageParquePre _parent;

        POSPanel panel;
        Label label;
        MioBotao bot;

        public PanelPreConfirm(PageParquePre parent)
        {
            _parent = parent;
            InitPanel();
        }

        private void InitPanel()
        {
            panel = new POSPanel();
            panel.drawBorderLine = true;
            _parent.Controls.Add(panel);
            InitLabel();
            InitBotao();
        }

        private void InitLabel()
        {
            label = new Label();
            label.AutoSize = false;
            label.Location = new System.Drawing.Point(10, 10);
            label.Font = new System.Drawing.Font("Arial", 30, System.Drawing.FontStyle.Bold);
            label.ForeColor = System.Drawing.Color.Gray;
            
            panel.Controls.Add(label);
        }

        private void InitBotao()
        {
            bot = new MioBotao();
            bot.Tipo = MioBotao.Tipos.Imagem;
            bot.Formato = MioBotao.Formatos.Redondo;
            bot.Size = new System.Drawing.Size(75, 75);
            bot.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.POSButtonLightBlue;
            bot.BackgroundImageLayout = ImageLayout.Stretch;
            panel.Controls.Add(bot);
            bot.Click += new EventHandler(bot_Click);
            
        }


        void bot_Click(object sender, EventArgs e)
        {
            if (GetUtilizador() == null) return;
            DoSell();
        }

        void DoSell()
        {
            // Stays ProdutoNotFound when no pass is selected, so SellParquePre is not called.
            ParqueVendaResult r = new ParqueVendaResult(ParqueVendaResult.Results.ProdutoNotFound);
            if (_parent.IsSelectedPre())
            {
                Produto p = _parent.GetPre();
                // Unlike the post-paid sale, only the product is passed and no access list.
                r = frmMain.SellParquePre(p);
            }

            if (r != null && r.IsNOk())
            {
                label.Text = r.GetErrorMsg();
            }
            else
            {
                label.Text = "";
            }
        }



        PosSession GetPosSession()
        {
            return frmMain.Session;
        }

        Utilizador GetUtilizador()
        {
            return _parent.GetUtilizador();
        }

        /// <summary>
        /// Sits 10 px below the grid's MioPanel and ends 10 px above the page bottom. For example,
        /// page height 700 and MioPanel bottom 500 give Top 510 and Height 180.
        /// </summary>
        public void Resize()
        {
            panel.Width = _parent.panelprepago.MioPanel.Width;
            panel.Height = _parent.Height - _parent.panelprepago.MioPanel.Bottom - 20;
            panel.Left = _parent.panelprepago.MioPanel.Left;
            panel.Top = _parent.panelprepago.MioPanel.Bottom + 10;

            // The button goes first because ResizeLabel reads bot.Left.
            ResizeBotao();
            ResizeLabel();

        }


        private void ResizeLabel()
        {
            label.Width = bot.Left - 10;
            label.Height = panel.Height - 20;
        }

        private void ResizeBotao()
        {
            // Anchors the 75 px button 10 px from the right and bottom edges.
            bot.Left = panel.Width - bot.Width-10;
            bot.Top = panel.Height - bot.Height - 10;
        }


        internal void Refresh()
        {
        }

        internal void SetInfo(string mensagem)
        {
            // Switches to 20 pt, replacing the 30 pt font set in InitLabel.
            label.Font = new System.Drawing.Font("Arial", 20, System.Drawing.FontStyle.Bold);
            label.Text = mensagem;
        }
    
    }


}
