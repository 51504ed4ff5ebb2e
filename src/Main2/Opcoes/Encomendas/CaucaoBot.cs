/*
 * Selectable button bound to a CaucaoModel: it shows the model's Nome and formatted Preco, points
 * the model's Bot back at itself, and keeps selection in the model's Selected flag. The image
 * follows that flag, and RefreshImage redraws it after the model changes elsewhere. A button built
 * without a model toggles selection on click, while one built with a model gets no click handler
 * here.
 */
#region Using

using System;
using QuabeLor.Strings;


#endregion

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.Encomendas
{
    public class CaucaoBot : CaucaoBotBase
    {
        private CaucaoModel _Encomenda;
        private EventOnClick _onClick;


        /// <summary>
        /// Chains to the four-argument constructor with no model, then adds the toggle handler,
        /// which only this path attaches.
        /// </summary>
        public CaucaoBot(Forms.Containers.MioPanel panel, int x, int y)
            : this(panel, x, y, null)
        {
            Click += EncomendaBot_Click;
        }
        private void EncomendaBot_Click(object sender, EventArgs e)
        {
            SetSelected(!Selected);
        }
        public CaucaoBot(Forms.Containers.MioPanel panel, int x, int y, CaucaoModel Encomenda)
            : base(panel, x, y)
        {
            SetProduto(Encomenda);
        }

        /// <summary>
        /// False whenever no model is bound; setting it then only redraws the unselected image.
        /// </summary>
        public bool Selected
        {
            get
            {
                if (_Encomenda == null) return false;
                return _Encomenda.Selected;
            }
            set
            {
                SetSelected(value);
            }
        }
        private void SetSelected(bool value)
        {
            if(_Encomenda!=null) _Encomenda.Selected = value;
            SetImage();
        }
        public void RefreshImage()
        {
            SetImage();
        }
        private void SetImage()
        {
            if (Selected)
                Image = Properties.Resources.POSDiasSemana;
            else
                Image = Properties.Resources.POSDiasFimSemanaOff;
        }

        /// <summary>
        /// Null clears text and price; otherwise the model's Bot is set to this button before its
        /// name and price are shown.
        /// </summary>
        public void SetProduto(CaucaoModel Encomenda)
        {
            _Encomenda = Encomenda;
            if (_Encomenda==null)
            {
                Text = "";
                Preco = "";
            }
            else
            {
                Encomenda.Bot = this;
                Text = _Encomenda.Nome;
                Preco = MioConv.ToStr(_Encomenda.Preco);
            }
            SetImage();
        }

        public CaucaoModel GetProduto()
        {
            return _Encomenda;
        }

        #region Events

        public new delegate void EventOnClick();

        private void RaiseOnClick()
        {
            if (_Encomenda == null) return;
            if (_onClick == null) return;
            _onClick();
        }


        #endregion
    }
}
