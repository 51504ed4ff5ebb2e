/*
 * Builds a numeric-entry panel with a bordered title bar on top and a bordered keyboard area under
 * it. The Tipos value chosen in the constructor decides which keyboard is made:
 * NumericKeyBoardSearch for Search, or NumericKeyboard for Numeric and any other value. The
 * keyboard's confirm, cancel and search clicks are passed on through OnConfirmar, which carries
 * the typed text, OnCancelar and OnSearch.
 */
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuabeLor.SIGE3.POS.App.Components
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    #region POSPanelManualBase 

    /// <summary>
    /// POSPanelManualBase
    /// </summary>
    internal class POSPanelManualBase : POSPanel
    {
        #region private

        POSPanel panelTitle;
        POSPanel panelKeyboard;
        string titulo;
        Tipos tipo;
        MioLabel labelTitle;
        NumericKeyboard numKb;
        NumericKeyBoardSearch numKbS;

        #endregion

        /// <summary>
        /// POSPanelManualBase
        /// </summary>
        public POSPanelManualBase(Tipos tipo, string titulo, int width, int heigth)
        {
            this.tipo = tipo;
            this.titulo = titulo;
            this.Width = width;
            this.Height = heigth;
            // Width and height must be set before InitPanels, because the title and keyboard
            // panels take their sizes from them.
            InitPanels();
        }

        #region Inicia dados

        /// <summary>
        /// Iniciar os paineis
        /// </summary>
        void InitPanels()
        {
            panelTitle = new POSPanel();
            panelKeyboard = new POSPanel();
            // InitTitle must come first, because InitKeyboard places the keyboard panel below
            // panelTitle's final height.
            InitTitle();
            InitKeyboard();

            Left = 0;
            Top = 0;
        }

        /// <summary>
        /// Iniciar o label
        /// </summary>
        void InitTitle()
        {
            panelTitle.Width = this.Width;

            labelTitle = new MioLabel();
            labelTitle.AutoSize = false;
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            labelTitle.ForeColor = Color.Black;
            labelTitle.Font = new Font("Arial", 15);
            labelTitle.Width = panelTitle.Width - 20;
            labelTitle.Height = 30;
            labelTitle.Top = 10;
            labelTitle.Left = 10;
            labelTitle.Text = titulo;
            labelTitle.BackColor = Color.Transparent;
            panelTitle.Controls.Add(labelTitle);
            // The title panel is 30 + 20 = 50 pixels high, leaving 10 pixels around the label.
            panelTitle.Height = labelTitle.Height + 20;
            panelTitle.Left = 0;
            panelTitle.Top = 0;
            panelTitle.drawBorderLine = true;
            this.Controls.Add(panelTitle);
        }

        /// <summary>
        /// Iniciar o teclado
        /// </summary>
        void InitKeyboard()
        {
            panelKeyboard.drawBorderLine = true;
            panelKeyboard.Width = this.Width;
            panelKeyboard.Height = this.Height - panelTitle.Height - 10;
            // There is a 10-pixel gap below the title. For a 400×500 panel, the keyboard area
            // starts at 60 and is 440 high. Its Left stays at 0 from the POSPanel constructor.
            panelKeyboard.Top = panelTitle.Height + 10;
            panelTitle.Left = 0;
            switch (tipo)
            {
                case Tipos.Search:

                    numKbS = new NumericKeyBoardSearch();
                    numKbS.BackColor = Color.Transparent;
                    numKbS.ButtonsBGImage = Resources.POSButtonGold75;
                    numKbS.Titulo = "";
                    // The keyboard is centred in the keyboard area. If the keyboard is larger than
                    // the area, the offset is negative.
                    numKbS.Left = (panelKeyboard.Width - numKbS.Width) / 2;
                    numKbS.Top = (panelKeyboard.Height - numKbS.Height) / 2;
                    numKbS.OnConfirmar += numKb_OnConfirmar;
                    numKbS.OnCancelar += numKb_OnCancelar;
                    numKbS.OnSearchClick += numKbS_OnSearchClick;
                    panelKeyboard.Controls.Add(numKbS);

                    break;
                case Tipos.Numeric:
                default:
                    numKb = new NumericKeyboard();
                    numKb.BackColor = Color.Transparent;
                    numKb.ButtonsBGImage = Resources.POSButtonGold75;
                    numKb.Titulo = "";
                    numKb.Left = (panelKeyboard.Width - numKb.Width) / 2;
                    numKb.Top = (panelKeyboard.Height - numKb.Height) / 2;
                    numKb.OnConfirmar += numKb_OnConfirmar;
                    numKb.OnCancelar += numKb_OnCancelar;
                    panelKeyboard.Controls.Add(numKb);
                    break;
            }
            this.Controls.Add(panelKeyboard);
        }

        #endregion

        #region Eventos

        public delegate void EventOnConfirmar(string num);
        public event EventOnConfirmar OnConfirmar;
        void numKb_OnConfirmar(object sender, EventArgs e)
        {
            if (OnConfirmar != null)
            {
                string texto = "";
                // Only one of numKb or numKbS is created, so the text comes from whichever exists.
                // If neither has text, an empty string is sent.
                if (numKb != null)
                    texto = numKb.Texto;
                if (numKbS != null)
                    texto = numKbS.Texto;

                OnConfirmar(texto);
            }
        }

        public delegate void EventOnCancelar();
        public event EventOnCancelar OnCancelar;
        void numKb_OnCancelar(object sender, EventArgs e)
        {
            if (OnCancelar != null)
                OnCancelar();
        }

        public delegate void EventOnSearch();
        public event EventOnSearch OnSearch;

        void numKbS_OnSearchClick()
        {
            if (OnSearch != null)
                OnSearch();
        }

        #endregion

        #region Tipos

        public enum Tipos
        {
            Numeric,
            Search,
        }

        #endregion
    }

    #endregion 


}
