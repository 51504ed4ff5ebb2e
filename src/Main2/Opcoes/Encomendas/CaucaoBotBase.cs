/*
 * Base for square 100-pixel POS buttons that place themselves on a MioPanel grid. The constructor
 * computes the location from cell (x, y) with a 105-pixel pitch, adds the button to the panel and
 * enlarges the panel to contain it, so cell (1, 2) lands at (105, 210).
 */
#region Using

using System.Drawing;
using System.Windows.Forms;
using QuabeLor;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.Containers;
using QuabeLor.Forms.SIGE3;
using QuabeLor.SIGE3.POS.App.Components;
using sige3 = QuabeLor.Business;
using QuabeLor.Types;
using QuabeLor.Types.Enums2;
using QuabeLor.Strings;

#endregion

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    public class CaucaoBotBase : MioBotaoPOS
    {
        private MioPanel _panel;
        private int _x;
        private int _y;
        private EventOnClick _onClick;

        private int botMargin = 5;
        private int botSize = 100;

        protected CaucaoBotBase(MioPanel panel, int x, int y)
        {
            _panel = panel;
            _x = x;
            _y = y;

            Size = new Size(botSize, botSize);
            Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));

            // Added before the size check; the panel only grows, never shrinks.
            panel.Controls.Add(this);

            if (panel.Width < Right) panel.Width = Right;
            if (panel.Height < Bottom) panel.Height = Bottom;
        }

        #region Events

        public delegate void EventOnClick();

        private void RaiseOnClick()
        {
            if (_onClick == null) return;
            _onClick();
        }


        #endregion

    }
}
