/*
 * Shows a borderless dialog where the user picks items for each of the five component types of a
 * MenuAgenda from rows of touch buttons, and hands the agenda back when confirmed. The constructor
 * creates one labelled FlowLayoutPanel per type and then fills them. RefreshBotoes loads each
 * type's list from the agenda once, clears its selections and pages its items into buttons, adding
 * a paging button when they don't fit. Every button click goes to b_Click, which either toggles a
 * selection (keeping at most one per type) or advances a page. RefreshBotOK re-checks after each
 * change whether mandatory types have a selection before enabling Confirmar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Business.Menus;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.NewForms.ToutchInterface;

namespace QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    public partial class frmEscolheMenu : Form
    {
        /// <summary>
        /// Number of 80-pixel slots that fit in a row, set in RefreshFlows; a frame 1113 wide gives
        /// (1113 - 20) / 80 = 13. When a row pages, one slot goes to the paging button.
        /// </summary>
        int maxbotoes = 0;
        /// <summary>
        /// One panel per component type, where index i holds type i + 1; b_Click and RefreshFlows
        /// rely on this mapping.
        /// </summary>
        List<FlowLayoutPanel> ListaFlow;

        /// <summary>
        /// Per-type lists cached from _ma on first display. A null list means not loaded yet, which
        /// RefreshBotOK and ClearByTipo treat as nothing to check or clear.
        /// </summary>
        MenuAgendaComponenteList listap;
        MenuAgendaComponenteList listas;
        MenuAgendaComponenteList listab;
        MenuAgendaComponenteList listaso;
        MenuAgendaComponenteList listao;

        private MenuAgenda _ma;
        private RoundFrame roundFrame2;
        private RoundFrame roundFrame3;
        private MioBotao bok;
        private MioBotao btnClose;
        private RoundFrame roundFrame1;
        private QuabeLor.Forms.NewForms.CommonControls.CLabel lInfo;

        public frmEscolheMenu(MenuAgenda ma)
        {
            InitializeComponent();
            _ma = ma;
            lInfo.Text = QuabeLor.Strings.MioResources.Menu + " " + QuabeLor.Strings.MioResources.Refeicoes + " | " + _ma.MenuNome;
            // InitFlows must run before RefreshFlows, which iterates the panels it creates.
            InitFlows();
            RefreshFlows();
        }
        private void InitFlows()
        {
            ListaFlow = new List<FlowLayoutPanel>();

            // Enum values 1 to 5 each get a caption and a panel, stacked 100 pixels apart. The
            // panel Tag holds the index of the first item shown and starts at 0.
            for (int i = 1; i < 6; i++)
            {
                MioLabel lab = new MioLabel();
                lab.Text = ((MenuComponenteTipos)i).ToString();
                lab.AutoSize = true;
                lab.Location = new System.Drawing.Point(roundFrame2.Left, 1 + (i - 1) * 100);
                roundFrame2.Controls.Add(lab);

                FlowLayoutPanel b = new FlowLayoutPanel();
                b.Location = new System.Drawing.Point(roundFrame2.Left + 10, 15 + (i - 1) * 100);
                b.Height = 80;
				b.Width = roundFrame2.Width - 20;
                b.BorderStyle = BorderStyle.Fixed3D;
                b.Tag = 0;
                roundFrame2.Controls.Add(b);

                ListaFlow.Add(b);
            }
        }

        private void RefreshFlows()
        {
			maxbotoes = (roundFrame2.Width - 20) / 80;

            // Dropping the cached lists makes RefreshBotoes reload them from _ma and clear their
            // selections.
            listap = null;
            listas = null;
            listab = null;
            listaso = null;
            listao = null;

            for (int i = 0; i < ListaFlow.Count; i++)
            {
				// Panels are resized to the form width here, after maxbotoes was computed from the
				// frame width.
				ListaFlow[i].Left = 6;
				ListaFlow[i].Width = Width - 12;
                RefreshBotoes(ListaFlow[i], (MenuComponenteTipos)(i + 1));
            }
        }

        /// <summary>
        /// Returns the agenda only when the dialog ends with OK, which is the Confirmar button;
        /// Cancelar or any other result gives null.
        /// </summary>
        public static MenuAgenda Run(MenuAgenda ma)
        {
            frmEscolheMenu f = new frmEscolheMenu(ma);
            if (f.ShowDialog() == DialogResult.OK)
                return f.GetMenuAgenda();
            return null;
        }

        private MenuAgenda GetMenuAgenda()
        {
            return _ma;
        }

        private void RefreshBotoes(FlowLayoutPanel fp, MenuComponenteTipos tipo)
        {
            // The row is rebuilt from scratch on every call, including each page change.
            fp.Controls.Clear();
            MenuAgendaComponenteList al;
            switch (tipo)
            {
                case MenuComponenteTipos.Pratos:
                    // The first load of a type clears earlier selections on that list. Later calls
                    // keep the cached list and its selections.
                    if (listap == null)
                    {
                        listap = _ma.Pratos;
                        listap.ClearSelected();
                    }
                    al = listap;
                    break;
                case MenuComponenteTipos.Sopas:
                    if (listas == null)
                    {
                        listas = _ma.Sopas;
                        listas.ClearSelected();
                    }
                    al = listas;
                    break;
                case MenuComponenteTipos.Bebidas:
                    if (listab == null)
                    {
                        listab = _ma.Bebidas;
                        listab.ClearSelected();
                    }
                    al = listab;
                    break;
                case MenuComponenteTipos.Sobremesas:
                    if (listaso == null)
                    {
                        listaso = _ma.Sobremesas;
                        listaso.ClearSelected();
                    }
                    al = listaso;
                    break;
                case MenuComponenteTipos.Outros:
                    if (listao == null)
                    {
                        listao = _ma.Outros;
                        listao.ClearSelected();
                    }
                    al = listao;
                    break;
                default:
                    return;
            }

            // The panel Tag is the start index of the current page. A start past the end wraps
            // back to the first page.
            int from = (int)fp.Tag;

            if (!(from < al.Count))
            {
                from = 0;
                fp.Tag = 0;
            }

            int to = al.Count;
            // Shows everything left if it fits; otherwise the last slot is reserved for the paging
            // button. A later page that exactly fills the row also reserves it. With maxbotoes 13
            // and 30 items, the pages are 0-11, 12-23 and 24-29, then the start wraps to 0. With
            // exactly 13 items, all of them show and no paging button appears.
            if ((((to - from) > maxbotoes)) || ((((to - from) == maxbotoes) && (from != 0))))
            {
                to = from + maxbotoes - 1;
            }

            for (int i = from; i < to; i++)
            {
                MioBotao bot = new MioBotao();
                bot.Text = al[i].ProdutoNome;
                bot.Top = 5;
                bot.Left = 5;
                bot.Font = new System.Drawing.Font("Arial", 9F);
                bot.ForeColor = System.Drawing.Color.White;

                bot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                // A red background marks a selected item; b_Click swaps between the same two
                // images.
                if(!(al[i].Seleccionado))
                    bot.BackgroundImage = Resources.POSBotaoDefault;
                else
                    bot.BackgroundImage = Resources.POSButtonRed;

                bot.BackgroundImageLayout = ImageLayout.Stretch;

                bot.Height = 70;
                bot.Width = 70;

                // The component in Tag is what tells b_Click this is an item button.
                bot.Tag = al[i];

                bot.Click += new EventHandler(b_Click);
                fp.Controls.Add(bot);
            }
            // The paging button is tagged with the type instead of a component, and it appears on
            // every page of a list longer than the row.
            if (al.Count > maxbotoes)
            {
                MioBotao bot = new MioBotao();
                bot.Text = "";
                bot.Top = 5;
                bot.Left = 5;

                bot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                bot.BackgroundImage = Resources.POS_;
                bot.BackgroundImageLayout = ImageLayout.Stretch;

                bot.Height = 70;
                bot.Width = 70;

                bot.Tag = tipo;
                bot.Click += new EventHandler(b_Click);
                fp.Controls.Add(bot);
            }

            // Re-evaluated after each rebuild, so the Confirmar state matches the lists loaded so
            // far.
            RefreshBotOK();
 
        }

        /// <summary>
        /// Enables Confirmar only if every list whose mandatory flag is set on _ma.Menu has a
        /// selection. It checks listap, listab, listas, listao and listaso in that order and stops
        /// at the first failure. A mandatory list that is empty or not yet loaded does not block.
        /// </summary>
        private void RefreshBotOK()
        {
            if (_ma != null && _ma.Menu != null && _ma.Menu.PObrigatorio && listap != null && listap.Count > 0)
            {
                if (!listap.HasSelected())
                {
                    bok.Enabled = false;
                    return;
                }
            }

            if (_ma != null && _ma.Menu != null && _ma.Menu.BObrigatorio && listab != null && listab.Count > 0)
            {
                if (!listab.HasSelected())
                {
                    bok.Enabled = false;
                    return;
                }
            }

            if (_ma != null && _ma.Menu != null && _ma.Menu.SObrigatorio && listas != null && listas.Count > 0)
            {
                if (!listas.HasSelected())
                {
                    bok.Enabled = false;
                    return;
                }
            }

            if (_ma != null && _ma.Menu != null && _ma.Menu.OObrigatorio && listao != null && listao.Count > 0)
            {
                if (!listao.HasSelected())
                {
                    bok.Enabled = false;
                    return;
                }
            }

            if (_ma != null && _ma.Menu != null && _ma.Menu.SobObrigatorio && listaso != null && listaso.Count > 0)
            {
                if (!listaso.HasSelected())
                {
                    bok.Enabled = false;
                    return;
                }
            }

            bok.Enabled = true;
        }

        /// <summary>
        /// Clears the selection flags on the whole cached list of a type, including items on pages
        /// not shown. Lists not yet loaded are left alone.
        /// </summary>
        private void ClearByTipo(MenuComponenteTipos tipo)
        {
            switch (tipo)
            {
                case MenuComponenteTipos.Pratos:
                    if (listap != null)
                    {
                        listap.ClearSelected();
                    }
                    break;
                case MenuComponenteTipos.Sopas:
                    if (listas != null)
                    {
                        listas.ClearSelected();
                    }
                    break;
                case MenuComponenteTipos.Bebidas:
                    if (listab != null)
                    {
                        listab.ClearSelected();
                    }
                    break;
                case MenuComponenteTipos.Sobremesas:
                    if (listaso != null)
                    {
                        listaso.ClearSelected();
                    }
                    break;
                case MenuComponenteTipos.Outros:
                    if (listao != null)
                    {
                        listao.ClearSelected();
                    }
                    break;
            }
        }

        /// <summary>
        /// Item buttons toggle their component's selection, keeping at most one selected per type.
        /// Paging buttons advance their row.
        /// </summary>
        private void b_Click(object sender, EventArgs e)
        {
            MioBotao b = (MioBotao)sender;
            if (b.Tag is MenuAgendaComponente)
            {
                if (((MenuAgendaComponente)b.Tag).Seleccionado)
                {
                    ((MenuAgendaComponente)b.Tag).Seleccionado = false;
                    b.BackgroundImage = Resources.POSBotaoDefault;
                }
                else
                {
                    MenuAgendaComponente m = (MenuAgendaComponente)b.Tag;

                    // Resets the visible buttons of the row first so that their images match.
                    // Every control in the panel is a MioBotao, since RefreshBotoes adds only
                    // those.
                    for (int i = 0; i < ListaFlow[m.TipoAsInt - 1].Controls.Count; i++)
                    {
                        MioBotao bt = (MioBotao)ListaFlow[m.TipoAsInt - 1].Controls[i];
                        if (bt.Tag is MenuAgendaComponente)
                        {
                            ((MenuAgendaComponente)bt.Tag).Seleccionado = false;
                            bt.BackgroundImage = Resources.POSBotaoDefault;
                            bt.Refresh();
                        }
                    }

                    // This also clears items on other pages. The new selection must be set after
                    // this call, or it would be wiped.
                    ClearByTipo(m.Tipo);

                    m.Seleccionado = true;
                    b.BackgroundImage = Resources.POSButtonRed;
                }
                RefreshBotOK();
            }
            else if (b.Tag is MenuComponenteTipos)
            {
                MenuComponenteTipos m = (MenuComponenteTipos)b.Tag;
                // Advances the start by maxbotoes - 1, the number of items a paged row shows.
                // RefreshBotoes wraps it to 0 once it passes the end.
                ListaFlow[(int)m - 1].Tag = (int)ListaFlow[(int)m - 1].Tag + (maxbotoes - 1);
                RefreshBotoes(ListaFlow[(int)m - 1], m);

            }
            // Repaints the clicked button so that an image change shows at once.
            b.Refresh();
        }

    }
}
