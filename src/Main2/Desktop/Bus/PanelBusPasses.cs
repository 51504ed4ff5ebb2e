/*
 * Top panel of the bus page, a 7 by 2 grid of passes and tickets anchored at the page's origin.
 * Refresh(Utilizador) reloads the list for that user and resets page and selection. Clicking an
 * item hands it to PageBus.SelectPasse and updates the confirm text, while scroll buttons rebuild
 * the list.
 */
using QuabeLor.Business;
using QuabeLor.Business.Autocarros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus
{
    class PanelBusPasses : PanelBots
    {
        Utilizador _ut = null;

        /// <summary>
        /// InitList is static and stores its list here because it runs as a base constructor
        /// argument, before the instance exists.
        /// </summary>
        static BusPasseList list22;

        protected PageBus parent
        {
            get { return (PageBus)base.parent; }
        }

        internal PanelBusPasses(PageBus parent)
            : base(parent, InitList(), 7, 2, Orientations.Vertical)
        {
            maximizeX = true;
            panel.Titulo = MioResources.Passes_Bilhetes;
        }

        private static List<object> InitList()
        {
            list22 = Pos.Bus.GetPassesList();
            return list22.AsGeneric;
        }

        protected override Point GetPanelLocation()
        {
            return new Point(0, 0);
        }

        protected override string GetText(IBotTag tag)
        {

            if (tag == null) return "";
            return tag.GetText();
        }

        protected override void OnClick(IBotTag tag)
        {
            base.OnClick(tag);
            if (tag == null) return;

            switch (tag.Tipo)
            {
                case IBotTag.Tipos.ScrollLeft:
                case IBotTag.Tipos.ScrollUp:
                    NewList(-1);
                    break;
                case IBotTag.Tipos.ScrollRight:
                case IBotTag.Tipos.ScrollDown:
                    NewList(1);
                    break;
                default:
                    base.OnClick(tag);
                    parent.SelectPasse((BusPasse)tag.Tag);
                    parent.SetInfo();
                    break;
            }


        }

        /// <summary>
        /// Without a user the general pass list is shown; with one, only the user's passes that
        /// CanSell allows remain. Each button then gets the item at n + i, where n is the page size
        /// bots.Count - 2 times inc, or null past the end of the list.
        /// </summary>
        private void NewList(int inc)
        {
            if (inc < 0) inc = 0;
            int n;
            if (_ut == null) list1 = Pos.Bus.PassesList.AsGeneric;
            else
            {
                BusPasseList lista = Pos.Bus.GetPassesListUtilizador(_ut, MioApplication.SIGE.Autocarro.Params.BUSRetiraDesconto100, true);
                lista.Filter(p => p.CanSell(_ut));
                list1 = lista.AsGeneric;
            }


            n = (bots.Count - 2) * inc;
            for (int i = 0; i < this.bots.Count; i++)
            {
                if (list1.Count > n + i) ((BusBotTag)((Control)bots[i]).Tag).Tag = list1[n + i];
                else ((BusBotTag)((Control)bots[i]).Tag).Tag = null;
            }
            RefreshPanel();
        }

        internal override void RefreshPanel()
        {
            base.RefreshPanel();
        }

        internal override void Resize()
        {
            base.Resize();
        }

        public override void RefreshBot(MioBotaoPOS bot)
        {
            base.RefreshBot(bot);
        }

        /// <summary>
        /// Clears the selection and page before rebuilding, so GetSelected returns null until a
        /// pass is clicked again.
        /// </summary>
        internal void Refresh(Utilizador ut)
        {
            _ut = ut;
            selected = null;
            page = 0;
            NewList(0);
            Select();
            RefreshPanel();
        }

        private void Select()
        {
        }

        /// <summary>
        /// Casts the selected button's Tag to BusPasse; returns null when nothing is selected.
        /// </summary>
        internal BusPasse GetSelected()
        {
            if (selected == null) return null;
            return (BusPasse)selected.Tag;
        }
    }
}
