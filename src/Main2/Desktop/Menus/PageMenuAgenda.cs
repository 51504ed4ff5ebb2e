/*
 * Shows the components of one scheduled menu as five rows of 70-pixel buttons, one row per
 * component type, and lets the user pick at most one component per row before adding the menu
 * through the parent form. Refresh stores the menu and rebuilds every row. Each row keeps its own
 * page start index in its panel Tag, and a row longer than the width allows ends in a next-page
 * button. Selection is stored on the component objects themselves. The Add button is enabled only
 * while each mandatory type that has components has one selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.SIGE3.POS.App.Main2;
using System.Drawing;
using QuabeLor.Business.Menus;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Forms;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class PageMenuAgenda : POSPanel
    {
        frmMenuAgenda _parent;
        MioBotao bok;
        MenuAgenda _ma;
        MenuAgendaComponenteList listap, listas, listab, listaso, listao; //Listas dos Componentes
        /// <summary>
        /// The five row panels in type order: index i holds type i + 1, and each panel's Tag is the
        /// index of the first component shown on it.
        /// </summary>
        List<FlowLayoutPanel> ListaFlow;
        /// <summary>
        /// Number of buttons that fit in one row, recomputed from the page width on each refresh; a
        /// row with more components than this keeps its last slot for the next-page button.
        /// </summary>
        int maxbotoes = 0;

        internal PageMenuAgenda(frmMenuAgenda fma)
        {
            _parent = fma;
            this.Titulo = MioResources.Componentes;
            InitFlows();

            bok = new MioBotao();
            bok.Text = MioResources.Adicionar;
            bok.Height = 50;
            bok.Width = 100;
            bok.TextAlign = ContentAlignment.MiddleCenter;
            bok.Icone = Resources.icon_esgotado;
            // Clicking passes the current menu to the parent form; RefreshBotOK keeps the button
            // disabled while a mandatory type lacks a choice.
            bok.Click += new EventHandler(bok_Click);
            this.Controls.Add(bok);
        }

        void bok_Click(object sender, EventArgs e)
        {
            _parent.AddSelection(_ma);
        }

        internal void Refresh(MenuAgenda ma)
        {
            // Must run before any row is built, since RefreshBotoes reads the component lists from
            // this menu.
            this._ma = ma;
            Titulo = MioResources.Componentes + " " + ma.MenuNome;
            RefreshFlows();
        }

        void RefreshFlows()
        {
            bok.Top = this.Height - 65;
            bok.Left = this.Width - 100;
            bok.Visible = true;
            // For a width of 500 this gives 6 slots per row. The cached lists are then nulled so
            // RefreshBotoes fetches them again from the new menu and clears their earlier
            // selections, while paging within the same menu keeps them.
            maxbotoes = (this.Width / 80); //Calcula quants botoes vao caber
            //Reset das listas
            listap = null;
            listas = null;
            listab = null;
            listaso = null;
            listao = null;

            //Refresh que chama os botoes das Listas
            for (int i = 0; i < ListaFlow.Count; i++)
            {
                ListaFlow[i].Left = 6;
                ListaFlow[i].Width = this.Width - 12;
                // The cast adds one to the loop index, so panel i shows the type whose value is i
                // + 1, matching the labels made in InitFlows. RefreshBotOK runs after each row, so
                // only the call after the last row sees all five lists loaded.
                RefreshBotoes(ListaFlow[i], (MenuComponenteTipos)i + 1);
            }
        }

        /// <summary>
        /// Clears the selection flag on every component of one type's cached list, including
        /// components on pages not currently shown; a type whose list is not loaded is left alone.
        /// </summary>
        void ClearByTipo(MenuComponenteTipos tipo)
        {
            switch (tipo)
            {
                case QuabeLor.Business.Menus.MenuComponenteTipos.Prato:
                    if (listap != null)
                        listap.ClearSelected();
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Sopa:
                    if (listas != null)
                        listas.ClearSelected();
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Bebida:
                    if (listab != null)
                        listab.ClearSelected();
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Sobremesa:
                    if (listaso != null)
                        listaso.ClearSelected();
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Outro:
                    if (listao != null)
                        listao.ClearSelected();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds one row: empties the panel, loads and clears the type's list on first use since
        /// the last refresh, then adds buttons for one page starting at the index kept in the panel
        /// Tag.
        /// </summary>
        void RefreshBotoes(FlowLayoutPanel fp, MenuComponenteTipos tipo)
        {
            PageMenus.LimparBotoes(fp);
            MenuAgendaComponenteList lista;

            //Determina qual lista
            switch (tipo)
            {
                case QuabeLor.Business.Menus.MenuComponenteTipos.Prato:
                    if (listap == null)
                    {
                        listap = _ma.Pratos;
                        listap.ClearSelected();
                    }
                    lista = listap;
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Sopa:
                    if (listas == null)
                    {
                        listas = _ma.Sopas;
                        listas.ClearSelected();
                    }
                    lista = listas;
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Bebida:
                    if (listab == null)
                    {
                        listab = _ma.Bebidas;
                        listab.ClearSelected();
                    }
                    lista = listab;
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Sobremesa:
                    if (listaso == null)
                    {
                        listaso = _ma.Sobremesas;
                        listaso.ClearSelected();
                    }
                    lista = listaso;
                    break;
                case QuabeLor.Business.Menus.MenuComponenteTipos.Outro:
                    if (listao == null)
                    {
                        listao = _ma.Outros;
                        listao.ClearSelected();
                    }
                    lista = listao;
                    break;
                default:
                    return;
            }

            // A start index past the end wraps the row back to its first page and stores that in
            // the Tag.
            int index = (int)fp.Tag;
            if (index >= lista.Count)
            {
                index = 0;
                fp.Tag = 0;
            }

            // When the remaining components overflow the row, or exactly fill it on a later page,
            // one slot is kept for the next-page button and only maxbotoes - 1 components are
            // shown. With 10 components and 6 slots, index 0 gives cont 5 (items 0 to 4), next
            // moves the index to 5, which gives cont 10 (items 5 to 9), and next again moves it to
            // 10, which wraps to 0.
            int cont = lista.Count;
            if (cont - index > maxbotoes || (cont - index == maxbotoes && index != 0))
                cont = index + maxbotoes - 1;

            for (int i = index; i < cont; i++)
            {
                MioBotao b = new MioBotao();
                b.Text = lista[i].ProdutoNome;
                b.Top = 5;
                b.Left = 5;
                b.Font = new Font("Arial", 9);
                b.ForeColor = Color.White;
                b.TextAlign = ContentAlignment.MiddleCenter;

                // Selected components are drawn red, so the row shows the current choice again
                // after paging or refresh.
                if (!lista[i].Seleccionado)
                    b.BackgroundImage = Resources.POSBotaoDefault;
                else
                    b.BackgroundImage = Resources.POSButtonRed;

                b.BackgroundImageLayout = ImageLayout.Stretch;
                b.Height = 70;
                b.Width = 70;

                b.Tag = lista[i];
                b.Click += new EventHandler(b_Click);
                fp.Controls.Add(b);
            }
            // The next-page button carries the row's type in its Tag, which b_Click uses to find
            // the panel to advance.
            if (lista.Count > maxbotoes)
            {
                MioBotao m = new MioBotao();
                m.Text = "";
                m.Top = 5;
                m.Left = 5;
                m.TextAlign = ContentAlignment.MiddleCenter;
                m.BackgroundImage = Resources.POS_;
                m.BackgroundImageLayout = ImageLayout.Stretch;
                m.Height = 70;
                m.Width = 70;

                m.Tag = tipo;
                m.Click += new EventHandler(b_Click);
                fp.Controls.Add(m);
            }
            RefreshBotOK();
        }

        /// <summary>
        /// Disables Add when the menu marks a type as mandatory and that type's loaded list has
        /// components but none selected; empty lists and lists not yet loaded do not block it, and
        /// with no menu it is enabled.
        /// </summary>
        void RefreshBotOK()
        {
            if (_ma != null && _ma.Menu != null)
            {
                if (_ma.Menu.PObrigatorio && listap != null && listap.Count > 0)
                    if (!listap.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                if (_ma.Menu.BObrigatorio && listab != null && listab.Count > 0)
                    if (!listab.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                if (_ma.Menu.SObrigatorio && listas != null && listas.Count > 0)
                    if (!listas.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                if (_ma.Menu.OObrigatorio && listao != null && listao.Count > 0)
                    if (!listao.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
                if (_ma.Menu.SobObrigatorio && listaso != null && listaso.Count > 0)
                    if (!listaso.HasSelected())
                    {
                        bok.Enabled = false;
                        return;
                    }
            }
            bok.Enabled = true;
        }

        void b_Click(object sender, EventArgs e)
        {
            MioBotao b = (MioBotao) sender;
            if (b.Tag is MenuAgendaComponente)
            {
                // A selected component is simply deselected; selecting one first deselects every
                // other component of its type.
                if (((MenuAgendaComponente)b.Tag).Seleccionado)
                {
                    ((MenuAgendaComponente)b.Tag).Seleccionado = false;
                    b.BackgroundImage = Resources.POSBotaoDefault;
                }
                else
                {
                    MenuAgendaComponente mc = (MenuAgendaComponente)b.Tag;

                    //RESET a todos os botoes desta FlowList
                    //Nao pode haver mais que uma Verdura/Carne/Peixe/etc selecionados
                    for (int i = 0; i < ListaFlow[mc.TipoAsInt - 1].Controls.Count; i++)
                    {
                        // Only buttons on the visible page are redrawn here; ClearByTipo below
                        // also clears components on other pages of the same type.
                        MioBotao back = (MioBotao)ListaFlow[mc.TipoAsInt - 1].Controls[i];
                        if (back.Tag is MenuAgendaComponente)
                        {
                            ((MenuAgendaComponente)back.Tag).Seleccionado = false;
                            back.BackgroundImage = Resources.POSBotaoDefault;
                            back.Refresh();
                        }
                    }

                    ClearByTipo(mc.Tipo);

                    mc.Seleccionado = true;
                    b.BackgroundImage = Resources.POSButtonRed;
                }
                RefreshBotOK();
            }
            else if (b.Tag is QuabeLor.Business.Menus.MenuComponenteTipos)
            {
                //PROX
                QuabeLor.Business.Menus.MenuComponenteTipos tmp = (QuabeLor.Business.Menus.MenuComponenteTipos)b.Tag;
                // Advances the row's start index by the number of components a full page shows,
                // maxbotoes - 1; RefreshBotoes wraps it to 0 once it passes the end.
                ListaFlow[(int)tmp - 1].Tag = (int)ListaFlow[(int)tmp - 1].Tag + maxbotoes - 1;
                RefreshBotoes(ListaFlow[(int)tmp - 1], tmp);
            }
            // The next-page path rebuilds the row the clicked button was in, so the button is
            // refreshed only if it has not been disposed.
            if (!b.IsDisposed)
                b.Refresh();
        }

        /// <summary>
        /// Builds five label-and-panel pairs stacked 100 pixels apart, one per type value from 1 to
        /// 5, each labelled with the type name; for i = 3 the label sits at y 201 and the panel at
        /// y 215.
        /// </summary>
        void InitFlows()
        {
            ListaFlow = new List<FlowLayoutPanel>();
            for (int i = 1; i < 6; i++)
            {
                MioLabel l = new MioLabel();
                l.Text = ((MenuComponenteTipos)i).ToString();
                l.AutoSize = true;
                l.Location = new Point(this.Left, 1 + (i - 1) * 100);
                this.Controls.Add(l);

                FlowLayoutPanel p = new FlowLayoutPanel();
                p.Location = new Point(this.Left, 15 + (i - 1) * 100);
                p.Height = 80;
                // This width is only initial; RefreshFlows resets each panel's left edge and width
                // from the current page width.
                p.Width = this.Width;
                p.BorderStyle = BorderStyle.Fixed3D;
                p.Tag = 0; //Index
                this.Controls.Add(p);

                ListaFlow.Add(p);
            }
        }
    }
}
