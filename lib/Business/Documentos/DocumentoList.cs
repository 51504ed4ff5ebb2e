using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.Documentos
{
    /// <summary>A list of documents and the selections the POS asks for.</summary>
    public class DocumentoList : List<Documento>
    {
        /// <summary>
        /// Sales not cancelled: documents that bring money in, other than the account's own
        /// documents (top-ups, returned balances), which move an account without paying from it.
        /// </summary>
        private const string Vendas = "coalesce((select t.sinal from tipos_documento t where t.id = d.tipo_documento_id), 1) > 0 and not d.anulado " +
            "and not exists (select 1 from movimentos_conta m where m.documento_id = d.id and m.conta_id is distinct from d.conta_id " +
            "and not exists (select 1 from documento_pagamentos p where p.documento_id = d.id and p.conta_id = m.conta_id))";

        public DocumentoList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        internal static DocumentoList Select(Sige3Database db, string where, params object[] args)
        {
            DocumentoList l = new DocumentoList(db);
            foreach (DataRow r in db.Query("select d.* from documentos d where " + where + " order by d.data, d.id", args).Rows)
                l.Add(Documento.Fill(db, r));
            return l;
        }

        private static DocumentoList NaoExtornadas(DocumentoList l)
        {
            l.RemoveAll(d => d.ValorAEstornar <= 0);
            return l;
        }

        /// <summary>Cash sales (no account) of the terminal in the last days that still have something to refund.</summary>
        public static DocumentoList SelectVDByPostoNaoExtornadas(Sige3Database db, Posto posto, int dias)
        {
            return NaoExtornadas(Select(db, Vendas + " and d.conta_id is null and d.posto_id = @p0 and d.data >= @p1", posto.ID, Sige3AppBase.Now.Date.AddDays(-dias)));
        }

        /// <summary>Cash sales (no account) of the terminal on that day that still have something to refund; posto 0 = every terminal.</summary>
        public static DocumentoList SelectVDByPostoNaoExtornadas(Sige3Database db, Posto posto, DateTime dia)
        {
            return NaoExtornadas(Select(db, Vendas + " and d.conta_id is null and (@p0 = 0 or d.posto_id = @p0) and d.data >= @p1 and d.data < @p2", posto.ID, dia.Date, dia.Date.AddDays(1)));
        }

        /// <summary>Cash sales of every terminal in the last days that still have something to refund.</summary>
        public static DocumentoList SelectVDByNaoExtornadas(Sige3Database db, int dias)
        {
            return NaoExtornadas(Select(db, Vendas + " and d.conta_id is null and d.data >= @p0", Sige3AppBase.Now.Date.AddDays(-dias)));
        }

        /// <summary>The customer's sales from the account on that day that still have something to refund.</summary>
        public static DocumentoList SelectByUtilizadorNaoExtornadosConta(Sige3Database db, Utilizador utilizador, UtilizadorConta conta, DateTime dia)
        {
            return SelectByUtilizadorNaoExtornadosContaPosto(db, utilizador, conta, dia, null);
        }

        public static DocumentoList SelectByUtilizadorNaoExtornadosContaPosto(Sige3Database db, Utilizador utilizador, UtilizadorConta conta, DateTime dia, Posto posto)
        {
            return SelectByUtilizadorNaoExtornados(db, utilizador, conta, dia.Date, dia.Date.AddDays(1), posto);
        }

        /// <summary>The customer's sales (from the account, when given; of the terminal, when given) from desde to before ate that still have something to refund.</summary>
        internal static DocumentoList SelectByUtilizadorNaoExtornados(Sige3Database db, Utilizador utilizador, UtilizadorConta conta, DateTime desde, DateTime ate, Posto posto)
        {
            return NaoExtornadas(Select(db, Vendas + " and d.utilizador_id = @p0 and (@p1 = 0 or d.conta_id = @p1) and (@p2 = 0 or d.posto_id = @p2) and d.data >= @p3 and d.data < @p4",
                utilizador.ID, conta == null ? 0 : conta.ID, posto == null ? 0 : posto.ID, desde, ate));
        }

        /// <summary>Replaces the list with the documents of that kind (TiposDocumento) and number.</summary>
        public void SelectRowByTipoNumero(int tipo, int numero)
        {
            Clear();
            AddRange(Select(Database, "d.numero = @p0 and d.tipo_documento_id in (select t.id from tipos_documento t where t.tipo = @p1)", numero, tipo));
        }

        /// <summary>Documents holding a voucher line that has not been paid out (refunded) yet.</summary>
        public static DocumentoList SelectValesNaoExtornados(Sige3Database db)
        {
            return NaoExtornadas(Select(db, Vendas + " and exists (select 1 from documento_linhas l where l.documento_id = d.id and l.tipo = @p0)", (int)DocumentoLinhaTipos.Vale));
        }

        /// <summary>The last documents of the terminal, newest first.</summary>
        public static DocumentoList SelectByPostoTop(Sige3Database db, Posto posto, int top)
        {
            DocumentoList l = new DocumentoList(db);
            foreach (DataRow r in db.Query("select * from documentos where posto_id = @p0 order by data desc, id desc limit @p1", posto.ID, top).Rows)
                l.Add(Documento.Fill(db, r));
            return l;
        }

        /// <summary>Sets each document's till balance: the previous one plus the cash it moved.</summary>
        public void CalcularSaldosCaixa()
        {
            decimal saldo = 0;
            foreach (Documento d in this)
            {
                saldo += d.ValorCaixa;
                d.SaldoCaixa = saldo;
            }
        }

        /// <summary>The internal requisitions not cancelled that no later document answers yet (by its origin).</summary>
        public static DocumentoList SelectRequisicoesPorFechar(Sige3Database db)
        {
            return Select(db, "not d.anulado and d.tipo_documento_id in (select t.id from tipos_documento t where t.tipo = @p0) " +
                "and not exists (select 1 from documentos o where o.documento_origem_id = d.id and not o.anulado)", (int)TiposDocumento.RequisicaoInterna);
        }

        /// <summary>
        /// Documents that moved the till since its last closing, up to the date, and in date order
        /// with them a row (not a document) for each movement without a document (openings,
        /// withdrawals), the last closing's own left out.
        /// </summary>
        public static DocumentoList SelectSemFechoCaixaData(Sige3Database db, Plano caixa, DateTime ate)
        {
            DateTime desde = caixa.DataUltimoFecho;
            DocumentoList l = Select(db, "exists (select 1 from movimentos_plano m where m.documento_id = d.id and m.plano_id = @p0 and m.data > @p1) and d.data <= @p2",
                caixa.ID, desde, ate);
            foreach (DataRow r in db.Query("select m.data, m.valor, coalesce(m.descricao, '') descricao from movimentos_plano m where m.plano_id = @p0 and m.documento_id is null " +
                "and m.data > @p1 and m.data <= @p2 and m.fecho_caixa_id is distinct from @p3 order by m.data, m.id", caixa.ID, desde, ate, caixa.UltimoFechoID).Rows)
                l.Add(new Documento(db) { Data = (DateTime)r["data"], DescricaoAutomatica = false, Descricao = (string)r["descricao"], Total = (decimal)r["valor"] });
            List<Documento> ordenados = l.OrderBy(d => d.Data).ToList();
            l.Clear();
            l.AddRange(ordenados);
            return l;
        }
    }
}
