/*
 * Shows a touch dialog that lets the signed-in user swap a meal already booked for the selected
 * period for a different one. On load it gathers this computer's canteens and the user's booked
 * meals, then asks the business layer for the sellable meal products. It adds one button to the
 * flow panel for each product that passes the sale checks and is not already booked. Clicking a
 * button makes it the only checked one. Ok then cancels the first booked meal and buys the checked
 * product inside one database transaction, printing a document for each step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Sige3.Pos;
using QuabeLor;
using QuabeLor.Business.Pos;
using QuabeLor.Types.Enums;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
	public partial class frmEscolheRefeicao : Form
	{
		const int NumeroColuna = 5;

		public frmEscolheRefeicao()
		{
			InitializeComponent();
		}

		/// <summary>
		/// All meal products returned by GetProducts, in order; a button's one-based index points
		/// into this list.
		/// </summary>
		List<object> Produtos = new List<object>();
		RefeitorioList Refeitorios = null;
		/// <summary>
		/// Meals the user already holds for the selected period; the Ok handler cancels the first
		/// one, so it must not be empty by then.
		/// </summary>
		RefeicaoList Marcadas = null;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
			
			// If either check fails the error is shown and the form stays open with no meal
			// buttons.
			if (Refeitorios.Count == 0)
			{
				MsgBox.GoPOSError(MioResources.PostoSemRefeitoriosConfigurados);
				return;				
			}
			if (frmMain.PeriodoSelecionado == null)
			{
				MsgBox.GoPOSError(MioResources.TemDeSelecionarUmPeriodo);
				return;
			}
			Marcadas = frmMain.Utilizador.Refeicoes.GetRefeicoesParaConsumo(Refeitorios.FirstOrDefault(), frmMain.PeriodoSelecionado, Sige3AppBase.Now);

			// One canteen entry per canteen, each filled with the user's agenda entries for today,
			// so GetProdutos can see which meals each canteen offers.
			var refeicoesRef = Refeitorios.ConvertAll(p => 
				{
					var ret = new PosRefeicoesRefeitorios(p.ID);
					AgendaRefeicaoList ars = AgendaRefeicaoList.GetFromUtilizadorRefeitorio(frmMain.Utilizador.ID, Sige3AppBase.Now, Sige3AppBase.Now, p.ID);
					ars.ForEach(ar => ret.AddRpm(ar));
					return ret;
				});
			PosRefeicoesList refeicoes = Pos_Refeicoes.GetRefeicoes(frmMain.Utilizador, Sige3AppBase.Now, Sige3AppBase.Now);
			
			Produtos = refeicoes.GetProdutos(refeicoesRef, () => { return Sige3AppBase.Now; }
											 , () => { return Refeitorios.FirstOrDefault().ID; }
											 , () => { return frmMain._refeitorioPeriodo.ID; }
											 );
			
			// c counts every product, including those that get no button, so it stays the
			// one-based position in Produtos (c = 3 means Produtos[2]).
			var c = 1;
			foreach (var refProd in Produtos)
			{
				if (PodeVender(refProd as PosRefeicoesProdutos, Refeitorios).IsOk())
				{
					PosRefeicoesProdutos prod = refProd as PosRefeicoesProdutos;
					// Meals whose product is already booked are left out, so the user can only
					// switch to a different one.
					if (Marcadas.Exists(j => j.refProduto == prod.refProduto) == false)
					{
						MioBotaoPOS p = new MioBotaoPOS();
						p.Click += new EventHandler(p_Click);
						// RefreshBot replaces this Tag with a RefeicaoBotTag that wraps the same
						// product.
						p.Tag = refProd;
						RefreshBot(p, c);
						flow.Controls.Add(p);
					}
				}
				c++;
			}			
		}

		void p_Click(object sender, EventArgs e)
		{
			// Every button is unchecked first, so the toggle below always leaves the clicked
			// button checked, and only that one.
			foreach (var ctrl in flow.Controls)
			{
				if (ctrl is MioBotaoPOS)
				{
					(ctrl as MioBotaoPOS).Check = false;
				}
			}
			(sender as MioBotaoPOS).Check = !(sender as MioBotaoPOS).Check;
		}

		/// <summary>
		/// Shows the dialog modally; the Cancel button closes it with DialogResult.Cancel.
		/// </summary>
		public static DialogResult Run()
		{
			frmEscolheRefeicao f = new frmEscolheRefeicao();
			return f.ShowDialog();			
		}
		
		void RefreshBot(MioBotaoPOS bot, int StartIndex)
		{
			// Indexes past the end of Produtos get a null product, so the button shows no text or
			// price.
			bot.Tag = new RefeicaoBotTag(0, StartIndex);

			var tag = bot.Tag as IBotTag;
			if (StartIndex > Produtos.Count)
				tag.Tag = null;
			else
				tag.Tag = Produtos[StartIndex - 1];

			bot.SuspendLayout();

			var rpm = tag.Tag as PosRefeicoesProdutos;
			// A meal that is already booked is painted yellow with no background image.
			if (rpm != null && rpm.IsMarcada)
			{
				bot.Image = null;
				bot.BackColor = Color.Yellow;
			}
			else
			{
				SetImage(bot);
			}
				

			bot.Text = GetText(tag);
			bot.Preco = GetPreco(tag);
			bot.PrecoColor = Color.White;
			
			bot.Preco2 = GetPreco2(tag);

			// Uses the date held in the tag, whereas the load loop checks with the current time.
			RefeicaoVendaResult vendaRes = PodeVender(tag as RefeicaoBotTag, Refeitorios);

			bot.Enabled = true;
			(tag as RefeicaoBotTag).rvr = vendaRes;
			if (vendaRes != null && vendaRes.IsOk() == false)
			{
				switch (vendaRes.Result)
				{
					// Agenda and canteen failures disable the button but keep its price and give
					// it no message; any other failure clears the price, turns the price colour
					// salmon and shows the reason.
					case RefeicaoVendaResult.Results.Agenda_Indisponivel:
					case RefeicaoVendaResult.Results.RefeitorioInvalido:							
						break;
					default:
						bot.PrecoColor = Color.Salmon;
						bot.Preco = "";
						bot.Mensagem = vendaRes.GetErrorMsg();
						break;
				}
				bot.Enabled = false;
			}
			else
			{
				// A button that can be sold has any earlier message cleared.
				if (bot.Mensagem != "")
					bot.Mensagem = "";
			}

			bot.ResumeLayout(false);	
		}
		string GetText(IBotTag tag)
		{
			if (tag == null || tag.Tag == null || (tag.Tag is PosRefeicoesProdutos) == false) return "";
			return (tag.Tag as PosRefeicoesProdutos).Nome;
		}
		string GetPreco(IBotTag tag)
		{
			if (tag == null || tag.Tag == null || (tag.Tag is PosRefeicoesProdutos) == false) return "";
			return (tag.Tag as PosRefeicoesProdutos).GetPrecoAsStr(frmMain.Utilizador, Sige3AppBase.Now, frmMain.Session);
		}
		string GetPreco2(IBotTag tag)
		{
			if (tag == null || tag.Tag == null || (tag.Tag is PosRefeicoesProdutos) == false) return "";
			return (tag.Tag as PosRefeicoesProdutos).GetPreco2AsStr(frmMain.Utilizador, Sige3AppBase.Now);
		}

		void SetImage(MioBotaoPOS bot)
		{
			if (bot == null) return;
			var tag = bot.Tag as IBotTag;
			var img = GetBotBackImage(tag);
			if (img != null)
			{
				// If the button has no usable size, its current image is left as it is rather than
				// scaled.
				if(bot.Size.Width < 1 || bot.Size.Height < 0)
				{
					
				}
				else
				{
					// The resource image is scaled to the button's current size.
					bot.Image = new Bitmap(img, bot.Size);
				}
			}
			else
				bot.Image = null;
		}

		Bitmap GetBotBackImage(IBotTag tag)
		{
			if (tag == null) return null;

			// Scroll tags get arrow images; every other tag type gets the default button
			// background.
			switch (tag.Tipo)
			{
				case IBotTag.Tipos.ScrollUp:
					return Resources.POSScrollUp90;
				case IBotTag.Tipos.ScrollDown:
					return Resources.POSScrollDown90;
				case IBotTag.Tipos.ScrollLeft:
					return Resources.POSScrollLeft75;
				case IBotTag.Tipos.ScrollRight:
					return Resources.POSScrollRight75;
			}			
			return Resources.POSBotaoDefault;
		}

		RefeicaoVendaResult PodeVender(RefeicaoBotTag tag, ItblRefeitorioList refeitorios)
		{
			if (tag == null) return null;
			if (tag.Tag == null) return null;
			// A canteen tag with no entries is reported as a missing canteen list before the
			// product check.
			if(tag.Tag is PosRefeicoesRefeitorios)
			{
				var rpm = tag.Tag as PosRefeicoesRefeitorios;
				if (rpm.Count == 0)
					return RefeicaoVendaResult.RefeitorioListNull();
			}

			if (!(tag.Tag is PosRefeicoesProdutos)) return null;
			var prod = tag.Tag as PosRefeicoesProdutos;
			var canSell = CanSell(prod, refeitorios, tag.Data);
			return canSell;
		}

		RefeicaoVendaResult PodeVender(PosRefeicoesProdutos tag, ItblRefeitorioList refeitorios)
		{
			if (tag == null) return null;
			var prod = tag;
			var canSell = CanSell(prod, refeitorios, Sige3AppBase.Now);
			return canSell;
		}

		/// <summary>
		/// The checks run in order: an inactive agenda, then a canteen the agenda cannot sell in,
		/// and only after both pass does the meal's own CanSell run with the user's rule-override
		/// permission.
		/// </summary>
		RefeicaoVendaResult CanSell(PosRefeicoesProdutos prod, ItblRefeitorioList refeitorios, DateTime data)
		{
			if (prod == null) return null;
			if (prod.GetAgenda().Ativo == false)
				return RefeicaoVendaResult.AgendaIndisponivel();
			if (prod.GetAgenda().CanSellRefeitorios(refeitorios) == false)
				return RefeicaoVendaResult.RefeitorioInvalido();

			var momentoConsumo = GetRefeicao(prod);
			// True when the user holds the permission to book and unbook regardless of the rules.
			var podeEscolheTipoRefeicao = SecurityNS.Securities.CheckSecurity(ActionType.frmRefeicao, SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoesEDesmarcarSemTerEmContaAsRegras.ActionName).Ok;
			var v = momentoConsumo.CanSell(1, frmMain.Conta, refeitorios, frmMain.Session, podeEscolheTipoRefeicao, true);
			return v;
		}

		ProdutoRefeicao GetRefeicao(PosRefeicoesProdutos prod)
		{
			return prod.GetRefeicao(Sige3AppBase.Now);
		}
		

		/// <summary>
		/// Returns the first checked button, or null; p_Click keeps at most one button checked.
		/// </summary>
		public MioBotaoPOS GetChecked()
		{
			foreach (var ctrl in flow.Controls)
			{
				if (ctrl is MioBotaoPOS && (ctrl as MioBotaoPOS).Check)
					return ctrl as MioBotaoPOS;
			}
			return null;
		}
		private void mioBotao1_Click(object sender, EventArgs e)
		{
			var ctrl = GetChecked();
			if (ctrl == null)
			{
				MsgBox.GoPOSError(MioResources.TemDeEscolherUmaRefeicao);
				return;
			}

			var tag = ctrl.Tag as RefeicaoBotTag;
			RefeicaoAnulacaoResult anulRes;
			RefeicaoVendaResult vendaRes;

			var prod = tag.Tag as PosRefeicoesProdutos;

			// Cancelling the old meal, buying the new one and consuming it share one transaction,
			// and any failure rolls back all of it.
			Sige3AppBase.Database.StartTransaction();

			// Only the first booked meal is cancelled, so this assumes Marcadas has at least one
			// entry.
			anulRes = Pos_Refeicoes.Cancelar(false, Marcadas[0], false);
			if (anulRes.IsOk() == false)
			{
				Sige3AppBase.Database.Rollback();
				MsgBox.GoPOS(MsgTipo.Erro, anulRes.GetErrorMsg(), MsgBots.Ok);
				return;
			}
			// The cancellation document is printed before the purchase is tried.
			frmMain.DocumentoPrint(anulRes.Documento as Documento);

			vendaRes = frmMain.Utilizador.Refeicoes.Comprar(false, Refeitorios, frmMain._refeitorioPeriodo, prod.Produto, Sige3AppBase.Now, true, false, null, 1, false);

			if (vendaRes.IsOk() == false)
			{
				Sige3AppBase.Database.Rollback();
				MsgBox.GoPOS(MsgTipo.Erro, vendaRes.GetErrorMsg(), MsgBots.Ok);
				return;
			}

			// The new meal is also recorded as consumed before the commit.
			Pos.Consumir(frmMain.Utilizador, Refeitorios, frmMain._refeitorioPeriodo, prod.Produto, null);
			Sige3AppBase.Database.Commit();
			

			// The sale document is printed only after the commit, and then the dialog closes.
			frmMain.DocumentoPrint(vendaRes.Documento as Documento);

			Close();
		}
		private void lbTitulo_Click(object sender, EventArgs e)
		{

		}
	}
}
