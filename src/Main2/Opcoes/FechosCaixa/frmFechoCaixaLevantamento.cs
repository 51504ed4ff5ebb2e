/*
 * Four modal cash-register screens: an amount-entry dialog for the value left in or taken from the
 * till, a statement of the till's documents with a running balance, a list of past till closes
 * that can be printed, and a till balance display. Each screen has a static Run that builds the
 * form, sets its fields, calls ShowDialog, reads what it needs from the closed form and then
 * disposes it. The amount dialog's Run overloads save frmMain.Active, clear it while the dialog is
 * open and restore it afterwards. They read the typed amount through GetListaValor after the
 * dialog closes and before Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business;
using QuabeLor.Business.Planos;
using QuabeLor.BusinessLayer;
using QuabeLor.BusinessLayer.Enums;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Sige3.Business;
using QuabeLor.Forms.Common;
using QuabeLor.Forms;
using QuabeLor.Print;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    /// <summary>
    /// The Run overloads set ValorBase, _mensagem and _valorCaixa after the constructor and before
    /// ShowDialog; InitPanel reads all three to choose the label text and the pre-filled amount.
    /// </summary>
    class frmFechoCaixaLevantamento : frmBase
    {
        POSPanel panel;
        MioLabel lb1;
        MioTextBox levantamento;

        /// <summary>
        /// Upper bound for the amount. Run(FechoCaixaNumerarioList) sets it to the list's value and
        /// Run() sets it to the till balance. It stays 0 in Run(decimal) and when the list is null.
        /// </summary>
        decimal ValorBase = 0;

        string _mensagem = MioResources.Valor_que_fica_em_caixa;

        /// <summary>
        /// -1 means no preset amount. Only Run(decimal) sets it, so a caller passing -1 gets the
        /// default pre-fill instead.
        /// </summary>
        decimal _valorCaixa = -1;

        public frmFechoCaixaLevantamento(string titulo)
            : base(titulo)
        {
        }

        protected override void InitDesktop()
        {
            // The panel has a fixed size; ResizeDesktop keeps it centred whenever the desktop
            // changes size.
            panel = new POSPanel();
            panel.Width = 650;
            panel.Height = 350;
            InitPanel();
            panelDesktop.Controls.Add(panel);
        }

        void InitPanel()
        {
            lb1 = new MioLabel();
            lb1.Text = _mensagem;
            lb1.Top = 35;
            lb1.Font = new Font("Arial", 14);
            lb1.Left = 10;
            lb1.Width = 250;
            lb1.Height = 25;
            lb1.TextAlign = ContentAlignment.MiddleLeft;
            panel.Controls.Add(lb1);
            levantamento = new MioTextBox();
            levantamento.Top = 35;
            levantamento.Font = new Font("Arial", 12);
            levantamento.Left = 270;
            levantamento.Width = 110;

            MioBotao mb = new MioBotao();
            mb.Top = 35;
            mb.Left = 390;
            mb.Width = 35;
            mb.Height = 25;
            mb.Icone = Resources.IconAlterarQuantidade;
            mb.Click += new EventHandler(mb_Click);
            // Without a preset, the box shows the smaller of the configured base withdrawal value
            // and ValorBase. For example, with the parameter at 100 and ValorBase at 80 it shows
            // "80.00". With the parameter at 50 it shows the parameter through plain ToString,
            // without the "0.00" format.
            if (_valorCaixa == -1)
            {
                if (MioApplication.SIGE.POS.Params.FechoCaixaValorBaseLevantamento > ValorBase)
                    levantamento.Text = ValorBase.ToString("0.00");
                else
                    levantamento.Text = MioApplication.SIGE.POS.Params.FechoCaixaValorBaseLevantamento.ToString();
            }
            else
                levantamento.Text = _valorCaixa.ToString("0.00");

            // Only typed keys pass through this filter. Text set by code, such as the value from
            // mb_Click, is not checked.
            levantamento.KeyPress += new KeyPressEventHandler(tb_KeyPress);
            panel.Controls.Add(levantamento);
            panel.Controls.Add(mb);


        }

        private void mb_Click(object sender, EventArgs e)
        {
            // Replaces whatever was typed with the value returned by frmValor.Run, converted
            // through ToStr.
            levantamento.Text = frmValor.Run().ToStr();
        }

        /// <summary>
        /// A period is rejected, so the only separator that can be typed is a comma. Pasted text
        /// does not raise KeyPress and is not filtered.
        /// </summary>
        void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // escreve apenas números, ',' e  apagar ('\b')
            if (((e.KeyChar < '0') || (e.KeyChar > '9')) &&
                    (e.KeyChar != '\b') && (e.KeyChar != ','))
            {
                e.KeyChar = '\0';   // NÃO escreve o último caracter
            }

        }

        protected override void ResizeDesktop()
        {
            // Integer centring. If the desktop is smaller than the panel, the offsets become
            // negative.
            panel.Left = (panelDesktop.Width - panel.Width) / 2;
            panel.Top = (panelDesktop.Height - panel.Height) / 2;
        }

        protected override void AddBots()
        {
            // Both buttons only set DialogResult and close the form. Every Run overload branches
            // on that result.
            NewBotao(MioResources.Cancel, Resources.IconCancel, new BotTag(botCancelar));
            NewBotao(MioResources.Confirmar, Resources.IconOk, new BotTag(botSeguir));
        }

        void botCancelar()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void botSeguir()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        //retorna o valor a depositar.
        internal static Result<decimal> Run(decimal vcaixa)
        {
            // Saves the main form's Active flag, clears it for the dialog and restores it at the
            // end. Time-outs are switched on for both the main form and the dialog.
            bool bktimeout = frmMain.Active;
            frmMain.Active = false;

            // Cancelling returns this error result. Confirming replaces it with an Ok carrying the
            // parsed amount, which can be 0 if the text did not parse.
            Result<decimal> ret = Result<decimal>.Error("");
            frmFechoCaixaLevantamento frm = new frmFechoCaixaLevantamento(MioResources.Abertura_de_caixa + " - " + MioResources.Valor_a_depositar);
            frm._mensagem = MioResources.ValorDoCaixa;
            frm._valorCaixa = vcaixa;
            frmMain.fmain.TimeOutOn();
            frm.TimeOutOn();
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // GetListaValor reads the text box, so it must run before frm.Dispose below.
                ret = Result<decimal>.NewOk(frm.GetListaValor());
            }
            frmMain.RefreshPanels2();
            frmMain.Active = bktimeout;
            frm.Close();
            frm.Dispose();
            return ret;
        }

        // retorna o valor que fica em caixa
        internal static decimal Run(FechoCaixaNumerarioList lista)
        {
            // Returns -1 if the user cancels or if the amount is rejected; otherwise it returns
            // the entered amount.
            bool bktimeout = frmMain.Active;
            frmMain.Active = false;

            decimal ret = -1;
            frmFechoCaixaLevantamento frm = new frmFechoCaixaLevantamento(MioResources.Fechodecaixa + " - " + MioResources.Valor_que_fica_em_caixa);
            // With a null list, ValorBase stays 0. The pre-fill then shows "0.00" whenever the
            // parameter is positive, and any positive entry fails the check below.
            if (lista != null)
                frm.ValorBase = lista.GetValor();
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                ret = frm.GetListaValor();
                // An amount equal to ValorBase is accepted. For example, with ValorBase at 120,
                // entering 150 shows the error message and returns -1.
                if (ret > frm.ValorBase)
                {
                    frmMensagem.Run(MioResources.Levantamento, MioResources.Erro_valor_que_fica_caixa_superior_valor_moeda_notas_em_caixa);
                    ret = -1;
                }
            }
            frmMain.RefreshPanels2();
            frmMain.Active = bktimeout;
            frm.Close();
            frm.Dispose();
            return ret;
        }

        /// <summary>
        /// Same dialog, bounded by the till balance for the pre-fill only. There is no upper-bound
        /// check on the entered amount, so it returns the amount as typed or -1 on cancel.
        /// </summary>
        internal static decimal Run()
        {
            bool bktimeout = frmMain.Active;
            frmMain.Active = false;

            decimal ret = -1;
            frmFechoCaixaLevantamento frm = new frmFechoCaixaLevantamento(MioResources.Fechodecaixa + " - " + MioResources.Valor_que_fica_em_caixa);
            frm.ValorBase = MioApplication.SIGE.Params.Caixa.Saldo;
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                ret = frm.GetListaValor();
            }
            frmMain.RefreshPanels2();
            frmMain.Active = bktimeout;
            frm.Close();
            frm.Dispose();
            return ret;
        }

        // retorna o valor que fica em caixa
        private decimal GetListaValor()
        {
            // decimal.TryParse uses the current culture. Empty or unparseable text leaves ret at
            // 0, which callers cannot tell apart from a real zero.
            decimal ret;
            decimal.TryParse(levantamento.Text, out ret);
            return ret;
        }
    }
    #region frmExtracto

    /// <summary>
    /// Till statement grid. Column 0 hides the Documento object itself. The remaining columns are
    /// Data, Descricao, then Processo and NIF when user details are shown, then Valor and Saldo,
    /// giving 7 columns or 5.
    /// </summary>
    class frmExtracto : frmBaseGrid
    {
        private DocumentoList _list;
        private Gridx2 _grid;

        public frmExtracto(DocumentoList list)
            : base(MioResources.ExtratoCaixa)
        {
            _list = list;
        }

        protected override void AddCols()
        {
            // The hidden Obj column keeps the Documento in the row so botView and botImprimir can
            // cast it back.
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Data, Gridx2.Align.Center);
            grid.AddCol(MioResources.Descricao, Gridx2.Align.Left);

            if (MioApplication.SIGE.POS.Params.MostraDetalhesUtilizador)
            {
                grid.AddCol(MioResources.Processo, Gridx2.Align.Right);
                grid.AddCol(MioResources.NIF, Gridx2.Align.Right);
            }

            grid.AddCol(MioResources.Valor, Gridx2.Align.Right);
            grid.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            grid.Columns[2].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            grid.Columns[3].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            {
                grid.AddCol(MioResources.Saldo, Gridx2.Align.Right);
                // The Saldo index is 6 or 4 because it follows the two optional detail columns. It
                // must stay in step with the AddCol calls above.
                grid.Columns[MioApplication.SIGE.POS.Params.MostraDetalhesUtilizador ? 6 : 4].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                // LoadGrid always fills the balance; a blind close (FechoCaixaIdentificar) hides it.
                grid.Columns[MioApplication.SIGE.POS.Params.MostraDetalhesUtilizador ? 6 : 4].Visible = !MioApplication.SIGE.POS.Params.FechoCaixaIdentificar;
            }
        }

        protected override void ResizeColumns()
        {
            // Widths use the same fixed indices as AddCols. The Saldo width is set only when that
            // column is visible, and in the short layout column 2 keeps its default width.
            if (MioApplication.SIGE.POS.Params.MostraDetalhesUtilizador)
            {
                grid.Columns[1].Width = 80;
                grid.Columns[2].Width = 125;
                grid.Columns[3].Width = 50;
                grid.Columns[4].Width = 50;
                grid.Columns[5].Width = 50;
                if (!MioApplication.SIGE.POS.Params.FechoCaixaIdentificar)
                    grid.Columns[6].Width = 100;
            }
            else
            {
                grid.Columns[1].Width = 80;
                grid.Columns[3].Width = 150;
                if (!MioApplication.SIGE.POS.Params.FechoCaixaIdentificar)
                    grid.Columns[4].Width = 150;
            }
        }

        protected override void LoadGrid()
        {
            // Each row's values must follow the column order of AddCols. The NIF cell uses the
            // user's contributor number when a user is attached, and the document's NIF otherwise.
            foreach (Documento doc in _list)
                if (MioApplication.SIGE.POS.Params.MostraDetalhesUtilizador)
                    grid.Rows.Add(new object[] {
						doc, 
						doc.DataAsStr,
						doc.Descricao,
                        doc.Utilizador != null ? doc.Utilizador.Processo.ToString() : "",
                        doc.Utilizador != null ? doc.Utilizador.NContribuinte.ToString() : doc.NIF,
						doc.Total.ToStr(), 
						doc.SaldoCaixaAsStr,
						 });
                else
                    grid.Rows.Add(new object[] {
						doc, 
						doc.DataAsStr,
						doc.Descricao,
						doc.Total.ToStr(),
						doc.SaldoCaixaAsStr,
						 });
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.VerDocumento, Resources.IconDocumento, new BotTag(botView), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.VerDocumentos.ActionName, 85);
            if (MioApplication.SIGE.POS.Params.CanReimprimir && MioApplication.SIGE.POS.Params.PrintTicket)
                NewBotao(MioResources.Imprimir, Resources.IconListagens, new BotTag(botImprimir), SecurityNS.Securities.ComprasVendasCarregamentos.ImprimirExtracto.ActionName, 85);
            NewBotao(MioResources.Fechar, Resources.IconCancel, new BotTag(Fechar));
        }

        private void botView()
        {
            // Does nothing when no row is selected. Otherwise it opens the document stored in the
            // hidden Obj cell.
            int index = grid.SelectedRowIndex;
            if (index < 0)
                return;
            Documento doc = (Documento)grid[(int)Col.Obj, index].Value;
            if (doc != null)
                frmDocumentView.Run(doc);
        }


        private void botImprimir()
        {
            int index = grid.SelectedRowIndex;
            if (index < 0)
                return;
            Documento doc = (Documento)grid[(int)Col.Obj, index].Value;
            if (doc != null)
                frmMain.DocumentoPrint(doc);
        }

        private void Fechar()
        {
            Close();
        }

        internal static void Run()
        {
            // Loads the till's documents not yet covered by a close, up to now. The
            // opening-balance row is inserted first so it is already in the list when
            // CalcularSaldosCaixa runs.
            DocumentoList list = DocumentoList.SelectSemFechoCaixaData(Sige3AppBase.Database, MioApplication.SIGE.Params.Caixa, Sige3AppBase.Now);
            list.Insert(0, GetSaldoInicial(MioApplication.SIGE.Params.Caixa, list));

            list.CalcularSaldosCaixa();

            frmExtracto frm = new frmExtracto(list);
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();

            frm.TimeOutOn();
            frmMain.fmain.TimeOutOn();

            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Builds an unsaved pseudo-document for the opening row. It is dated like the first listed
        /// document, or now if the list is empty, and its total is the plan's SaldoCaixaFechado.
        /// </summary>
        static Documento GetSaldoInicial(Plano plano, DocumentoList list)
        {
            Documento retdoc = new Documento(plano.Database);

            if (list.Count == 0)
                retdoc.Data = Sige3AppBase.Now;
            else
                retdoc.Data = list[0].Data;
            // Automatic description is switched off before Descricao is set to the opening-balance
            // text.
            retdoc.DescricaoAutomatica = false;
            retdoc.Descricao = MioResources.SaldoAnterior;
            retdoc.Total = plano.SaldoCaixaFechado;

            return retdoc;
        }
    }

    #endregion

    #region frmPrint
    /// <summary>
    /// Lists the till's closes sorted by id and prints a listing or a summary of the one selected.
    /// </summary>
    class frmPrint : frmBaseGrid
    {
        private FechoCaixaList _list;

        public frmPrint(FechoCaixaList list)
            : base(MioResources.FechosCaixaEfectuados)
        {
            _list = list;
        }

        protected override void AddCols()
        {
            grid.AddCol(MioResources.Obj, false);
            grid.AddCol(MioResources.Data_e_hora, "Data", Gridx2.Align.Center);
            // The fourth column holds the display text of the close's Tipo.
            grid.AddCol(MioResources.Operador, "OperadorNome", Gridx2.Align.Left);
            // LoadGrid adds the record's kind as a fourth value.
            grid.AddCol(MioResources.Tipo, Gridx2.Align.Left);
            grid.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        }

        protected override void ResizeColumns()
        {
        }

        protected override void LoadGrid()
        {
            foreach (FechoCaixa doc in _list)
                grid.Rows.Add(new object[] {
						doc, 
						doc.DataAsStr,
						doc.OperadorNome,
						EnumList.GetFechoCaixaTipos(doc.Tipo),
						 });
        }

        private FechoCaixa GetSelected()
        {
            // Returns null unless exactly one row is selected. Both print actions beep and stop in
            // that case.
            if (grid.SelectedRows.Count != 1)
                return null;
            // Maps the grid row index straight into _list. This is only correct while the rows
            // stay in the order LoadGrid added them.
            return _list[grid.SelectedRows[0].Index];
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Listagem, Resources.IconPrint, new BotTag(Imprimir));
            NewBotao(MioResources.Resumo, Resources.IconPrint, new BotTag(ImprimirTotal));
            NewBotao(MioResources.Fechar, Resources.IconCancel, new BotTag(Fechar));
        }

        void Imprimir()
        {
            try
            {
                FechoCaixa fc = GetSelected();
                if (fc == null)
                {
                    Console.Beep();
                    return;
                }

                // Picks one of three print paths: NewVision, then the A4 report when PrintTicketA4
                // is set, otherwise the ticket. Any exception is shown through GoPOSError rather
                // than rethrown.
                if (Program.IsNewVision)
                    QuabeLor.NewVision.PrintNewVision.Print(fc);
                else
                    if (MioApplication.SIGE.POS.Params.PrintTicketA4)
                        QuabeLor.SIGE3.Reports.Financeiros.FechoCaixa.rptFechoCaixa.RPTPrint(new ReportSettings(), fc);
                    else
                        QuabeLor.SIGE3.Reports.FechoCaixa2.FechoCaixaTicket.Print(null, fc);
            }
            catch (Exception e)
            {
                Forms.MsgBox.GoPOSError(e);
            }
        }

        void ImprimirTotal()
        {
            try
            {
                FechoCaixa fc = GetSelected();
                if (fc == null)
                {
                    Console.Beep();
                    return;
                }

                if (Program.IsNewVision)
                    QuabeLor.NewVision.PrintNewVision.PrintTotal(fc);
                else
                {
                    // The summary ticket also receives the close's Numerario.
                    QuabeLor.SIGE3.Reports.FechoCaixa2.FechoCaixaTotalTicket.Print(null, fc, fc.Numerario, false);
                }
            }
            catch (Exception e)
            {
                Forms.MsgBox.GoPOSError(e);
            }
        }

        private void Fechar()
        {
            Close();
        }

        internal static void Run()
        {
            FechoCaixaList list = FechoCaixaList.GetByPlanoFechos(MioApplication.SIGE.Params.Caixa);
            list.SortById();

            frmPrint frm = new frmPrint(list);
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();

            frm.TimeOutOn();
            frmMain.fmain.TimeOutOn();

            frm.ShowDialog();
            frm.Dispose();
        }
    }
    #endregion

    #region frmSaldo

    /// <summary>
    /// Shows the till's code, name and balance in large labels. LabelTotais is added only under
    /// NewVision.
    /// </summary>
    class frmSaldo : frmBase
    {
        MioLabel label1;
        MioLabel lTextos;
        MioLabel lDados;
        MioLabel LabelTotais;

        public frmSaldo()
            : base(MioResources.SaldoCaixa)
        {
        }

        protected override void InitDesktop()
        {
            label1 = NewLabel(ContentAlignment.BottomCenter);
            label1.Font = new Font("Arial", 25, FontStyle.Bold);
            lTextos = NewLabel(ContentAlignment.TopRight);
            lDados = NewLabel(ContentAlignment.TopLeft);
            LabelTotais = NewLabel(ContentAlignment.TopLeft);

            label1.Text = MioResources.Caixa;
            // lTextos and lDados are set side by side, three lines each, so every caption lines up
            // with its value.
            lTextos.Text = MioResources.Codigo + ":\r\n" + MioResources.Nome + ":\r\n" + MioResources.Saldo + ":";

            lDados.Text =
                MioApplication.SIGE.Params.Caixa.Codigo + "\r\n" +
                MioApplication.SIGE.Params.Caixa.Nome + "\r\n" +
                MioApplication.SIGE.Params.Caixa.SaldoAsStr;

            panelDesktop.Controls.Add(label1);
            panelDesktop.Controls.Add(lTextos);
            panelDesktop.Controls.Add(lDados);

            if (Program.IsNewVision)
                panelDesktop.Controls.Add(LabelTotais);

            this.Top = 10;
            this.Left = 10;

        }

        MioLabel NewLabel(ContentAlignment align)
        {
            MioLabel ret = new MioLabel();
            ret.AutoSize = false;
            ret.TextAlign = align;

            ret.Font = new Font("Arial", 18, FontStyle.Bold);
            ret.BackColor = Color.Transparent;
            ret.ForeColor = Color.Black;

            return ret;
        }

        protected override void ResizeDesktop()
        {
            int sep = 10;

            // For example, on an 800x600 desktop: label1 sits at (10,10) with width 780 and height
            // 580/2-10=280. lTextos then starts at top 310 with width 380, and lDados starts at
            // left 410.
            label1.Location = new Point(10, 10);
            label1.Width = panelDesktop.Width - 20;
            label1.Height = (panelDesktop.Height - 20) / 2 - sep;

            lTextos.Top = this.label1.Bottom + sep * 2;
            lTextos.Left = this.label1.Left;
            lTextos.Width = this.label1.Width / 2 - sep;
            lTextos.Height = this.label1.Height;

            lDados.Left = this.lTextos.Right + sep * 2;
            lDados.Top = this.lTextos.Top;
            lDados.Width = this.lTextos.Width;
            lDados.Height = this.lTextos.Height;

            if (Program.IsNewVision)
            {
                LabelTotais.Top = this.lDados.Bottom + sep * 2;
                LabelTotais.Left = this.label1.Left;
                LabelTotais.Width = this.label1.Width - sep;
                LabelTotais.Height = this.label1.Height;
            }
        }

        protected override void AddBots()
        {
            // The print button is paired with PrintTest, which returns true only when A4 ticket
            // printing is off.
            NewBotao(MioResources.Imprimir, Resources.IconPrint, new BotTag(Imprimir, PrintTest));
            NewBotao(MioResources.Fechar, Resources.IconCancel, new BotTag(Fechar));
        }

        bool PrintTest()
        {
            return !MioApplication.SIGE.POS.Params.PrintTicketA4;
        }

        private void Fechar()
        {
            this.Close();
        }

        void Imprimir()
        {
            if (Program.IsNewVision)
            {
                QuabeLor.NewVision.PrintNewVision.ImprimirSaldoCaixa();
            }
            else
            {
                QuabeLor.SIGE3.Reports.Financeiros.SaldoCaixa.rptSaldoCaixaTicket.Print(null, MioApplication.SIGE.Params.Caixa, frmMain.Utilizador);
            }
        }

        /// <summary>
        /// The balance is read once in InitDesktop and is not refreshed while the dialog stays
        /// open.
        /// </summary>
        internal static void Run()
        {
            frmSaldo frm = new frmSaldo();
            frmMain.fmain.TimeOutOn();
            frm.TimeOutOn();
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
        }

    }
    #endregion
}
