/*
 * Holds the state of one meal-panel button: its grid position and type, an optional date or meal,
 * and the last sale check result. That result is kept in rvr and returned by GetResult. Date tags
 * show their date as text, and every tag shows an empty price.
 */
using System;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Sige3.Escaloes;
using QuabeLor.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
    public class RefeicaoBotTag : IBotTag
    {
        private DateTime _dt;
        private RefeicaoParaMarcacao _prod;
        /// <summary>
        /// PanelBots writes this on every refresh. It is null when the button has no product to
        /// check.
        /// </summary>
        public Business.Refeicoes.RefeicaoVendaResult rvr;

        private enum BackImages { none, DaySelected, WeekOn, WeekOff, WeekendOn, WeekendOff };
        private BackImages _backImage = BackImages.none;

        public delegate string EventGetText(DateTime dt);
        private EventGetText OnGetText;

        public RefeicaoBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            _tipo = tipo;
            _x = x;
            _y = y;
            _index = index;
        }


        /// <summary>
        /// Coordinate-only tags and meal tags get type Null. Only the date constructor sets type
        /// Data, the one type that GetText renders.
        /// </summary>
        public RefeicaoBotTag(int x, int y)
        {
            _tipo = IBotTag.Tipos.Null;
            _x = x;
            _y = y;
        }

        public RefeicaoBotTag(int x, int y, RefeicaoParaMarcacao prod)
        {
            _tipo = IBotTag.Tipos.Null;
            _x = x;
            _y = y;
            _prod = prod;
        }

        public RefeicaoBotTag(int x, int y, DateTime dt, EventGetText onGetText)
        {
            _tipo = IBotTag.Tipos.Data;
            _x = x;
            _y = y;
            _dt = dt;
            OnGetText = onGetText;
        }

        public DateTime Data { get { return _dt; } }
        public RefeicaoParaMarcacao Prod { get { return _prod; } }

        /// <summary>
        /// Da me a regra da refeição consoante o escalao
        /// </summary>
        /// <param name="escalao"></param>
        /// <returns></returns>
        public RefeicaoRegra GetRegra(EscalaoRefeicao escalao)
        {
            // Tags without a meal give no rule.
            if (_prod == null) return null;
            return _prod.GetRegra(escalao);
        }

        public void RefreshBot(MioBotaoPOS bot)
        {

        }

        public override string GetText()
        {
            switch (Tipo)
            {
                case IBotTag.Tipos.Data:
                    // Day and month are not padded, so 5 March reads 5/3.
                    return Data.Day.ToString() + "/" + Data.Month;
                default: break;
            }
            return "";
        }

        public override string GetPreco()
        {
            return "";
        }

        public override Business.IResultBase GetResult()
        {
            return rvr;
        }

    }
}
