using System;
using System.Collections.Generic;
using System.Drawing;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
    /// <summary>
    /// Meals page: the next days on top (PanelDias) and the meals of the chosen day below
    /// (PanelBots). A meal pressed is booked for the customer and paid from the account.
    /// </summary>
    class PageRefeicoes : POSPanel, IPageBase
    {
        /// <summary>How many days, from today, can be chosen.</summary>
        const int NumeroDias = 14;

        Desktop parent;
        PanelDias panelDias;
        PanelRefeicoes panelRefeicoes;
        DateTime _data;
        RefeitorioList _refeitoriosEscolhidos;

        public PageRefeicoes(Desktop parent)
        {
            this.parent = parent;
            Titulo = MioResources.Refeicoes;
            _data = Sige3AppBase.Now.Date;
            InitPanel();
        }

        int IPageBase.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        int IPageBase.Height
        {
            get { return Height; }
            set { Height = value; }
        }

        internal Utilizador GetUtilizador()
        {
            return frmMain.GetUtilizador();
        }

        internal ItblUtilizadorConta GetConta()
        {
            return frmMain.Conta;
        }

        /// <summary>The day whose meals are shown.</summary>
        internal DateTime GetDate()
        {
            return _data;
        }

        /// <summary>The canteen chosen on this page (frmShowRefeitorios): empty when none was chosen, null before asking.</summary>
        internal RefeitorioList GetRefeitorios()
        {
            return _refeitoriosEscolhidos;
        }

        public void Open()
        {
            // With no canteen chosen the last time, opening the page offers the choice again.
            if (_refeitoriosEscolhidos != null && _refeitoriosEscolhidos.Count == 0) _refeitoriosEscolhidos = null;
            Visible = true;
            RefreshPage();
        }

        public void Close()
        {
            Visible = false;
        }

        private void InitPanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            Visible = false;
            parent.Controls.Add(this);
            panelDias = new PanelDias(this);
            panelRefeicoes = new PanelRefeicoes(this);
        }

        internal void ResizePanel()
        {
            Left = 0;
            Top = 0;
            Width = parent.Width;
            Height = parent.Height;
            panelDias.Resize();
            panelRefeicoes.Resize();
        }

        /// <summary>Reads again the meals of the day (for the customer now loaded) and redraws.</summary>
        internal void RefreshPage()
        {
            panelRefeicoes.NewList(GetRefeicoes());
            panelDias.RefreshPanel();
        }

        internal void SelectDate(DateTime dia)
        {
            _data = dia.Date;
            RefreshPage();
        }

        /// <summary>
        /// The meals on the agenda of the day in the canteens where they are sold here; with
        /// RefeicoesChooseRefeitorio and several canteens, the operator picks one first.
        /// </summary>
        private List<object> GetRefeicoes()
        {
            PosRefeicoesList todas = Pos_Refeicoes.GetRefeicoes(GetUtilizador(), _data, _data);
            RefeitorioList refeitorios = GetRefeitoriosVenda();
            List<object> l = new List<object>();
            foreach (PosRefeicoesProdutos p in todas)
            {
                if (p.GetAgenda().CanSellRefeitorios(refeitorios)) l.Add(p);
            }
            return l;
        }

        /// <summary>The canteens of the sale: the chosen one, else the terminal's, else all.</summary>
        private RefeitorioList GetRefeitoriosVenda()
        {
            if (MioApplication.SIGE.POS.Params.RefeicoesChooseRefeitorio && _refeitoriosEscolhidos == null)
            {
                // Asked once while the page is open (no choice leaves the list empty), so the
                // refreshes during and after the question don't ask again.
                _refeitoriosEscolhidos = new RefeitorioList();
                RefeitorioList todos = RefeitorioList.SelectAll(Sige3AppBase.Database);
                if (todos.Count > 1)
                {
                    PosRefeicoesRefeitorios r = frmShowRefeitorios.Run(todos.ConvertAll(x => (object)new PosRefeicoesRefeitorios(x.ID)));
                    if (r != null)
                        _refeitoriosEscolhidos.Add(Refeitorio.GetByID(r.ID));
                }
            }
            if (_refeitoriosEscolhidos != null && _refeitoriosEscolhidos.Count > 0) return _refeitoriosEscolhidos;
            RefeitorioList doPosto = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            return doPosto.Count > 0 ? doPosto : RefeitorioList.SelectAll(Sige3AppBase.Database);
        }

        /// <summary>
        /// Books the meal for the customer on its day and period, pays it from the account and
        /// prints the document; a refusal (already booked, balance, day past...) is shown.
        /// </summary>
        internal RefeicaoVendaResult Marcar(PosRefeicoesProdutos prod)
        {
            Utilizador ut = GetUtilizador();
            if (ut == null)
            {
                MsgBox.GoPOSError(MioResources.UtilizadorInvalido);
                return null;
            }
            bool semRegras = SecurityNS.Securities.CheckSecurity(Types.Enums.ActionType.Custom,
                SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoesEDesmarcarSemTerEmContaAsRegras.ActionName).Ok;
            RefeicaoVendaResult res = ut.Refeicoes.Comprar(false, GetRefeitoriosVenda(), prod.Periodo, prod.Produto, prod.Data, true, semRegras, frmMain.Session, 1, true);
            if (!res.IsOk())
            {
                MsgBox.GoPOS(MsgTipo.Erro, res.GetErrorMsg(), MsgBots.Ok);
                return res;
            }
            frmMain.DocumentoPrint(res.Documento as Documento);
            frmMain.RefreshUtilizador();
            RefreshPage();
            return res;
        }

        /// <summary>The meals of the chosen day; a meal pressed is booked.</summary>
        class PanelRefeicoes : PanelBots
        {
            internal PanelRefeicoes(PageRefeicoes parent)
                : base(parent, new List<object>(), 6, 4, Orientations.Vertical)
            {
                maximizeX = true;
                maximizeY = true;
                panel.Titulo = MioResources.Refeicoes;
            }

            protected override Point GetPanelLocation()
            {
                return new Point(0, parent.panelDias.MioPanel.Bottom + 10);
            }

            /// <summary>Shows a new list from its first page.</summary>
            internal void NewList(List<object> list)
            {
                list1 = list;
                page = 0;
                selected = null;
                RefreshPanel();
            }

            protected override string GetText(IBotTag tag)
            {
                PosRefeicoesProdutos p = tag == null ? null : tag.Tag as PosRefeicoesProdutos;
                return p == null ? "" : p.Produto.Descricao + "\n" + (p.Periodo == null ? "" : p.Periodo.Nome);
            }

            protected override string GetPreco(IBotTag tag)
            {
                PosRefeicoesProdutos p = tag == null ? null : tag.Tag as PosRefeicoesProdutos;
                return p == null ? "" : p.GetRefeicao(p.Data).GetPreco().ToString("N2");
            }

            protected override void OnClick(IBotTag tag)
            {
                base.OnClick(tag);
                PosRefeicoesProdutos p = tag == null ? null : tag.Tag as PosRefeicoesProdutos;
                if (p != null) parent.Marcar(p);
            }
        }

        /// <summary>The days that can be chosen, today first.</summary>
        class PanelDias : PanelBotsBase
        {
            internal PanelDias(PageRefeicoes parent)
                : base(parent, Dias(), 9, 1, Orientations.Horizontal)
            {
                maximizeX = true;
                panel.Titulo = MioResources.Dia;
            }

            private static List<object> Dias()
            {
                List<object> l = new List<object>();
                for (int i = 0; i < NumeroDias; i++) l.Add(Sige3AppBase.Now.Date.AddDays(i));
                return l;
            }

            new PageRefeicoes parent
            {
                get { return (PageRefeicoes)base.parent; }
            }

            public override IBotTag NewBotTag(int x, int y, int index, IBotTag.Tipos tipo)
            {
                return new RefeicaoBotTag(x, y, index, tipo);
            }

            protected override string GetText(IBotTag tag)
            {
                if (tag == null || !(tag.Tag is DateTime)) return "";
                DateTime d = (DateTime)tag.Tag;
                return d.ToString("ddd") + "\n" + d.Day + "/" + d.Month;
            }

            protected override void OnClick(IBotTag tag)
            {
                base.OnClick(tag);
                if (tag != null && tag.Tag is DateTime) parent.SelectDate((DateTime)tag.Tag);
            }
        }
    }
}
