/*
 * Builds a kiosk menu page with three areas: a user card at the top with photo and summary text, a
 * bottom bar with exit and cash buttons, and a flow panel of feature buttons between them. The
 * constructor runs InitPanel once, and its order matters because the feature panel's height is
 * computed from the top and bottom panels. Feature buttons are added only when their security
 * check or parameter allows, at most eight are shown, and any extras stay in _listadebotoes behind
 * an options button. Each button's BotaoTag carries a label delegate that RefreshUser reapplies
 * through RefreshBotoes. Show and Hide set and clear the desktop background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Resources.Properties;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.SIGE3.POS.App.Main2.componentes;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using SecurityNS;
using QuabeLor.Strings;
using QuabeLor.Types.Enums;
using Entidade = QuabeLor.Business.Entidades.Entidade;
using SectorEquitrac = QuabeLor.Business.SectorEquitracs.SectorEquitrac;
using SectorEquitracList = QuabeLor.Business.SectorEquitracs.SectorEquitracList;

namespace QuabeLor.SIGE3.POS.App.Main2.KioskUnicard
{
    public class PageKioskUnicard : SimplificadoBase, ISimplificadoBase
    {
        private POSPanel panelMain;
        private POSPanel mainUser;
        private fotografia panelUser;
        private FlowLayoutPanel panelBots;
        private MioBotao bfecho;
        private MioBotao bassocia;
        private FlowLayoutPanel panelMainBots;

        public PageKioskUnicard(frmMain main)
            : base(main)
        {
            // The list must exist before InitPanel, because InitPanelBots ends with RefreshUser,
            // which calls RefreshBotoes and iterates bots.
            bots = new List<MioBotao>();
            InitPanel();
        }
        public override void Open()
        {
            Visible = true;
            _isonWork = false;
        }

        public override void Close()
        {
            Visible = false;
        }

        private void InitPanel()
        {
            Dock = DockStyle.Fill;
            BackColor = Color.White;
            Padding = new Padding(10);
            // Order is required: InitPanelBots reads mainUser.Height and panelMainBots.Height, so
            // calling it before the other two would hit a null panelMainBots.
            InitPanelUser();
            InitBotomBots();
            InitPanelBots();
            bz.GetPanelButtons().Controls.Add(this);
        }

        private void InitPanelUser()
        {
            mainUser = new POSPanel();
            mainUser.Dock = DockStyle.Top;
            // This fixed height is subtracted from the button panel's height in InitPanelBots, so
            // changing it resizes the feature buttons too.
            mainUser.Height = 150;
            Controls.Add(mainUser);
        }

        public override void RefreshUser()
        {
            // The user card is rebuilt on every refresh instead of updated; the old one is removed
            // and disposed so cards do not pile up inside mainUser.
            if (panelUser != null)
            {
                mainUser.Controls.Remove(panelUser);
                panelUser.Dispose();
            }
            panelUser = new fotografia();
            mainUser.Controls.Add(panelUser);
            panelUser.opacidade = 100;
            panelUser.Left = 10;
            panelUser.posicao_detalhe = fotografia.posicao_detalhes.Detalhes_SE;
            panelUser.posicao_texto = fotografia.posicoes_texto.Centro;
            panelUser.Size = new Size(250, 115);
            panelUser.tamanho_foto = new SizeF(85, 115);
            panelUser.imagem = GetImagem();
            panelUser.texto_detalhes = GetTextDetails();
            panelUser.mostra_detalhes = true;
            // Replaces the 250 width set by Size above, stretching the card to the page width less
            // 20 to match the page's 10-pixel padding on each side.
            panelUser.Width = Width - 20;
            panelUser.Refresh();
            panelUser.Invalidate();
            mainUser.Refresh();
            // Button labels are reapplied after the user changes so they read the current
            // MioResources values.
            RefreshBotoes();
        }

        private void RefreshBotoes()
        {
            // Buttons with no Tag, or with a tag whose GetTraducao is null, keep their text; any
            // non-null Tag is cast to BotaoTag, so another tag type would throw
            // InvalidCastException.
            foreach (MioBotao b in bots)
                if (b.Tag != null)
                    if (((BotaoTag) b.Tag).GetTraducao != null)
                        b.Text = ((BotaoTag) b.Tag).GetTraducao();
        }

        private Bitmap GetImagem()
        {
            // With no logged-in user the card gets a null image.
            if (frmMain.Utilizador == null) return null;
            return frmMain.Utilizador.ImagemBmp;
        }

        private string GetTextDetails()
        {
            // With no user the card shows no detail text.
            if (frmMain.Utilizador == null)
                return "";
            // Keeps only the first and last words of the name, e.g. "Ana Maria Silva" becomes "Ana
            // Silva"; each line ends with CRLF so the card shows one field per line.
            var l = GetNomeCurto(frmMain.Utilizador.Nome) + "\r\n";
            l += MioResources.Grupo + ": " + GetGruposCurto(frmMain.Utilizador.GrupoNome) + "\r\n";
            // The class line is shown only for students that have a Turma.
            if (frmMain.Utilizador.IsAluno && frmMain.Utilizador.Turma != null)
                l += MioResources.Turma + ": " + GetTurmaCurto(frmMain.Utilizador.Turma.NomeAno) + "\r\n";
            // Account type, balance and escalao lines appear only when an account is loaded; the
            // balance line also needs the ShowSaldo parameter. The escalao line is last and has no
            // trailing CRLF.
            if (frmMain.Conta != null)
            {
                l += MioResources.Conta + ": " + frmMain.Conta.TipoAsStr + "\r\n";
                if (MioApplication.SIGE.POS.Params.ShowSaldo)
                {
                    l += MioResources.Saldo + ": " + frmMain.Conta.SaldoAsStr + "\r\n";
                }
                l += MioResources.Escalao + ": " + frmMain.Utilizador.EscalaoNome;
            }
            return l;
        }

        private string GetTurmaCurto(string p)
        {
            // Cuts to the first 20 characters, e.g. a 25-character class name loses its last 5;
            // shorter names are returned unchanged.
            if (p.Length > 20)
                return p.Substring(0, 20);
            return p;
        }

        private string GetNomeCurto(string p)
        {
            var n = p.Split(' ');
            // A single-word name is returned as it is.
            if (n.Length <= 1) return p;
            return n[0] + " " + n[n.Length - 1];
        }

        private string GetGruposCurto(string p)
        {
            var n = p.Split('/');
            if (n.Length <= 1) return p;
            // More than two groups keep the first and last plus "...", e.g. "A/B/C" gives
            // "A/C..."; exactly two, "A/B", stay "A/B"; one group is returned unchanged.
            if (n.Length > 2) return n[0] + "/" + n[n.Length - 1] + "...";
            else return n[0] + "/" + n[n.Length - 1];
        }

        /// <summary>
        /// Each of these label methods is passed to a BotaoTag as a delegate, so the resource
        /// string is read when RefreshBotoes calls it and not only once when the button is created.
        /// </summary>
        private string GetTraducaoCaixa()
        {
            return MioResources.Caixa;
        }

        private string GetTraducaoAcessos()
        {
            return MioResources.Acessos;
        }

        private string GetTraducaoHorario()
        {
            return MioResources.Horario;
        }

        private string GetTraducaoAnularEncomendas()
        {
            return MioResources.Anular;
        }

        private string GetTraducaoEncomendas()
        {
            return MioResources.Encomendas;
        }

        private string GetTraducaoEntregaEncomendas()
        {
            return MioResources.Entregar;
        }

        private string GetTraducaoHistorico()
        {
            return MioResources.Historico_pedidos;
        }

        private string GetTraducaoMensagem()
        {
            return MioResources.Mensagens;
        }

        private string GetTraducaoNIF()
        {
            return MioResources.NIF;
        }

        private string GetTraducaoEscolherEntidade()
        {
            return MioResources.EscolherEntidade;
        }

        private string GetTraducaoEquitrac()
        {
            return MioResources.TransferenciaParaContaEquitrac;
        }

        private string GetTraducaoPedidoDocumento()
        {
            return MioResources.Pedido_documentos;
        }

        private string GetTraducaoCarregamento()
        {
            return MioResources.Carregamento;
        }

        private string GetTraducaoRefeicoes()
        {
            return MioResources.Refeicoes;
        }

        private string GetTraducaoAlterarPIN()
        {
            return MioResources.AlterarPIN;
        }

        private string GetTraducaoSaldo()
        {
            return MioResources.Saldo;
        }

        private string GetTraducaoMovimentos()
        {
            return MioResources.Movimentos;
        }

        private string GetTraducaoOpcoes()
        {
            return MioResources.Opcoes;
        }

        private string GetTraducaoPontos()
        {
            return MioResources.Pontos;
        }

        private string GetTraducaoAssiduidade()
        {
            return MioResources.Assiduidade;
        }

        private string GetTraducaoSubstituirCartao()
        {
            return MioResources.SubstituirCartao;
        }

        private string GetTraducaoFechar()
        {
            return MioResources.Fechar;
        }

        private string GetTraducaoSair()
        {
            return MioResources.Sair;
        }

        private string GetTraducaoVendas()
        {
            return MioResources.Vendas;
        }

        private string GetTraducaoDesmarcarRefeicoes()
        {
            return MioResources.DesmarcarRefeicoes;
        }

        private void InitPanelBots()
        {
            _listadebotoes = new List<MioBotao>();
            panelBots = new FlowLayoutPanel();
            // The panel is not docked, so it is placed by hand just below the user card.
            panelBots.Top = mainUser.Top + mainUser.Height;
            panelBots.Width = bz.GetPanelButtons().Width;
            // The panel gets the height left in the host after the top card and the bottom bar,
            // e.g. 740 - 150 - 130 = 460.
            panelBots.Height = bz.GetPanelButtons().Height - mainUser.Height - panelMainBots.Height;

            // b_height is the most buttons shown on this page; b_height/2 = 4 is used as the row
            // count when sizing buttons.
            int b_height = 8;
            // Integer division sizes each button from the panel height less 60, e.g. height 460
            // gives (460 - 60) / 4 = 100.
            int b_width = (panelBots.Height - 60)/(b_height/2);
            // The side padding is a third of the width left after two buttons, e.g. width 800 and
            // button 100 give (800 - 200) / 3 = 200 on each side, leaving 400 for the flow.
            int p_width = (panelBots.Width - b_width*2)/3;

            panelBots.Padding = new Padding(p_width, 20, p_width, 20);
            // Each block below adds one feature button only when CheckSecurity reports Ok for
            // FullControl on its action. Their order fixes the display order and decides which
            // buttons fall past the visible slots into the options list.
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.POS.KIOSKCarregamentos.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Carregamento,
                    QuabeLor.Resources.Properties.Resources.Carregamento,
                    new BotaoTag(CarregamentoClick, CarregamentoTester, GetTraducaoCarregamento),
                    b_width));
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.POS.KIOSKMovimentos.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Movimentos,
                    QuabeLor.Resources.Properties.Resources.ContaCorrente,
                    new BotaoTag(MovimentosClick, MovimentosTester, GetTraducaoMovimentos), b_width));
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.POS.KIOSKSaldo.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Saldo,
                    QuabeLor.Resources.Properties.Resources.RetornarSaldo,
                    new BotaoTag(SaldoClick, SaldoTester, GetTraducaoSaldo), b_width));
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.POS.KIOSKAlterarPIN.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.AlterarPIN,
                    QuabeLor.Resources.Properties.Resources.alterar_estado,
                    new BotaoTag(AlterarPINClick, AlterarPINTester, GetTraducaoAlterarPIN), b_width));

            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoes.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Refeicoes,
                    QuabeLor.Resources.Properties.Resources.Refeicoes,
                    new BotaoTag(RefeicoesClick, RefeicoesTester, GetTraducaoRefeicoes), b_width));
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.Refeicoes.AnularRefeicao.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.DesmarcarRefeicoes,
                    POS.App.Properties.Resources.IconRefeicao,
                    new BotaoTag(DesmarcarRefeicoesClick, DesmarcarRefeicoesTester, GetTraducaoDesmarcarRefeicoes),
                    b_width));

            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.POS.KIOSKVendas.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Vendas,
                    QuabeLor.Resources.Properties.Resources.CartaoRF,
                    new BotaoTag(VendasClick, VendasTester, GetTraducaoVendas), b_width));

            // The points button depends only on the bonus-system parameter, with no security check
            // and a null tester.
            if (MioApplication.SIGE.POS.Params.UsaSistemaBonificacaoes)
            {
                _listadebotoes.Add(NewBot(MioResources.Pontos,
                    QuabeLor.Resources.Properties.Resources.pontos,
                    new BotaoTag(PontosClick, null, GetTraducaoPontos),
                    b_width));
            }

            // Attendance needs the parameter, a logged-in user who is not a student, and the
            // attendance permission.
            if (MioApplication.SIGE.POS.Params.RegistaAssiduidade && frmMain.Utilizador != null &&
                !frmMain.Utilizador.IsAluno &&
                Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                    Securities.Acessos.Assiduidade.ActionName).Ok)
            {
                _listadebotoes.Add(NewBot(MioResources.Assiduidade,
                    POS.App.Properties.Resources.icon_horario,
                    new BotaoTag(RegistaAssiduidadeClick, null, GetTraducaoAssiduidade),
                    b_width));
            }

            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.POS.KIOSKAcessos.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Acessos,
                    POS.App.Properties.Resources.IconDocumento,
                    new BotaoTag(AcessosClick, null, GetTraducaoAcessos), b_width));
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.NotasFaltasHorarios.VerHorario.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Horario,
                    POS.App.Properties.Resources.icon_horario,
                    new BotaoTag(HorarioClick, null, GetTraducaoHorario), b_width));

            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.Sistema.Mensagens.VerMensagens.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Mensagens,
                    POS.App.Properties.Resources.IconDocumento,
                    new BotaoTag(MensagemClick, null, GetTraducaoMensagem), b_width));

            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.PedidoDocumento.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Pedido_documentos,
                    POS.App.Properties.Resources.requisicoes,
                    new BotaoTag(PedidoDocumentoClick, null, GetTraducaoPedidoDocumento), b_width));
            if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                Securities.ComprasVendasCarregamentos.VerHistoricoPedidosDocumentos.ActionName).Ok)
                _listadebotoes.Add(NewBot(MioResources.Historico_pedidos,
                    POS.App.Properties.Resources.IconFechoCaixa,
                    new BotaoTag(HistoricoPedidoDocumentoClick, null, GetTraducaoHistorico), b_width));

            if (MioApplication.SIGE.POS.Params.PedirAlteracaoNIF)
                _listadebotoes.Add(NewBot(MioResources.NIF,
                    POS.App.Properties.Resources.IconConfig,
                    new BotaoTag(AlterarNifClick, null, GetTraducaoNIF), b_width));

            // From here on, several buttons are not wrapped in a CheckSecurity call here and
            // instead pass an action name to NewBot as an extra argument. Entity choice is offered
            // only when the flag is set and more than one entity exists.
            if (MioApplication.Params.EscondeEscolhaEntidade && Sige3AppBase.Entidades.Count > 1)
            {
                _listadebotoes.Add(NewBot(MioResources.EscolherEntidade,
                    POS.App.Properties.Resources.IconConfig,
                    new BotaoTag(MudarEntidade, null, GetTraducaoEscolherEntidade), b_width,
                    Securities.ComprasVendasCarregamentos.MudarEntidade.ActionName));
            }

            // The Equitrac transfer button appears only when at least one Equitrac sector exists.
            if (SectorEquitracList.GetAll().Count > 0)
                _listadebotoes.Add(NewBot(MioResources.TransferenciaParaContaEquitrac,
                    POS.App.Properties.Resources.IconDocumento,
                    new BotaoTag(TransferirParaContaEquitrac, null, GetTraducaoEquitrac), b_width,
                    Securities.ComprasVendasCarregamentos.CarregarContas.ActionName));

            // Order buttons are offered only when the session's account is of the Dependente type;
            // a null Session or Conta skips all three.
            if (frmMain.Session != null && frmMain.Session.Conta != null &&
                frmMain.Session.Conta.Tipo == ContaTipos.Dependente)
            {
                if (Sige3AppBase.Instance.CheckSecurity(ActionType.FullControl,
                    Securities.ComprasVendasCarregamentos.POS.KIOSKEncomendas.ActionName).Ok)
                    _listadebotoes.Add(NewBot(MioResources.Encomendas,
                        POS.App.Properties.Resources.LivrosAdd,
                        new BotaoTag(EncomendasOrderClick, null, GetTraducaoEncomendas), b_width,
                        Securities.ComprasVendasCarregamentos.Encomendar.ActionName));
                if (MioApplication.SIGE.POS.Params.PermiteAnularEncomendasKiosk)
                    _listadebotoes.Add(NewBot(MioResources.Anular,
                        POS.App.Properties.Resources.LivrosDel,
                        new BotaoTag(EncomendasOrderCancelClick, null, GetTraducaoAnularEncomendas), b_width,
                        Securities.ComprasVendasCarregamentos.AnularEncomenda.ActionName));
                if (MioApplication.SIGE.POS.Params.PermiteEntregarEncomendasKiosk)
                    _listadebotoes.Add(NewBot(MioResources.Entregar,
                        POS.App.Properties.Resources.LivroEntrega,
                        new BotaoTag(EncomendasDeliverClick, null, GetTraducaoEntregaEncomendas), b_width,
                        Securities.ComprasVendasCarregamentos.Entregar.ActionName));
            }
            var listaVerdadeiraBotoes = new List<MioBotao>();
            // When the candidates do not all fit, one slot is given up for the options button,
            // e.g. 10 candidates leave b_height at 7.
            if (_listadebotoes.Count > b_height)
                b_height--;
            for (int i = 0; i < b_height; i++)
            {
                // With fewer candidates than slots the loop stops early, e.g. 5 candidates add 5
                // buttons and no options button.
                if (_listadebotoes.Count == i) break;
                panelBots.Controls.Add(_listadebotoes[i]);
                listaVerdadeiraBotoes.Add(_listadebotoes[i]);
            }
            // Continuing the example, 10 candidates show 7 buttons plus Opcoes as the eighth.
            // Exactly 8 candidates all fit with no Opcoes.
            if (_listadebotoes.Count > b_height)
            {
                NewBot(panelBots, MioResources.Opcoes, QuabeLor.Resources.Properties.Resources.icon_configurar, new BotaoTag(OpcoesClick, null,
                    GetTraducaoOpcoes), b_width);
            }
            // Taking out the shown buttons leaves _listadebotoes holding only the ones that did
            // not fit, e.g. the last 3 of 10.
            if (listaVerdadeiraBotoes.Count > 0)
            {
                foreach (MioBotao mioBotao in listaVerdadeiraBotoes)
                {
                    _listadebotoes.Remove(mioBotao);
                }
            }
            Controls.Add(panelBots);
            // The first refresh fills the user card and sets every button label once the buttons
            // exist.
            RefreshUser();
        }

        private void InitBotomBots()
        {
            panelMainBots = new FlowLayoutPanel();
            panelMainBots.Dock = DockStyle.Bottom;
            panelMainBots.Width = Width;
            panelMainBots.Height = 130;
            panelMainBots.Padding = new Padding(10);
            // Right-to-left flow puts the first button, Sair, at the right edge and Caixa to its
            // left.
            panelMainBots.RightToLeft = RightToLeft.Yes;
            MioBotao b = NewMainBot(panelMainBots, MioResources.Sair,
                POS.App.Properties.Resources.OpcoesMain_FecharIcon,
                new BotaoTag(MainFechar, FecharTester, GetTraducaoSair), 100);
            bfecho = NewMainBot(panelMainBots, MioResources.Caixa,
                POS.App.Properties.Resources.IconFechoCaixa,
                new BotaoTag(FechoClick, FechoTester, GetTraducaoCaixa),
                100);
            // The cash button is shown only to operators. Show sets this again because the
            // logged-in user can change between openings.
            bfecho.Visible = frmMain.UtilizadorIsOperador();
            Controls.Add(panelMainBots);
        }

        /// <summary>
        /// Declared without override or new, this hides Control.Hide, so only calls made through a
        /// PageKioskUnicard reference clear the background.
        /// </summary>
        public void Hide()
        {
            bz.GetPanelDesktop().BackgroundImage = null;
            base.Hide();
        }

        public void Show()
        {
            bz.GetPanelDesktop().Visible = true;
            bz.GetPanelButtons().Visible = true;
            bfecho.Visible = frmMain.UtilizadorIsOperador();
            // A FundoQuiosqueOpcoes.jpg found by ExistImage takes precedence over the embedded
            // QuiosqueUnicard image; either one is scaled to bz's size.
            if (ExistImage("FundoQuiosqueOpcoes.jpg"))
                bz.GetPanelDesktop().BackgroundImage = new Bitmap(Image.FromFile("FundoQuiosqueOpcoes.jpg"),
                    bz.Width,
                    bz.Height);
            else
                bz.GetPanelDesktop().BackgroundImage = new Bitmap(POS.App.Properties.Resources.QuiosqueUnicard,
                    bz.Width,
                    bz.Height);
            // The bitmap is already scaled to bz's size, so it is drawn at the top-left without
            // further stretching or tiling.
            bz.GetPanelDesktop().BackgroundImageLayout = ImageLayout.None;
            base.Show();
        }
    }
}
