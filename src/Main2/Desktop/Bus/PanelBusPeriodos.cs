/*
 * Middle panel of the bus page, a 7 by 2 grid placed directly under the passes panel. For the
 * chosen pass it lists pass periods when the pass's Tipo is Passe and zones when it is Produto. A
 * pick updates the confirm text through PageBus.SetInfo. The ISSelected methods let the page tell
 * which kind of item is selected.
 */
using QuabeLor.Business;
using QuabeLor.Business.Autocarros;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Bus
{
    class PanelBusPeriodos : PanelBots
    {
        /// <summary>
        /// Filled by the static InitList with the periods for no pass. InitList runs as a base
        /// constructor argument, before the instance exists.
        /// </summary>
        static BusPeriodoPasseList list;

        internal PanelBusPeriodos(PageBus parent)
            : base(parent, InitList(), 7,2, Orientations.Vertical)
        {
            maximizeX = true;
            panel.Titulo = MioResources.Periodos;
        }

        private static List<object> InitList()
        {
            list = Pos.Bus.GetPeriodosList(null);
            return list.AsGeneric;
        }



        /// <summary>
        /// Hides the base parent with a typed PageBus so that panelBusPasses and SetInfo can be
        /// reached.
        /// </summary>
        new public PageBus parent
        {
            get { return (PageBus)base.parent; }
        }

        protected override Point GetPanelLocation()
        {
            int l, t;
            l = parent.panelBusPasses.MioPanel.Left;
            t = parent.panelBusPasses.MioPanel.Bottom;
            return new Point(l, t);
        }

        protected override string GetText(IBotTag tag)
        {
            if (tag == null) return "";
            return tag.GetText();
        }

        protected override void OnClick(IBotTag tag)
        {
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
                    parent.SetInfo();
                    break;
            }
        }

        /// <summary>
        /// Moves one page of periods back or forward, staying within the list.
        /// </summary>
        private void NewList(int inc)
        {
            int novo = page + inc;
            // With 12 items per page and 20 in the list, page 0 can go to 1 since 12 < 20, but not
            // to 2 since 24 >= 20. Going below page 0, or having no list, also stops the move.
            if (novo < 0 || list1 == null || (inc > 0 && novo * (bots.Count - 2) >= list1.Count)) return;
            page = novo;
            RefreshPanel();
        }

        /// <summary>
        /// Any other pass type, or no pass, gives an empty title and GetPeriodosList of that pass.
        /// Invalidate repaints the panel so the new title shows.
        /// </summary>
        internal void Refresh(BusPasse passe)
        {
            selected = null;
            page = 0;
            if (passe != null && passe.Tipo == Business.Produtos.ProdutoTipos.Passe)
            {
                panel.Titulo = MioResources.Periodos;
                panel.Invalidate();
                list1 = Pos.Bus.GetPeriodosList(passe).AsGeneric;
            }
            else if (passe != null && passe.Tipo == Business.Produtos.ProdutoTipos.Produto)
            {
                list1 = Pos.Bus.GetZonasList(passe).AsGeneric;
                panel.Titulo = MioResources.Zonas;
                panel.Invalidate();
            }
            else
            {
                panel.Titulo = "";
                panel.Invalidate();
                list1 = Pos.Bus.GetPeriodosList(passe).AsGeneric;
            }
            
            RefreshPanel();
            
        }

        private void Select()
        {
        }

        internal object GetSelected()
        {
            if (selected == null) return null;
            return selected.Tag;
        }

        internal bool ISSelectedPeriodo()
        {
            if (selected == null) return false;
            if (selected.Tag is BusPeriodoPasse) return true;
            return false;
        }

        internal bool ISSelectedZona()
        {
            if (selected == null) return false;
            if (selected.Tag is BusZona) return true;
            return false;
        }
    }
}
