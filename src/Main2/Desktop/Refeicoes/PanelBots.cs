/*
 * Fills and refreshes the meal buttons of a refeições page. Each button is bound to an item of the
 * page's list, drawn with its name and prices, and enabled or disabled by a sale check. That check
 * runs from RefreshBot through PodeVender into CanSell. CanSell tests the pre-sale setting, the
 * agenda's active flag and the allowed refeitórios, then the meal's own rules for the current
 * account. The refeitório list it checks against comes from GetRefeitorios. User, account and date
 * are read from the parent page on each call, so the page must hold them before buttons are
 * refreshed.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.Business.Utilizadores.Refeicoes;
using QuabeLor.Business;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Sige3.Escaloes;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Refeicoes
{
    class PanelBots : PanelBotsBase
    {


        #region Parent
        /// <summary>
        /// Typed view of the base parent. The constructor only accepts a PageRefeicoes, so this
        /// cast holds.
        /// </summary>
        protected PageRefeicoes parent { get { return (PageRefeicoes)base.parent; } }
        #endregion

        #region Selected
        /// <summary>
        /// Hides the base selected with a typed one. The getter casts, so a selected tag of any
        /// other type would throw InvalidCastException.
        /// </summary>
        new public RefeicaoBotTag selected
        {
            get { return (RefeicaoBotTag)base.selected; }
            set { base.selected = value; }
        }
        #endregion

        /// <summary>
        /// Cache of every refeitório. GetRefeitoriosAll loads it from the database the first time
        /// it is needed, and it is kept for the life of this panel.
        /// </summary>
        private Business.Config.RedeSIGE.Refeitorios.RefeitorioList allRefeitorios;
        private Func<DateTime> Getdate = null;

        internal PanelBots(PageRefeicoes parent, List<Object> list, int nbotsX, int nbotsY, PanelBotsBase.Orientations orientation, Func<DateTime> getdate = null)
            : base(parent, list, nbotsX, nbotsY, orientation)
        {
            this.Getdate = getdate;
        }

        /// <summary>
        /// Chooses the refeitórios the sale check runs against, in priority order. First comes the
        /// operator's choice when the choose setting is on, then the workstation's refeitório
        /// points when cash sales are on. Next is every refeitório when no user is loaded, and
        /// otherwise the refeitórios from the user's meal data.
        /// </summary>
        private QuabeLor.Business.Refeicoes.ItblRefeitorioList GetRefeitorios()
        {
            if (MioApplication.SIGE.POS.Params.RefeicoesChooseRefeitorio) return GetRefeitoriosEscolhidos();
            else if (MioApplication.Params.RefeicoesVendasDinheiro)
            {
                return MioApplication.PostoPC.PontosRefeitorio;
            }
            else if (GetUtilizador() == null) return GetRefeitoriosAll();
            {
                QuabeLor.Business.Refeicoes.ItblRefeitorioList Refeitorios = GetUtilizadorRefeicoes().GetRefeitorios();
                return Refeitorios;
            }
        }

        private QuabeLor.Business.Refeicoes.ItblRefeitorioList GetRefeitoriosEscolhidos()
        {
            Business.Config.RedeSIGE.Refeitorios.RefeitorioList refeitoriosEscolhidos = parent.GetRefeitorios();
            // A null or empty choice falls back to the full list, so the check still has
            // refeitórios to test.
            if (refeitoriosEscolhidos == null || refeitoriosEscolhidos.Count == 0) return GetRefeitoriosAll();
            return refeitoriosEscolhidos;
        }

        private QuabeLor.Business.Refeicoes.ItblRefeitorioList GetRefeitoriosAll()
        {
            if (allRefeitorios == null) allRefeitorios = Business.Config.RedeSIGE.Refeitorios.RefeitorioList.SelectAll(Sige3.Business.Sige3AppBase.Database);
            return allRefeitorios;
        }

        private Sige3.Utilizadores.IUtilizador_Refeicoes GetUtilizadorRefeicoes()
        {
            Business.ItblUtilizador Utilizador = GetUtilizador();
            // No user, or a user type that does not carry meal data, both give null.
            if (Utilizador == null) return null;
            else if (Utilizador is Business.Utilizadores.Refeicoes.IUtilizador_WithRefeicoes) return (Utilizador as Business.Utilizadores.Refeicoes.IUtilizador_WithRefeicoes).GetRefeicoes(null);
            else return null;
        }

        private QuabeLor.Business.ItblUtilizador GetUtilizador()
        {
            return this.parent.GetUtilizador();
        }

        /// <summary>
        /// Verifica se a refeição pode ser marcada, no refeitorio valido e o utilizador não tem regras, etc...
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="refeitorios"></param>
        /// <returns></returns>
        private QuabeLor.Business.Refeicoes.RefeicaoVendaResult PodeVender(RefeicaoBotTag tag, Business.Refeicoes.ItblRefeitorioList refeitorios)
        {
            if (tag == null) return null;
            if (tag.Tag == null) return null;
            // A refeitório-list button with no entries reports RefeitorioListNull. Any tag that is
            // not a product gives null, which RefreshBot treats as sellable.
            if (tag.Tag is Sige3.Pos.PosRefeicoesRefeitorios)
            {
                Sige3.Pos.PosRefeicoesRefeitorios posrefeit = tag.Tag as Sige3.Pos.PosRefeicoesRefeitorios;
                
                if (posrefeit.Count == 0) return Business.Refeicoes.RefeicaoVendaResult.RefeitorioListNull();
            }
            if (!(tag.Tag is Sige3.Pos.PosRefeicoesProdutos)) return null;
            Sige3.Pos.PosRefeicoesProdutos prod = (Sige3.Pos.PosRefeicoesProdutos)tag.Tag;
            // The check is dated by the product's first agenda date.
            QuabeLor.Business.Refeicoes.RefeicaoVendaResult res = CanSell(prod, refeitorios, prod == null ? tag.Data : prod.AgendaDatas[0].Data);
            return res;
        }

        /// <summary>
        /// Verificar se este produto pode ser vendido
        /// </summary>
        /// <param name="prod"></param>
        /// <returns></returns>
        private QuabeLor.Business.Refeicoes.RefeicaoVendaResult CanSell(Sige3.Pos.PosRefeicoesProdutos prod,
            Business.Refeicoes.ItblRefeitorioList refeitorios, DateTime data)
        {
            if (prod == null) return null;
            // In pre-sale mode the meal's agenda must map to a menu agenda that allows pre-sale
            // for this session. A missing mapping counts as not allowed.
            if(MioApplication.SIGE.POS.Params.TipoDeRefeicoes == Business.Menus.TipoRefeicoes.PreVenda)
            {                
                Business.Menus.MenuAgenda agenda = Business.Menus.MenuAgenda.GetByRefeicaoAgenda(prod.GetAgenda().ID);
                if (agenda == null || !agenda.PodeVenderPreVenda(frmMain.Session, 0L))
                {
                    //Esta calendarização não é reservável
                    return QuabeLor.Business.Refeicoes.RefeicaoVendaResult.PreVendaNaoPermitida();
                }
            }

            //0. está inativo
            if (!prod.GetAgenda().Ativo) return QuabeLor.Business.Refeicoes.RefeicaoVendaResult.AgendaIndisponivel();

            //ver se este refeitorio atual pode vender esta refeição
            if (!prod.GetAgenda().CanSellRefeitorios(refeitorios))
            {
                return QuabeLor.Business.Refeicoes.RefeicaoVendaResult.RefeitorioInvalido();
            }
            // The meal is resolved for the page's current date, not for the agenda date passed in
            // as data.
            ProdutoRefeicao refeicao = GetRefeicao(prod);

            // The bypass permission is read from the operator's security rights each time a button
            // is checked.
            bool permitirMesmoSemDinheiroNemTerEmContaSeForFoto = SecurityNS.Securities.CheckSecurity(Types.Enums.ActionType.Custom,
                SecurityNS.Securities.ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoesEDesmarcarSemTerEmContaAsRegras.ActionName).Ok;

            // A meal dated before today is always allowed past the money and rule checks, as is
            // any meal for an operator who holds the bypass permission.
            permitirMesmoSemDinheiroNemTerEmContaSeForFoto = permitirMesmoSemDinheiroNemTerEmContaSeForFoto || data.Date < Sige3.Business.Sige3AppBase.Now.Date;
            //ignora se o utilizador não tem dinheiro (psas refeições ou a conta não possui debito em aberto)
            return refeicao.CanSell(1, GetConta(), refeitorios, frmMain.Session,
                permitirMesmoSemDinheiroNemTerEmContaSeForFoto, true);
        }


        /// <summary>
        /// Button size follows the configured meal font size.
        /// </summary>
        public override int GetBotSize()
        {
            return MioApplication.SIGE.POS.Params.TamanhoFonteRefeicoes;
        }

        private QuabeLor.Business.ItblUtilizadorConta GetConta()
        {
            return parent.GetConta();
        }

        private ProdutoRefeicao GetRefeicao(Sige3.Pos.PosRefeicoesProdutos prod)
        {
            // Uses the page's date, so the same product can resolve to a different meal when the
            // page date changes.
            return prod.GetRefeicao(parent.GetDate());
        }

        private QuabeLor.Business.Escaloes.ItblEscalaoRefeicao GetEscalao()
        {
            // Null when no user is loaded. Otherwise it is the user's escalão for the page's date.
            if (parent.GetUtilizador() == null) return null;
            return parent.GetUtilizador().GetEscalaoRefeicao(parent.GetDate());
        }

        private RefeicaoRegra GetRegra(Sige3.Pos.PosRefeicoesProdutos prod)
        {
            if (prod == null) return null;
            if (parent.GetUtilizador() == null) return null;
            return prod.GetRegra(parent.GetUtilizador(), parent.GetDate());
        }

        public override IBotTag NewBotTag(int x, int y, int index, IBotTag.Tipos tipo)
        {
            // Every button this panel creates gets a RefeicaoBotTag, which the casts in RefreshBot
            // and in selected rely on.
            RefeicaoBotTag t = new RefeicaoBotTag(x, y, index, tipo);
            return t;
        }

        /// <summary>
        /// Refreshes one button for the current page. It binds the button to its list item, paints
        /// it, then runs the sale check and disables the button when the result is not OK.
        /// </summary>
        public override void RefreshBot(MioBotaoPOS bot)
        {
            bot.SuspendLayout();
            string erro = "";
            string Text = "";
            string preco = "";
            string preco2 = "";
            System.Drawing.Color priceColor = System.Drawing.Color.White;

            System.Drawing.Color fullbackcolor = System.Drawing.Color.FromArgb(51, 0, 153); //professor

            bool enabled = true;
            int naoRefeicao = 0;
            IBotTag tag = (IBotTag)bot.Tag;
            // Clearing first means a button past the end of the list ends up with no item.
            // PodeVender then returns null and the button stays enabled but empty.
            tag.Tag = null;
            // Each page advances by bots.Count minus two items. With 12 buttons, page 1 and Index
            // 3 read item 1*10+3 = 13; a position at or past the list count leaves the tag empty.
            if (list1 != null && list1.Count > 0 && tag.Index > -1)
                if (page * (bots.Count - 2) + tag.Index < list1.Count)
                    tag.Tag = list1[page * (bots.Count - 2) + tag.Index + naoRefeicao];

            Sige3.Pos.PosRefeicoesProdutos prod = tag.Tag as QuabeLor.Sige3.Pos.PosRefeicoesProdutos;
            if (prod == null) naoRefeicao--;
            // Meals already booked show a plain yellow button instead of the background image.
            if (prod != null && prod.IsMarcada)
            {
                bot.Image = null;
                bot.BackColor = System.Drawing.Color.Yellow;
            }
            else SetImage(bot);
            Text = GetText(tag);

            preco = GetPreco(tag);
            priceColor = System.Drawing.Color.White;
            preco2 = GetPreco2(tag);

            // The result is stored on the tag so that GetResult can hand it to the caller after a
            // click.
            QuabeLor.Business.Refeicoes.RefeicaoVendaResult res = PodeVender((RefeicaoBotTag)tag, GetRefeitorios());
            enabled = true;
            ((RefeicaoBotTag)tag).rvr = res;
            if (res != null && !res.IsOk())
            {
                // RefeicaoJaExiste and FrequenciaInvalida keep the price and show no message,
                // since the meal is already booked. Like every other failure, they still disable
                // the button.
                switch (res.Result)
                {
                    case Business.Refeicoes.RefeicaoVendaResult.Results.RefeicaoJaExiste:
                    case Business.Refeicoes.RefeicaoVendaResult.Results.FrequenciaInvalida:
                        //return success because we want to show that it is marcada
                        break;
                    // Other failures blank the price, colour it salmon and show the error text.
                    default:
                        priceColor = System.Drawing.Color.Salmon;
                        preco = "";
                        erro = res.GetErrorMsg();
                        break;
                }
                enabled = false;
            }
            else if (bot.Mensagem != "")
            {
                erro = "";
            }
            // erro stays empty on success and in the two booked cases, so this line clears any
            // earlier message.
            bot.Mensagem = erro;
            bot.Text = Text;
            bot.Preco = preco;
            bot.Preco2 = preco2;
            bot.PrecoColor = priceColor;
            bot.Enabled = enabled;
            bot.ResumeLayout(false);
        }
        
        /// <summary>
        /// Binds the button to a 1-based position in the whole list instead of the page offset.
        /// StartIndex 1 reads item 0, and any StartIndex past the count leaves the tag empty. It
        /// writes straight to the button, so in the two booked cases the button keeps whatever
        /// message it already had.
        /// </summary>
        public virtual void RefreshBot(MioBotaoPOS bot, int StartIndex)
        {
            IBotTag tag = (IBotTag)bot.Tag;
            if (StartIndex > list1.Count) tag.Tag = null;
            else tag.Tag = list1[StartIndex - 1];
            bot.SuspendLayout();
            Sige3.Pos.PosRefeicoesProdutos prod = tag.Tag as QuabeLor.Sige3.Pos.PosRefeicoesProdutos;
            if (prod != null && prod.IsMarcada)
            {
                bot.Image = null;
                bot.BackColor = System.Drawing.Color.Yellow;
            }
            else
            {
                SetImage(bot);
            }
            bot.Text = GetText(tag);
            bot.Preco = GetPreco(tag);
            bot.PrecoColor = System.Drawing.Color.White;
            bot.Preco2 = GetPreco2(tag);

            QuabeLor.Business.Refeicoes.RefeicaoVendaResult res = PodeVender((RefeicaoBotTag)tag, GetRefeitorios());
            bot.Enabled = true;
            ((RefeicaoBotTag)tag).rvr = res;
            if (res != null && !res.IsOk())
            {
                switch (res.Result)
                {
                    case Business.Refeicoes.RefeicaoVendaResult.Results.RefeicaoJaExiste:
                    case Business.Refeicoes.RefeicaoVendaResult.Results.FrequenciaInvalida:
                        break; //return success because we want to show that it is marcada
                    default:
                        bot.PrecoColor = System.Drawing.Color.Salmon;
                        bot.Preco = "";
                        bot.Mensagem = res.GetErrorMsg();
                        break;
                }
                bot.Enabled = false;
            }
            else if (bot.Mensagem != "")
            {
                bot.Mensagem = "";
            }
            bot.ResumeLayout(false);
        }
    }
}
