/*
 * Scroll arrow buttons made through NewScrollUp or NewScrollDn, which differ only in the image
 * they set. The private constructor stores the callback and hooks Click, so each click calls
 * onScroll, and a null callback makes clicks do nothing.
 */
#region Using

using System;
using System.Drawing;
using QuabeLor.Forms.Containers;


#endregion

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    public class CaucaoScrollBot : EncomendaBotBase
    {
        /// <summary>
        /// The factories are the only way to build this button, since its constructor is private.
        /// </summary>
        public static CaucaoScrollBot NewScrollUp(MioPanel panel, int x, int y, EventOnScroll onScroll)
        {
            CaucaoScrollBot bot = new CaucaoScrollBot(panel, x, y, onScroll);
            bot.Image = Properties.Resources.POSScrollUp90;
            return bot;
        }
        public static CaucaoScrollBot NewScrollDn(MioPanel panel, int x, int y, EventOnScroll onScroll)
        {
            CaucaoScrollBot bot = new CaucaoScrollBot(panel, x, y, onScroll);
            bot.Image = Properties.Resources.POSScrollDown90;
            return bot;
        }

        private EventOnScroll _onScroll;

        private CaucaoScrollBot(MioPanel panel, int x, int y, EventOnScroll onScroll)
            : base(panel, x, y)
        {
            _onScroll = onScroll;
            Click += EncomendaScrollBot_Click;
        }
        private void EncomendaScrollBot_Click(object sender, EventArgs e)
        {
            RaiseOnScroll();
        }

        #region Events

        public delegate void EventOnScroll();
        private void RaiseOnScroll()
        {
            if (_onScroll == null) return;
            _onScroll();
        }

        #endregion
    }
}
