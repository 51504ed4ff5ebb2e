/*
 * Lets the user build a partial reversal of a document in a dialog with two grids: the top grid
 * lists working copies of the document's lines, the bottom grid lists the lines chosen for the
 * credit note. Moving a quantity down is checked by PodeExtornar against the original and
 * already-reversed values of the same product, read from the database. Moving a row back merges it
 * into the top list by ID. After every change both grids are rebound and RunTesters runs.
 * Confirming replaces the document's own lines with the bottom list, calls Extornar and prints the
 * resulting document.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Business.Documentos;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using System.Drawing;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Main2.RightSide;
using QuabeLor.Strings;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Data.Sige3;
using QuabeLor.Business;
using QuabeLor.SIGE3.POS.App.Main2;


namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
	internal class frmExtornarParcial : frmBase
	{
		private Documento _doc;
		private Label _label1;
		private Label _label2;
		private int grid_height;

		public frmExtornarParcial(Documento doc)
			: base(MioResources.Estorno_parcial)
		{
			_doc = doc;
			Load += new EventHandler(frmExtornarParcial_Load);

			// Each grid gets half of the form height left after 225 pixels are reserved. For
			// example, a height of 625 gives 200 per grid.
			grid_height =  (Size.Height - 225)/2;
			
		}

		void frmExtornarParcial_Load(object sender, EventArgs e)
		{			
			// Copia o documento
			for (int a = 0; a < _doc.Linhas.Count; a++)
			{
				// The lines are cloned, so price and quantity edits touch only the copies. The
				// document's own lines stay as they are until botContinuar replaces them.
				linhasAntes.Add(_doc.Linhas[a].Clone());
			}
			
			eventGrid1.DataSource = linhasAntes;
			RunTesters();
		}

		protected override void AddBots()
		{
			// Each BotTag pairs a button action with a bool test method. Fechar has no test.
			NewBotao(MioResources.Alterar_preco, Properties.Resources.IconMoney, new BotTag(botAlterarPreco, botAlterarPrecoTest), SecurityNS.Securities.ComprasVendasCarregamentos.POSAlterarPreco.ActionName, 85);
			NewBotao(MioResources.Anular_estorno, Properties.Resources.IconClear, new BotTag(botAnularExtorno, botAnularExtornoTest), SecurityNS.Securities.ComprasVendasCarregamentos.Documentos.AnularExtorno.ActionName, 85);
			NewBotao(MioResources._Extornar, Properties.Resources.IconExtornar, new BotTag(botExtornar, botExtornarTest));
			NewBotao(MioResources.Fechar, Properties.Resources.IconCancel, new BotTag(botFechar, null));
			NewBotao(MioResources.Confirmar, Properties.Resources.IconOk, new BotTag(botContinuar, botContinuarTest));
		}

		void botAlterarPreco()
		{
			int a = eventGrid1.SelectedRowIndex;
			if (a < 0) return;

			DocumentoLinha linha = (DocumentoLinha)eventGrid1.SelectedRows[0].DataBoundItem;

			// The new price is set on the working copy in linhasAntes. PodeExtornar multiplies by
			// this price, so a lower price uses up less of the product's reversible value.
			linha.PrecoUnitario = frmPreco.Run(linha.PrecoUnitario);

			// Refresh
			eventGrid1.DataSource = null;
			eventGrid1.DataSource = linhasAntes;

			RunTesters();			
		}

		bool botAlterarPrecoTest()
		{
			return eventGrid1.SelectedRows.Count == 1;
		}


		bool botExtornarTest()
		{
			return eventGrid1.Rows.Count > 0;
		}


		bool botContinuarTest()
		{
			return linhasDepois.Count > 0;
		}


		void botContinuar()
		{
			if (frmMensagem.Run(MioResources.Confirmacao, MioResources.Quer_corrigir_este_documento_, frmMensagem.Tipos.YesNo) == DialogResult.Yes)
			{
				// Reutiliza o documento para ajustar ex: PrecoUnitario

				Documento newDoc = _doc;

				newDoc.Linhas.Clear();
				for (int a = 0; a < linhasDepois.Count; a++)
				{
					newDoc.Linhas.Add(linhasDepois[a]);
				}

				Documento doc;
				// The form closes whether the reversal succeeds or fails. Only success prints the
				// returned document.
				ExtornoResult result = newDoc.Extornar(true, out doc, false);

				if (result.IsOk())
				{
					frmMain.DocumentoPrint(doc);
					Close();
				}
				else
				{
					frmMensagem.Run(MioResources.Erro, result.ErrorMsg);
					Close();
				}

				Close();
			}
		}

		void botFechar()
		{
			Close();
		}


		void botAnularExtorno()
		{
			int a = eventGrid2.SelectedRowIndex;
			if (a < 0) return;

			// The whole selected credit-note row goes back to the top list. The row is merged by
			// ID because its original line may have been removed when its quantity reached zero.
			DocumentoLinha selectedLinha = ((DocumentoLinha)eventGrid2.SelectedRows[0].DataBoundItem).Clone();
			a = this.linhasAntes.IndexOfID(selectedLinha.ID);
			if (a == -1)
			{
				this.linhasAntes.Add(selectedLinha);
			}
			else
			{
				this.linhasAntes[a].Quant += selectedLinha.Quant;
			}

			// The row is removed by grid index, which relies on the bottom grid showing
			// linhasDepois in list order.
			linhasDepois.RemoveAt(eventGrid2.SelectedRowIndex);

			eventGrid1.DataSource = null;
			eventGrid1.DataSource = linhasAntes;
			eventGrid2.DataSource = null;
			eventGrid2.DataSource = linhasDepois;
			RunTesters();
		}

		bool botAnularExtornoTest()
		{
			return eventGrid2.Rows.Count > 0;
		}

		double botAlterarQtd(DocumentoLinha linha)
		{
			double newQtd = frmQuantidade.Run(linha.Quant);
			// -1 means the entered quantity is larger than what is left on the line, and the
			// caller stops on it. A quantity equal to or below the remainder passes.
			if (linha.Quant < newQtd)  return -1;
			return newQtd;
		}


		void botExtornar()
		{
			int a = eventGrid1.SelectedRowIndex;
			if (a < 0) return;

			// The clone keeps the ID of the top-list line, so IndexOfID can match the same line in
			// both lists.
			DocumentoLinha selectedLinha = ((DocumentoLinha)eventGrid1.SelectedRows[0].DataBoundItem).Clone();

			double selectedLinhaQuant = botAlterarQtd(selectedLinha);
			if(selectedLinhaQuant == -1) return;

			//verificar se o total das linhas selecionadas não ultrapassa o da original

			if (!PodeExtornar(selectedLinha, selectedLinhaQuant)) return;

			// For example, if a line has Quant 5 and the user enters 2, the bottom list gets a
			// clone with 2 and the top line drops to 3. Entering 3 next adds 3 to that bottom row,
			// making 5, and the top line reaches 0 and is removed.
			a = this.linhasDepois.IndexOfID(selectedLinha.ID);
			if (a == -1)
			{
				selectedLinha.Quant = selectedLinhaQuant;

				this.linhasDepois.Add(selectedLinha);
			}
			else
			{
				this.linhasDepois[a].Quant += selectedLinhaQuant;
			}

			a = this.linhasAntes.IndexOfID(selectedLinha.ID);
			if (a != -1)
			{
				this.linhasAntes[a].Quant -= selectedLinhaQuant;
				if (this.linhasAntes[a].Quant == 0) this.linhasAntes.RemoveAt(a);
			}

			eventGrid1.DataSource = null;
			eventGrid1.DataSource = linhasAntes;
			eventGrid2.DataSource = null;
			eventGrid2.DataSource = linhasDepois;

			RunTesters();
		}

		bool PodeExtornar(DocumentoLinha linha, double quant)
		{
			// The check compares monetary values, not quantities. For example, if the original has
			// 3 units at 10 (30) and 1 unit at 10 was reversed before (10), reversing 2 more gives
			// 30 and is allowed, while 3 more gives 40 and is rejected.
			decimal extornoAtual = 0;
			decimal extornoNovo = 0;

			// extorno atual
			DocumentoLinhaList extornoDeLinhas = new DocumentoLinhaList(Sige3AppBase.Database);
			// This reads the lines already reversed against this document's ID, apart from the
			// in-dialog linhasDepois.
			extornoDeLinhas.SelectRowByLinhasEstornadas(_doc.ID);
			for (int a = 0; a < extornoDeLinhas.Count; a++)
			{
				if (extornoDeLinhas[a].refProduto == linha.refProduto)
				{
					// Already reversed value for this product across every earlier credit note of
					// this sale.
					extornoAtual += (decimal)extornoDeLinhas[a].Quant * extornoDeLinhas[a].PrecoUnitario;
				}
			}
			// acrescenta o valor a 'extornar'
			extornoNovo += (decimal)quant * linha.PrecoUnitario;


			// documentos originais
			DocumentoLinhaList docOriginal = new DocumentoLinhaList(Sige3AppBase.Database);
			docOriginal.SelectRowByDocumento(_doc.ID);

			decimal docPendenteExtorno = 0;

			for (int a = 0; a < docOriginal.Count; a++)
			{
				if (docOriginal[a].refProduto == linha.refProduto)
				{
					// The cap is Quant times unit price summed over all original lines of this
					// product.
					docPendenteExtorno += (decimal)docOriginal[a].Quant * docOriginal[a].PrecoUnitario;
				}
			}

			//verifica se o extorno atual junto com o novo ultrapassa o estornavel
			if ((extornoAtual + extornoNovo) > docPendenteExtorno) return false;
			return true;
		}

		void botOk()
		{
			Close();
		}

		internal static void Run(Documento doc)
		{
			frmExtornarParcial frm = new frmExtornarParcial(doc);
			// ShowDialog blocks until the form closes. The form is then closed and disposed, since
			// modal forms are not disposed automatically.
			frm.ShowDialog();
			frm.Close();
			frm.Dispose();
		}

		protected override void InitDesktop()
		{
			InitGrid1();
			InitGrid2();
			InitLabel1();
			InitLabel2();
		}

		void InitBotoes1()
		{
		}

		protected override void ResizeDesktop()
		{
		}


		void InitLabel1()
		{
			_label1 = new Label();
			_label1.Text = QuabeLor.Strings.MioResources.Documento_original;
			_label1.Location = new Point(5, 1);
			_label1.AutoSize = true;

			panelDesktop.Controls.Add(_label1);
		}

		void InitLabel2()
		{
			_label2 = new Label();
			_label2.Text = QuabeLor.Strings.MioResources.NotaCredito;
			// The label sits in the 15-pixel gap between the top grid (y 15 to 15 + grid_height)
			// and the bottom grid (y 30 + grid_height).
			_label2.Location = new Point(5, 15 + grid_height);
			_label2.AutoSize = true;
	
			panelDesktop.Controls.Add(_label2);
		}

		void InitGrid1()
		{
			int w = Size.Width - 30;
		

			eventGrid1 = new TicketGrid();
			eventGrid1.AutoSize = false;
			eventGrid1.Height = grid_height;
			eventGrid1.Width = w;
			eventGrid1.Location = new Point(5, 15);

			eventGrid1.AddCol(QuabeLor.Strings.MioResources.Quantidade, "QuantAsStr", true, TicketGrid.Align.Center);
			eventGrid1.Columns[0].Resizable = DataGridViewTriState.True;
			// The final setting is False, so this column cannot be resized. The same holds for the
			// other columns here and in InitGrid2.
			eventGrid1.Columns[0].Resizable = DataGridViewTriState.False;
			
			eventGrid1.AddCol(QuabeLor.Strings.MioResources.Produto, "Descricao", true, TicketGrid.Align.Center);
			eventGrid1.Columns[1].Resizable = DataGridViewTriState.True;
			eventGrid1.Columns[1].Resizable = DataGridViewTriState.False;
			
			eventGrid1.AddCol(QuabeLor.Strings.MioResources.Valor, "TotalComIvaAsStr", true, TicketGrid.Align.Center);
			eventGrid1.Columns[2].Resizable = DataGridViewTriState.True;
			eventGrid1.Columns[2].Resizable = DataGridViewTriState.False;
			
			eventGrid1.Columns[0].Width = 90;
			// The first column is fixed at 90 pixels, and the other two take 55% and 25% of the
			// grid width. For example, with w = 770 they get 423 and 192 pixels.
			eventGrid1.Columns[1].Width = (int)((double)w * 0.55);
			eventGrid1.Columns[2].Width = (int)((double)w * 0.25);

			eventGrid1.AutoGenerateColumns = false;

			panelDesktop.Controls.Add(eventGrid1);
		}

		void InitGrid2()
		{
			int w = Size.Width - 30;
			// This uses the same formula as grid_height, so the bottom grid matches the top one in
			// size.
			int h = (Size.Height - 225) / 2;

			eventGrid2 = new TicketGrid();
			eventGrid2.AutoSize = false;
			eventGrid2.Height = h;
			eventGrid2.Width = w;
			eventGrid2.Location = new Point(5, 30 + h);

			eventGrid2.AddCol(QuabeLor.Strings.MioResources.Quantidade, "QuantAsStr", true, TicketGrid.Align.Center);
			eventGrid2.Columns[0].Resizable = DataGridViewTriState.True;
			eventGrid2.Columns[0].Resizable = DataGridViewTriState.False;

			eventGrid2.AddCol(QuabeLor.Strings.MioResources.Produto, "Descricao", true, TicketGrid.Align.Center);
			eventGrid2.Columns[1].Resizable = DataGridViewTriState.True;
			eventGrid2.Columns[1].Resizable = DataGridViewTriState.False;

			eventGrid2.AddCol(QuabeLor.Strings.MioResources.Valor, "TotalComIvaAsStr", true, TicketGrid.Align.Center);
			eventGrid2.Columns[2].Resizable = DataGridViewTriState.True;
			eventGrid2.Columns[2].Resizable = DataGridViewTriState.False;

			eventGrid2.Columns[0].Width = 90;
			eventGrid2.Columns[1].Width = (int)((double)w * 0.55);
			eventGrid2.Columns[2].Width = (int)((double)w * 0.25);

			eventGrid2.AutoGenerateColumns = false;

			panelDesktop.Controls.Add(eventGrid2);
		}


		TicketGrid eventGrid1;
		TicketGrid eventGrid2;
		/// <summary>
		/// These are the working copies still on the original side. Their quantities drop as
		/// amounts move to linhasDepois.
		/// </summary>
		DocumentoLinhaList linhasAntes = new DocumentoLinhaList(Sige3AppBase.Database);
		/// <summary>
		/// These are the lines to be reversed, one per line ID, with quantities accumulated. They
		/// become the document's lines on confirmation.
		/// </summary>
		DocumentoLinhaList linhasDepois = new DocumentoLinhaList(Sige3AppBase.Database);
	}
}
