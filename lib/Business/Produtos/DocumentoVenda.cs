using System;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business.Produtos
{
    /// <summary>
    /// Documents of the sales made outside the open session (meal bookings, orders, deposits),
    /// written through the sales engine (Documento.InsertAndIntegrate / Extornar) and paid from
    /// the user's account. Errors are thrown, so the caller's transaction rolls back.
    /// </summary>
    internal static class DocumentoVenda
    {
        /// <summary>A new document of the user in the series configured for the job, paid from the user's first active account.</summary>
        internal static Documento Novo(Sige3Database db, TipoConfiguracaoSerie tipo, int utilizador)
        {
            DateTime agora = Sige3AppBase.Now;
            TipoDocumentoSerie serie = MioApplication.SIGE.Params.Serie.GetSerie(agora, tipo);
            if (serie == null)
                throw new InvalidOperationException("Série de documentos não configurada (" + tipo + ")");
            object conta = db.Scalar("select id from contas where utilizador_id = @p0 and activa order by id limit 1", utilizador);
            Documento d = new Documento(db);
            if (conta != null)
                d.FillUtilizador(serie, agora, UtilizadorConta.GetByID(Convert.ToInt32(conta)));
            else
                d.FillUtilizador(serie, agora, Utilizador.GetByID(db, utilizador));
            return d;
        }

        /// <summary>Adds a product line with its own description at the price given (with VAT).</summary>
        internal static DocumentoLinha Linha(Documento d, Produto produto, string descricao, decimal quant, decimal preco)
        {
            DocumentoLinha l = d.Linhas.AddNormal(produto, (double)quant, preco);
            l.Descricao = descricao;
            return l;
        }

        /// <summary>
        /// Writes the document. With verificaSaldo the sales engine refuses it when the account
        /// has not enough balance; without, the caller has checked (or the rules are off).
        /// </summary>
        internal static Documento Gravar(Documento d, bool verificaSaldo)
        {
            if (d.refConta == 0 && d.Totais.TotalComIva != 0)
                throw new InvalidOperationException("O utilizador não tem conta");
            InsertAndIntegrateResult r = d.InsertAndIntegrate(true, verificaSaldo ? null : (Func<UtilizadorConta, AnaliseSaldoResult>)(c => AnaliseSaldoResult.Ok()));
            if (!r.IsOk())
                throw new InvalidOperationException(r.AnaliseSaldo != null && !r.AnaliseSaldo.IsOk() ? "Saldo insuficiente" : r.GetErrorMessage());
            return d;
        }

        /// <summary>
        /// Refunds quant units of the product from the document (a line not yet refunded), back the
        /// way it was paid. The sales engine writes it in the refund series.
        /// </summary>
        internal static Documento Estornar(Sige3Database db, int documento, int produto, decimal quant, string obs)
        {
            Documento o = Documento.GetByID(db, documento);
            if (o == null) throw new InvalidOperationException("Documento não encontrado");
            DocumentoLinhaList resto = new DocumentoLinhaList(db);
            resto.AddRange(o.Linhas);
            resto.FilterEstornados(o.LinhasExtornadas);
            DocumentoLinha l = resto.Find(x => x.refProduto == produto && x.Quant >= (double)quant);
            if (l == null) throw new InvalidOperationException("Nada a estornar em " + o.Descricao);
            DocumentoLinha n = l.Clone();
            n.Quant = (double)quant;
            o.Linhas.Clear();
            o.Linhas.Add(n);
            o.ObservacoesExtornoTemp = obs;
            Documento e;
            ExtornoResult r = o.Extornar(true, out e, false);
            if (!r.IsOk()) throw new InvalidOperationException(r.ErrorMsg);
            return e;
        }
    }
}
