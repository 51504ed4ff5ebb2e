using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Planos
{
    /// <summary>One line of an account statement: a movement, its document and the balance after it.</summary>
    public class PlanoCC
    {
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
        /// <summary>The movement as the customer sees it: positive when money came in.</summary>
        public decimal ValorUser { get; set; }
        public decimal SaldoUser { get; set; }
        /// <summary>The movement as recorded (of the account, or of the till in a closing's statement).</summary>
        public decimal Valor { get; set; }
        public Documento Documento { get; set; }

        /// <summary>Id of the movement's document; 0 when it has none.</summary>
        public int refDocumento
        {
            get { return Documento == null ? 0 : Documento.ID; }
        }

        public string DataAsStr
        {
            get { return Data.ToString("dd-MM-yyyy HH:mm"); }
        }

        public string ValorUserAsStr
        {
            get { return ValorUser.ToString("0.00"); }
        }

        public string SaldoUserAsStr
        {
            get { return SaldoUser.ToString("0.00"); }
        }
    }

    /// <summary>An account statement (table movimentos_conta), oldest first.</summary>
    public class PlanoCCList : List<PlanoCC>
    {
        public static PlanoCCList SelectByUtilizador(Sige3Database db, UtilizadorConta conta)
        {
            PlanoCCList l = new PlanoCCList();
            foreach (DataRow r in db.Query("select m.data, m.valor, m.descricao, d.id as doc, d.numero, d.total, s.codigo from movimentos_conta m left join documentos d on d.id = m.documento_id left join series s on s.id = d.serie_id where m.conta_id = @p0 order by m.data, m.id", conta.ID).Rows)
            {
                Documento d = r["doc"] == DBNull.Value ? null : Documento.GetByID(db, (int)r["doc"]);
                string desc = r["descricao"] as string ?? "";
                if (d != null) desc = (r["codigo"] + "/" + d.Numero + " " + desc).Trim();
                l.Add(new PlanoCC { Data = (DateTime)r["data"], ValorUser = (decimal)r["valor"], Valor = (decimal)r["valor"], Descricao = desc, Documento = d });
            }
            return l;
        }

        /// <summary>Removes the lines that match.</summary>
        public void Remove(Predicate<PlanoCC> condicao)
        {
            RemoveAll(condicao);
        }

        /// <summary>Sets each line's balance: the sum of the movements up to it.</summary>
        public void CalcularSaldos()
        {
            decimal saldo = 0;
            foreach (PlanoCC p in this)
            {
                saldo += p.ValorUser;
                p.SaldoUser = saldo;
            }
        }
    }
}
