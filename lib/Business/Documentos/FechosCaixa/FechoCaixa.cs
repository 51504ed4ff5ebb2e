/*
 * Records till operations and works out what each one moves. Each public Execute method checks the
 * till's state and hands a target balance to Registar. Registar stores the record with
 * SaldoAnterior taken from the till's current balance and Valor as the difference, together with
 * the counted cash and a till movement of -Valor tied to the record, inside a transaction when the
 * caller asks for one. Failures come back as a FechoCaixaResult instead of an exception.
 * Documentos and ContaCorrente rebuild, for a stored record, what moved the till since the
 * previous closing. The list classes load closings and total what they took out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Planos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos.FechosCaixa
{
    /// <summary>
    /// A till record (table fechos_caixa): an opening, a withdrawal, a balance query with the
    /// counted cash, or a closing. Money taken out is a movement of the till.
    /// </summary>
    public class FechoCaixa : BusinessBase
    {
        public enum Tipos
        {
            Abertura = 0,
            Levantamento = 1,
            Consulta = 2,
            Fecho = 3
        }

        public FechoCaixa(Sige3Database db) : base(db)
        {
            // Created empty so that Registar can copy the counted cash into it and Fill can load
            // it.
            Numerario = new FechoCaixaNumerarioList(db);
        }

        public int ID { get; set; }
        public Tipos Tipo { get; set; }
        public int refPlano { get; set; }
        public DateTime Data { get; set; }
        public int refOperador { get; set; }
        public int refPosto { get; set; }
        /// <summary>The cash in the till before this record.</summary>
        public decimal SaldoAnterior { get; set; }
        /// <summary>The cash taken out of the till.</summary>
        public decimal Valor { get; set; }
        /// <summary>The cash left in the till.</summary>
        public decimal SaldoFinal { get; set; }
        /// <summary>The cash counted by the operator, when counted.</summary>
        public decimal? Contado { get; set; }
        public string Safebag { get; set; }
        public FechoCaixaNumerarioList Numerario { get; private set; }

        public string DataAsStr
        {
            get { return Data.ToString("dd/MM/yyyy HH:mm"); }
        }

        public string OperadorNome
        {
            // Queried on every read; refOperador 0 or an operator with no row in utilizadores
            // gives an empty string.
            get { return refOperador == 0 ? "" : Convert.ToString(Database.Scalar("select nome from utilizadores where id = @p0", refOperador)); }
        }

        public Posto Posto
        {
            get
            {
                // Resolved by name: the posto's name is read by refPosto and then looked up
                // through Posto.GetByNome, with null when no row exists.
                object nome = Database.Scalar("select nome from postos where id = @p0", refPosto);
                return nome == null ? null : Posto.GetByNome(Database, (string)nome);
            }
        }

        public Plano Plano
        {
            get { return Plano.GetByID(Database, refPlano); }
        }

        /// <summary>The documents that moved the till between the previous closing and this record.</summary>
        public DocumentoList Documentos
        {
            get
            {
                // The window starts at the newest closing of the same till with a lower ID, or at
                // the start of 2000 when there is none. It runs up to this record's own date, that
                // date included.
                object desde = Database.Scalar("select max(data) from fechos_caixa where plano_id = @p0 and tipo = 3 and id < @p1", refPlano, ID);
                return DocumentoList.Select(Database, "exists (select 1 from movimentos_plano m where m.documento_id = d.id and m.plano_id = @p0 and m.data > @p1 and m.data <= @p2)",
                    refPlano, desde is DateTime ? desde : new DateTime(2000, 1, 1), Data);
            }
        }

        /// <summary>
        /// The till's statement for this record: its movements (documents, openings, withdrawals)
        /// since the previous closing, this record's own included, with the running balance.
        /// </summary>
        public PlanoCCList ContaCorrente
        {
            get
            {
                // The previous closing is the one with the highest ID below this record's, not the
                // one with the latest date.
                DataRow prev = Database.QueryRow("select id, data from fechos_caixa where plano_id = @p0 and tipo = 3 and id < @p1 order by id desc limit 1", refPlano, ID);
                PlanoCCList l = new PlanoCCList();
                // A movement counts when it was made by this record itself, or when it lies after
                // the previous closing's date, up to this record's date, and is not the previous
                // closing's own. With no previous closing, ID 0 and the start of 2000 open the
                // window.
                foreach (DataRow r in Database.Query(
                    "select m.data, m.valor, coalesce(m.descricao, '') descricao, m.documento_id from movimentos_plano m where m.plano_id = @p0 and " +
                    "(m.fecho_caixa_id = @p1 or (m.fecho_caixa_id is distinct from @p2 and m.data > @p3 and m.data <= @p4)) order by m.data, m.id",
                    refPlano, ID, prev == null ? 0 : prev["id"], prev == null ? new DateTime(2000, 1, 1) : prev["data"], Data).Rows)
                {
                    // Each movement with a document loads that document with its own query, so a
                    // long period costs one read per document movement.
                    Documento d = r["documento_id"] is int ? Documento.GetByID(Database, (int)r["documento_id"]) : null;
                    l.Add(new PlanoCC { Data = (DateTime)r["data"], Descricao = (string)r["descricao"], Valor = (decimal)r["valor"], ValorUser = (decimal)r["valor"], Documento = d });
                }
                l.CalcularSaldos();
                return l;
            }
        }

        /// <summary>Opens the till, taking out valorLevantado (the till then holds Saldo - valorLevantado).</summary>
        public static FechoCaixaResult ExecutaAbertura(bool transStart, Plano caixa, DateTime data, Operador operador, decimal valorLevantado)
        {
            // The till must exist and not be open yet. The target balance is the current one less
            // valorLevantado, so Registar records exactly valorLevantado as taken out: balance 300
            // and valorLevantado 200 give SaldoFinal 100, Valor 200 and a movement of -200.
            if (caixa == null) return new FechoCaixaResult(FechoCaixaResult.Results.SemCaixa);
            if (caixa.IsInCaixaAberta()) return new FechoCaixaResult(FechoCaixaResult.Results.CaixaAberta);
            return Registar(transStart, Tipos.Abertura, caixa, data, operador, caixa.Saldo - valorLevantado, null, null);
        }

        /// <summary>Withdraws from the open till everything above the float it was opened with.</summary>
        public static FechoCaixaResult ExecutaLevantamento(Plano caixa, DateTime data, Operador operador)
        {
            if (caixa == null) return new FechoCaixaResult(FechoCaixaResult.Results.SemCaixa);
            if (!caixa.IsInCaixaAberta()) return new FechoCaixaResult(FechoCaixaResult.Results.CaixaFechada);
            // The float is the final balance of the till's latest opening. With no opening the
            // scalar is null and Convert.ToDecimal gives 0. A float of 100 and a balance of 450
            // leave 100 and take out 350; a balance at or below the float is refused.
            decimal fundo = Convert.ToDecimal(caixa.Database.Scalar("select saldo_final from fechos_caixa where plano_id = @p0 and tipo = 0 order by data desc, id desc limit 1", caixa.ID));
            if (caixa.Saldo <= fundo) return new FechoCaixaResult(FechoCaixaResult.Results.UnavailableValue);
            // Passes true for transStart, where Abertura and Executa leave the choice to their
            // caller.
            return Registar(true, Tipos.Levantamento, caixa, data, operador, fundo, null, null);
        }

        /// <summary>Records a balance query with the cash counted; nothing is moved.</summary>
        public static FechoCaixaResult ExecutaConsulta(Plano caixa, DateTime data, Operador operador, FechoCaixaNumerarioList numerario)
        {
            if (caixa == null) return new FechoCaixaResult(FechoCaixaResult.Results.SemCaixa);
            // The till need not be open. Registar forces SaldoFinal to the current balance for a
            // query anyway, so Valor is 0, no movement is made and only the counted cash is
            // recorded.
            return Registar(true, Tipos.Consulta, caixa, data, operador, caixa.Saldo, numerario, null);
        }

        /// <summary>
        /// Closes the open till leaving saldoFinal in it; saldoAnterior is the balance the operator
        /// saw, refused when the till has moved since. The counted cash is kept with the record.
        /// </summary>
        public static FechoCaixaResult Executa(bool transStart, Plano caixa, decimal saldoFinal, decimal saldoAnterior, DateTime data, Operador operador,
            FechoCaixaNumerarioList numerario, bool restaurante, string safebag, Posto posto)
        {
            if (caixa == null) return new FechoCaixaResult(FechoCaixaResult.Results.SemCaixa);
            if (!caixa.IsInCaixaAberta()) return new FechoCaixaResult(FechoCaixaResult.Results.CaixaFechada);
            // saldoAnterior guards against the till moving between the operator's look and the
            // closing: any movement since then changes Saldo, and the closing is refused.
            if (caixa.Saldo != saldoAnterior) return new FechoCaixaResult(FechoCaixaResult.Results.SaldoAlterado);
            // Only cash that is in the till can be taken out: saldoAnterior 500 allows a
            // saldoFinal from 0 to 500, and a saldoFinal of 100 takes out 400.
            if (saldoFinal < 0 || saldoFinal > saldoAnterior) return new FechoCaixaResult(FechoCaixaResult.Results.UnavailableValue);
            FechoCaixaResult r = Registar(transStart, Tipos.Fecho, caixa, data, operador, saldoFinal, numerario, safebag);
            // Registar stores the posto of the computer running the code; a given posto replaces
            // it in a separate update after Registar has returned.
            if (r.Ok && posto != null)
                caixa.Database.Execute("update fechos_caixa set posto_id = @p0 where id = @p1", posto.ID, r.FechoCaixa.ID);
            return r;
        }

        private static FechoCaixaResult Registar(bool transStart, Tipos tipo, Plano caixa, DateTime data, Operador operador, decimal saldoFinal,
            FechoCaixaNumerarioList numerario, string safebag)
        {
            Sige3Database db = caixa.Database;
            db.StartTransactionIfStartedByMe(transStart);
            try
            {
                FechoCaixa f = new FechoCaixa(db)
                {
                    Tipo = tipo,
                    refPlano = caixa.ID,
                    Data = data,
                    refOperador = operador == null ? 0 : operador.ID,
                    refPosto = Sige3AppBase.Info.Computer == null ? 0 : Sige3AppBase.Info.Computer.ID,
                    SaldoAnterior = caixa.Saldo,
                    Safebag = safebag
                };
                // A query never moves money, whatever saldoFinal was passed.
                f.SaldoFinal = tipo == Tipos.Consulta ? f.SaldoAnterior : saldoFinal;
                // Positive when cash is taken out of the till: SaldoAnterior 500 and SaldoFinal
                // 100 give 400.
                f.Valor = f.SaldoAnterior - f.SaldoFinal;
                if (numerario != null)
                {
                    f.Numerario.AddRange(numerario);
                    // Contado stays null when no count is given, and is stored that way.
                    f.Contado = numerario.GetValor();
                }
                f.ID = db.Insert("insert into fechos_caixa (plano_id, tipo, data, operador_id, posto_id, saldo_anterior, valor, saldo_final, contado, safebag) " +
                    "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9) returning id",
                    f.refPlano, (int)tipo, data, f.refOperador == 0 ? null : (object)f.refOperador, f.refPosto == 0 ? null : (object)f.refPosto,
                    f.SaldoAnterior, f.Valor, f.SaldoFinal, f.Contado, safebag);
                // The counted rows need the new record's ID, so they are inserted after it.
                foreach (FechoCaixaNumerario n in f.Numerario)
                    n.Insert(f.ID);
                // The movement is linked to the record by its ID and described by the kind's name.
                // With Valor 0 no movement is written, so ContaCorrente finds no movement of the
                // record's own for such a record.
                if (f.Valor != 0)
                    Plano.Movimentar(db, caixa.ID, -f.Valor, null, f.ID, tipo.ToString());
                db.CommitIfStartedByMe(transStart);
                return new FechoCaixaResult(FechoCaixaResult.Results.Ok) { FechoCaixa = f };
            }
            catch (Exception ex)
            {
                // Any exception rolls back what this call began and becomes an Erro result
                // carrying the message, so callers must check Ok rather than catch.
                db.RollbackIfStartedByMe(transStart);
                return new FechoCaixaResult(FechoCaixaResult.Results.Erro) { Mensagem = ex.Message };
            }
        }

        internal static FechoCaixa Fill(Sige3Database db, DataRow r)
        {
            FechoCaixa f = new FechoCaixa(db)
            {
                ID = (int)r["id"],
                Tipo = (Tipos)(int)r["tipo"],
                refPlano = (int)r["plano_id"],
                Data = (DateTime)r["data"],
                refOperador = r["operador_id"] is int ? (int)r["operador_id"] : 0,
                refPosto = r["posto_id"] is int ? (int)r["posto_id"] : 0,
                SaldoAnterior = (decimal)r["saldo_anterior"],
                Valor = (decimal)r["valor"],
                SaldoFinal = (decimal)r["saldo_final"],
                Contado = r["contado"] as decimal?,
                Safebag = r["safebag"] as string
            };
            // Loads the counted cash with a query of its own for each record.
            f.Numerario.SelectByFecho(f.ID);
            return f;
        }
    }

    /// <summary>The outcome of a till operation.</summary>
    public class FechoCaixaResult
    {
        public enum Results
        {
            Ok,
            UnavailableValue,
            SemCaixa,
            CaixaAberta,
            CaixaFechada,
            SaldoAlterado,
            Erro
        }

        public FechoCaixaResult(Results result)
        {
            Result = result;
        }

        public Results Result { get; private set; }
        public FechoCaixa FechoCaixa { get; set; }
        public Entidade Entidade { get; set; }
        public string Mensagem { get; set; }
        public bool Ok { get { return Result == Results.Ok; } }
        public bool NotOk { get { return !Ok; } }

        public override string ToString()
        {
            switch (Result)
            {
                case Results.Ok: return "Operação efectuada";
                case Results.UnavailableValue: return "Valor indisponível";
                case Results.SemCaixa: return "Não tem caixa definida";
                case Results.CaixaAberta: return "A caixa já está aberta";
                case Results.CaixaFechada: return "A caixa está fechada";
                case Results.SaldoAlterado: return "O saldo da caixa mudou entretanto";
                // Erro falls through to Mensagem, which Registar fills from the exception.
                default: return Mensagem;
            }
        }
    }

    /// <summary>The till records of a till.</summary>
    public class FechoCaixaList : List<FechoCaixa>
    {
        /// <summary>The closings of the till.</summary>
        public static FechoCaixaList GetByPlanoFechos(Plano plano)
        {
            FechoCaixaList l = new FechoCaixaList();
            // Only closings (tipo 3), oldest first; each one also loads its counted cash.
            foreach (DataRow r in plano.Database.Query("select * from fechos_caixa where plano_id = @p0 and tipo = 3 order by data, id", plano.ID).Rows)
                l.Add(FechoCaixa.Fill(plano.Database, r));
            return l;
        }

        public void SortById()
        {
            Sort((a, b) => a.ID.CompareTo(b.ID));
        }
    }

    /// <summary>The closings of several entities' tills, for one summary ticket.</summary>
    public class FechoMultiEntidadeList : List<KeyValuePair<Entidade, FechoCaixa>>
    {
        public void AddFecho(FechoCaixa fecho, Entidade entidade)
        {
            // This is a list, not a dictionary, so the same entity may be added more than once.
            Add(new KeyValuePair<Entidade, FechoCaixa>(entidade, fecho));
        }

        public decimal GetTotal()
        {
            decimal t = 0;
            // Totals the cash each closing took out of its till, not the balances left in them; an
            // empty list gives 0.
            foreach (KeyValuePair<Entidade, FechoCaixa> f in this) t += f.Value.Valor;
            return t;
        }
    }
}
