/*
 * Wraps each deposit line so a button can show it, and builds lists of these wrappers from a
 * deposit collection. Each wrapper holds its line either as a sale item or as a delivery item,
 * depending on the constructor. Its properties read from whichever of the two is set. The three
 * factory methods differ only in the constructor they call, and that choice decides the price the
 * button shows.
 */
using QuabeLor.Sige3.Caucoes;
using System.Collections.Generic;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    public class CaucaoModel
    {
        private CaucaoForSale _CaucaoForSale;
        private CaucaoForSale _CaucaoForDeliver;
        private bool _isToCancel;
        public CaucaoBot Bot { get; set; }
        internal CaucaoModel(CaucaoForSale Encomenda) { this._CaucaoForSale = Encomenda; }
        /// <summary>
        /// Stores the line in the delivery slot; isToCancel later decides whether Preco reports the
        /// line's price or zero.
        /// </summary>
        internal CaucaoModel(CaucaoForSale Encomenda, bool isToCancel) { this._CaucaoForDeliver = Encomenda; _isToCancel = isToCancel; }

        public CaucaoForSale Caucao => _CaucaoForSale;

        // Applys to either _CaucaoForSale or _CaucaoForDeliver
        public bool Selected { get { if (_CaucaoForSale != null) return _CaucaoForSale.Selected; else if (_CaucaoForDeliver != null) return _CaucaoForDeliver.Selected; else return false; } set { if (_CaucaoForSale != null) _CaucaoForSale.Selected = value; if (_CaucaoForDeliver != null) _CaucaoForDeliver.Selected = value; } }
        internal string Nome { get { if (_CaucaoForSale != null) return _CaucaoForSale.Produto.Descricao; else if (_CaucaoForDeliver != null) return _CaucaoForDeliver.Produto.Descricao; else return ""; } }
        /// <summary>
        /// Sale lines and lines being cancelled show their price; lines being delivered show zero.
        /// For example, a 2.50 deposit reads 2.50 in a CaucaoOrderCancel list and 0 in a
        /// CaucaoDeliver list.
        /// </summary>
        internal decimal Preco { get { if (_CaucaoForSale != null) return _CaucaoForSale.Preco.Valor; else if (_CaucaoForDeliver != null) { if (_isToCancel) return _CaucaoForDeliver.Preco.Valor; else return decimal.Zero; } else return decimal.Zero; } }
    }
    internal class CaucaoModelList : List<CaucaoModel>
    {
        internal static CaucaoModelList CaucaoOrder(CaucoesForSale caucoes)
        {
            CaucaoModelList list = new CaucaoModelList();
            foreach (CaucaoForSale caucao in caucoes) list.Add(new CaucaoModel(caucao));
            return list;
        }
        internal static CaucaoModelList CaucaoOrderCancel(CaucoesForSale caucoes)
        {
            CaucaoModelList list = new CaucaoModelList();
            foreach (CaucaoForSale caucao in caucoes) list.Add(new CaucaoModel(caucao, true));
            return list;
        }
        internal static CaucaoModelList CaucaoDeliver(CaucoesForSale caucoes)
        {
            CaucaoModelList list = new CaucaoModelList();
            foreach (CaucaoForSale caucao in caucoes) list.Add(new CaucaoModel(caucao, false));
            return list;
        }
    }
}
