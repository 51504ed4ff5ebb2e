/*
 * Shows a dialog with a grid of product financial profiles below two rows of year, month and day
 * combo boxes, and prints a sales listing for the selected profile and date range as a ticket. The
 * combo box handlers rebuild dataInicio and dataFim from the three selections in each row, and the
 * Shown handler preselects today in all six boxes. CreateClick builds the listing and hands its
 * four lists to ListagemVendasTicket. For each list, the ticket's overrides print a title, a
 * column header, item lines and per-rate VAT totals, accumulating sums in static lists. NumList
 * advances in each list footer and indexes the current list throughout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Entidades;
using QuabeLor.Data;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Print;
using QuabeLor.Print.Tickets;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Strings;
using QuabeLor.Business.Produtos.PlanoProfiles;
using QuabeLor.SIGE3.Reports;
using QuabeLor.Business.Documentos;
using Ticket = QuabeLor.Print.Tickets.Ticket;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.ListagemVendas
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
	/// <summary>
	/// Dialog built on frmBaseGrid, which calls its AddBots, AddCols, InitDesktop, LoadGrid and
	/// ResizeDesktop overrides; the date combo boxes sit in the top 200 pixels of the desktop panel
	/// and the profile grid fills the rest.
	/// </summary>
	class frmListagemVendas : frmBaseGrid
	{
		/// <summary>
		/// Midnight of the chosen start day, rebuilt by cbDataInicio_SelectedValueChanged whenever
		/// a start combo box changes.
		/// </summary>
		private DateTime dataInicio;
		/// <summary>
		/// The chosen end day at 23:59:59, rebuilt by cbDataFim_SelectedValueChanged.
		/// </summary>
		private DateTime dataFim;

		private PlanoProfileList planosList;
		private PlanoProfile _plano;
		/// <summary>
		/// Start and end boxes get separate but identical lists, because two boxes bound to one
		/// list would share a position in the form's BindingContext and move together.
		/// </summary>
		private List<string> mes;
		private List<string> mesFim;
		private List<int> ano;
		private List<int> anoFim;
		private List<int> dia;
		private List<int> diaFim;
        private CalteviaComboBox cbAnoInicio;
        private CalteviaComboBox cbMesInicio;
        private CalteviaComboBox cbDiaInicio;
        private CalteviaComboBox cbAnoFim;
        private CalteviaComboBox cbMesFim;
        private CalteviaComboBox cbDiaFim;

		/// <summary>
		/// Loads every profile up front, so the grid rows and GetSelectedPlano both index the same
		/// planosList in the same order.
		/// </summary>
		public frmListagemVendas()
            : base((Strings.CalteviaResources.Listagem_de_vendas))
        {
            planosList = new PlanoProfileList(Sige3AppBase.Database);
            planosList.SelectAll();

            // The combo boxes are created here but configured and bound only later, in
            // CriarComboBoxsDataInicio and CriarComboBoxsDataFim.
            cbAnoFim = new CalteviaComboBox();
            cbMesFim = new CalteviaComboBox();
            cbDiaFim = new CalteviaComboBox();

            cbAnoInicio = new CalteviaComboBox();
            cbMesInicio = new CalteviaComboBox();
            cbDiaInicio = new CalteviaComboBox();
            
            this.Shown += new EventHandler(frmListagemVendas_Shown);
        }

        /// <summary>
        /// Selects today's year, month and day in both date rows once the form is visible, so the
        /// default range is today. Each change of selection raises the matching
        /// SelectedValueChanged handler, which recomputes the date.
        /// </summary>
        private void frmListagemVendas_Shown(object sender, EventArgs e)
        {
            for (int i = 0; i < cbAnoInicio.Items.Count; i++)
            {
                if ((int)cbAnoInicio.Items[i] == DateTime.Now.Year)
                {
                    cbAnoInicio.SelectedItem = cbAnoInicio.Items[i];
                    break;
                }
            }
            for (int i = 0; i < cbMesInicio.Items.Count; i++)
            {
                // Month items are display names, so the month is matched by position: index 0 is
                // January, index 11 is December.
                if (i + 1 == DateTime.Now.Month)
                {
                    cbMesInicio.SelectedItem = cbMesInicio.Items[i];
                    break;
                }
            }
            for (int i = 0; i < cbDiaInicio.Items.Count; i++)
            {
                if ((int)cbDiaInicio.Items[i] == DateTime.Now.Day)
                {
                    cbDiaInicio.SelectedItem = cbDiaInicio.Items[i];
                    break;
                }
            }
            for (int i = 0; i < cbAnoFim.Items.Count; i++)
            {
                if ((int)cbAnoFim.Items[i] == DateTime.Now.Year)
                {
                    cbAnoFim.SelectedItem = cbAnoFim.Items[i];
                    break;
                }
            }
            for (int i = 0; i < cbMesFim.Items.Count; i++)
            {
                if (i + 1 == DateTime.Now.Month)
                {
                    cbMesFim.SelectedItem = cbMesFim.Items[i];
                    break;
                }
            }
            for (int i = 0; i < cbDiaFim.Items.Count; i++)
            {
                if ((int)cbDiaFim.Items[i] == DateTime.Now.Day)
                {
                    cbDiaFim.SelectedItem = cbDiaFim.Items[i];
                    break;
                }
            }
        }

		/// <summary>
		/// Opens the dialog modally, 10 pixels right of and below the main form. The main form's
		/// Active flag is switched off while the dialog is open and then restored to its earlier
		/// value.
		/// </summary>
		internal static void Run()
		{
			bool active_backup = frmMain.Active;
			frmMain.Active = false;

			frmListagemVendas f = new frmListagemVendas();
			f.Left = frmMain.fmain.Left + 10;
			f.Top = frmMain.fmain.Top + 10;

			// Both the dialog and the main form get their timeouts switched on before the modal
			// loop starts.
			f.TimeOutOn();
			frmMain.fmain.TimeOutOn();
			f.ShowDialog();
			f.Close();
			f.Dispose();

			frmMain.Active = active_backup;
		}
		/// <summary>
		/// Adds two buttons: Print runs CreateClick and Close runs FecharClick.
		/// </summary>
		protected override void AddBots()
		{

			NewBotao((Strings.CalteviaResources.Imprimir), Resources.IconPrint, new BotTag(CreateClick, null));
			NewBotao((Strings.CalteviaResources.Fechar), Resources.IconCancel, new BotTag(FecharClick, null));
		}
		/// <summary>
		/// Column 0 is hidden and holds the PlanoProfile object itself; column 1 shows the profile
		/// name.
		/// </summary>
		protected override void AddCols()
		{
			//0
			grid.AddCol(Strings.CalteviaResources.Obj, false);
			//1
			grid.AddCol(Strings.CalteviaResources.Perfil_financeiro_de_produto, Components.Gridx2.Align.Center);
			// Sorting is disabled because GetSelectedPlano maps a grid row index straight to the
			// same index in planosList, so sorted rows would pick the wrong profile.
			grid.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
		}
		protected override void ResizeColumns()
		{
		}
		/// <summary>
		/// Keeps the top 200 pixels free for the date rows, which are placed at y 30 and y 110.
		/// </summary>
		protected override void ResizeDesktop()
		{

			grid.Width = panelDesktop.Width;
			grid.Height = panelDesktop.Height-200;
			grid.Location = new Point(0, 200);
			ResizeColumns();
		}
		/// <summary>
		/// Builds the grid, loads its rows and adds it to the panel, then builds the date lists and
		/// the two rows of date boxes.
		/// </summary>
		protected override void InitDesktop()
		{

			grid = new Components.Gridx2();
			AddCols();
			grid.Location = new Point(0, 0);
			Forms.FormBases.FormsTranslator.TranslateControls(grid);
			InitTotals();
			LoadGrid();
			panelDesktop.Controls.Add(grid);

			if (grid.Rows.Count > 0)
				if (OrdemLista) grid.ForceSelection(grid.RowCount - 1);
			grid.Refresh();

            // Must run before the combo boxes are created, because those methods bind the lists
            // built here as DataSource.
            CriarListaDatas();

            CriarComboBoxsDataInicio();
            CriarComboBoxsDataFim();
		}

        /// <summary>
        /// Places the start-date label and the year, month and day boxes at x 25, 175, 275 and 415
        /// on the y 30 row. All three boxes share one handler, so any change recomputes dataInicio.
        /// </summary>
        private void CriarComboBoxsDataInicio()
        {
            CalteviaLabel cmb = new CalteviaLabel();
            cmb.Text = Strings.CalteviaResources.DataInicio+":";
            cmb.AutoSize = false;
            cmb.Location = new System.Drawing.Point(25, 30);
            cmb.Size = new System.Drawing.Size(125, 45);
            cmb.Font = new Font("Microsoft Sans Serif", 13F,FontStyle.Regular);


            cbAnoInicio.ShowSearchToolTip = false;
            cbAnoInicio.Location = new System.Drawing.Point(175, 30);
            cbAnoInicio.Size = new System.Drawing.Size(75, 80);
            cbAnoInicio.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
            cbAnoInicio.DataSource = ano;
            // Only the start-year box is set to DropDownList, which limits it to the listed years.
            cbAnoInicio.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAnoInicio.DropDownHeight = 250;
            cbAnoInicio.SelectedValueChanged += new EventHandler(cbDataInicio_SelectedValueChanged);

            cbMesInicio.ShowSearchToolTip = false;
            cbMesInicio.Location = new System.Drawing.Point(275, 30);
            cbMesInicio.Size = new System.Drawing.Size(120, 80);
            cbMesInicio.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
            cbMesInicio.DataSource = mes;
            cbMesInicio.SelectedValueChanged += new EventHandler(cbDataInicio_SelectedValueChanged);

            cbDiaInicio.ShowSearchToolTip = false;
            cbDiaInicio.Location = new System.Drawing.Point(415, 30);
            cbDiaInicio.Size = new System.Drawing.Size(75, 80);
            cbDiaInicio.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
            cbDiaInicio.DataSource = dia;
            cbDiaInicio.DropDownHeight = 250;
            cbDiaInicio.SelectedValueChanged += new EventHandler(cbDataInicio_SelectedValueChanged);

            this.panelDesktop.Controls.Add(cmb);
            this.panelDesktop.Controls.Add(cbMesInicio);
            this.panelDesktop.Controls.Add(cbAnoInicio);
            this.panelDesktop.Controls.Add(cbDiaInicio);
        }

        /// <summary>
        /// Same layout as the start row, but on the y 110 row, bound to the end lists and wired to
        /// cbDataFim_SelectedValueChanged.
        /// </summary>
        public void CriarComboBoxsDataFim()
        {
            CalteviaLabel cmb = new CalteviaLabel();
            cmb.Text = Strings.CalteviaResources.DataFim+":";
            cmb.AutoSize = false;
            cmb.Location = new System.Drawing.Point(25, 110);
            cmb.Size = new System.Drawing.Size(125, 45);
            cmb.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular);

            cbAnoFim.ShowSearchToolTip = false;
            cbAnoFim.Location = new System.Drawing.Point(175, 110);
            cbAnoFim.Size = new System.Drawing.Size(75, 80);
            cbAnoFim.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
            cbAnoFim.DataSource = anoFim;
            cbAnoFim.DropDownHeight = 250;
            cbAnoFim.SelectedValueChanged += new EventHandler(cbDataFim_SelectedValueChanged);

            cbMesFim.ShowSearchToolTip = false;
            cbMesFim.Location = new System.Drawing.Point(275, 110);
            cbMesFim.Size = new System.Drawing.Size(120, 80);
            cbMesFim.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
            cbMesFim.DataSource = mesFim;
            cbMesFim.SelectedValueChanged += new EventHandler(cbDataFim_SelectedValueChanged);

            cbDiaFim.ShowSearchToolTip = false;
            cbDiaFim.Location = new System.Drawing.Point(415, 110);
            cbDiaFim.Size = new System.Drawing.Size(75, 80);
            cbDiaFim.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular);
            cbDiaFim.DataSource = diaFim;
            cbDiaFim.DropDownHeight = 250;
            cbDiaFim.SelectedValueChanged += new EventHandler(cbDataFim_SelectedValueChanged);


            this.panelDesktop.Controls.Add(cmb);
            this.panelDesktop.Controls.Add(cbAnoFim);
            this.panelDesktop.Controls.Add(cbMesFim);
            this.panelDesktop.Controls.Add(cbDiaFim);
        }

        /// <summary>
        /// Rebuilds dataInicio from the three boxes and does nothing while the year or day box has
        /// no selection. The month number is the month box's SelectedIndex plus one.
        /// </summary>
        public void cbDataInicio_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cbAnoInicio != null && cbMesInicio != null && cbDiaInicio != null)
            {
                if (cbAnoInicio.SelectedValue != null && cbDiaInicio.SelectedValue != null)
                {
                    int year = (int)cbAnoInicio.SelectedValue;
                    int month = cbMesInicio.SelectedIndex + 1;
                    // The day is clamped to the month's length. For example, day 31 with February
                    // 2024 gives DaysInMonth 29, so the date becomes 29 February 2024.
                    int day = Math.Min((int)cbDiaInicio.SelectedValue, DateTime.DaysInMonth(year, month));
                    dataInicio = new DateTime(year, month, day);
                }
            }
        }

        /// <summary>
        /// Rebuilds dataFim the same way as the start handler, with the same month and day rules.
        /// </summary>
        public void cbDataFim_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cbAnoFim != null && cbMesFim != null && cbDiaFim != null)
            {
                if (cbAnoFim.SelectedValue != null && cbDiaFim.SelectedValue != null)
                {
                    int year = (int)cbAnoFim.SelectedValue;
                    int month = cbMesFim.SelectedIndex + 1;
                    int day = Math.Min((int)cbDiaFim.SelectedValue, DateTime.DaysInMonth(year, month));
                    // The time is set to 23:59:59 so that the whole end day falls inside the
                    // range.
                    dataFim = new DateTime(year, month, day, 23, 59, 59);
                }
            }
        }

        /// <summary>
        /// Years run down from the current year to 1950, so index 0 is this year. Days are always 1
        /// to 31, and the handlers clamp them to the real month length. Months are listed in
        /// calendar order so that index + 1 is the month number.
        /// </summary>
        private void CriarListaDatas()
        {
            ano = new List<int>();
            anoFim = new List<int>();
            for (int i = DateTime.Now.Year; i >= 1950; i--)
            {
                ano.Add(i);
                anoFim.Add(i);
            }
            dia = new List<int>();
            diaFim = new List<int>();
            for (int i = 1; i < 32; i++)
            {
                dia.Add(i);
                diaFim.Add(i);
            }
            mes = new List<string>
            {
                Strings.CalteviaResources.Janeiro,Strings.CalteviaResources.Fevereiro,Strings.CalteviaResources.Marco,
                Strings.CalteviaResources.Abril,Strings.CalteviaResources.Maio,Strings.CalteviaResources.Junho,
                Strings.CalteviaResources.Julho,Strings.CalteviaResources.Agosto,Strings.CalteviaResources.Setembro,
                Strings.CalteviaResources.Outubro,Strings.CalteviaResources.Novembro,Strings.CalteviaResources.Dezembro
            };
            mesFim = new List<string>
            {
                Strings.CalteviaResources.Janeiro,Strings.CalteviaResources.Fevereiro,Strings.CalteviaResources.Marco,
                Strings.CalteviaResources.Abril,Strings.CalteviaResources.Maio,Strings.CalteviaResources.Junho,
                Strings.CalteviaResources.Julho,Strings.CalteviaResources.Agosto,Strings.CalteviaResources.Setembro,
                Strings.CalteviaResources.Outubro,Strings.CalteviaResources.Novembro,Strings.CalteviaResources.Dezembro
            };
        }

		/// <summary>
		/// Adds one row per profile, in planosList order. The profile object goes in the hidden
		/// column and its name in the visible one.
		/// </summary>
		protected override void LoadGrid()
		{
			foreach (PlanoProfile plano in planosList)
			{
				grid.Rows.Add(plano, plano.Nome);
			}

			grid.Height -= 100;
		}


		/// <summary>
		/// Returns null unless exactly one row is selected. Otherwise it returns the planosList
		/// entry at the selected row's index, which relies on the rows keeping list order.
		/// </summary>
		private PlanoProfile GetSelectedPlano()
		{
			if (grid.SelectedRows.Count != 1) return null;
			return (PlanoProfile)planosList[grid.SelectedRows[0].Index];
		}

		
		/// <summary>
		/// Validates the selection and builds the sales listing for the chosen profile and dates.
		/// It then prints the listing or shows the result's message.
		/// </summary>
		private void CreateClick()
		{
			_plano = GetSelectedPlano();
            if (_plano == null || dataFim == null || dataInicio == null)
            {
                // With no profile selected, an error message is shown and nothing is built.
                frmMensagem.Run(CalteviaResources.Erro, CalteviaResources.Falta_configurar_parametros_);
                return;
            }
			
			else
			{
				// The current entity is saved before the user may be asked to switch entity, which
				// only happens in POS2 mode when more than one entity exists.
				Entidade originalEntidade = Sige3AppBase.Database.EntidadeActual;
                if (Sige3AppBase.Entidades.Count > 1&& frmMain.Mode == Modos.POS2)
				{
                    frmChooseEntidade.MudarEntidadeSeNecessario(frmMain.Utilizador);
				}
            	// The listing is built while the possibly switched entity is active.
            	ListagemVendasResult result = ListagemVendasList.NovaListagem( _plano, dataFim, dataInicio);
            	// The original entity is restored right after the listing is built, whatever the
            	// outcome, so the rest of the application keeps working in the entity it started
            	// with.
            	Sige3AppBase.MudarEntidade(originalEntidade);

				// On success the listing's lists go to the ticket printer; otherwise the result's
				// text is shown as a warning.
				if (result.Ok)
				{
					ListagemVendasTicket.Print(result.ListagemVendas);
					return;
				}
				else
				{
					frmMensagem.Run(CalteviaResources.Aviso, result.ToString());
					return;
				}
				

			}
		}
		/// <summary>
		/// Only closes the dialog; Run disposes it after ShowDialog returns.
		/// </summary>
		private void FecharClick()
		{
			this.Close();
		}
		/// <summary>
		/// Applies the same readiness condition that CreateClick checks before printing.
		/// </summary>
		private bool ImprimirTest()
		{
			if (_plano != null && dataFim != null && dataInicio != null)
			{
				return true;
			}
			return false;
		}

	}
    /// <summary>
    /// Accumulates the VAT amount for one rate label. GeraTotais adds to Total each time a line
    /// with that label is printed.
    /// </summary>
    public class IvaTotal
    {
        private string _nome;

        public IvaTotal(string nome)
        {
            _nome = nome;
        }

        public string Nome
        {
            get { return _nome; }
        }

        public double Total
        {
            get;
            set;
        }
    }
    /// <summary>
    /// One of these is kept per printed list, holding one IvaTotal per distinct rate label.
    /// </summary>
    public class IvaTotalList : List<IvaTotal>
    {
        /// <summary>
        /// Linear search by exact label match; returns -1 when the label is not present yet, which
        /// tells GeraTotais to add a new entry.
        /// </summary>
        internal int IndexOf(string ivaString)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Nome == ivaString) return i;
            }
            return -1;
        }
        /// <summary>
        /// Sums every rate's Total; an empty list gives 0.
        /// </summary>
        internal double GetTotal()
        {
            double i1 = 0;
            for (int i = 0; i < Count; i++)
            {
                i1 += this[i].Total;
            }
            return i1;
        }
    }
	/// <summary>
	/// Prints a sales listing ticket from exactly four lists. The totals are static: Print resets
	/// them, and the instance overrides read and update them while NumList selects the current
	/// list.
	/// </summary>
	public class ListagemVendasTicket : SIGETicketList2
	{
        /// <summary>
        /// Holds the lists passed to Print, read by PrintTable1Header for the profile name and
        /// dates.
        /// </summary>
        private static List<ListagemVendasList> listavendas;
        /// <summary>
        /// One slot per list, indexed by NumList, filled by GeraTotais.
        /// </summary>
        private static List<double> TotaisSemIva;
        private static List<double> TotaisComIva;
        private static List<double> TotaisIvas;
        private static double TotalIvasGeral;
        private static double TotalComIvaGeral;
        /// <summary>
        /// One IvaTotalList per list, appended by PrintTable2Header, so the last entry always
        /// belongs to the list now being printed.
        /// </summary>
        private static List<IvaTotalList> Ivas;
        /// <summary>
        /// Index of the list currently printing; PrintTable2Footer advances it after each list.
        /// </summary>
        private int NumList = 0;
        /// <summary>
        /// Titles printed above each list, by list index. Indices 1 and 3 are the Devolucao
        /// (refund) lists, which the grand totals subtract.
        /// </summary>
        List<string> planos = new List<string>
        {
             Strings.CalteviaResources.Vendas_a_cartao, Strings.CalteviaResources.Devolucao_vendas_a_cartao,
             Strings.CalteviaResources.Vendas_a_dinheiro,Strings.CalteviaResources.Devolucao_vendas_a_dinheiro
        };
        #region Construtor
        /// <summary>
        /// Private; instances are created only by the static Print.
        /// </summary>
        private ListagemVendasTicket(ReportSettings settings, string nome, bool UsaDriverPos)
			: base(settings, nome, UsaDriverPos)
		{
		}
        #endregion
        #region Override
        /// <summary>
        /// The ticket width comes from the document parameters, and every full-width text call uses
        /// it.
        /// </summary>
        public override int xx { get { return CalteviaApplication.SIGE.Params.Documento.TicketWidth; } }
        /// <summary>
        /// Prints the ticket heading: the title, the current date and time, and the station and
        /// operator names.
        /// </summary>
        protected override void PrintParam(Ticket p)
        {
            p.TextCL(0, xx, 4, Strings.CalteviaResources.Listagem_de_vendas, 8, System.Drawing.FontStyle.Bold);
            p.Line();
            p.Text(0, xx, 3, Strings.CalteviaResources.Data + ": " + Sige3AppBase.Now.ToString("d"));
            p.TextR(0, xx, 3, Strings.CalteviaResources.Hora + ": " + Sige3AppBase.Now.ToString("HH:mm"), false);
            p.MoveR(0, 3);
            p.TextL(0, xx, 3, Strings.CalteviaResources.Posto + ": " + CalteviaApplication.PostoNome);
            p.TextL(0, xx, 3, Strings.CalteviaResources.Funcionario_a + ": " + CalteviaApplication.OperadorNome);
        }
        /// <summary>
        /// Prints the profile name and the date range, taken from the list at the current NumList.
        /// </summary>
        protected override void PrintTable1Header(Ticket p)
        {
            p.Line();
            p.TextCL(0, xx, 3, Strings.CalteviaResources.Listagem_de_vendas, 8, System.Drawing.FontStyle.Bold);
            p.MoveR(0, 3);
            p.TextL(0, xx, 3, Strings.CalteviaResources.PerfilFinanceiro + ": " + listavendas[NumList].PlanoNome, 8, System.Drawing.FontStyle.Bold);
            p.Text(0, xx, 3, Strings.CalteviaResources.Data_inicio + ": ", 8, System.Drawing.FontStyle.Regular);
            p.TextRL(0, xx, 3, listavendas[NumList].DataInicio.Date.ToString("d"), 8, System.Drawing.FontStyle.Regular);
            p.Text(0, xx, 3, Strings.CalteviaResources.Data_fim + ": ", 8, System.Drawing.FontStyle.Regular);
            p.TextRL(0, xx, 3, listavendas[NumList].DataFinal.Date.ToString("d"), 8, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Prints the grand totals. With-VAT totals of sales lists 0 and 2 are added and refund
        /// lists 1 and 3 subtracted. For example, 100 + 50 - 10 - 5 = 135.
        /// </summary>
        protected override void PrintTable1Footer(Ticket p)
        {
            p.Line();
            double t = TotaisComIva[0] + TotaisComIva[2] - TotaisComIva[1] - TotaisComIva[3];
            p.Text(30, xx, 3, Strings.CalteviaResources.Total_de_IVA + ": ", 8, System.Drawing.FontStyle.Bold);
            // Like t above, the VAT total adds the VAT of sales and takes off the VAT of refunds.
            p.TextR(0, xx, 3, GetTotalIva().ToString("N2") + Strings.CalteviaResources.SimboloMoeda, 8, System.Drawing.FontStyle.Bold);
            p.MoveR(0, 5);
            p.Text(30, xx, 3, Strings.CalteviaResources.Total_com_IVA + ": ", 8, System.Drawing.FontStyle.Bold);
            p.TextR(0, xx, 3, t.ToString("N2") + Strings.CalteviaResources.SimboloMoeda, 8, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Sums every list's VAT, negating lists at index 1 and 3. For example, VAT totals of 23,
        /// 2.3, 11.5 and 1.15 give 31.05. This relies on Ivas entries having been appended in list
        /// order.
        /// </summary>
        private double GetTotalIva()
        {
            double i1 = 0;
            for (int i = 0; i < Ivas.Count; i++)
            {
                i1 += (i == 1 || i == 3) ? -Ivas[i].GetTotal() : Ivas[i].GetTotal();
            }
            return i1;
        }
        /// <summary>
        /// Prints the title for the current list from planos.
        /// </summary>
        protected override void PrintTable1Line(object line1, Ticket p)
        {
            p.Line();

            p.TextCL(0, xx, 3, planos[NumList], System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Prints the item column headings and starts a fresh VAT accumulator for this list. It
        /// must run before this list's lines, which write to Ivas[Ivas.Count - 1].
        /// </summary>
        protected override void PrintTable2Header(object line1, Ticket p)
        {
            p.Line();
            p.Text(0, 35, 3, Strings.CalteviaResources.Descricao, 8, System.Drawing.FontStyle.Bold);
            p.TextR(35, 12, 3, Strings.CalteviaResources.P_uni, 8, System.Drawing.FontStyle.Bold);
            p.TextR(47, 8, 3, Strings.CalteviaResources.Qtd, 8, System.Drawing.FontStyle.Bold);
            p.TextR(55, 10, 3, Strings.CalteviaResources.Total, 8, System.Drawing.FontStyle.Bold);
            p.TextRL(65, 8, 3, Strings.CalteviaResources.IVA, 8, System.Drawing.FontStyle.Bold);
            Ivas.Add(new IvaTotalList());
        }
        /// <summary>
        /// Prints each VAT rate total of the current list and then its with-VAT total.
        /// </summary>
        protected override void PrintTable2Footer(object line1, Ticket p)
        {
            p.MoveR(0, 2);
            for (int i = 0; i < Ivas[Ivas.Count - 1].Count; i++)
            {
                p.Text(30, xx, 3, Strings.CalteviaResources.Total_de_IVA+" " + Ivas[Ivas.Count - 1][i].Nome + ": ", 8, System.Drawing.FontStyle.Bold);
                p.TextR(0, xx, 3, Ivas[Ivas.Count - 1][i].Total .ToString("N2") + Strings.CalteviaResources.SimboloMoeda, 8, System.Drawing.FontStyle.Bold);
                p.MoveR(0, 5);
            }
            p.Text(30, xx, 3, Strings.CalteviaResources.Total_com_IVA+": ", 8, System.Drawing.FontStyle.Bold);
            p.TextRL(0, xx, 3, TotaisComIva[NumList].ToString("N2") + Strings.CalteviaResources.SimboloMoeda, 8, System.Drawing.FontStyle.Bold);

            // Advancing here moves later lines and totals to the next list's slot. Without it, all
            // four lists would add into slot 0.
            NumList++;
        }
        /// <summary>
        /// Unpacks one item with GerarDados and adds it to the running totals before printing. Its
        /// columns start at 0, 35, 47, 55 and 65, matching PrintTable2Header.
        /// </summary>
        protected override void PrintTable2Line(object line1, object line2, Ticket p)
        {
            string cod, iva;
            double preco, qtd;
            double t, i;
            GerarDados(line2, out cod, out preco, out qtd, out t, out iva, out i);
            GeraTotais(t, i, iva);
            string totalstr = t.ToString("N2");
            string qtdstr = qtd.ToString("");
            string precostr = preco.ToString("N2");
            p.MoveR(0, 5);

            p.Text(0, 35, 3,  cod, System.Drawing.FontStyle.Regular);
            p.TextR(35, 12, 3,  precostr, System.Drawing.FontStyle.Regular);
            p.TextR(47, 8, 3,  qtdstr, System.Drawing.FontStyle.Regular);
            p.TextR(55, 10, 3,  totalstr, System.Drawing.FontStyle.Regular);
            p.TextRL(65, 8, 3, iva, System.Drawing.FontStyle.Regular);
            
        }
        /// <summary>
        /// Treats IVA as a fraction of the net total. For example, total 100 with IVA 0.23 adds 23
        /// to that rate's entry, 123 to TotaisComIva and 100 to TotaisSemIva. Rates are grouped by
        /// their label string, not by value.
        /// </summary>
        private void GeraTotais(double total, double IVA, string ivaString)
        {
            // A zero rate creates no VAT entry, but the item still adds to both totals.
            if (IVA != 0)
            {
                IvaTotal iva;
                int Index = Ivas[Ivas.Count-1].IndexOf(ivaString);
                if (Index == -1)
                {
                    iva = new IvaTotal(ivaString);
                    Ivas[Ivas.Count - 1].Add(iva);
                }
                else
                {
                    iva = Ivas[Ivas.Count - 1][Index];
                }
                iva.Total += total*IVA;
            }
            
            TotaisComIva[NumList] += total * (1 + IVA);
            TotaisSemIva[NumList] += total;
        }
        /// <summary>
        /// Each first-level item is already a List&lt;object&gt; built by CriarListaGenerica, so it
        /// is returned as the item rows.
        /// </summary>
        protected override List<object> GetList2(object line1)
        {

            List<object> l = (List<object>)line1;
            return l;
        }

        #endregion
        #region Static

        /// <summary>
        /// Wraps the first four lists' AsGeneric views, in order, as the ticket's first-level
        /// items. Fewer than four lists throws ArgumentOutOfRangeException, and any lists beyond
        /// four are ignored.
        /// </summary>
        private static List<object> CriarListaGenerica(List<ListagemVendasList> lv)
        {
            List<object> l = new List<object>();
            l.Add((List<object>)lv[0].AsGeneric);
            l.Add((List<object>)lv[1].AsGeneric);
            l.Add((List<object>)lv[2].AsGeneric);
            l.Add((List<object>)lv[3].AsGeneric);
            return l;
        }

        /// <summary>
        /// Four zeroed slots match the four printed lists; Ivas starts empty and gains one entry
        /// per list header.
        /// </summary>
        private static void InitListasTotais()
        {
            TotaisComIva = new List<double>{ 0, 0, 0, 0 };
            TotaisSemIva = new List<double> { 0, 0, 0, 0 };
            TotaisIvas = new List<double> { 0, 0, 0, 0 };
            Ivas = new List<IvaTotalList>();
        }
        /// <summary>
        /// Prints with null report settings.
        /// </summary>
        public static void Print(List<ListagemVendasList> lv)
        {
            Print(lv, null);
        }

		/// <summary>
		/// Resets all static totals and stores the lists for the headers. It then builds the
		/// four-item list and prints it through a new ticket instance.
		/// </summary>
		public static void Print(List<ListagemVendasList> lv, ReportSettings settings)
		{
            InitListasTotais();
            listavendas = new List<ListagemVendasList>();
            listavendas = lv;
            List<object> lo = CriarListaGenerica(lv);
			// Whether the POS driver is used comes from the manager's parameters.
			ListagemVendasTicket t = new ListagemVendasTicket(settings, Strings.CalteviaResources.Listagem_de_vendas, CalteviaApplication.SIGE.Gestor.Params.UtilizaDriverPOS);
			t.Print(lo);
		}
        #endregion
    }
}
