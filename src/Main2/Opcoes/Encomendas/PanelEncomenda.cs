/*
 * Builds a point-of-sale screen where the operator pages through the orders of a delivery session
 * for a user and account, selects some, sees a total and confirms their cancellation. Encomenda
 * adapts an order line for a button, and EncomendaList turns a session collection into those
 * adapters. PanelEncomendas lays them out on a fixed grid of EncomendaBot buttons, with two
 * EncomendaScrollBot buttons for paging. Clicking a button toggles Selected on the order line
 * itself, so the session sees the same selection. frmEncomendasOrderCancel owns the session,
 * refreshes PanelTotal when the session's collection reports a selection change, and asks the
 * session to cancel on confirm.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.Containers;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;

using QuabeLor.Business.Entidades;
using QuabeLor.Sige3.Encomendas;

using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    /// <summary>
    /// Adapts either a sale order line or a delivery order line; each constructor sets only one of
    /// the two, and the properties read whichever is non-null.
    /// </summary>
    public class Encomenda
    {
        private QuabeLor.Sige3.Encomendas.EncomendaForSale _EncomendaForSale;
        private QuabeLor.Sige3.Encomendas.EncomendaForDeliver _EncomendaForDeliver;
        private bool _isToCancel;

        internal Encomenda(QuabeLor.Sige3.Encomendas.EncomendaForSale Encomenda) { this._EncomendaForSale = Encomenda; }
        internal Encomenda(QuabeLor.Sige3.Encomendas.EncomendaForDeliver Encomenda, bool isToCancel) { this._EncomendaForDeliver = Encomenda; _isToCancel = isToCancel; }
        /// <summary>
        /// Selection is stored on the wrapped line, not here, so toggling a button changes the
        /// object that the session's collection holds.
        /// </summary>
        internal bool Selected { get { if (_EncomendaForSale != null) return _EncomendaForSale.Selected; else if (_EncomendaForDeliver != null) return _EncomendaForDeliver.Selected; else return false; } set { if (_EncomendaForSale != null) _EncomendaForSale.Selected = value; if (_EncomendaForDeliver != null) _EncomendaForDeliver.Selected = value; } }
        internal string Nome { get { if (_EncomendaForSale != null) return _EncomendaForSale.Produto.Descricao; else if (_EncomendaForDeliver != null) return _EncomendaForDeliver.Produto.Descricao; else return ""; } }
        /// <summary>
        /// Sale lines show their price. Delivery lines show the amount paid when cancelling and the
        /// amount still owed when delivering. For example, with Pago 5.00 and FaltaPagar 15.00, a
        /// line reads 5.00 in a cancel list and 15.00 in a deliver list.
        /// </summary>
        internal decimal Preco { get { if (_EncomendaForSale != null) return _EncomendaForSale.Preco.Valor; else if (_EncomendaForDeliver != null) { if (_isToCancel) return _EncomendaForDeliver.Pago.Valor; else return _EncomendaForDeliver.FaltaPagar.Valor; } else return decimal.Zero; } }
    }
    /// <summary>
    /// Grid button bound to one Encomenda, or to none when its slot is empty; its image follows the
    /// bound line's selection.
    /// </summary>
    public class EncomendaBot : EncomendaBotBase
    {
        private Encomenda _Encomenda;
        public delegate void EventOnClick();
        private EventOnClick _onClick;

        /// <summary>
        /// Creates an empty button and attaches the click handler that toggles selection;
        /// PanelEncomendas fills it later through SetProduto.
        /// </summary>
        public EncomendaBot(MioPanel panel, int x, int y) : this(panel, x, y, null)
        {
           this.Click += EncomendaBot_Click;
        }

        /// <summary>
        /// On an empty slot this has no visible effect: SetSelected skips the write, and Selected
        /// stays false.
        /// </summary>
        private void EncomendaBot_Click(object sender, System.EventArgs e)
        {
            SetSelected(!Selected);
        }

        public EncomendaBot(MioPanel panel, int x, int y, Encomenda Encomenda) : base(panel, x, y)
        {
            SetProduto(Encomenda);
        }
        public bool Selected { get { if (_Encomenda == null) return false; return _Encomenda.Selected; } set { SetSelected(value); } }
        private void SetSelected(bool value)
        {
            if (_Encomenda != null) _Encomenda.Selected = value;
            SetImage();
        }
        private void SetImage()
        {
            if (Selected) this.Image = Resources.POSDiasSemana;
            else this.Image = Resources.POSDiasFimSemanaOff;
        }
        /// <summary>
        /// Paging reuses buttons, so rebinding must refresh text, price and image together. A null
        /// order blanks the labels and shows the unselected image.
        /// </summary>
        public void SetProduto(Encomenda Encomenda)
        {
            this._Encomenda = Encomenda;
            if (this._Encomenda == null)
            {
                this.Text = "";
                this.Preco = "";
            }
            else
            {
                this.Text = this._Encomenda.Nome;
                this.Preco = MioConv.ToStr(this._Encomenda.Preco);
            }
            SetImage();
        }

        private void RaiseOnClick()
        {
            if (_Encomenda == null) return;
            if (_onClick == null) return;
            _onClick();
        }

    }
    public class EncomendaBotBase : MioBotaoPOS
    {
        private MioPanel _panel;
        private int _x, _y;
        public delegate void EventOnClick();
        private EventOnClick _onClick;
        private int botMargin = 5;
        private int botSize = 100;

        /// <summary>
        /// Cell (x, y) maps to pixels with a 105-pixel pitch (size 100 plus margin 5), so cell (2,
        /// 1) sits at (210, 105). The panel then grows to contain the button. After the 5x3 grid
        /// and the scroll column at x=5, the panel is at least 625 by 310.
        /// </summary>
        protected EncomendaBotBase(MioPanel panel, int x, int y)
        {
            _panel = panel;
            _x = x; _y = y;
            this.Size = new Size(botSize, botSize);
            this.Location = new Point(x * (botSize + botMargin), y * (botSize + botMargin));
            panel.Controls.Add(this);
            if (panel.Width < Right) panel.Width = Right;
            if (panel.Height < Bottom) panel.Height = Bottom;
        }
        private void RaiseOnClick()
        {
            if (_onClick == null) return;
            _onClick();
        }
    }
    /// <summary>
    /// Wraps each item of a session collection; the cancel and deliver variants differ only in the
    /// flag that picks which amount Preco returns.
    /// </summary>
    internal class EncomendaList : List<Encomenda>
    {
        internal static EncomendaList EncomendasOrder(EncomendasForSale Encomendas)
        {
            EncomendaList list = new EncomendaList();
            foreach (EncomendaForSale Encomenda in Encomendas) list.Add(new Encomenda(Encomenda));
            return list;
        }
        internal static EncomendaList EncomendasOrderCancel(EncomendasForDeliver Encomendas)
        {
            EncomendaList list = new EncomendaList();
            foreach (EncomendaForDeliver Encomenda in Encomendas) list.Add(new Encomenda(Encomenda, true));
            return list;
        }
        internal static EncomendaList EncomendasDeliver(EncomendasForDeliver Encomendas)
        {
            EncomendaList list = new EncomendaList();
            foreach (EncomendaForDeliver Encomenda in Encomendas) list.Add(new Encomenda(Encomenda, false));
            return list;
        }
    }
    /// <summary>
    /// Paging button that just forwards its click to the callback given at creation; the two
    /// factories set only the image.
    /// </summary>
    public class EncomendaScrollBot : EncomendaBotBase
    {
        public delegate void EventOnScroll();
        private EventOnScroll _onScroll;
        public static EncomendaScrollBot NewScrollUp(MioPanel panel, int x, int y, EventOnScroll onScroll)
        {
            EncomendaScrollBot bot = new EncomendaScrollBot(panel, x, y, onScroll);
            bot.Image = Resources.POSScrollUp90;
            return bot;
        }
        public static EncomendaScrollBot NewScrollDn(MioPanel panel, int x, int y, EventOnScroll onScroll)
        {
            EncomendaScrollBot bot = new EncomendaScrollBot(panel, x, y, onScroll);
            bot.Image = Resources.POSScrollDown90;
            return bot;
        }

        private EncomendaScrollBot(MioPanel panel, int x, int y, EventOnScroll onScroll) : base(panel, x, y)
        {
            _onScroll = onScroll;
            this.Click += EncomendaScrollBot_Click;
        }

        private void EncomendaScrollBot_Click(object sender, System.EventArgs e)
        {
            RaiseOnScroll();
        }

        private void RaiseOnScroll()
        {
            if (_onScroll == null) return;
            _onScroll();
        }
    }
    /// <summary>
    /// Modal form built through Run. It creates a PosEncomendasDeliverSession for the user and
    /// account, and closes after a successful cancellation or when Fechar is pressed.
    /// </summary>
    internal class frmEncomendasOrderCancel : frmBase
    {
        private QuabeLor.Business.Utilizadores.Utilizador _ut;
        private QuabeLor.Sige3.Encomendas.PosEncomendasDeliverSession session;

        private PanelEncomendas Encomendas;
        private PanelTotal panelTotal;

        private frmEncomendasOrderCancel(Utilizador ut, UtilizadorConta conta) : base(QuabeLor.Strings.MioResources.CancelarEncomendasolares)
        {
            _ut = ut;
            session = new PosEncomendasDeliverSession(ut, conta, true);
        }

        /// <summary>
        /// The grid wraps session.Encomendas, so button clicks mark the same objects the session
        /// reads. The event subscription keeps the total in step with selection changes.
        /// </summary>
        protected override void InitDesktop()
        {
            Encomendas = new PanelEncomendas(EncomendaList.EncomendasOrderCancel(session.Encomendas));

            panelDesktop.Controls.Add(Encomendas);

            panelTotal = new PanelTotal(panelDesktop);
            panelDesktop.Controls.Add(panelTotal);

            session.Encomendas.OnSelectionChanged += Encomendas_OnSelectionChanged;
        }

        private void Encomendas_OnSelectionChanged()
        {
            // Asks the session for the amount instead of summing buttons here, so the figure shown
            // is the one the session computes.
            panelTotal.SetTotal(session.Encomendas.GetPago(true).Valor);
        }

        protected override void ResizeDesktop()
        {
            // Centres the grid horizontally at the top; PanelTotal places itself at the
            // bottom-right of panelDesktop in its own ResizePanel.
            Encomendas.Left = (panelDesktop.Width - Encomendas.Width) / 2;
            Encomendas.Top = 0;

            Encomendas.ResizePanel();
            panelTotal.ResizePanel();
        }

        protected override void AddBots()
        {
            NewBotao(QuabeLor.Strings.MioResources.Confirmar, Resources.IconOk, new BotTag(botDeliver, null));
            NewBotao(QuabeLor.Strings.MioResources.Fechar, Resources.IconCancel, new BotTag(botOk, null));

        }
        /// <summary>
        /// If the cancellation fails, the error is shown and the form stays open so the operator
        /// can retry or close. On success, the returned document is printed only when the POS
        /// PrintTicket parameter is on.
        /// </summary>
        private void botDeliver()
        {
            PosEncomendasOrderAbortResult result = session.CancelOrder(true);
            if (!result.Ok)
            {
                MsgBox.GoPOS(MsgTipo.Erro, result.GetErrorMsg(), MsgBots.Ok);
                return;
            }

            if (QuabeLor.Business.MioApplication.SIGE.POS.Params.PrintTicket)
                PrintTicket2.Print(result.DocumentResult.Documento, null);

            Close();
        }
        private void botOk()
        {
            Close();
        }

        /// <summary>
        /// Returns without showing anything when ut is null. frmMain is deactivated while the
        /// dialog runs, and its previous Active value is restored afterwards. The form fills the
        /// main desktop area and has its timeout switched on before ShowDialog blocks.
        /// </summary>
        internal static void Run(Utilizador ut, UtilizadorConta conta)
        {
            if (ut == null) return;

            bool actSave = frmMain.Active;
            frmMain.Active = false;

            frmEncomendasOrderCancel frm = new frmEncomendasOrderCancel(ut, conta);

            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();

            frm.TimeOutOn();
            frm.ShowDialog();

            frm.Close();
            frm.Dispose();

            frmMain.Active = actSave;
        }
    }
    /// <summary>
    /// Pages through an EncomendaList with a 5x3 grid of buttons that are created once and rebound
    /// on every page change.
    /// </summary>
    internal class PanelEncomendas : POSPanel
    {
        private EncomendaList _Encomendas;

        protected EncomendaBot[] bots;
        private EncomendaScrollBot botScrollUp;
        private EncomendaScrollBot botScrollDn;

        /// <summary>
        /// List position shown in the first slot. It moves only in steps of bots.Length, so it
        /// stays a multiple of 15 and never drops below zero.
        /// </summary>
        private int index0 = 0;
        private int nbotsx = 5;
        private int nbotsy = 3;

        internal PanelEncomendas(EncomendaList list)
        {
            _Encomendas = list;

            bots = new EncomendaBot[nbotsx * nbotsy];

            CreateBots();
            RefreshBots();
        }
        private void CreateBots()
        {
            for (int x = 0; x < nbotsx; x++)
            {
                for (int y = 0; y < nbotsy; y++)
                {
                    // Slots are row-major, so consecutive orders fill left to right and then down;
                    // for example, x=3, y=1 is slot 8.
                    bots[y * nbotsx + x] = new EncomendaBot(this, x, y);
                }
            }

            // Both scroll buttons sit in column nbotsx, right of the grid, on the top and bottom
            // rows.
            botScrollUp = EncomendaScrollBot.NewScrollUp(this, nbotsx, 0, new EncomendaScrollBot.EventOnScroll(ScrollUp));
            botScrollDn = EncomendaScrollBot.NewScrollDn(this, nbotsx, nbotsy - 1, new EncomendaScrollBot.EventOnScroll(ScrollDn));
        }
        /// <summary>
        /// With 32 orders, pages start at 0, 15 and 30. On the last page, slots 0 and 1 show orders
        /// 30 and 31 and the other 13 are blanked. Down-scroll is disabled there because 32 - 30 is
        /// not more than 15.
        /// </summary>
        private void RefreshBots()
        {
            botScrollUp.Enabled = index0 > 0;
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
    /// <summary>
    /// Total box with an orange total label, preceded by a red insufficient-balance label that
    /// stays empty until SetSaldoInsuficiente gets a non-zero amount.
    /// </summary>
    internal class PanelTotal : POSPanel
    {
        private Control _parent;
        private Label l;
        private Label l2;

        internal PanelTotal(Control parent)
        {
            this._parent = parent;

            this.drawBorderLine = true;

            l = new Label();
            l.Font = new Font(l.Font.FontFamily, 24, FontStyle.Bold);
            l.ForeColor = Color.FromArgb(255, 100, 0);
            l.AutoSize = true;
            this.Controls.Add(l);

            l.Text = MioResources.Total + ": 0.00€";

            l2 = new Label();
            l2.Text = "";
            l2.Font = new Font(l2.Font.FontFamily, 24, FontStyle.Bold);
            l2.ForeColor = Color.FromArgb(255, 0, 0);
            l2.AutoSize = true;
            this.Controls.Add(l2);

            this.Height = l.Height + 20;
            this.Width = l2.Width + l.Width + 40;
        }
        internal void ResizePanel()
        {
            l2.Location = new Point(10, 10);
            l.Location = new Point(10 + l2.Width, 10);
            this.Width = l2.Width + l.Width + 40;
            // Anchors the box to the parent's bottom-right corner, so it must run again after the
            // parent resizes, as ResizeDesktop does.
            this.Left = _parent.Width - this.Width;
            this.Top = _parent.Height - this.Height;
        }
        internal void SetTotal(decimal total)
        {
            this.l.Text = MioResources.Total + ": " + MioConv.ToStr(total);
            ResizePanel();
        }
        internal void SetSaldoInsuficiente(decimal total)
        {
            if (total == decimal.Zero) this.l2.Text = "";
            else this.l2.Text = MioResources.Saldo_insuficiente + ": " + MioConv.ToStr(total);
            ResizePanel();
        }
    }
}
