using System;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Data.Sige3
{
    /// <summary>The row of a card terminal's merchant receipt (table tpa_recibos).</summary>
    public class tblTPARecip
    {
        public int ID { get; set; }
        public int refPostoHardware { get; set; }
        public int refUtilizador { get; set; }
        public int refOperador { get; set; }
        public DateTime Data { get; set; }
        /// <summary>The receipt's text as the terminal printed it.</summary>
        public string Recip { get; set; }
    }
}

namespace QuabeLor.Business.TPARecips
{
    /// <summary>A merchant receipt of the card terminal, kept in the database.</summary>
    public class TPARecip : tblTPARecip
    {
        public TPARecip(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        public void Insert()
        {
            ID = Database.Insert("insert into tpa_recibos (posto_hardware_id, utilizador_id, operador_id, data, recibo) values (@p0, @p1, @p2, @p3, @p4) returning id",
                refPostoHardware == 0 ? null : (object)refPostoHardware, refUtilizador == 0 ? null : (object)refUtilizador,
                refOperador == 0 ? null : (object)refOperador, Data, Recip);
        }
    }
}
