/*
 * Vertical grid of post-paid parking products, seven by two, for PageParquePos. Its first list is
 * loaded with no user. Refresh(ut) then rebinds it for that user, resetting the selection and the
 * page. For a logged-in user, GetPreco shows the price of that user's unpaid accesses per product;
 * otherwise it shows the plain price. Non-scroll clicks make the page update its confirm panel.
 */
using System.Collections.Generic;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Interfaces;
using QuabeLor.Business.ControloAcessos;
using System.Drawing;

using QuabeLor.Business.Pos;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class PanelPosPago : PanelBotsParque
    {
        #region Variaveis

        /// <summary>
        /// Static, so it is shared by all instances and overwritten by every construction through
        /// InitList.
        /// </summary>
        static private ProdutoList list;
        Utilizador _ut;

        #endregion

        #region Construtores

        internal PanelPosPago(PageParquePos parent)
            : base(parent, InitList(), 7, 2, Orientations.Vertical)
        {
            maximizeX = true;

            panel.Titulo = MioResources.PosPago;
        }

        #endregion

        /// <summary>
        /// Must be static because it runs as a base-constructor argument, before the instance
        /// exists. It loads the list for no user.
        /// </summary>
        private static List<object> InitList()
        {
            list = ProdutoParqueLista.GetLista(null, ProdutoTipos.IPARQUE__POSPAGO);
            return (List<object>)list.AsGeneric;
        }
        #region

        /// <summary>
        /// Typed view of the base parent. The cast holds because the constructor receives a
        /// PageParquePos.
        /// </summary>
        public new PageParquePos parent
        {
            get { return (PageParquePos)base.parent; }
        }


        #endregion

        #region Override Methods

        protected override Point GetPanelLocation()
        {
            return new Point(0, 0);
        }

        protected override string GetText(IBotTag tag)
        {
            if (tag == null)
                return "";
            return tag.GetText();
        }

        protected override void OnClick(IBotTag tag)
        {
            if (tag == null) return;

            // Scroll buttons only page the grid. Any other button also makes the page rewrite the
            // confirm details.
            switch (tag.Tipo)
            {
                case IBotTag.Tipos.ScrollLeft:
                case IBotTag.Tipos.ScrollUp:
                case IBotTag.Tipos.ScrollRight:
                case IBotTag.Tipos.ScrollDown:
                    base.OnClick(tag);
                    break;
                default:
                    base.OnClick(tag);
                    parent.SetInfo();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// A negative inc becomes 0. k is the first item of page inc, with bots.Count - 2 items per
        /// page, so with 14 buttons inc 1 starts at item 12.
        /// </summary>
        private void NewList(int inc)
        {
            if (inc < 0) inc = 0;

            list1 = ((List<object>)ProdutoParqueLista.GetLista(_ut, ProdutoTipos.IPARQUE__POSPAGO).AsGeneric);

            int k = (bots.Count - 2) * inc;
            for (int i = 0; i < bots.Count; i++)
            {
                if (list1.Count > k + i)
                    ((ParqueBotTag)(bots[i].Tag)).Tag = list1[k + i];
                else
                    ((ParqueBotTag)(bots[i].Tag)).Tag = null;
            }

            RefreshPanel();
        }

        /// <summary>
        /// Called by PageParquePos.RefreshPage. It clears the selection and returns to page 0
        /// before rebinding for ut.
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

        protected override string GetPreco(IBotTag Tag)
        {
            if (Tag == null) return "";

            if (Tag.Tag is Produto)
            {
                PrecoProduto p;
                
                Produto t = (Produto)Tag.Tag;
                if (t.Tipo == ProdutoTipos.IPARQUE__POSPAGO)
                {                   
                    if (_ut != null)
                    {
                        // This call also refreshes the page's cached unpaid list for this product.
                        p = t.GetBusiness().GetPrecoParquePorPagar(parent.GetParqueParaPagar(t));
                        if (p != null) return MioConv.ToStr(p.Valor);
                    }
                    else
                    {
                        p = t.GetPrecoProduto(null, null, 0);
                        if (p != null) return MioConv.ToStr(p.Valor);
                    }
                }
                else return "";
            }
            return "";
        }

        /// <summary>
        /// The cast expects a Produto, so callers check ISSelectedPos first.
        /// </summary>
        internal Produto GetSelected()
        {
            if (selected == null) return null;
            return (Produto)selected.Tag;
        }

        internal bool ISSelectedPos()
        {
            if (selected == null) return false;
            if (selected.Tag is Produto) return true;
            return false;
        }
    }
}
