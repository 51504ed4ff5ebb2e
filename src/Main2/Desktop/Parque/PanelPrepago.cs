/*
 * Vertical grid of monthly parking passes, seven by four, for PageParquePre. It starts from a list
 * loaded with no user and is rebound for the logged-in user by Refresh(ut). Unlike the post-paid
 * grid, it handles scroll buttons itself by rebuilding the tags through NewList. A product click
 * clears the selection, reruns the base click handling and asks the page to update its confirm
 * panel.
 */
using System.Collections.Generic;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Business.Produtos;

using System.Drawing;


using QuabeLor.Business.Interfaces;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    class PanelPrepago : PanelBotsParque
    {
        #region Variaveis

        /// <summary>
        /// Shared static list, rewritten each time a PanelPrepago is constructed.
        /// </summary>
        static private ProdutoList list;

        private Utilizador _ut = null;

        #endregion

        #region Construtores

        internal PanelPrepago(PageParquePre parent)
            : base(parent, InitList(), 7, 4, Orientations.Vertical)
        {
            maximizeX = true;

            panel.Titulo = MioResources.Pre_pagamento;
        }

        #endregion

        #region

        protected new PageParquePre parent
        {
            get { return (PageParquePre)base.parent; }
        }


        #endregion

        private static List<object> InitList()
        {
            list = ProdutoParqueLista.GetLista(null, ProdutoTipos.IPARQUE__MENSALIDADE);
            return (List<object>)list.AsGeneric;
        }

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
            // The base handler runs for every click, including a null tag, before the handling
            // here.
            base.OnClick(tag);
            if (tag == null) return;

            switch (tag.Tipo)
            {
                        
                case IBotTag.Tipos.ScrollLeft:
                case IBotTag.Tipos.ScrollUp:
                    // NewList turns -1 into 0, so left and up rebind from the start of the list,
                    // while right and down rebind from one page in.
                    NewList(-1);
                    break;
                case IBotTag.Tipos.ScrollRight:
                case IBotTag.Tipos.ScrollDown:
                    NewList(+1);
                    break;
                default:
                    // The selection is cleared and the base handler runs again before SetInfo
                    // reads the selection.
                    selected = null;
                    base.OnClick(tag);
                    parent.SetInfo();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Reloads list1 for _ut and binds buttons from k = (bots.Count - 2) * inc. With 30 buttons
        /// and inc 1, the first button gets item 28, and buttons past the end get null.
        /// </summary>
        private void NewList(int inc)
        {
            if (inc < 0) inc = 0;

            list1 = ((List<object>)ProdutoParqueLista.GetLista(_ut, ProdutoTipos.IPARQUE__MENSALIDADE).AsGeneric);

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
        /// Called by PageParquePre.RefreshPage. It stores the user, clears the selection, returns
        /// to page 0 and rebinds.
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

        internal Produto GetSelected()
        {
            if (selected == null) return null;
            return (Produto)selected.Tag;
        }

        internal bool ISSelectedPre()
        {
            if (selected == null) return false;
            if (selected.Tag is Produto) return true;
            return false;
        }
    }
}
