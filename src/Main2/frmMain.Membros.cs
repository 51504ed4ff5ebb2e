using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE3.POS.App.Main2.Consumo;
using QuabeLor.SIGE3.POS.App.Main2.KioskUnicard;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;
using QuabeLor.Strings;
using SecurityNS;
using System.Linq;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// Membros do ecrã principal que os outros ecrãs chamam: refrescar os painéis, imprimir,
    /// abrir a gaveta, bloquear páginas, consumo no refeitório, venda directa do quiosque,
    /// entrada de stock e os testes de permissões dos botões.
    /// </summary>
    public partial class frmMain
    {
        #region Painéis

        /// <summary>Refresca o painel da direita todo (botões, totais e linhas) e os botões da página de produtos.</summary>
        internal static void RefreshPanels()
        {
            if (fmain == null || fmain.panelRightSide == null) return;
            fmain.panelRightSide.RefreshPanel();
            fmain.pageSelector.RunTester();
            fmain.desktop.RefreshPanel();
        }

        /// <summary>Refresca só os totais e as linhas da venda.</summary>
        internal static void RefreshPanels2()
        {
            if (fmain == null || fmain.panelRightSide == null) return;
            fmain.panelRightSide.RefreshPanel2();
            fmain.panelRightSide.RunTester();
        }

        /// <summary>
        /// Refresca o painel do utilizador (e o ecrã simplificado do quiosque), com o saldo da conta
        /// e o da conta da sessão lidos de novo (uma anulação, uma refeição marcada ou um carregamento
        /// a meio da compra movem-nas por outro objecto).
        /// </summary>
        internal static void RefreshUtilizador()
        {
            if (fmain == null || fmain.panelRightSide == null) return;
            if (Conta != null) Conta.Refresh();
            if (Session != null && Session.Conta != null && Session.Conta != Conta) Session.Conta.Refresh();
            fmain.panelRightSide.RefreshUtilizador();
        }

        /// <summary>Volta a testar os botões (permissões, estado activo) de todos os painéis.</summary>
        internal static void RunTesters()
        {
            if (fmain == null || !fmain._inicialized) return;
            fmain.panelRightSide.RunTester();
            fmain.pageSelector.RunTester();
            if (fmain.KioskSimples != null) fmain.KioskSimples.RunTester();
        }

        #endregion

        private TpaStatus? _statusTpa;

        /// <summary>
        /// Estado do TPA: guardado (o TPA abre-se em OnLoad, antes de Init criar o quiosque) e
        /// passado ao quiosque quando existe.
        /// </summary>
        private TpaStatus StatusTpa
        {
            set
            {
                _statusTpa = value;
                if (kiosk != null) kiosk.StatusTpa = value;
            }
        }

        /// <summary>Passa ao quiosque acabado de criar o último estado do TPA.</summary>
        private void AplicarStatusTpa()
        {
            if (_statusTpa.HasValue && kiosk != null) kiosk.StatusTpa = _statusTpa.Value;
        }

        #region Documentos, gaveta

        /// <summary>Imprime o talão do documento na impressora do posto.</summary>
        internal static void DocumentoPrint(Documento doc)
        {
            if (doc == null) return;
            QuabeLor.SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(doc);
        }

        /// <summary>Segunda via de um documento (primeiro/último do dia).</summary>
        internal static void PrintFacturaReciboVia(Documento doc)
        {
            if (doc == null) return;
            string descricao = doc.Descricao;
            doc.DescricaoAutomatica = false;
            doc.Descricao = descricao + " - 2ª via";
            QuabeLor.SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(doc);
        }

        /// <summary>Abre a gaveta do dinheiro do posto.</summary>
        internal static void AbrirGaveta()
        {
            MioApplicationBase.Hardware.CashDrawers.Abrir();
        }

        /// <summary>O armazém do posto quando ninguém está identificado.</summary>
        internal static int ArmazemDefault
        {
            get { return (int)_armazemdefault; }
        }

        #endregion

        #region Páginas

        /// <summary>Deixa à vista só as páginas do CAE da primeira linha.</summary>
        private static void BloearPaginasByCAE(string cae)
        {
            if (!string.IsNullOrEmpty(cae)) fmain.pageSelector.HideByCAE(cae);
        }

        /// <summary>Esconde as páginas de produtos (e as de takeaway).</summary>
        private static void BloquearPaginasProdutos()
        {
            fmain.pageSelector.HideProdutos();
        }

        private static void DesBloquearPaginaProdutos()
        {
            fmain.DoNotPrint = false;
            fmain.pageSelector.ShowProdutos();
        }

        /// <summary>Volta a mostrar as páginas de takeaway escondidas pelo primeiro produto.</summary>
        private static void DesBloquearProdutosTakeaway()
        {
            fmain.pageSelector.ShowBotoes();
        }

        #endregion

        #region Sessão

        /// <summary>Cancela a compra em curso (tempo esgotado, botão cancelar).</summary>
        internal static void CancelCompra()
        {
            if (_session != null) SessionCancel();
        }

        /// <summary>
        /// Na venda directa não se verifica o saldo a cada produto: o pagamento é no fim.
        /// </summary>
        private static bool ConfirmCompraVDTest()
        {
            return _session != null && _session.Mode == PosSession.Modes.Venda;
        }

        /// <summary>Venda directa (sem cartão) pedida no ecrã do quiosque.</summary>
        internal static void KIOSKVendaDirecta()
        {
            if (_session != null) return;
            SessionOpen(PosSession.Modes.Venda);
        }

        /// <summary>Paga a venda directa com o dinheiro/TPA do quiosque e fecha a sessão.</summary>
        private static void CarregamentoVendaDirecta()
        {
            VendaDirectaResult res = frmCarregamentoVendaDirecta.Run(_session);
            switch (res.Resultado)
            {
                case VendaDirectaResult.Result.OK:
                    SessionClose(PosSession.CloseSessionMode.OkCarregamentoVD);
                    break;
                case VendaDirectaResult.Result.CancelarVD:
                    SessionClose(PosSession.CloseSessionMode.Voltar);
                    break;
            }
        }

        /// <summary>Carrega a conta a meio de uma compra; refresh refresca os painéis no fim.</summary>
        private static void CarregamentoEmSeccao(bool refresh)
        {
            frmCarregamento.Run(refresh);
            RefreshUtilizador();
            RefreshPanels2();
        }

        /// <summary>Pedido por um ecrã (fecho de caixa) para mudar de entidade sem sessão aberta.</summary>
        internal static bool ForceChangeEntidadeNoSession
        {
            get { return _ForceChangeEntidade; }
            set { _ForceChangeEntidade = value; }
        }

        /// <summary>Muda de entidade se um ecrã o pediu e não há sessão.</summary>
        private static void MudarEntidadePedida()
        {
            if (!_ForceChangeEntidade || _session != null) return;
            _ForceChangeEntidade = false;
            frmChooseEntidade.MudarEntidadeSeNecessario(null);
            fmain.pageSelector.RefreshPages();
            RefreshPanels();
        }

        #endregion

        #region Refeitório

        /// <summary>
        /// O período de refeição em uso: o campo _refeitorioPeriodo que o ecrã calcula ao abrir e
        /// que as páginas de menus e refeições lêem (um só período para todos).
        /// </summary>
        public static Periodo PeriodoSelecionado
        {
            get { return _refeitorioPeriodo; }
            set { _refeitorioPeriodo = value; }
        }

        /// <summary>
        /// Garante um período: o da hora actual; sem nenhum, o operador escolhe.
        /// </summary>
        private static void RefeitorioPeriodoInit()
        {
            if (PeriodoSelecionado != null && PeriodoSelecionado.IsInPeriodo(MioApplication.Now)) return;
            Periodo actual = ProdPeriodoList.GetAll().Find(p => p.IsInPeriodo(MioApplication.Now));
            PeriodoSelecionado = actual ?? frmRefeitorioPeriodoSelect.Run(PeriodoSelecionado);
        }

        /// <summary>
        /// Consumo no refeitório: com a refeição marcada (r, ou a do período actual) pergunta se
        /// consome, troca de menu ou compra; o consumo fica registado.
        /// </summary>
        private static ProcessoConsumoTipos RefeitorioConsumo(Refeicao r)
        {
            RefeitorioList refeitorios = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            RefeitorioPeriodoInit();
            if (refeitorios.Count == 0 || PeriodoSelecionado == null) return ProcessoConsumoTipos.Cancelado;
            if (r == null)
            {
                RefeicaoList rlist = Utilizador.GetRefeicoes(_cartao).GetRefeicoesParaConsumo(refeitorios.FirstOrDefault(), PeriodoSelecionado, Sige3AppBase.Now);
                if (rlist == null || rlist.Count == 0) return ProcessoConsumoTipos.Consumo_menu;
                r = rlist.FirstOrDefault();
            }
            switch (frmMensagemMenu.Run())
            {
                case AcaoMenu.ConsumoMenu:
                    RefeicaoConsumoResult result = Pos.Consumir(r.Utilizador, refeitorios, PeriodoSelecionado, r.Produto, r);
                    if (!result.IsOk())
                    {
                        frmMensagem.Run(MioResources.Refeicao, result.GetErrorMsg());
                        return ProcessoConsumoTipos.Cancelado;
                    }
                    return ProcessoConsumoTipos.Consumo_refeicao;
                case AcaoMenu.TrocarMenu:
                    return ProcessoConsumoTipos.Toraca_menu;
                default:
                    return ProcessoConsumoTipos.Consumo_menu;
            }
        }

        /// <summary>Anular marcações de refeições do utilizador identificado.</summary>
        internal static void AnularRefeicoes()
        {
            if (Utilizador == null) return;
            QuabeLor.SIGE3.POS.App.Main2.Opcoes.Refeicoes.frmRefeicoes.Run(Utilizador);
            RefreshUtilizador();
        }

        #endregion

        #region Stock, permissões

        /// <summary>Os detalhes (fornecedor, encomenda) da entrada de stock em curso.</summary>
        internal static StockDetalhes EntradaStockDetalhes { get; private set; }

        /// <summary>
        /// Entrada de stock: pede fornecedor e número da encomenda e abre uma sessão de entrada,
        /// onde os produtos escolhidos são as quantidades que entram no armazém ao fechar.
        /// </summary>
        internal static void POSEntrada()
        {
            if (_session != null) return;
            StockDetalhes detalhes = frmEntradaStockDetalhes.Run();
            if (detalhes == null) return;
            EntradaStockDetalhes = detalhes;
            fmain.panelRightSide.HideBackImage();
            _session = new PosSession(PosSession.Modes.IntoPos);
            _session.EntradaDocumento = (detalhes.Fornecedor == null ? "" : detalhes.Fornecedor.Nome + " / ") + detalhes.NumeroEncomenda;
            fmain.kiosk.Hide();
            // In restaurant mode the product pages are hidden until a session shows them.
            fmain.pageSelector.ShowProdutos();
            Active = true;
            RefreshUtilizador();
            RefreshPanels();
        }

        internal static bool POSEntradaTest()
        {
            return _session == null && Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.POSEntrada).Ok;
        }

        /// <summary>Anular documentos: permissão do operador.</summary>
        internal static bool ExtornarDocumentosTest()
        {
            return Securities.CheckSecurity(Securities.ComprasVendasCarregamentos.Documentos.AnularExtorno).Ok;
        }

        /// <summary>Sair do programa nos modos sem sessão: permissão de sair para o Windows.</summary>
        private bool SairTest()
        {
            return Securities.CheckSecurity(Securities.Sistema.Sair.Windows).Ok;
        }

        #endregion
    }
}
