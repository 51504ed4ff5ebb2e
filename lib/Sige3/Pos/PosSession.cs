using System;
using System.Collections.Generic;
using QuabeLor.Business;
using QuabeLor.Business.Bonificacoes;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Hardware.Money;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Senhas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>The totals of an open sale.</summary>
    public class PosSessionTotal
    {
        public decimal Total { get; set; }
        public decimal TotalComIVa { get { return Total; } }
        public decimal Valor { get { return Total; } }
    }

    /// <summary>
    /// An open sale at the POS: the customer's account (or none), the lines, the points spent and
    /// the payment; Close writes it as a document (or its refund) and pays it.
    /// </summary>
    public partial class PosSession
    {
        /// <summary>Kinds of session; one value may be known by several names (aliases).</summary>
        public enum Modes
        {
            None,
            Consumo,
            Interactivo = Consumo,
            Simple = Consumo,
            Sell = Consumo,
            Recarregamento,
            Recarga = Recarregamento,
            Recargas = Recarregamento,
            Transferencia,
            Venda,
            ConstrucaoVendaSuspensa,
            Senha,
            RefeicaoPorSenha = Senha,
            EntregaIncremental,
            Sessao,
            /// <summary>A meal voucher's session (frmConsumoPeriodoData hands the meal on, as the Sessao case reads it).</summary>
            UtilizadorWithPin = Sessao,
            Toraca,
            Offline,
            Orcamento,
            Requisicao,
            OpenPlace,
            Anonimo,
            Carregamento,
            Devolucao,
            Gestor,
            IntoPos,
            Kiosk,
            KioskBar,
            Restaurante,
            Simplified,
            Terminal
        }

        /// <summary>
        /// How a session ends: a sale written, a return written, or nothing (aliases). The sale's
        /// closes differ on the terminal: a confirmed sale (Ok, paid from the account or the
        /// payment chosen) closes as one with its lines ordered, a cash sale (OkVD, Facturar) as
        /// Normal, whose cash the CashDro takes; a direct sale paid by its top-up has its own.
        /// </summary>
        public enum CloseSessionMode
        {
            Normal,
            OkVD = Normal,
            WithLineOrdered,
            Ok = WithLineOrdered,
            Devolucao,
            Cancelar,
            Voltar = Cancelar,
            Swaped = Cancelar,
            OkCarregamentoVD
        }

        /// <summary>How the customer pays a direct sale.</summary>
        public enum EnumTipoPagamento
        {
            CANCEL,
            CASH,
            DOCUMENT,
            MBWay,
            MBWayPP,
            MBWayPagamento
        }

        private readonly List<BonificacaoDesconto> _bonificados = new List<BonificacaoDesconto>();
        private Documento _docCorrigir;

        public PosSession(Modes mode)
        {
            Mode = mode;
            Lines = new List<PosSessionProdutc>();
        }

        public PosSession(Modes mode, UtilizadorConta conta) : this(mode)
        {
            Conta = conta;
        }

        public Modes Mode { get; private set; }
        public UtilizadorConta Conta { get; private set; }
        public List<PosSessionProdutc> Lines { get; private set; }
        public DocumentoPagamento DocumentoPagamento { get; set; }
        /// <summary>The requisition a quote (mode Orcamento) is priced from, or null.</summary>
        public Documento DocumentoRequisicao { get; set; }
        public MoneySession MoneySession { get; set; }
        public EnumTipoPagamento TipoPagamento { get; set; }
        public string Obs { get; set; }
        /// <summary>The notes of the refund written when a corrected sale closes.</summary>
        public string ObsEstorno { get; set; }
        /// <summary>The activity code (CAE) of the product pages the sale is made from.</summary>
        public string CAE { get; set; }
        /// <summary>The card terminal's or MB WAY transaction that pays the sale.</summary>
        public string TrsactionID { get; set; }
        /// <summary>Money already handed over (kiosk top-up) that pays the sale first.</summary>
        public decimal TotalCarregamentoPendente { get; set; }
        /// <summary>Set when the sale's money goes through the card terminal's account.</summary>
        public bool IsTPA { get; set; }
        public bool ForceNewStart { get; set; }
        public bool ForceChangeEntidade { get; set; }
        /// <summary>An expense ticket: closed with notes and no payment step.</summary>
        public bool TalaoDespesa { get; set; }
        public bool DocumentoInterno { get; set; }
        public bool ForcaFactura { get; set; }
        public bool RequerAutorizacao { get; set; }
        /// <summary>Who authorised the purchase of a customer who needs authorisation.</summary>
        public Utilizador UtilizadorAutoriza { get; set; }

        public Utilizador Utilizador
        {
            get { return Conta == null ? null : Conta.Utilizador; }
        }

        /// <summary>The date documents of this session are written with: the database's clock.</summary>
        public DateTime GetPOSDate()
        {
            return Sige3AppBase.Now;
        }

        /// <summary>Makes another account of the customer pay the sale.</summary>
        public void setSessionConta(UtilizadorConta conta)
        {
            Conta = conta;
        }

        public PosSessionProdutc AddProduct(Produto produto, object parentProduct)
        {
            PosSessionProdutc l = Lines.Find(x => x.Produto.ID == produto.ID && x.ParentProduct == parentProduct);
            if (l != null)
                l.IncQuant();
            else
            {
                l = new PosSessionProdutc(produto, parentProduct);
                // The customer's price: their class price, then the product's discount.
                l.PrecoUnitario = produto.GetPrecoProduto(Conta, Conta == null ? null : Conta.Utilizador, UtilizadorClasse == null ? 0 : UtilizadorClasse.ID).Valor;
                Lines.Add(l);
            }
            return l;
        }

        public bool ProdutoExists(Produto produto)
        {
            return Lines.Exists(l => l.Produto.ID == produto.ID);
        }

        /// <summary>Forgets the sale being corrected.</summary>
        public void ClearExtorno()
        {
            _docCorrigir = null;
            ObsEstorno = null;
        }

        /// <summary>
        /// Loads the lines of a sale to correct it (as the caller left them, without what was
        /// refunded already): closing the session then refunds that sale and writes the new one.
        /// Without semUtilizador the sale's account pays the new one.
        /// </summary>
        public void AddLinesDoc(Documento doc, bool semUtilizador)
        {
            _docCorrigir = doc;
            if (!semUtilizador && Conta == null && doc.refConta != 0) Conta = doc.Conta;
            foreach (DocumentoLinha l in doc.Linhas)
            {
                if (l.Tipo != DocumentoLinhaTipos.Normal || l.Produto == null) continue;
                PosSessionProdutc n = new PosSessionProdutc(l.Produto, null) { PrecoUnitario = l.PrecoUnitario };
                n.SetQuant(l.Quant);
                Lines.Add(n);
            }
        }

        /// <summary>Takes one unit of the product off the sale (the last line holding it).</summary>
        public void RemoveProduct(Produto produto)
        {
            PosSessionProdutc l = Lines.FindLast(x => x.Produto.ID == produto.ID);
            if (l != null && !l.DecQuant()) Lines.Remove(l);
        }

        /// <summary>What the customer pays: the lines less the discounts bought with points.</summary>
        public decimal GetTotal()
        {
            decimal t = 0;
            foreach (PosSessionProdutc l in Lines) t += l.Total;
            return Math.Max(0, t - GetValorDesconto());
        }

        public PosSessionTotal Total
        {
            get { return new PosSessionTotal { Total = GetTotal() }; }
        }

        public string TotalAsStr { get { return GetTotal().ToString("N2"); } }
        public string Total1AsStr { get { return TotalAsStr; } }
        public string Total2AsStr { get { return 0m.ToString("N2"); } }

        /// <summary>True when part of the sale is paid from a second account (never: lines are not split).</summary>
        public bool NeedTotal2()
        {
            return false;
        }

        /// <summary>Can the account pay this sale? An account of kind Eventual is never checked.</summary>
        public AnaliseSaldoResult AnaliseSaldo(UtilizadorConta conta)
        {
            if (conta == null || conta.Tipo == ContaTipos.Eventual) return AnaliseSaldoResult.Ok();
            decimal total = GetTotal();
            if (total == 0 || MioApplication.SIGE.POS.Params.VendeComSaldoNegativo || conta.SaldoInv >= total)
                return AnaliseSaldoResult.Ok();
            return AnaliseSaldoResult.Insuficiente();
        }

        public bool TemSaldoSuficiente()
        {
            return AnaliseSaldo(Conta).IsOk();
        }

        /// <summary>Can the customer's Normal account pay the sale?</summary>
        public bool ContaNormalSaldoOK()
        {
            if (Conta == null) return true;
            object id = Conta.Database.Scalar("select id from contas where utilizador_id = @p0 and tipo = 'Normal' and activa order by id limit 1", Conta.refUtilizador);
            return id is int && AnaliseSaldo(UtilizadorConta.GetByID((int)id)).IsOk();
        }

        /// <summary>Can the account chosen for the session pay the sale?</summary>
        public bool ContaSubSaldoOK()
        {
            return TemSaldoSuficiente();
        }

        /// <summary>Applies discounts bought with points, while the customer's points reach.</summary>
        public void AddBonificado(BonificacaoDescontoList lista)
        {
            int saldo = Utilizador == null ? 0 : BonificacaoDescontoList.GetSaldoPontos(Conta.Database, Utilizador.ID);
            foreach (BonificacaoDesconto b in lista)
                if (GetPontosDesconto() + b.Pontos <= saldo && GetValorDesconto() + b.Desconto <= GetTotal() + GetValorDesconto())
                    _bonificados.Add(b);
        }

        /// <summary>Takes off the last discount applied, or all of them.</summary>
        public void ClearBonificado(bool todos)
        {
            if (todos) _bonificados.Clear();
            else if (_bonificados.Count > 0) _bonificados.RemoveAt(_bonificados.Count - 1);
        }

        public int GetPontosDesconto()
        {
            int p = 0;
            foreach (BonificacaoDesconto b in _bonificados) p += b.Pontos;
            return p;
        }

        public decimal GetValorDesconto()
        {
            decimal v = 0;
            foreach (BonificacaoDesconto b in _bonificados) v += b.Desconto;
            return v;
        }

        /// <summary>The points spent in this sale on the discount given.</summary>
        public int GetPontosBonificado(int bonificacaoId)
        {
            int p = 0;
            foreach (BonificacaoDesconto b in _bonificados) if (b.ID == bonificacaoId) p += b.Pontos;
            return p;
        }

        /// <summary>
        /// Ends the session. A cancel writes nothing; a sale is written in the POS series (the
        /// invoice series, with the customer's name and NIF, when an invoice was asked) and paid
        /// from the account or by the payment chosen (cash when none; a senha's sale without one by
        /// the senha, which is consumed), with who authorised it, a takeaway sale also as an order of
        /// its takeaway terminal for the time asked; a return writes a refund in the refund series;
        /// an incremental delivery without a payment only delivers. The pending top-up of a kiosk
        /// (terminarCarregamento) is left to its own form.
        /// </summary>
        public PosSessionResult Close(CloseSessionMode mode, bool terminarCarregamento)
        {
            if (Mode == Modes.IntoPos) return CloseEntrada(mode);
            if (mode == CloseSessionMode.Cancelar || Lines.Count == 0)
                return new PosSessionResult(PosSessionResult.Results.Ok);
            if (EntregaIncremental != null && DocumentoPagamento == null) return CloseEntrega();
            bool devolucao = mode == CloseSessionMode.Devolucao || Mode == Modes.Devolucao;
            DateTime agora = Sige3AppBase.Now;
            TipoDocumentoSerie serie = MioApplication.SIGE.Params.Serie.GetSerie(agora, devolucao ? TipoConfiguracaoSerie.POSExtorno : ForcaFactura ? TipoConfiguracaoSerie.POSFactura : TipoConfiguracaoSerie.POSAutoFT);
            if (serie == null)
                return new PosSessionResult(PosSessionResult.Results.SerieDocumentoNaoConfigurada);
            if (!devolucao && _docCorrigir == null)
            {
                AnaliseSaldoResult a = AnaliseSaldo(DocumentoPagamento == null ? Conta : null);
                if (!a.IsOk())
                    return new PosSessionResult(PosSessionResult.Results.Insuficiente) { AnaliseSaldoResult = a };
            }
            if (DocumentoPagamento == null && Conta == null && TotalCarregamentoPendente >= GetTotal() && GetTotal() > 0)
            {
                DocumentoPagamento = new DocumentoPagamento(Sige3AppBase.Database) { Modo = ModoPagamento.GetByTipo(Sige3AppBase.Database, ModoPagamentoTipos.Numerario), ValorEntregue = GetTotal() };
                TotalCarregamentoPendente -= GetTotal();
            }
            Documento doc = new Documento(Sige3AppBase.Database);
            doc.FillUtilizador(serie, agora, DocumentoPagamento == null ? Conta : null);
            if (Conta != null) doc.refUtilizador = Conta.refUtilizador;
            if (t != null) doc.FillTerceiro(serie, agora, t);
            doc.Obs = Obs;
            foreach (PosSessionProdutc l in Lines)
            {
                // A menu's line keeps the menu of the agenda it was chosen from (frmMain.ProductSelected).
                DocumentoLinha dl = doc.Linhas.AddNormal(l.Produto, l.Quant, l.PrecoUnitario);
                dl.MenuAgenda = l.ParentProduct as QuabeLor.Business.Menus.MenuAgenda;
                if (dl.MenuAgenda != null) dl.refPeriodo = dl.MenuAgenda.refPeriodo;
            }
            foreach (BonificacaoDesconto b in _bonificados)
                doc.Linhas.AddValor(b.Designacao, -b.Desconto);
            decimal total = doc.Totais.TotalComIva;
            DocumentoPagamento pag = DocumentoPagamento;
            if (pag == null && Conta == null && Senha == null)
                pag = new DocumentoPagamento(doc.Database) { Modo = ModoPagamento.GetByTipo(doc.Database, ModoPagamentoTipos.Numerario), ValorEntregue = total };
            if (pag != null)
            {
                if (pag.ValorEntregue == 0) pag.ValorEntregue = total;
                if (pag.ValorEntregue < total)
                    return new PosSessionResult(PosSessionResult.Results.Insuficiente) { AnaliseSaldoResult = AnaliseSaldoResult.Insuficiente() };
                pag.Troco = pag.ValorEntregue - total;
                doc.Pagamentos.Add(pag);
            }
            Sige3AppBase.Database.StartTransactionIfStartedByMe(true);
            InsertAndIntegrateResult r;
            Documento estorno = null;
            try
            {
                if (_docCorrigir != null)
                {
                    _docCorrigir.ObservacoesExtornoTemp = ObsEstorno;
                    ExtornoResult er = _docCorrigir.Extornar(true, out estorno, agora, true, null, true);
                    if (!er.IsOk())
                    {
                        Sige3AppBase.Database.RollbackIfStartedByMe(true);
                        return new PosSessionResult(PosSessionResult.Results.ErroGerarDocumento) { ErrorMsg = er.ErrorMsg };
                    }
                }
                r = doc.InsertAndIntegrate(true, devolucao ? null : (Func<UtilizadorConta, AnaliseSaldoResult>)AnaliseSaldo);
                if (!r.IsOk())
                {
                    Sige3AppBase.Database.RollbackIfStartedByMe(true);
                    if (r.AnaliseSaldo != null)
                        return new PosSessionResult(PosSessionResult.Results.Insuficiente) { AnaliseSaldoResult = r.AnaliseSaldo, ErrorMsg = r.ErrorMsg };
                    return new PosSessionResult(PosSessionResult.Results.ErroGerarDocumento) { IntegracaoResult = r, ErrorMsg = r.ErrorMsg };
                }
                foreach (PosSessionProdutc l in Lines)
                    if (l.AoVender != null) l.AoVender();
                if (Senha != null && pag == null)
                {
                    Senha.Estado = SenhaEstados.Consumida;
                    if (!Senha.Update()) throw new Exception(Senha.ErrorMsg());
                }
                foreach (BonificacaoDesconto b in _bonificados)
                    doc.Database.Execute("insert into movimentos_pontos (utilizador_id, data, pontos, bonificacao_id, documento_id) values (@p0, @p1, @p2, @p3, @p4)",
                        doc.refUtilizador, agora, -b.Pontos, b.ID, doc.ID);
                if (MoneySession != null)
                    doc.Database.Execute("update money_sessions set documento_id = @p0 where id = @p1", doc.ID, MoneySession.ID);
                if (VendaSuspensa != null)
                    GuardarMesa(_restoMesa);
                if (UtilizadorAutoriza != null)
                    doc.Database.Execute("update documentos set autorizado_por_id = @p0 where id = @p1", UtilizadorAutoriza.ID, doc.ID);
                if (IsTakeaway && TakeawayPostos != null)
                    doc.Database.Execute("insert into takeaway_encomendas (takeaway_posto_id, utilizador_id, nome, observacoes, data_entrega) values (@p0, @p1, @p2, @p3, @p4)",
                        TakeawayPostos.ID, Utilizador == null ? null : (object)Utilizador.ID, Utilizador == null ? null : Utilizador.Nome, Obs, HoraEncomenda ?? agora);
                Sige3AppBase.Database.CommitIfStartedByMe(true);
            }
            catch (Exception ex)
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(true);
                return new PosSessionResult(PosSessionResult.Results.ErroGerarDocumento) { ErrorMsg = ex.Message };
            }
            PosSessionResult res = new PosSessionResult(PosSessionResult.Results.Ok) { IntegracaoResult = r };
            if (devolucao) res.DocExtorno = doc;
            else
            {
                res.Doc = doc;
                res.DocExtorno = estorno;
            }
            return res;
        }
    }
}
