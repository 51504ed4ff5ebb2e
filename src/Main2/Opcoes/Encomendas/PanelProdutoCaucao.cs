/*
 * Pages a deposit list through a 5x3 grid of buttons with up and down scroll buttons, the same
 * layout used for orders, and titles the panel with the deposits caption. Buttons are created once
 * and rebound through SetProduto on each page; empty slots get null.
 */
using QuabeLor.SIGE3.POS.App.Components;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    internal class PanelProdutoCaucao : POSPanel
    {
        private CaucaoModelList _Encomendas;

        public CaucaoBot[] bots;
        private CaucaoScrollBot botScrollUp;
        private CaucaoScrollBot botScrollDn;

        /// <summary>
        /// First list position shown; it moves in steps of 15 and stays at or above zero.
        /// </summary>
        private int index0 = 0;
        private int nbotsx = 5;
        private int nbotsy = 3;

        internal PanelProdutoCaucao(CaucaoModelList list)
        {
            _Encomendas = list;

            bots = new CaucaoBot[nbotsx * nbotsy];

            CreateBots();
            RefreshBots();

            Titulo = Strings.MioResources.Caucoes;
        }

        private void CreateBots()
        {
            for (int x = 0; x < nbotsx; x++)
            {
                for (int y = 0; y < nbotsy; y++)
                {
                    bots[y * nbotsx + x] = new CaucaoBot(this, x, y);
                }
            }

            botScrollUp = CaucaoScrollBot.NewScrollUp(this, nbotsx, 0, new CaucaoScrollBot.EventOnScroll(ScrollUp));
            botScrollDn = CaucaoScrollBot.NewScrollDn(this, nbotsx, nbotsy - 1, new CaucaoScrollBot.EventOnScroll(ScrollDn));
        }
        private void RefreshBots()
        {
            botScrollUp.Enabled = index0 > 0;
            // Down-scroll stays enabled only while items remain past this page. With 20 deposits,
            // it is enabled at 0. At 15 it is disabled, slots 0 to 4 show items 15 to 19, and
            // slots 5 to 14 are blanked.
            botScrollDn.Enabled = _Encomendas.Count - index0 > bots.Length;

            int index = index0;
            for (int i = 0; i < bots.Length; i++)
            {
                if (index < _Encomendas.Count) bots[i].SetProduto(_Encomendas[index]);
                else bots[i].SetProduto(null);
                index++;
            }
        }
        private void ScrollDn()
        {
            if (index0 + bots.Length < _Encomendas.Count)
            {
                index0 += bots.Length;
                RefreshBots();
            }
        }
        private void ScrollUp()
        {
            if (index0 > 0)
            {
                index0 -= bots.Length;
                RefreshBots();
            }
        }
        internal void ResizePanel()
        {
        }
    }
}
