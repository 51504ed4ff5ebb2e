/*
 * Builds the parking products of one type that a user may buy and caches the list in the instance.
 * Unsellable products are dropped. For prepaid parking, products without prepaid data or failing
 * today's validity are dropped too. For postpaid parking with monthly access on, the list is
 * repeated for each month still owed.
 */
using QuabeLor.Business;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Parque
{
    public class ProdutoParqueLista
    {
        private ProdutoList _lista = null;
        private Utilizador _ut = null;
        private ProdutoTipos _tipos;

        public ProdutoParqueLista(Utilizador ut, ProdutoTipos tipos)
        {
            _ut = ut;
            _tipos = tipos;
        }

        public static ProdutoList GetLista(Utilizador ut, ProdutoTipos tipos)
        {
            ProdutoParqueLista parquelista = new ProdutoParqueLista(ut, tipos);
            return parquelista.GetLista(tipos);
        }

        /// <summary>
        /// Once built, the cached list is returned whatever tipos is passed. SelectByTipo and
        /// RemoveInvalid use the constructor's type, while the later steps use the argument.
        /// GetLista(ut, tipos) passes the same value to both.
        /// </summary>
        public ProdutoList GetLista(ProdutoTipos tipos)
        {
            if (_lista != null) return _lista;
            _lista = new ProdutoList(Sige3AppBase.Database);
            _lista.SelectByTipo(_tipos);
            RemoveInvalid(_lista);
            if (tipos == ProdutoTipos.ParquePrePago) RemoveInvalidPreValidade(_lista);

            if (_ut != null && tipos == ProdutoTipos.ParquePosPago && MioApplication.SIGE.Params.Acessos.ParquePosPagoMensal)
            {
                Produto p = null;
                ProdutoList newlist = null;
                // obtém meses a pagar
                var meses = _ut.ParquePorPagar.GetMeses();
                // Each owed month gets a clone of every product marked with that month, so 2
                // months and 3 products give 6 entries grouped by month. With no months owed the
                // list stays as it is.
                if (meses.Count > 0)
                {
                    newlist = new ProdutoList(Sige3AppBase.Database);
                    for (int i = 0; i < meses.Count; i++)
                        for (int j = 0; j < _lista.Count; j++)
                        {
                            p = _lista[j].Clone();
                            p.MesPosPago = meses[i];
                            newlist.Add(p);
                        }
                    _lista = newlist;
                }
            }



            return _lista;

        }

        private void RemoveInvalidPreValidade(ProdutoList _lista)
        {
            for (int j = _lista.Count - 1; j >= 0; j--)
                if (_lista[j].ParquePrePago == null)
                    _lista.RemoveAt(j);
                else
                if (!_lista[j].ParquePrePago.ChecValidade(Sige3AppBase.Now))
                    _lista.RemoveAt(j);
        }
        /// <summary>
        /// Walks backwards so RemoveAt does not shift items not yet visited. With no user nothing
        /// is removed. Otherwise a product is removed when CanSell against the user's cash account
        /// fails or, for postpaid, when CanSellPosParque refuses it.
        /// </summary>
        private void RemoveInvalid(ProdutoList _lista)
        {
            for (int j = _lista.Count - 1; j >= 0; j--)
                if (_ut != null && _lista[j].GetBusiness().CanSell(_ut, _ut.GetConta(Business.Utilizadores.Contas.ContaTipos.Dinheiro), _ut.GetBusiness().GetEscalaoProduto(), 1, ignoraQtMin: true).IsOk() == false)
                    _lista.RemoveAt(j);
                else
                if (_ut != null && _tipos == ProdutoTipos.ParquePosPago)
                    if (!_ut.CanSellPosParque(_lista[j]))
                        _lista.RemoveAt(j);
        }
    }
}
