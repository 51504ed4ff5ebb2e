/*
 * Stores sales left open on restaurant tables. Gravar writes a VendaSuspensa, From rebuilds one
 * from a row, and the list class loads the open sales, either the newest for one table or all of
 * them. The closed state is saved twice, as the enum name in estado and as the fechada flag, and
 * the list queries filter only on the flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.VendasSuspensas
{
    public enum VendaSuspensaEstados { Suspensa, Fechada }

    /// <summary>A sale left open on a restaurant table.</summary>
    public class VendaSuspensa : BusinessBase
    {
        public VendaSuspensa(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refRestauranteSala { get; set; }
        public int NumeroMesa { get; set; }
        public DateTime DataHora { get; set; }
        public VendaSuspensaEstados Estado { get; set; }
        public string Nome { get; set; }
        public int refUtilizador { get; set; }
        public decimal Total { get; set; }

        public Utilizador Utilizador { get { return refUtilizador == 0 ? null : Utilizador.GetByID(Database, refUtilizador); } }

        /// <summary>Writes the suspended sale (new or existing); a closed one frees its table.</summary>
        public void Gravar()
        {
            // A user id of 0 is stored as null, and boxing the id gives both branches of the
            // conditional the type object.
            object ut = refUtilizador == 0 ? null : (object)refUtilizador;
            // An ID of 0 marks a sale not yet stored, and the returned id is kept so that the next
            // Gravar updates that row. The update leaves the room, table and date as the insert
            // wrote them.
            if (ID == 0)
                ID = Database.Insert("insert into vendas_suspensas (sala_id, mesa, data, total, nome, utilizador_id, estado, fechada) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) returning id",
                    refRestauranteSala, NumeroMesa, DataHora, Total, Nome, ut, Estado.ToString(), Estado == VendaSuspensaEstados.Fechada);
            else
                Database.Execute("update vendas_suspensas set total = @p1, nome = @p2, utilizador_id = @p3, estado = @p4, fechada = @p5 where id = @p0",
                    ID, Total, Nome, ut, Estado.ToString(), Estado == VendaSuspensaEstados.Fechada);
        }

        internal static VendaSuspensa From(Sige3Database db, DataRow r)
        {
            // Null room and user columns read back as 0. The estado column must hold an exact enum
            // name, or Enum.Parse throws.
            return new VendaSuspensa(db)
            {
                ID = (int)r["id"],
                refRestauranteSala = r["sala_id"] is int ? (int)r["sala_id"] : 0,
                NumeroMesa = (int)r["mesa"],
                DataHora = (DateTime)r["data"],
                Estado = (VendaSuspensaEstados)Enum.Parse(typeof(VendaSuspensaEstados), (string)r["estado"]),
                Nome = r["nome"] as string,
                refUtilizador = r["utilizador_id"] is int ? (int)r["utilizador_id"] : 0,
                Total = (decimal)r["total"],
            };
        }
    }

    /// <summary>The suspended sales still open.</summary>
    public class VendaSuspensaList : List<VendaSuspensa>
    {
        public static VendaSuspensa GetActivaByNumero(int refSala, int mesa)
        {
            // When several open sales share a table, the one with the highest id is returned.
            DataRow r = Sige3AppBase.Database.QueryRow("select * from vendas_suspensas where sala_id = @p0 and mesa = @p1 and not fechada order by id desc limit 1", refSala, mesa);
            return r == null ? null : VendaSuspensa.From(Sige3AppBase.Database, r);
        }

        public static VendaSuspensaList GetAllActiva()
        {
            VendaSuspensaList l = new VendaSuspensaList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from vendas_suspensas where not fechada order by sala_id, mesa").Rows)
                l.Add(VendaSuspensa.From(Sige3AppBase.Database, r));
            return l;
        }
    }
}
