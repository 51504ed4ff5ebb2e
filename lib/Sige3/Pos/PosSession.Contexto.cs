using QuabeLor.Business;
using QuabeLor.Business.CAES;
using QuabeLor.Business.CentroCustos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.EntregaIncrementalDetalhes;
using QuabeLor.Business.EntregaIncrementals;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Senhas;
using QuabeLor.Business.Stocks;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.VendasSuspensas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>
    /// O que o ecrã principal junta à sessão: o contexto da venda (classe, centro de custo,
    /// senha, entrega, mesa, takeaway, caução, cliente) e as regras de que páginas ainda
    /// aceitam produtos.
    /// </summary>
    public partial class PosSession
    {
        /// <summary>
        /// Sessão de uma mesa (venda suspensa) do restaurante, na conta de quem a abriu, com as
        /// linhas que a mesa já tem.
        /// </summary>
        public PosSession(Modes mode, VendaSuspensa venda) : this(mode)
        {
            VendaSuspensa = venda;
            if (venda != null && venda.Utilizador != null) Conta = venda.Utilizador.Conta;
            if (venda == null || venda.ID == 0) return;
            foreach (DataRow r in venda.Database.Query("select produto_id, quantidade, preco from vendas_suspensas_linhas where venda_suspensa_id = @p0 order by id", venda.ID).Rows)
            {
                PosSessionProdutc l = new PosSessionProdutc(Produto.GetByID(venda.Database, (int)r["produto_id"]), null) { PrecoUnitario = (decimal)r["preco"] };
                l.SetQuant((double)(decimal)r["quantidade"]);
                Lines.Add(l);
            }
        }

        /// <summary>As linhas da mesa que ficam por facturar quando só parte da conta é facturada.</summary>
        private readonly List<PosSessionProdutc> _restoMesa = new List<PosSessionProdutc>();

        /// <summary>Guarda na mesa as linhas da sessão, para a venda ser retomada depois.</summary>
        public void Suspender()
        {
            GuardarMesa(Lines);
        }

        /// <summary>
        /// Factura só as linhas escolhidas (factura dividida): passam a ser as da sessão e o resto
        /// fica na mesa quando a venda se grava.
        /// </summary>
        public void FacturarParte(List<PosSessionProdutc> linhas)
        {
            Dictionary<int, double> escolhidas = linhas.GroupBy(l => l.Produto.ID).ToDictionary(g => g.Key, g => g.Sum(l => l.Quant));
            foreach (PosSessionProdutc l in Lines)
            {
                double q;
                escolhidas.TryGetValue(l.Produto.ID, out q);
                double sai = Math.Min(q, l.Quant);
                escolhidas[l.Produto.ID] = q - sai;
                if (l.Quant - sai <= 0) continue;
                PosSessionProdutc resto = l.Clone();
                resto.SetQuant(l.Quant - sai);
                _restoMesa.Add(resto);
            }
            Lines.Clear();
            Lines.AddRange(linhas);
        }

        /// <summary>A consulta de mesa: as linhas da mesa num documento que não se grava, para imprimir.</summary>
        public Documento GetConsulta()
        {
            Documento doc = new Documento(Sige3AppBase.Database) { DescricaoAutomatica = false, Descricao = "Consulta de mesa " + VendaSuspensa.NumeroMesa };
            doc.FillUtilizador(null, Sige3AppBase.Now, VendaSuspensa.Utilizador);
            foreach (PosSessionProdutc l in Lines)
                doc.Linhas.AddNormal(l.Produto, l.Quant, l.PrecoUnitario);
            return doc;
        }

        /// <summary>Grava a venda da mesa com estas linhas; sem linhas a venda fecha e a mesa fica livre.</summary>
        private void GuardarMesa(List<PosSessionProdutc> linhas)
        {
            Sige3Database db = VendaSuspensa.Database;
            VendaSuspensa.Estado = linhas.Count == 0 ? VendaSuspensaEstados.Fechada : VendaSuspensaEstados.Suspensa;
            VendaSuspensa.Total = linhas.Sum(l => l.Total);
            if (VendaSuspensa.ID == 0 && linhas.Count == 0) return;
            VendaSuspensa.Gravar();
            db.Execute("delete from vendas_suspensas_linhas where venda_suspensa_id = @p0", VendaSuspensa.ID);
            foreach (PosSessionProdutc l in linhas)
                db.Execute("insert into vendas_suspensas_linhas (venda_suspensa_id, produto_id, quantidade, preco) values (@p0, @p1, @p2, @p3)",
                    VendaSuspensa.ID, l.Produto.ID, (decimal)l.Quant, l.PrecoUnitario);
        }

        public CentroCusto CentroCusto { get; set; }
        /// <summary>A senha que paga a sessão (modo Senha).</summary>
        public Senha Senha { get; set; }
        /// <summary>A entrega incremental de onde saem os produtos (modo EntregaIncremental).</summary>
        public EntregaIncremental EntregaIncremental { get; set; }
        public VendaSuspensa VendaSuspensa { get; set; }
        /// <summary>True quando a sessão é a de uma mesa do restaurante.</summary>
        public bool Restaurante { get; private set; }
        public bool IsTakeaway { get; set; }
        public TakeawayPostos TakeawayPostos { get; set; }
        public Periodo TakeawayPeriodo { get; set; }
        /// <summary>Hora a que o cliente levanta a encomenda takeaway.</summary>
        public DateTime? HoraEncomenda { get; set; }
        public Caucao Caucao { get; set; }
        /// <summary>O cliente (terceiro) indicado na venda directa.</summary>
        public Terceiro t { get; set; }

        /// <summary>Fornecedor e número da encomenda de uma entrada de stock (modo IntoPos).</summary>
        public string EntradaDocumento { get; set; }

        /// <summary>
        /// Fecha uma entrada de stock: cada linha entra no armazém do posto, com o movimento
        /// "Entrada" e o documento do fornecedor; cancelar não mexe no stock.
        /// </summary>
        private PosSessionResult CloseEntrada(CloseSessionMode mode)
        {
            if (mode == CloseSessionMode.Cancelar || Lines.Count == 0)
                return new PosSessionResult(PosSessionResult.Results.Ok);
            Sige3Database db = Sige3AppBase.Database;
            int armazem = Sige3AppBase.Info.Computer.refArmazem;
            db.StartTransactionIfStartedByMe(true);
            try
            {
                foreach (PosSessionProdutc l in Lines)
                    StockArmazem.Movimentar(db, l.Produto.ID, armazem, (decimal)l.Quant, "Entrada", EntradaDocumento);
                db.CommitIfStartedByMe(true);
            }
            catch (Exception ex)
            {
                db.RollbackIfStartedByMe(true);
                return new PosSessionResult(PosSessionResult.Results.ErroGerarDocumento) { ErrorMsg = ex.Message };
            }
            return new PosSessionResult(PosSessionResult.Results.Ok);
        }

        /// <summary>
        /// Fecha a sessão de uma entrega incremental: o que a entrega já pagou sai dela, linha a
        /// linha, sem documento nem pagamento; nada sai quando falta saldo a alguma linha.
        /// </summary>
        private PosSessionResult CloseEntrega()
        {
            Sige3Database db = Sige3AppBase.Database;
            EntregaIncrementalDetalheList detalhes = EntregaIncremental.GetProdutosComSaldo();
            db.StartTransactionIfStartedByMe(true);
            foreach (PosSessionProdutc l in Lines)
            {
                decimal falta = (decimal)l.Quant;
                foreach (EntregaIncrementalDetalhe d in detalhes.FindAll(x => x.refProduto == l.Produto.ID))
                {
                    decimal q = Math.Min(falta, d.QuantidadeDisponivel);
                    if (q > 0 && d.Intregar(q)) falta -= q;
                }
                if (falta > 0)
                {
                    db.RollbackIfStartedByMe(true);
                    return new PosSessionResult(PosSessionResult.Results.ErroGerarDocumento) { ErrorMsg = "Quantidade superior à que falta entregar: " + l.Produto.Descricao };
                }
            }
            db.CommitIfStartedByMe(true);
            return new PosSessionResult(PosSessionResult.Results.Ok);
        }

        /// <summary>Marca a sessão como a da mesa e põe a mesa nas observações.</summary>
        public void SetSesaoRestaurante()
        {
            Restaurante = true;
            if (VendaSuspensa != null) Obs = "Mesa " + VendaSuspensa.NumeroMesa;
        }

        private bool Tem(Predicate<PosSessionProdutc> teste)
        {
            return Lines.Exists(teste);
        }

        private static bool IsRefeicao(PosSessionProdutc l)
        {
            return l.Tipo == IPosSessionLineTipos.Refeicao || (l.Produto != null && (l.Produto.Tipo == ProdutoTipos.Refeicao || l.Produto.Tipo == ProdutoTipos.Menu));
        }

        private static bool IsPasse(PosSessionProdutc l)
        {
            return l.Produto != null && l.Produto.Tipo == ProdutoTipos.Passe;
        }

        private static bool IsParque(PosSessionProdutc l)
        {
            return l.Produto != null && (l.Produto.Tipo == ProdutoTipos.ParquePrePago || l.Produto.Tipo == ProdutoTipos.ParquePosPago);
        }

        /// <summary>Com venda de refeições exclusiva, refeições só num carrinho só de refeições.</summary>
        public bool PodeAdicionarRefeicao()
        {
            if (MioApplication.SIGE.POS.Params.POSVendaRefeicoesExclusivo) return !Tem(l => !IsRefeicao(l));
            return !(MioApplication.SIGE.POS.Params.POSVendaPassesExclusivo && Tem(IsPasse));
        }

        /// <summary>Com passes exclusivos, passes só num carrinho só de passes.</summary>
        public bool PodeAdicionarPasses()
        {
            if (MioApplication.SIGE.POS.Params.POSVendaPassesExclusivo) return !Tem(l => !IsPasse(l));
            return !(MioApplication.SIGE.POS.Params.POSVendaRefeicoesExclusivo && Tem(IsRefeicao));
        }

        /// <summary>Um só pagamento de parque por venda, e nunca com vendas exclusivas a decorrer.</summary>
        public bool PodeAdicionarParque()
        {
            if (Tem(IsParque)) return false;
            return !(MioApplication.SIGE.POS.Params.POSVendaRefeicoesExclusivo && Tem(IsRefeicao)) && !(MioApplication.SIGE.POS.Params.POSVendaPassesExclusivo && Tem(IsPasse));
        }

        /// <summary>Produtos normais: não num carrinho de refeições ou passes exclusivos.</summary>
        public bool PodeAdicionarProduto()
        {
            return !(MioApplication.SIGE.POS.Params.POSVendaRefeicoesExclusivo && Tem(IsRefeicao)) && !(MioApplication.SIGE.POS.Params.POSVendaPassesExclusivo && Tem(IsPasse));
        }
    }
}
