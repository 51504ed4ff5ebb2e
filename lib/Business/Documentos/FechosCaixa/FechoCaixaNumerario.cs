using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Documentos.FechosCaixa
{
    /// <summary>What a counted amount is.</summary>
    public enum FechoCaixaNumerarioTipos
    {
        Moeda = 0,
        Numerario = 1,
        Cheque = 2,
        Senha = 3,
        Multibanco = 4
    }

    /// <summary>One counted amount of a till record: a face value times a quantity (table fechos_caixa_numerario).</summary>
    public class FechoCaixaNumerario : BusinessBase
    {
        public FechoCaixaNumerario(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public FechoCaixaNumerarioTipos Tipo { get; set; }
        public decimal ValorFacial { get; set; }
        public decimal Quantidade { get; set; }

        public decimal Valor
        {
            get { return ValorFacial * Quantidade; }
        }

        /// <summary>Sets the count from the text typed (face value and quantity, comma or point decimals).</summary>
        public void InsertMoney(string valor, string quantidade, FechoCaixaNumerarioTipos tipo)
        {
            Tipo = tipo;
            ValorFacial = Parse(valor);
            Quantidade = Parse(quantidade);
        }

        private static decimal Parse(string s)
        {
            decimal d;
            return decimal.TryParse((s ?? "").Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        internal void Insert(int fechoId)
        {
            ID = Database.Insert("insert into fechos_caixa_numerario (fecho_caixa_id, tipo, valor, quantidade) values (@p0, @p1, @p2, @p3) returning id",
                fechoId, (int)Tipo, ValorFacial, Quantidade);
        }
    }

    /// <summary>The counted amounts of a till record.</summary>
    public class FechoCaixaNumerarioList : List<FechoCaixaNumerario>
    {
        public FechoCaixaNumerarioList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        /// <summary>The cash counted (coins, notes and cash amounts), what the till should hold.</summary>
        public decimal GetValor()
        {
            decimal t = 0;
            foreach (FechoCaixaNumerario n in this)
                if (n.Tipo == FechoCaixaNumerarioTipos.Moeda || n.Tipo == FechoCaixaNumerarioTipos.Numerario) t += n.Valor;
            return t;
        }

        /// <summary>What was counted of one kind (card slips, cheques, vouchers...).</summary>
        public decimal GetValor(FechoCaixaNumerarioTipos tipo)
        {
            decimal t = 0;
            foreach (FechoCaixaNumerario n in this) if (n.Tipo == tipo) t += n.Valor;
            return t;
        }

        internal void SelectByFecho(int fechoId)
        {
            Clear();
            foreach (DataRow r in Database.Query("select * from fechos_caixa_numerario where fecho_caixa_id = @p0 order by id", fechoId).Rows)
                Add(new FechoCaixaNumerario(Database) { ID = (int)r["id"], Tipo = (FechoCaixaNumerarioTipos)(int)r["tipo"], ValorFacial = (decimal)r["valor"], Quantidade = (decimal)r["quantidade"] });
        }
    }
}
