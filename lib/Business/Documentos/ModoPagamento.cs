using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business.Documentos
{
    /// <summary>A payment mode (table modos_pagamento): cash, card terminal, MB WAY...</summary>
    public partial class ModoPagamento
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public ModoPagamentoTipos TipoEnum { get; set; }

        /// <summary>The kind as its number (ModoPagamentoTipos).</summary>
        public int Tipo
        {
            get { return (int)TipoEnum; }
        }

        internal static ModoPagamento Fill(DataRow r)
        {
            if (r == null) return null;
            return new ModoPagamento { ID = (int)r["id"], Codigo = (string)r["codigo"], Nome = (string)r["nome"], TipoEnum = (ModoPagamentoTipos)(int)r["tipo"] };
        }

        public static ModoPagamento GetByID(Sige3Database db, int id)
        {
            return Fill(db.QueryRow("select * from modos_pagamento where id = @p0", id));
        }

        /// <summary>The first active mode of this kind, or null.</summary>
        public static ModoPagamento GetByTipo(Sige3Database db, ModoPagamentoTipos tipo)
        {
            return Fill(db.QueryRow("select * from modos_pagamento where tipo = @p0 and activo order by ordem, id limit 1", (int)tipo));
        }

        /// <summary>The cash mode.</summary>
        public static ModoPagamento getDefaultNumerario()
        {
            return GetByTipo(Sige3AppBase.Database, ModoPagamentoTipos.Numerario);
        }

        /// <summary>The MB WAY mode.</summary>
        public static ModoPagamento getDefaultMBWAY()
        {
            return GetByTipo(Sige3AppBase.Database, ModoPagamentoTipos.MBWay);
        }

        public override string ToString()
        {
            return Nome;
        }
    }

}

namespace QuabeLor.Business.Documentos.Tipos
{
    /// <summary>A list of payment modes.</summary>
    public class ModoPagamentoList : List<ModoPagamento>
    {
        /// <summary>The active modes offered at the POS, in their order.</summary>
        public static ModoPagamentoList GetAllPOS()
        {
            ModoPagamentoList l = new ModoPagamentoList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from modos_pagamento where activo and pos order by ordem, id").Rows)
                l.Add(ModoPagamento.Fill(r));
            return l;
        }
    }
}
