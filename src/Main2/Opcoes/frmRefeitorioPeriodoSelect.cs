using System;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Clientes;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Vendas;
using QuabeLor.Business.Paises;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Menus;
using QuabeLor.Business.Produtos.Menus.Refeitorio;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Properties;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;
using QuabeLor.Business.Produtos.Refeicoes;
using Periodo = QuabeLor.Business.Produtos.Refeicoes.Periodo;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes {
	internal class frmRefeitorioPeriodoSelect :frmBaseGrid {
		
		Periodo _last;
		static ProdPeriodoList _list;

		public frmRefeitorioPeriodoSelect(Periodo last)
			: base(MioResources.SeleccionePeriodo)
		{
			this._last = last;
		}

		static ProdPeriodoList list
		{
			get
			{
				if (_list == null)
					_list = ProdPeriodoList.SelectAll(Sige3AppBase.Database);
				return _list;
			}
		}


		protected override void AddCols()
		{
			grid.AddCol(MioResources.Obj, false);
			grid.AddCol(MioResources.Periodo, Gridx2.Align.Left);
		}

		protected override void ResizeColumns()
		{
            grid.Columns[1].Width = 100;
		}

		protected override void LoadGrid()
		{
			foreach (Periodo p in list)
				grid.Rows.Add(new object[] { p, p.Nome });
		}

		protected override void AddBots()
		{
			NewBotao(MioResources.Ok, SIGE3.POS.App.Properties.Resources.IconOk, new BotTag(OkClick, OKTest));
			NewBotao(MioResources.Cancel, SIGE3.POS.App.Properties.Resources.IconCancel, new BotTag(CancelClick, CancelTest));
			RunTesters();
		}

		void OkClick()
		{
			if (GetSelected() != null) DialogResult = DialogResult.OK;
			_last = GetSelected();
		}

		void CancelClick()
		{
			if (_last != null) DialogResult = DialogResult.Cancel;
		}

		QuabeLor.Business.Produtos.Refeicoes.Periodo GetSelected()
		{
            if (grid.SelectedRows.Count != 1)
                return null;
            else
                return (Periodo)grid[0, grid.SelectedRows[0].Index].Value;
		}

		bool CancelTest()
		{
			return _last != null;
		}

		bool OKTest()
		{
			return GetSelected() != null;
		}

		public static new Periodo Run(Periodo last)
		{
			ProdPeriodoList periodList = list;
			if (periodList.Count == 0) return null;
			if (periodList.Count == 1) return periodList[0];
			frmRefeitorioPeriodoSelect f = new frmRefeitorioPeriodoSelect(last);
			Periodo p = null;
			if (f.ShowDialog() == DialogResult.OK) p = f.GetSelected();
			p = f._last;
			f.Close(); f.Dispose();
			return p;
		}
	}
}
