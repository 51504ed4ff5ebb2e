/*
 * Lists portal sales in a grid, fetched by user or by state, and keeps only those for this
 * workstation's delivery point, ordered by purchase date. Run stores the optional state filter
 * before showing the form. LoadGrid reads that filter, and AddBots uses it to decide whether the
 * Pronto button appears. Changing a sale's state saves it, writes an unread alert to the buyer
 * listing the product lines, and rebuilds the grid.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Strings;
using QuabeLor.Forms.Common;
using QuabeLor.Business.PortalInformacao;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Documentos;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
	class frmVendasPortal : frmBaseGrid {
		/// <summary>
		/// When null, sales are fetched by state instead of by user.
		/// </summary>
		private Utilizador _utilizador;
		/// <summary>
		/// When set, sales in any other state are dropped, even when listing by user.
		/// </summary>
		private EstadoVendaPortal? _estado;

		public frmVendasPortal(Utilizador utilizador)
			: base("Vendas Portal") {
			_utilizador = utilizador;
		}

		protected override void AddCols() {
			// Column 0 holds the sale object itself, and GetSelected casts it back.
			grid.AddCol(MioResources.Obj, false);
			grid.AddCol(MioResources.Processo, Components.Gridx2.Align.Left);
			DataGridViewColumn col=grid.Columns[grid.Columns.Count - 1];
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			col.FillWeight = 30;
			grid.AddCol(MioResources.Utilizador, Components.Gridx2.Align.Left);
			col = grid.Columns[grid.Columns.Count - 1];
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			col.FillWeight = 30;
			grid.AddCol("Número encomenda", Components.Gridx2.Align.Left);
			col = grid.Columns[grid.Columns.Count - 1];
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			col.FillWeight = 30;
			grid.AddCol("Data de compra", Components.Gridx2.Align.Left);
			col = grid.Columns[grid.Columns.Count - 1];
			// The last three columns do not fill; their widths come from ResizeColumns.
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col.FillWeight = 30;
			grid.AddCol(MioResources.Estado, Components.Gridx2.Align.Left);
			col = grid.Columns[grid.Columns.Count - 1];
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col.FillWeight = 30;
			grid.AddCol("Data de atualização", Components.Gridx2.Align.Left);
			col = grid.Columns[grid.Columns.Count - 1];
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col.FillWeight = 30;
		}
		protected override void ResizeColumns() {
			// Indexes follow the order in AddCols. Column 2 (name) is not given a width here.
			grid.Columns[1].Width = 75;
			grid.Columns[3].Width = 150;
			grid.Columns[4].Width = 175;
			grid.Columns[5].Width = 100;
			grid.Columns[6].Width = 175;
		}
		protected override void LoadGrid() {
			VendaPortalEstadoList list;
			if (_utilizador == null)
				list = VendaPortalEstadoList.SelectByEstado(Sige3.Business.Sige3AppBase.Database, _estado);
			else
				list = VendaPortalEstadoList.SelectByUtilizador(Sige3.Business.Sige3AppBase.Database, _utilizador);
			// Keeps only sales for the delivery point configured on this workstation.
			list.RemoveAll(p => p.refPontoEntrega != Sige3.Business.Sige3AppBase.Info.Computer.PostoDadosExtra.refPontoEntrega);
			if (_estado.HasValue)
				list.RemoveAll(p => p.Estado != _estado);
			list.Sort(ComparaData);
			foreach (VendaPortalEstado venda in list) {
				grid.Rows.Add(venda, venda.Utilizador.Processo, venda.Utilizador.Nome, venda.NumeroPedido, venda.DataCompra, venda.Estado, venda.DataEstado);
			}
        }
        private int ComparaData(VendaPortalEstado a1, VendaPortalEstado a2) {
            return MioCompare.Dates(a1.DataCompra, a2.DataCompra);
        }
        /// <summary>
        /// When no state filter is given, the lifted comparison null &lt; Pronto is false, so
        /// Pronto is hidden.
        /// </summary>
        protected override void AddBots() {
			NewBotao(MioResources.Detalhes, Properties.Resources.IconDocumento, new Components.BotTag(Detalhes, null));
			NewBotao("Entregue", Properties.Resources.entregar, new Components.BotTag(() => AlterarEstado(EstadoVendaPortal.Entregue), null));
			// "Pronto" is offered while the list shows sales not yet ready.
			if(_estado < EstadoVendaPortal.Pronto)
				NewBotao("Pronto", Properties.Resources.entregar_todos, new Components.BotTag(() => AlterarEstado(EstadoVendaPortal.Pronto), null));
			NewBotao(MioResources.Fechar, Properties.Resources.IconCancel, new Components.BotTag(botSair, null));
		}

		private void Detalhes() {
			VendaPortalEstado venda = GetSelected();
			if (venda == null)
				return;
			frmDocumentView.Run(venda.Documento);
		}
		/// <summary>
		/// Confirmation comes first. If nothing is selected after Yes, nothing changes.
		/// </summary>
		private void AlterarEstado(EstadoVendaPortal estado) {
			if (frmMensagem.Run(MioResources.Confirmacao, "Pretende alterar o estado da venda?", frmMensagem.Tipos.YesNo) == DialogResult.Yes) {
				VendaPortalEstado venda = GetSelected();
				if (venda == null)
					return;
				venda.Estado = estado;
				venda.DataEstado = Sige3.Business.Sige3AppBase.Now;
				venda.Update();
				// Lists product lines (refProduto > 0) as quantity, "x", then description, one per
				// line.
				string texto = "A compra efetuado no portal está " + estado.ToString() + System.Environment.NewLine + "Produtos" + System.Environment.NewLine;
				foreach (DocumentoLinha linha in venda.Documento.Linhas)
					if (linha.refProduto > 0)
						texto += linha.Quant.ToString() + "x" + linha.Descricao + System.Environment.NewLine;
				// The alert is addressed to the sale's user and marked unread.
				UtilizadorAlerta alerta = new Business.Utilizadores.UtilizadorAlerta(Sige3.Business.Sige3AppBase.Database);
				alerta.Assunto = "Compra no InovarSige " + estado.ToString();
				alerta.Lida = false;
				alerta.refUtilizador = venda.refUtilizador;
				alerta.Texto = texto;
				alerta.Data = Sige3.Business.Sige3AppBase.Now;
				alerta.UpdateOrInsert();
				
				
				// LoadGrid only appends rows, so the grid is cleared first to avoid duplicates.
				grid.Rows.Clear();
				LoadGrid();
			}
		}
		private void botSair() {
			Close();
		}

		internal static void Run(Utilizador utilizador, EstadoVendaPortal? estado = null) {
				bool wasActive = frmMain.Active;
				frmMain.Active = false;
				frmVendasPortal frm = new frmVendasPortal(utilizador);
				// The filter is set before the form is shown, so loading and button setup can read
				// it.
				frm._estado = estado;
				frm.ShowDialog();
				frm.Close();
				frm.Dispose();
				frmMain.Active = wasActive;
		}
		private VendaPortalEstado GetSelected() {
			// A negative index means no row is selected.
			int index = grid.SelectedRowIndex;
			if (index < 0)
				return null;
			else
				return (VendaPortalEstado)grid[0, index].Value;
		}
	}
}
